/*
 * A third-person camera driven by the mouse. Mouse motion rotates the target, and the camera
 * copies the target's pose. The camera is then pushed out by the offset through its own
 * CharacterController, so walls can stop it short, and it finally looks at the target.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

	public GameObject target;
	private Vector3 offset;
	private PauseMenu pausemenu;

	public float rotateSpeed = 5;

	void Start()
	{
		pausemenu = (PauseMenu)FindObjectOfType(typeof(PauseMenu));
		
		offset = new Vector3(0, 5, -10);


		if (Application.loadedLevelName == "HitlersHouse") 
	   {
			offset = new Vector3(0, 15, -30);
		}

		if(gameObject.GetComponent<CharacterController>() == null)
		{
			gameObject.AddComponent<CharacterController>();
		}
	}

	void LateUpdate()
	{
		// Return if the game is paused
		if (pausemenu.isPaused)
			return;

		float horizontal = Input.GetAxis("Mouse X")*rotateSpeed;
		float vertical = (-1)*Input.GetAxis("Mouse Y")*rotateSpeed;
		target.transform.Rotate(0, horizontal, 0);
		// Euler x wraps to 0-360, so a pitch above horizontal reads near 360. Pitch changes only
		// while inside 330..30, and an overshoot is snapped back to 29 or 330 below.
		if(target.transform.eulerAngles.x <= 30 || target.transform.eulerAngles.x >= 330)
			target.transform.Rotate(vertical, 0, 0);

		if(target.transform.eulerAngles.x > 30 && target.transform.eulerAngles.x < 330 && vertical>0)
		{
			float y = target.transform.eulerAngles.y;
			float z = target.transform.eulerAngles.z;
			target.transform.eulerAngles = new Vector3(29, y, z);
		}

		if(target.transform.eulerAngles.x > 30 && target.transform.eulerAngles.x < 330 && vertical<0)
		{
			float y = target.transform.eulerAngles.y;
			float z = target.transform.eulerAngles.z;
			target.transform.eulerAngles = new Vector3(330, y, z);
		}

		transform.position = target.transform.position;
		transform.rotation = target.transform.rotation;
		// Each axis of the offset is a separate Move: up, then sideways, then back, and each is
		// blocked by collisions on its own.
		gameObject.GetComponent<CharacterController>().Move(transform.TransformDirection(0, offset.y, 0));
		gameObject.GetComponent<CharacterController>().Move(transform.TransformDirection(offset.x , 0, 0));
		gameObject.GetComponent<CharacterController>().Move(transform.TransformDirection(0,0,offset.z));
		transform.LookAt(target.transform);
	}

}
