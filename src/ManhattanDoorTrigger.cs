// Door Trigger: To go through door of house
using UnityEngine;

public class ManhattanDoorTrigger : MonoBehaviour {
	
	public ManhattanDoorTrigger() {

	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	// Below is logic if main character goes through the door.
	void OnTriggerEnter(Collider other)
	{
		// Check if the trigger is the main character
		// If so load the other level
		if (other.gameObject.tag == "Player") {
			Screen.showCursor = true;
			Application.LoadLevel("GameOver");
		}
	}
}
