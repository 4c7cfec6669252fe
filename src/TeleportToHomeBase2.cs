/*
 * Waits until the ManhattanObjectives counter reaches 5, then moves this trigger to a fixed spot
 * and plays an announcement through TrainerSounds; entering the trigger afterward loads HomeBase2.
 */
using UnityEngine;

public class TeleportToHomeBase2 : MonoBehaviour {
	
	public AudioClip notesCollectedClip;
	public string guiText;
	
	private TrainerSounds trainer;
	
	/// <summary>
	/// Set on the first frame the count reaches 5, so the move and clip happen only once.
	/// </summary>
	private bool flag;

	
	// Use this for initialization
	void Start () {
		trainer = GameObject.FindWithTag("MainCamera").GetComponent<TrainerSounds>();
		flag = false;
	}
	
	// Update is called once per frame
	void Update () {
		ManhattanObjectives note = (ManhattanObjectives) FindObjectOfType(typeof(ManhattanObjectives));
		if(note.notesCollected == 5 && !flag) {
			flag = true;
			gameObject.transform.position = new Vector3(-39.50f, 17.11f, -0.589f);
			if (guiText != string.Empty) {
				trainer.PlayClip(notesCollectedClip, guiText);
			} else {
				trainer.PlayClip(notesCollectedClip);
			}
		}
	}
	
	void OnTriggerEnter(Collider otherObject)
	{
		if(otherObject.tag == "Player") {
			Application.LoadLevel("HomeBase2");
		}
	}
}
