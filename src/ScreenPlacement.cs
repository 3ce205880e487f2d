using UnityEngine;
using nineapps;

public class ScreenPlacement : MonoBehaviour 
{
	


	public ScreenPosition position;
	public Vector2 pixelOffset;

	public float m_ScaleFactor;

	private Camera _uiCamera;
	private Vector2 screen;
	private Vector2 scale;
	private float optimalHeight = 768.0f;
	private float optimalWidth = 1024.0f;

	// Use this for initialization
	void Start () 
	{
	   
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Placed again every frame, so later changes to position, pixelOffset or the main camera
		// take effect.
		transform.ScreenPlacement(position, pixelOffset, Camera.main);
	}
}
