/*
 * Sweeps the object back and forth about its vertical axis by rotateSpeed degrees per frame, using
 * count to track the swept angle and reversing direction at +45 and -45.
 */
using UnityEngine;

public class SecurityCameraRotate : MonoBehaviour {
	
	public float rotateSpeed = .25f;
	private float count = 0;
	private bool right = true;
	
	void Update () {
		if (right && count < 45) {
			transform.Rotate(0, rotateSpeed, 0);
			count += rotateSpeed;
		} else if (!right && count > -45) {
			transform.Rotate(0, -rotateSpeed, 0);
			count -= rotateSpeed;
		} else if (count >= 45) {
			right = false; 
			transform.Rotate(0, -rotateSpeed, 0);
			count -= rotateSpeed;
		} else if (count <= -45) {
			right = true;
			transform.Rotate(0, rotateSpeed, 0);
			count += rotateSpeed;
		}
	}
}
