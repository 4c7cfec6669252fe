/*
 * Swings the door open once five notes are collected and plays a clip through the main camera's
 * TrainerSounds, passing guiText when it is not empty. Its trigger then loads the next scene for a
 * Player-tagged collider.
 */
using UnityEngine;

public class DoorToMansion : MonoBehaviour {
	
	public AudioClip keysCollectedClip;

	public string guiText;

	private TrainerSounds trainer;

	// Use this for initialization
	void Start () {
		trainer = GameObject.FindWithTag("MainCamera").GetComponent<TrainerSounds>();
	}
	
	/// <summary>
	/// doorOpened makes the rotation and clip happen once; without it the door would turn another
	/// 45 degrees every frame.
	/// </summary>
	private bool doorOpened = false;

	// Update is called once per frame
	void Update () {
		ManhattanObjectives script = (ManhattanObjectives)FindObjectOfType(typeof(ManhattanObjectives));
		if(script.notesCollected == 5 && !this.doorOpened) 
		{
			this.doorOpened = true;			
			transform.Rotate(0, 45, 0);
			
			if (guiText != string.Empty) {
				trainer.PlayClip(keysCollectedClip, guiText);
			}
			else {
				trainer.PlayClip(keysCollectedClip);
			}
		}
	}
	
	void OnTriggerEnter(Collider otherObject) 
	{
		ManhattanObjectives script = (ManhattanObjectives)FindObjectOfType(typeof(ManhattanObjectives));
		if(otherObject.tag=="Player" && script.notesCollected== 5) 
		{
			Application.LoadLevel("HitlerStage");
		}
		
	}
}
