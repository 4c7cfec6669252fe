/*
 * Plays clips on this object's single audio source at other scripts' request, optionally showing a
 * caption in a bottom-center box while the clip plays.
 */
using UnityEngine;

public class TrainerSounds : MonoBehaviour {
	
	public GUISkin guiSkin;
	
	private string guiText;
	
	private bool displayGUI;
	
	// Use this for initialization
	void Start () {
		displayGUI = false;
		// Adds a source if none exists, so the audio property used below is not null.
		if(gameObject.GetComponent<AudioSource>() == null) {
			gameObject.AddComponent<AudioSource>();
		}
		audio.dopplerLevel = 0;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void PlayClip (AudioClip clip) 
	{
		displayGUI = false;
		// Stopping first cuts off any clip still playing before the new one starts.
		audio.Stop();
		audio.clip = clip;
		audio.Play();
	}
	
	public void PlayClip (AudioClip clip, string text) 
	{
		displayGUI = true;
		guiText = text;
		audio.Stop();
		audio.clip = clip;
		audio.Play();
	}
	
	void OnGUI() 
	{
		GUI.skin = guiSkin;
		
		if(audio.isPlaying && displayGUI) {
			GUI.Box(new Rect(Screen.width/2 - 250, Screen.height - 80, 500, 80), string.Empty, "window");
			GUI.Label(new Rect(Screen.width/2 - 200, Screen.height - 65, 400, 50), guiText, "label");
		}
	}
}
