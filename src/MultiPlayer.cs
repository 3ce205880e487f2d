/*
 * Casts a ray from m_MainCam through the mouse position on each left-button press and on each
 * release, storing the hit collider's name in _ObjName for a switch on that name.
 */
using UnityEngine;

public class MultiPlayer : MonoBehaviour {

	public Camera m_MainCam;
	Vector3 _TouchPosition;
	string _ObjName;

	void Start() {
	}

	void Update() {

		// Press and release sit in one else-if chain, so a frame reporting both handles only the
		// press.
		if ( Input.GetMouseButtonDown( 0 ) ) {
			_TouchPosition = Input.mousePosition;
			HandleMouseDown( _TouchPosition );
		} else if ( Input.GetMouseButtonUp( 0 ) ) {
			_TouchPosition = Input.mousePosition;
			HandleMouseUp( _TouchPosition );
		}

	}

	void HandleMouseDown( Vector3 touchPos ) {

		Ray cameraRay = m_MainCam.ScreenPointToRay ( touchPos );
		RaycastHit hit;
		
		if (Physics.Raycast(cameraRay.origin, cameraRay.direction, out hit)) {
			_ObjName = hit.collider.name;
			GameObject _Obj = hit.collider.gameObject;
			switch(_ObjName) {
			}
		}

	}

	void HandleMouseUp( Vector3 touchPos ) {
		
		Ray cameraRay = m_MainCam.ScreenPointToRay ( touchPos );
		RaycastHit hit;
		
		if (Physics.Raycast(cameraRay.origin, cameraRay.direction, out hit)) {
			_ObjName = hit.collider.name;
			GameObject _Obj = hit.collider.gameObject;
			switch(_ObjName) {
			}
		}
		
	}

}
