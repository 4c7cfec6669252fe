/*
 * Keeps the two-player pong score and draws it, plus a pause notice, at the top of the screen.
 * Return spawns a new ball, P toggles pause through Time.timeScale, and Escape loads the StartMenu
 * scene. Other scripts add points through addPoint and read the pause flag through isPaused.
 */
using UnityEngine;

public class GameStateManager : MonoBehaviour {

	public GUIStyle scoreStyle;
	public GUIStyle instructionsStyle;
	public float scoreWindowWidth;
	public float scoreWindowHeight;
	public GameObject pongBallObject;
	
	private int player1Score;
	private int player2Score;
	private bool paused;
	private string score;

	// Use this for initialization
	// Sets initial scores to 0, and the game not paused.
	void Start () {
		paused = false;
		player1Score = 0;
		player2Score = 0;
	}
	
	// Update is called once per frame
	// Updates the score of the game. Also allows for the pausing of the game, for re-shooting a new ball,
	// or allowing a user to quit back to the main menu.
	void Update () {
		
		// Player 2's score is shown on the left.
		score = player2Score + " - " + player1Score;
		
		if(Input.GetKeyDown(KeyCode.Return)) {
			// Each press spawns another ball at (0,10,0), whether or not the game is paused or a
			// ball already exists.
			Instantiate(pongBallObject, new Vector3(0,10,0), new Quaternion());
		}
		
		if(Input.GetKeyDown(KeyCode.P)) {
			pauseGame();
		}
		
		if(Input.GetKeyDown(KeyCode.Escape)) {
			Application.LoadLevel("StartMenu");
		}
	}
	
	// OnGUI prints the current scores in the middle, top of the screen.
	// If the game is paused at all, it prints that out too.
	void OnGUI() {
		GUI.Label(new Rect(Screen.width/2-scoreWindowWidth/2,0,scoreWindowWidth,scoreWindowHeight),score,scoreStyle);
		if(paused) {
			GUI.Label(new Rect(Screen.width/2-scoreWindowWidth/2,Screen.height/2-scoreWindowHeight/2,scoreWindowWidth,scoreWindowHeight),"PAUSED",scoreStyle);
		}
	}
	
	// Adds a point to player 1 or player 2.
	public void addPoint(int playerNum) {
		if(playerNum == 1) {
			player1Score++;
		}
		else if(playerNum == 2) {
			player2Score++;
		}
	}
	
	// Gets the score of player 1 or player 2.
	public int getScore(int playerNum) {
		if(playerNum == 1) {
			return player1Score;
		}
		if(playerNum == 2) {
			return player2Score;
		}
		// -1 signals a player number other than 1 or 2.
		return -1;
	}
	
	// Returns whether the game is paused or not.
	public bool isPaused() {
		return paused;
	}
	
	// Toggles the game in and out of the paused state.
	private void pauseGame() {
		paused = !paused;
		if(paused) {
			// With timeScale at 0, physics and WaitForSeconds stall, but Update and key input keep
			// running, so P can still unpause.
			Time.timeScale = 0;
		}
		else {
			Time.timeScale = 1;
		}
	}
}
