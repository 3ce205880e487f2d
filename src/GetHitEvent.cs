/*
 * Clears the GetHit animator integer to 0 each time this state starts.
 */
using UnityEngine;

public class GetHitEvent : StateMachineBehaviour {

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{		
		animator.SetInteger("GetHit", 0);
	}
}
