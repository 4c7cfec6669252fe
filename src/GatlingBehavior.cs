/*
 * Drop adds a collider and rigidbody so the object falls under physics.
 */
using UnityEngine;

public class GatlingBehavior : MonoBehaviour {	
	
	
	public GatlingBehavior ()
	{
	}
	
	
	
	public void Drop(){
		gameObject.AddComponent<BoxCollider>();
		gameObject.AddComponent<Rigidbody>();
	}
	
	

}
