/*
 * Moves a laser up and down along a sine wave above its start position, and calls HighAlert's
 * Alert whenever a ray along the beam hits the player.
 */
using UnityEngine;

public class LaserTrap : MonoBehaviour {
	public float height = 3.2f;
	public float speed = 2.0f;
	public float laserWidth = 12.0f;
	public float timingOffset;

	Vector3 originalPosition;
	RaycastHit hit;
	LineRenderer lineRenderer;
	HighAlert highAlert;
	
	// Use this for initialization
	void Start () {
		originalPosition = this.transform.position;
		lineRenderer = GetComponent(typeof(LineRenderer)) as LineRenderer;
		// The second line point sits laserWidth along forward, the same length the raycast uses.
		lineRenderer.SetPosition(1, Vector3.forward * this.laserWidth);
		highAlert = (HighAlert)FindObjectOfType(typeof(HighAlert));
	}
	
	// Update is called once per frame
	void Update () {
		// Sine (the computer uses radians not degrees) is used to make the laser go up and down
		float offset = (1+Mathf.Sin(Time.time * this.speed + this.timingOffset)) * (this.height )/2;
		// The offset runs from 0 to height, so the laser sweeps between its start and height above
		// it. For example, height 3.2 gives 1.6 when the sine is 0. timingOffset shifts the phase
		// in radians.
		this.transform.position = this.originalPosition + new Vector3(0, offset, 0);
		
		//Make a raycast(line beam) that raises the alert if it hits the player
		if(Physics.Raycast(this.transform.position, this.transform.forward, out hit, laserWidth) && hit.collider.tag == "Player")
		{
			// Alert is called on every frame the ray touches the player, not just once.
			highAlert.Alert();
		}
	}
}
