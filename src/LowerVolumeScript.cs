/*
 * Each frame, lowers this object's audio volume by 0.001 while it is within 100 units of the
 * "Audio"-tagged object, and raises it back toward 0.3 when farther away.
 */
using UnityEngine;

public class LowerVolumeScript : MonoBehaviour {
	
	private Transform myPos;
	private Transform audioPos;
	
	void Update () {
		myPos = gameObject.transform;
		audioPos = GameObject.FindWithTag("Audio").transform;
		
		if (Vector3.Distance(myPos.position,audioPos.position) <= 100f && 
			this.transform.audio.volume > 0.0f) {
			this.transform.audio.volume -= 0.001f;
		} else if (Vector3.Distance(myPos.position,audioPos.position) > 100f &&
				 	this.transform.audio.volume < 0.3f) {
			this.transform.audio.volume += 0.001f;
		}
	}
}
