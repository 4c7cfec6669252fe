/*
 * Moves any Player-tagged object that enters this trigger to a fixed world position.
 */
using UnityEngine;

public class SecondFloorScript : MonoBehaviour {
	
	public SecondFloorScript() {

	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	void Update () {
		
	}
	
	void OnTriggerEnter(Collider otherObject)
	{
		if(otherObject.tag == "Player") {
			otherObject.transform.position = new Vector3(-372.35f, -37.209f, 9.0f);
		}
	}
}
