/*
 * Drop gives the boss head a small capsule collider and a Rigidbody so physics lets it fall.
 */
using UnityEngine;

public class HitlerHeadBehavior : MonoBehaviour {

	public void Drop() {
		gameObject.AddComponent<CapsuleCollider>();
		gameObject.GetComponent<CapsuleCollider>().radius = 0.01f;
		gameObject.GetComponent<CapsuleCollider>().height = 0.025f;
		gameObject.AddComponent<Rigidbody>();
	}
}
