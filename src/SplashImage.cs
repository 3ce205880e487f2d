using UnityEngine;

public class SplashImage : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		// The splash object removes itself 1.5 seconds after it starts.
		Destroy(this.gameObject, 1.5f);
	}
	
}
