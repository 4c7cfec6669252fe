/*
 * Plays a clip through the main camera's TrainerSounds when the player enters this trigger, with
 * caption text if set, then destroys the trigger so it fires only once.
 */
using UnityEngine;

public class AudioTriggerClipSender : MonoBehaviour {
	
	public AudioClip clip;
	public string text;
	private TrainerSounds trainer;
	
	// Use this for initialization
	void Start () {
		trainer = GameObject.FindWithTag("MainCamera").GetComponent<TrainerSounds>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTriggerEnter (Collider mainChar) 
	{
		if (mainChar.tag == "Player") {
			if (trainer != null) {
				if (text != string.Empty) {
					trainer.PlayClip(clip, text);
				} else {
					trainer.PlayClip(clip);
				}
			}
			Destroy(gameObject);
		}
	}
}
