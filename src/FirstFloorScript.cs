/*
 * Moves any Player-tagged collider that enters this trigger to a fixed world position.
 */
using UnityEngine;

public class FirstFloorScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider otherObject) 
	{				
		//Moves the player to the first floor
		if(otherObject.tag == "Player")
		{
			otherObject.transform.position = new Vector3(-29.276f,13.6215f,10.4418f);
		}
	}
}
