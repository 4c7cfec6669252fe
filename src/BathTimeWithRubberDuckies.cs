/*
 * Lets a Player-tagged collider load another scene through this trigger, but only after five notes
 * have been collected.
 */
using UnityEngine;

public class BathTimeWithRubberDuckies : MonoBehaviour {

	private bool flag;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		ManhattanObjectives script = (ManhattanObjectives)FindObjectOfType(typeof(ManhattanObjectives));
		if(script.notesCollected == 5 && !this.flag) 
		{
			// Once flag is set it stays set, even if notesCollected later changes.
			flag = true;
		}
	}
	
	void OnTriggerEnter(Collider otherObject) 
	{

		if(otherObject.tag == "Player" && this.flag)
		{
			Application.LoadLevel("HitlerBossStage");
		}

		
	}
}
