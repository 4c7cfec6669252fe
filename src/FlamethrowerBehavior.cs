/*
 * Sweeps the object back and forth about its vertical axis while the game is not paused, and loops
 * a flame sound, until Drop stops both and hands the object to physics.
 */
using UnityEngine;

public class FlamethrowerBehavior : MonoBehaviour {
	int count; 
	PauseMenu pausemenu; 
    bool isDead;
    public AudioClip flameSound;
	
	
	// Use this for initialization
	void Start () {
		pausemenu = (PauseMenu)FindObjectOfType(typeof(PauseMenu));
		if(gameObject.GetComponent<AudioSource>() == null)
			gameObject.AddComponent<AudioSource>();
		audio.loop = true;
        audio.clip = flameSound;
        audio.dopplerLevel = 0.0f;
		audio.rolloffMode = AudioRolloffMode.Logarithmic;
        audio.maxDistance = 50.0f;
        audio.Play ();
	}
	float velocity = 1;
	// Update is called once per frame
	void Update () {
		if(!pausemenu.isPaused)
		{
			// Velocity flips once count passes 60, so each sweep is about 61 frames of one degree
			// each; rotation is per frame, not per second.
			if(count > 60)
			{
				count = 0; 
				velocity = -velocity;
			}
			if(!isDead)
				transform.Rotate(new Vector3(0, velocity, 0));
			count++;
		}
	}
	public void Drop(){
        audio.Stop ();
		isDead = true;
        gameObject.AddComponent<BoxCollider>();
        gameObject.AddComponent<Rigidbody>();
	}
}
