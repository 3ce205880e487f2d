/*
 * Each frame casts a 15-unit ray along the parent player's forward direction from a point offset
 * from the gun. An Enemy hit takes 1000 damage and the LineRenderer's end point is set to the hit
 * distance; otherwise it is set to 50 units.
 */
using UnityEngine;

public class TaserGun : MonoBehaviour
{
    private LineRenderer _lr;
    private Transform _player;

    // Use this for initialization
    void Start()
    {
        _lr = GetComponent<LineRenderer>();
		_player = GetComponentInParent<GS.Player>().gameObject.transform;
    }
	
	// Update is called once per frame
	void Update ()
	{
		RaycastHit hit;
		int i = -1;
		
		// i is 1 when the player faces about 90 degrees and -1 otherwise, so the ray origin moves
		// one unit along world X, against i's sign, and half a unit down.
		if(Mathf.Approximately(_player.rotation.eulerAngles.y,90))
			i = 1;

      
		Debug.DrawRay(transform.position - new Vector3(i,0.5f,0), transform.forward * 10, Color.red);
        if (Physics.Raycast(transform.position - new Vector3(i, 0.5f, 0), _player.forward, out hit,15.0f))
        {
			if(hit.collider.gameObject.tag == "Enemy")
			{
				hit.collider.gameObject.GetComponent<EnemyAI>().DoDamage(1000);
            	_lr.SetPosition(1, new Vector3( 0, 0, hit.distance));
			}
			else
			{
				 _lr.SetPosition(1, new Vector3(0, 0, 50));
			}
        }
        else
        {
            _lr.SetPosition(1, new Vector3(0, 0, 50));
        }
	}
}
