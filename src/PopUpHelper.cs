/*
 * Hides its own GameObject when a left-button release lands on a collider named LevelSelOkBttn,
 * raycasting from the main camera captured in Start; other hits are ignored.
 */
using UnityEngine;

public class PopUpHelper : MonoBehaviour {

	Camera m_MainCam;

	// Use this for initialization
	void Start () {
		m_MainCam = Camera.main;
	}
	
	// Update is called once per frame
	void Update () {

		if (Input.GetMouseButtonUp (0)) {

			Vector3 _TouchPosition = Input.mousePosition;

			Ray cameraRay = m_MainCam.ScreenPointToRay (_TouchPosition);
			RaycastHit hit;
			
			if (Physics.Raycast (cameraRay.origin, cameraRay.direction, out hit)) {

				GameObject _Obj = hit.collider.gameObject;

				if(_Obj.name == "LevelSelOkBttn") {
					this.gameObject.SetActive(false);
				}

			}

		}

	}

}
