using UnityEngine;

public class TutorialGoalScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.gameObject.tag == "Player") {
			Application.LoadLevel("HomeBase");
		}
	}
}
