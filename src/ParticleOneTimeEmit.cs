/*
 * Emits one burst from the attached particle emitter on start.
 */
using UnityEngine;

public class ParticleOneTimeEmit : MonoBehaviour {

	// Use this for initialization
	void Start () {
		particleEmitter.Emit ();
	}
	
	// Update is called once per frame
	void Update () {
	}
}
