/*
 * Colours the boss body blue, then red once phaseTwo runs, matching the particle colour that hurts
 * the boss; Drop gives it a small collider and rigidbody so it falls.
 */
using UnityEngine;

public class HitlerBodyBehavior : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// stage 1, is blue
		gameObject.renderer.material.color = Color.blue;
	}
	
	public void phaseTwo() {
		gameObject.renderer.material.color = Color.red;
	}
	
	public void Drop() {
		gameObject.AddComponent<CapsuleCollider>();
		gameObject.GetComponent<CapsuleCollider>().radius = 0.05f;
		gameObject.GetComponent<CapsuleCollider>().height = 0.14f;
		gameObject.AddComponent<Rigidbody>();
	}
}
