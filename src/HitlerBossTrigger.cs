/*
 * Loads another scene when a Player-tagged object enters this trigger.
 */
using UnityEngine;

public class HitlerBossTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.gameObject.tag == "Player") {
			Application.LoadLevel("HitlerBossStage");
		}
	}
}
