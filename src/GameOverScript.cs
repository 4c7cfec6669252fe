/*
 * Draws the game over screen each GUI pass: a centred backdrop, two buttons that load the level
 * select or start menu scene, and a banner.
 */
using UnityEngine;

public class GameOverScript : MonoBehaviour {
	
	public GUISkin guiSkin;
	public Texture2D backdrop;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnGUI() {
		GUI.skin = guiSkin; 
		
		GUIStyle bgStyle = new GUIStyle();
		bgStyle.normal.background = backdrop;
		// The rect is twice the screen height wide and centred, so at 1280x720 it is 1440 wide and
		// starts at x = -80.
		GUI.Label(new Rect((Screen.width - Screen.height * 2)*.5f, 0, Screen.height * 2, Screen.height), string.Empty, bgStyle);
		
		if(GUI.Button(new Rect((Screen.width/4)-75, 2*(Screen.height/8)*3, 150, 50), "LevelSelect")) {
			Application.LoadLevel("LevelSelect");
		}
		if(GUI.Button(new Rect((Screen.width/4*3)-75, 2*(Screen.height/8)*3, 150, 50), "Main Menu")) {
			Application.LoadLevel("StartMenu");
		}
		
		GUI.Label(new Rect((Screen.width - Screen.height * 2)*.5f, Screen.height*.001f, (Screen.height*2), Screen.height * .5f), "GAMEOVER :(");
	}
}
