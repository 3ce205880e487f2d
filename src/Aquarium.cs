/*
 * Animates aquarium props each frame: both fish groups slide along their local x axis at fixed
 * per-frame steps, and the shark and stingray spin about y in opposite directions. Start turns the
 * right-hand group once, then a coroutine alternately turns the left and right groups by 180
 * degrees every 4 seconds.
 */
using UnityEngine;
using System.Collections;

public class Aquarium : MonoBehaviour {
		
	public GameObject[] m_FishLeft;
	public GameObject[] m_FishRight;

	public GameObject m_Shark;
	public GameObject m_StingRay;
	
	// Use this for initialization
	void Start () {
		for(int i=0;i<=m_FishRight.Length-1;i++){
       	 m_FishRight[i].transform.Rotate(0, 0, -180.0f);
    	}
		StartCoroutine (StartFish (4));
	}
	
	private float _xStart;
	private float _xEnd;

	private bool moveForward;
	// Update is called once per frame
	void Update () {
		if (moveForward) {
						for(int i=0;i<=m_FishLeft.Length-1;i++){
							m_FishLeft[i].transform.Translate(0.01f,0,0);
						}
					
						for(int i=0;i<=m_FishRight.Length-1;i++){
						  m_FishRight[i].transform.Translate(0.02f,0,0);
						}
				} else {
			
						for(int i=0;i<=m_FishRight.Length-1;i++){
						  m_FishRight[i].transform.Translate(0.02f,0,0);
						}
					
						for(int i=0;i<=m_FishLeft.Length-1;i++){
							m_FishLeft[i].transform.Translate(0.01f,0,0);
						}
				}

		m_Shark.transform.Rotate (0, 0.3f, 0);
		m_StingRay.transform.Rotate(0, -0.6f, 0);
	}

		
	IEnumerator StartFish(float waitTime)
	{
		while(true) {
				yield return new WaitForSeconds(waitTime);
				moveForward = true;
				for(int i=0;i<=m_FishLeft.Length-1;i++){
						// A half turn about z reverses each fish's local x axis, so Update's
						// Translate now carries it back the other way.
						m_FishLeft[i].transform.Rotate(0, 0, 180.0f);
				}
		
				yield return new WaitForSeconds(waitTime);
				moveForward = false;
				for(int i=0;i<=m_FishRight.Length-1;i++){
						m_FishRight[i].transform.Rotate(0, 0, -180.0f);
				}
	  	}
	}
}
