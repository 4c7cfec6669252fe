using UnityEngine;

public class TeleportToMansion : MonoBehaviour {
	
	public TeleportToMansion() {

	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTriggerEnter(Collider otherObject)
	{
		if(otherObject.tag == "Player") {
			Application.LoadLevel("HitlersHouse");
		}
	}
}
