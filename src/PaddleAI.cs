/*
 * Each frame, moves the computer paddle toward the ball along y and z by a fixed step, staying
 * within set limits, and stops while the game is paused. It searches for the ball by tag until one
 * exists, and reads the pause flag from the main camera's GameStateManager.
 */
using UnityEngine;

public class PaddleAI : MonoBehaviour {

	private GameObject ball;
	public float speed = .5f;//AI speed
	
	//The following four variables represent parameter on how far the AI can move its paddle
	//Changing any of these variables will change where the AI can position its paddle
	//Values assigned are optimal values
	private int maxY = 16;//Move this value to decrease AI accuracy in top movements
	private int minY = 4;//Move this value to decrease AI accuracy in bottom movements
	private int maxZ = 25;//AI Paddle movement limit
	private int minZ = -25;//AI Paddle movement limit
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	// Moves the AI paddle to add AI to the game
	void Update () {
		
		//ySpeed is the distance to travel on the y-axis
		//zSpeed is the distance to travel on the z-axis
		float ySpeed = 0.0f;
		// The step is applied per frame and is not scaled by time, and Translate moves along the
		// paddle's local axes, so speed is in local units per frame.
		float zSpeed = 0.0f;

		//the following lines of code find the BALL (the pongball object) so the AI can track where it's going
		//when the pongBall is instantiated, the AI should find the BALL
		if(ball == null) {
			// The paddle does not move on the frame the ball is found. Once the ball is destroyed,
			// the reference compares equal to null and the search repeats.
			ball = GameObject.FindGameObjectWithTag("Ball");
		}
		//AI should follow the ball ONLY if the game is NOT paused
		else if(!Camera.mainCamera.GetComponent<GameStateManager>().isPaused()) {
			//if the AI Paddle is more to the right than the current position of the ball,
			//choose a direction to simulate one to move towards. in this case, the AI should move left
			if(transform.position.y > ball.transform.position.y) {
				// The limit is checked before the step, so the paddle can end up one step past it.
				// For example, at y 4.3 with speed 0.5 it moves to 3.8.
				if(transform.position.y > minY) {
					ySpeed = -speed;
				}
			}
			//if the AI Paddle is more to the left than the current position of the ball,
			//choose a direction to move towards. in this case, the AI should move right
			else if(transform.position.y < ball.transform.position.y) {
				if(transform.position.y < maxY) {
					ySpeed = speed;
				}
			}
			//if the AI Paddle is more forward than the current position of the ball,
			//choose a direction to simulate one to move towards. in this case, the AI should move backwards
			if(transform.position.z > ball.transform.position.z) {
				if(transform.position.z > minZ) {
					zSpeed = -speed;
				}
			}
			//if the AI Paddle is more back than the current position of the ball,
			//choose a direction to move towards. in this case, the AI should move forward
			else if(transform.position.z < ball.transform.position.z) {
				if(transform.position.z < maxZ) {
					zSpeed = speed;
				}
			}
			//finally, tell the AI Paddle to move towards the direction of travel
			transform.Translate(new Vector3(0,ySpeed,zSpeed));	
		}
	}
}
