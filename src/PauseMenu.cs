/*
 * Escape toggles a pause that freezes game time, pauses every AudioSource and shows the cursor; a
 * second press or the Resume button undoes it. While paused, OnGUI draws a mission text for the
 * current level, reading the ManhattanObjectives counter on collection levels, plus buttons to
 * resume, restart, exit to a home base or quit to the start menu. Each button path sets timeScale
 * back to 1 and clears isPaused, because the pause state lives only in this component.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour {
	
	public GUISkin guiSkin;
	
	/// <summary>
	/// Shared between Update and OnGUI: escape sets or clears it, and every button clears it.
	/// </summary>
	public bool isPaused;
	
	// Use this for initialization
	void Start () {
		isPaused = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown("escape") && !isPaused) {
			// With timeScale at 0, physics and time-scaled motion stop, but Update still runs, so
			// the next escape press is still read.
			Time.timeScale = 0;
			isPaused = true;
			AudioSource[] audios = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
			foreach(AudioSource item in audios) {
				item.Pause();
			}
			Screen.showCursor = true;
		} else if(Input.GetKeyDown("escape") && isPaused) {
			Time.timeScale = 1;
			isPaused = false;
			AudioSource[] audios = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
			foreach(AudioSource item in audios) {
				// Make sure to NOT play the audio if the audio clip was finished
				if(item.time > 0) {
				item.Play();
				}
			}
			Screen.showCursor = false;
		}
	}
	
	void OnGUI() {
		GUI.skin = guiSkin;
		
		if(isPaused) {
			// A backdrop in the skin's "window" style; the labels and buttons below use fixed
			// pixel offsets from the screen center.
			GUI.Box(new Rect(Screen.width/2 - 350, 25, 700, 300), string.Empty, "window"); //Menu Box
			
			if(Application.loadedLevelName == "CharTestStage") {
				GUI.Label(new Rect(Screen.width/2 - 100, 75, 400, 200), "Mission:\nThis is the character test stage for\n debugging purposes.\nNothing to accomplish here, move along.", "button");
			} else if(Application.loadedLevelName == "TutorialStage") {
				GUI.Label(new Rect(Screen.width/2 - 100, 75, 400, 200), "Mission:\nFollow instructions and complete your\n training to become a full fledged\n Time Repair Agency Field Agent!", "button");
			} else if(Application.loadedLevelName == "HomeBase") {
				GUI.Label(new Rect(Screen.width/2 - 100, 75, 400, 200), "Mission:\nNothing", "button");
			} else if(Application.loadedLevelName == "HomeBase2") {
				GUI.Label(new Rect(Screen.width/2 - 100, 75, 400, 200), "Mission:\nNothing", "button");
			} else if(Application.loadedLevelName == "ManhattanStage-Level1") {
				// Looked up on every GUI call; the count prints as, for example, "3 of 5
				// collected".
				ManhattanObjectives note = (ManhattanObjectives) FindObjectOfType(typeof(ManhattanObjectives));
				GUI.Label(new Rect(Screen.width/2 - 100, 75, 400, 200), "Mission:\nYou must find all of\n Dr. Oppenheimer's research notes." 
				          + "\n" + note.notesCollected + " of 5 collected" + "\n" + "\n", "button");
			} else if(Application.loadedLevelName == "HitlersHouse") {
				// This level reuses the same counter to count keys.
				ManhattanObjectives note = (ManhattanObjectives) FindObjectOfType(typeof(ManhattanObjectives));
				GUI.Label(new Rect(Screen.width/2 - 100, 75, 400, 200), "Mission:\nCollect the keys to enter the mansion." 
				          + "\n" + note.notesCollected + " of 5 collected" + "\n" + "\n", "button");
			} else if(Application.loadedLevelName == "HitlerStage") {
				ManhattanObjectives note = (ManhattanObjectives) FindObjectOfType(typeof(ManhattanObjectives));
				// A count of 0 means nothing has been picked up yet, so the plain mission shows;
				// after a pickup the teleporter hint appears with progress, for example 2 gives "2
				// of 5 duckies collected".
				if(note.notesCollected == 0) {
				GUI.Label(new Rect(Screen.width/2 - 100, 75, 400, 200), "Mission:\nYou must find and stop Hitler at all cost!", "button");
				} else {
					GUI.Label(new Rect(Screen.width/2 - 100, 75, 400, 200), "Mission:\nHmm, Hitler isn't here, but that rubber \nducky you found appears to be part of a \nteleportation device. If you can find the rest \nof it and locate the portal, it should teleport \nyou to Hitler's hideout." 
					          + "\n" + note.notesCollected + " of 5 duckies collected", "button");
				}
			} else if(Application.loadedLevelName == "HitlerStage-2ndFloor") {
				GUI.Label(new Rect(Screen.width/2 - 100, 75, 400, 200), "Mission:\nYou must find and stop Hitler at all cost!", "button");
			} else if(Application.loadedLevelName == "HitlerBossStage") {
				GUI.Label(new Rect(Screen.width/2 - 100, 75, 400, 200), "Mission:\nDefeat Hitler!!!", "button");
			}
			
			// Same unpause steps as the escape branch in Update.
			if(GUI.Button(new Rect(Screen.width/2-300, 100, 140, 40), "Resume", "button")) {
				print("Resume");
				Time.timeScale = 1;
				isPaused = false;
				AudioSource[] audios = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
				foreach(AudioSource item in audios) {
					// Make sure to NOT play the audio if the audio clip was finished
					if(item.time > 0) {
						item.Play();
					}
				}
				Screen.showCursor = false;
			}
			
			if(GUI.Button(new Rect(Screen.width/2-300, 150, 140, 40), "Restart Level", "button")) {
				print("Restart Level");
				// LoadLevel finishes loading on a later frame, so the resets below still run;
				// timeScale is global and carries over into the reloaded scene, so it must be set
				// back to 1.
				Application.LoadLevel(Application.loadedLevelName);
				Time.timeScale = 1;
				isPaused = false;
				Screen.showCursor = false;
			}
			
			if(GUI.Button(new Rect(Screen.width/2-300, 200, 140, 40), "Exit Level", "button")) {
				print("Exit!");
				// Only the levels listed here have an exit target; in any other level, such as
				// HitlerBossStage, this button does nothing.
				if(Application.loadedLevelName == "TutorialStage") {
					Screen.showCursor = false;
					Application.LoadLevel("HomeBase");
					Time.timeScale = 1;
					isPaused = false;
				} else if(Application.loadedLevelName == "ManhattanStage-Level1") {
					Screen.showCursor = false;
					Application.LoadLevel("HomeBase");
					Time.timeScale = 1;
					isPaused = false;
				} else if(Application.loadedLevelName == "HitlersHouse") {
					Screen.showCursor = false;
					Application.LoadLevel("HomeBase2");
					Time.timeScale = 1;
					isPaused = false;
				} else if(Application.loadedLevelName == "HitlerStage") {
					Screen.showCursor = false;
					Application.LoadLevel("HomeBase2");
					Time.timeScale = 1;
					isPaused = false;
				} else if(Application.loadedLevelName == "HitlerStage-2ndFloor") {
					Screen.showCursor = false;
					Application.LoadLevel("HomeBase2");
					Time.timeScale = 1;
					isPaused = false;
				}
			}
			
			if(GUI.Button(new Rect(Screen.width/2-300, 250, 140, 40), "Quit", "button")) {
				print("Quit!");
				// Unlike the other exits, this one shows the cursor for the start menu.
				Application.LoadLevel("StartMenu");
				Time.timeScale = 1;
				isPaused = false;
				Screen.showCursor = true;
			}
		}
	}
}
