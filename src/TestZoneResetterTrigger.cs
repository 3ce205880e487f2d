using UnityEngine;

public class TestZoneResetterTrigger : MonoBehaviour {
	

	void OnTriggerEnter (Collider other) {
	
		if(other.tag.Contains("Player") && other is CharacterController)
		{
			Debug.Log("Entered Reset Zone" );
			// Resets the CurrentZone of the player's parent PlayerGroup.
			other.GetComponentInParent<PlayerGroup>().CurrentZone.ResetZone();
		}
	}
	

}
