/*
 * Copies the target's rotation and keeps this object 2 units above and 5 units behind it along
 * world axes, ignoring which way the target faces.
 */
using UnityEngine;

public class MyFailedController : MonoBehaviour {

	public CharacterController target;

	void Start()
	{
		transform.position = new Vector3(target.transform.position.x, target.transform.position.y+2f, target.transform.position.z-5f);
	}

	void Update()
	{
		transform.rotation = target.transform.rotation;
		transform.position = new Vector3(target.transform.position.x, target.transform.position.y+2f, target.transform.position.z-5f);
	}

	
}
