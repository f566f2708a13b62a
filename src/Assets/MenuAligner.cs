/*
 * Each frame casts a ray from cam through a screen position given as fractions of the screen size,
 * then moves this object to where the ray hits screenCollision, changing only the axes that x and
 * y enable.
 */
using UnityEngine;

public class MenuAligner : MonoBehaviour 
{
	public Vector3 pos = Vector3.zero;
	public bool x;
	public bool y;

	public Collider screenCollision;
	
	public Camera cam;

	void Start () 
	{
	}

	void Update () 
	{
		if (x == false && y == false)
		{
			return;
		}
		//orient to point on screen
		bool oldEnabled = cam.enabled;
		cam.enabled = true;
		// pos is scaled to pixels: (0.5, 0.25) on a 1920x1080 screen gives (960, 270).
		Ray ray = cam.ScreenPointToRay (new Vector3 (pos.x * Screen.width, pos.y * Screen.height, 0.0f));
		cam.enabled = oldEnabled;
		RaycastHit hit = new RaycastHit ();
		if (screenCollision.Raycast (ray, out hit, 999.0f))
		{
			Vector3 tempPos = hit.point;
			if (x == false)
			{
				tempPos.x = transform.position.x;//only tele vertically
			}
			if (y == false)
			{
				tempPos.y = transform.position.y;//only tele horizontally
			}
			if (cam.orthographic == true)
			{
				tempPos.z = transform.position.z;
			}
			transform.position = tempPos;
		}
	}
}
