using UnityEngine;

public class miniMapController : MonoBehaviour {
	public Transform target;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = new Vector3(target.position.x, transform.position.y, target.position.z);
	}
}
