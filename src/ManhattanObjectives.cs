using UnityEngine;

public class ManhattanObjectives : MonoBehaviour {
	
	public int notesCollected;
	
	// Use this for initialization
	void Start () {
		notesCollected = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
