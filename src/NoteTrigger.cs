/*
 * Collectible pickup: when the player or another note touches it, it plays a sound chosen by the
 * current level at the main camera, destroys itself and increments the ManhattanObjectives counter
 * that the pause menu and teleporter read.
 */
using UnityEngine;

public class NoteTrigger : MonoBehaviour {

	public AudioClip paper, tink, ducky;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter (Collider otherObject) {
		
		if(otherObject.gameObject.tag == "Player" || otherObject.gameObject.tag == "Notes")
		{
			if(Application.loadedLevelName == "ManhattanStage-Level1")
			{
				// PlayClipAtPoint uses a temporary source, so the sound outlives this destroyed
				// object.
				AudioSource.PlayClipAtPoint(paper, Camera.main.transform.position);
			}
			if(Application.loadedLevelName == "HitlersHouse")
			{
				AudioSource.PlayClipAtPoint(tink, Camera.main.transform.position);
			}
			if(Application.loadedLevelName == "HitlerStage")
			{
				AudioSource.PlayClipAtPoint(ducky, Camera.main.transform.position);
			}
			
			// Destroy takes effect at the end of the frame, so the increment below still runs.
			Destroy(gameObject);
			ManhattanObjectives note = (ManhattanObjectives) FindObjectOfType(typeof(ManhattanObjectives));
			note.notesCollected++;
		}
	}
}
