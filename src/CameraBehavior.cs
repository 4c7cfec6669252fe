/*
 * Each frame, calls HighAlert.Alert when the Player is within range and inside a 25-degree cone,
 * and a raycast toward it first hits the Player.
 */
using UnityEngine;

public class CameraBehavior : MonoBehaviour {

	public float range;
	Transform playerPos;
	HighAlert highAlert;
	
	void Start () 
	{
		highAlert = (HighAlert)FindObjectOfType(typeof(HighAlert));
	}
	
	void Update () 
	{
		playerPos = GameObject.FindWithTag ("Player").transform;
		float distance = Vector3.Distance (playerPos.position, transform.position);

		Vector3 camDirection = Vector3.Normalize (playerPos.position - transform.position);
		// The cone is measured around transform.up, not forward, so this object's up axis is its
		// viewing direction.
		float angle = Vector3.Angle ((transform.up), camDirection);

		if (distance < range && angle < 25) 
		{
			RaycastHit hit;
			hit = new RaycastHit ();
			bool isHit = Physics.Raycast (transform.position, camDirection, out hit, range);
			if (isHit)
			{
				if (hit.collider.tag == "Player"){
					highAlert.Alert();
				} 
			}
		}
	}
}
