using UnityEngine;

public class LevelSelect : MonoBehaviour {
	
	public GUISkin gSkin;
	public Texture2D timewarpsLogo, timeboxLogo, backdrop;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnGUI()
	{
		if (gSkin)
			GUI.skin = gSkin;
		else
			Debug.Log("StartMenuGUI: GUI Skin object missing!");
		
		GUIStyle textStyle = new GUIStyle();
 		textStyle.normal.background = backdrop;
		GUI.Label(new Rect((Screen.width - Screen.height*2)*0.5f, 0, Screen.height*2, Screen.height), string.Empty, textStyle);
		
		GUI.DrawTexture(new Rect(Screen.width/2 - 219, 25, 438, 86), timewarpsLogo);
		GUI.DrawTexture(new Rect(Screen.width/2 - Screen.height/6, 200, Screen.height/3, Screen.height/3),	timeboxLogo);
		
		// Load the tutorial stage
		if (GUI.Button( new Rect(Screen.width/2 - 100, Screen.height - 300, 200, 40), "TutorialStage"))
		{
			Screen.showCursor = false;
			Application.LoadLevel("TutorialStage");
		}
		
		// Load the Manhattan project stage
		if (GUI.Button( new Rect(Screen.width/2 - 100, Screen.height - 250, 200, 40), "Manhattan"))
		{
			Screen.showCursor = false;
			Application.LoadLevel("ManhattanStage-Level1");
		}
		
		// Load Hitler's mansion level
		if (GUI.Button( new Rect(Screen.width/2 - 125, Screen.height - 200, 250, 40), "Hitler's Mansion (Outside)"))
		{
			Screen.showCursor = false;
			Application.LoadLevel("HitlersHouse");
		}
		
		// Load Hitler's mansion - inside, first floor
		if (GUI.Button( new Rect(Screen.width/2 - 125, Screen.height - 150, 250, 40), "Hitler's Mansion (Inside)"))
		{
			Screen.showCursor = false;
			Application.LoadLevel("HitlerStage");
		}
		
		// Load Hitler's bunker - boss battle
		if (GUI.Button( new Rect(Screen.width/2 - 100, Screen.height - 100, 200, 40), "Hitler Boss"))
		{
			Screen.showCursor = false;
			Application.LoadLevel("HitlerBossStage");
		}
		
		// Back to the start menu
		if (GUI.Button( new Rect(Screen.width/2 - 70, Screen.height - 50, 140, 40), "Back"))
		{
			Application.LoadLevel("StartMenu");
		}
	}
}
