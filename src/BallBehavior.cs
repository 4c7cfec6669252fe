/*
 * Launches a pong ball once in a random direction. On every collision it plays a sound at the main
 * camera, and when it touches either goal it scores for the other player and destroys itself.
 */
using UnityEngine;

public class BallBehavior : MonoBehaviour {

	public float speed;				// Speed of ball
	public float maxAngle;			// Angle away from moving toward different player
	public AudioClip paddleHit;		// Ball hits the paddle
	public AudioClip wallHit;		// Ball hits the top/bottom wall
	public AudioClip goal;			// A player scores
	
	private float randX,randY,randZ;
	private float randAngleX,randAngleY,randAngleZ;
	
	// Use this for initialization
	// When the ball is first generated, it picks a random direction (left or right of center), and angles itself
	// a bit dependent on maxAngle (the max angle from the direction the ball is moving).
	// It then shoots the ball at a velocity of speed.
	void Start () {
		float randDirection;
		
		// Floor(Random.value/.5f) is 0 below 0.5 and 1 from 0.5 to just under 1, so each axis gets
		// a flip of 0 or 180 degrees.
		randY = Mathf.Floor(Random.value/.5f)*180;
		randX = Mathf.Floor(Random.value/.5f)*180;
		randZ = Mathf.Floor(Random.value/.5f)*180;
		
		randDirection = Mathf.Floor(Random.value/.5f);//Chooses 0 or 1
		if(randDirection==0){randDirection=-1;}
		
		// All three offsets share one sign and are at most maxAngle in size. For example, maxAngle
		// 20 and Random.value 0.5 give 10 or -10 degrees.
		randAngleY = maxAngle*randDirection*Random.value;
		randAngleX = maxAngle*randDirection*Random.value;
		randAngleZ = maxAngle*randDirection*Random.value;
		transform.Rotate(randAngleX+randX,randAngleY+randY,randAngleZ+randZ);
		// Velocity is set only here; after this the physics engine alone changes it.
		transform.rigidbody.velocity = transform.TransformDirection(new Vector3(0,0,speed));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	// When the ball collides with something, it plays a sound depend on what it collided with.
	// Destroys the ball if a player scored.
	void OnCollisionEnter (Collision collision) {
		// Assigning audio.clip does not play it; PlayClipAtPoint plays the sound at the camera's
		// position, so the distance to the ball does not make it quieter.
		if (collision.gameObject.tag=="Paddle") {
			audio.clip = paddleHit;
			AudioSource.PlayClipAtPoint(paddleHit, Camera.main.transform.position);
		}
		else if(collision.gameObject.tag=="Goal1") {
			audio.clip = goal;
			AudioSource.PlayClipAtPoint(goal, Camera.main.transform.position);
			Camera.main.GetComponent<GameStateManager>().addPoint(2);
			Destroy(this.gameObject);
		}
		else if(collision.gameObject.tag=="Goal2") {
			audio.clip = goal;
			AudioSource.PlayClipAtPoint(goal, Camera.main.transform.position);
			Camera.main.GetComponent<GameStateManager>().addPoint(1);
			Destroy(this.gameObject);
		}
		else {
			audio.clip = wallHit;
			AudioSource.PlayClipAtPoint(wallHit, Camera.main.transform.position);
		}
	}
}
