using UnityEngine;

public class TimeMachine : MonoBehaviour {
	
	public TimeMachine() {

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
			Application.LoadLevel("ManhattanStage-Level1");
		}
	}
}
