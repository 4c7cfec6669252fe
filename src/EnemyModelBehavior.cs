using UnityEngine;

public class EnemyModelBehavior : MonoBehaviour {
	
	// For enemy behavior.  Adjust as necessary
	public float giveUpTime;  // Time Before Enemy Forgets player
	public float alertCriteria; // How close Enemy Must be to react
	public float cautiousCriteria; // how close Enemy must be to get curious
	public float cautiousSpeed; // Cautious movement speed
	public float alertSpeed; // Alert movement speed
	public int size;
	public Vector3[] patrolPoints; // List of patrol points
	
	// For sound 
	public AudioClip giveUp;
	public AudioClip HeyYou;
	
	// for Enemy Logic
	public State state;
	private bool lostSight;
	System.DateTime lostSightTime;
	private System.DateTime stunnedTime;
	
	
	private Transform enemyPos;
	private Transform playerPos;
	private Vector3 distPos;
	private int counter;
	private float falling;
	
	//For Location Calculations
	private CharacterController controller;
	
	// For Physics Simulation and Collision
	private MeshCollider meshcollider;
	
	// jump speed and gravity.
	public float jumpSpeed = 8.0f;
	public float gravity = 20.0f;
	
	
	void Start () {
		// assign attributes
		if (gameObject.GetComponent<CharacterController>() == null){
			gameObject.AddComponent<CharacterController>();
		}
		
		if (gameObject.GetComponent<Rigidbody>() != null){
			Destroy(gameObject.GetComponent<Rigidbody>());
		}
		
		if (gameObject.GetComponent<MeshCollider>() != null){
			Destroy(gameObject.GetComponent<MeshCollider>());
		}
		
		controller = gameObject.GetComponent<CharacterController>();
		
		state = State.OBLIVIOUS;
		lostSight = false;
		counter = 0;
		
	}
	
	
	// Update is called once per frame
	void Update () {		
		// My position and the player's position
		enemyPos = gameObject.transform;
		playerPos = GameObject.FindWithTag("Player").transform;
		
		// vector pointing towards player and the angle between the vector and my forward direction
		Vector3 playerDir = Vector3.Normalize(playerPos.position - enemyPos.position);
		float playerAngle = Vector3.Angle(enemyPos.forward, playerDir);
		
		// no fall builds up while standing on the ground
		if (controller.isGrounded){
			falling = 0;
		}
		
		// Get the Enemy ready for enemy Behavior
		if (state == State.OBLIVIOUS){
			// See if the player is close enough and in vision
			if(Vector3.Distance(enemyPos.position, playerPos.position) < alertCriteria && playerAngle < 60){
				// make sure nothing is blocking said vision
				RaycastHit hit = new RaycastHit();
				bool didHit = Physics.Raycast(enemyPos.position, playerDir, out hit, alertCriteria);
				if (didHit && hit.collider.tag == "Player"){
					audio.Stop ();
                    audio.clip = HeyYou;
                    audio.Play ();
					state = State.ALERT;
					}
			} else if(Vector3.Distance(enemyPos.position, playerPos.position) < cautiousCriteria && playerAngle < 75){
				// make sure nothing is blocking said vision
				RaycastHit hit = new RaycastHit();
				bool didHit = Physics.Raycast(enemyPos.position, playerDir, out hit, cautiousCriteria);
				if (didHit && hit.collider.tag == "Player"){
					state = State.CAUTIOUS;
					distPos = hit.collider.transform.position;
					}
			}
			
			// if I'm close enough to a patrol point, move onto the next one.
			if (Vector3.Distance(enemyPos.position, patrolPoints[counter%size]) < 3){
				counter++;
			}
			
			// then, as long as we're oblivious, travel to the next point.
			if (state == State.OBLIVIOUS){
				Vector3 pointPos = patrolPoints[ counter % size];
				Vector3 pointDir = Vector3.Normalize(pointPos - enemyPos.position);
				transform.LookAt(new Vector3(pointPos.x,transform.position.y,pointPos.z));
				Vector3 newMove = new Vector3(pointDir.x, 0.0f, pointDir.z);
				newMove *=  cautiousSpeed;
				falling -= gravity*Time.deltaTime;
				newMove.y = falling; 
		
				controller.Move( newMove*Time.deltaTime );
					
			}
			
		}
		
		// action for if the the Enemy is curious
		else if (state == State.CAUTIOUS){
			// look towards the last place the Enemy saw the player
			Vector3 pointPos = new Vector3(distPos.x,transform.position.y,distPos.z);
			Vector3 pointDir = Vector3.Normalize(pointPos - enemyPos.position);
			transform.LookAt(pointPos);
			
			
			Vector3 newMove = new Vector3(pointDir.x, 0.0f, pointDir.z);
			newMove *= cautiousSpeed;
			falling -= gravity*Time.deltaTime;
			newMove.y = falling; 
			
			controller.Move( newMove*Time.deltaTime );
			
			// Enemey stops being as curious as it gets closer
			if(Vector3.Distance(enemyPos.position, playerPos.position) < alertCriteria && playerAngle < 45)
			{
				// make sure nothing is blocking said vision
				RaycastHit hit = new RaycastHit();
				bool didHit = Physics.Raycast(enemyPos.position, playerDir, out hit, cautiousCriteria);
				if (didHit && hit.collider.tag == "Player"){
					audio.Stop ();
					audio.clip = HeyYou;
					audio.Play ();
					lostSight = false;
					state = State.ALERT;
				}
			} else if(Vector3.Distance(enemyPos.position, playerPos.position) < cautiousCriteria && playerAngle < 60){
				// make sure nothing is blocking said vision
				RaycastHit hit = new RaycastHit();
				bool didHit = Physics.Raycast(enemyPos.position, playerDir, out hit, cautiousCriteria);
				if (didHit && hit.collider.tag == "Player"){
					distPos = hit.collider.transform.position;
				}	
			}
			
			// act on the event that enemy cannot see player
			if((System.DateTime.Now.Subtract(lostSightTime).TotalSeconds) > giveUpTime && lostSight){
				audio.Stop ();
				state = State.OBLIVIOUS;
				audio.clip = giveUp;
				lostSight = false;
                audio.Play ();
			}
			
			// if the enemy cannot see the player, start the clock
			if(Vector3.Distance(enemyPos.position, playerPos.position) > cautiousCriteria && !lostSight && state != State.OBLIVIOUS){
				lostSight = true;
				lostSightTime = System.DateTime.Now;
			}
		}
		
		// Alert Mode
		else if (state == State.ALERT){
			// don't be scared, Enemy.  Look towards player.
			transform.LookAt( new Vector3(playerPos.position.x, transform.position.y , playerPos.position.z)  );
			
			// move towards the player
			Vector3 newMove = new Vector3(playerDir.x, 0.0f, playerDir.z);
			newMove *= alertSpeed;
			
			// if the player is higher than me and I can't go through the thing in between us, jump!
			if (playerPos.position.y -  transform.position.y > 1){
				if(VisionObscured() && controller.isGrounded ){
					falling = jumpSpeed;
					}
			}
			
			// gravity
			falling -= gravity*Time.deltaTime;
				
			newMove.y = falling;
			controller.Move( newMove*Time.deltaTime );
			
			// enemy is intelligent, do not forget
			if(Vector3.Distance(enemyPos.position, playerPos.position) < cautiousCriteria
				&& playerAngle < 60){
				lostSight = false;
			} else if((System.DateTime.Now.Subtract(lostSightTime).TotalSeconds) > giveUpTime && lostSight){
				// shit.  he forgot
				audio.Stop ();
				audio.clip = giveUp;
				audio.Play ();
				state = State.OBLIVIOUS;
				lostSight = false;
			} else if(Vector3.Distance(enemyPos.position, playerPos.position) > cautiousCriteria && !lostSight){
				// enemy must remember
				lostSight = true;
				lostSightTime = System.DateTime.Now;	
			}
			
		}
		
		else if (state == State.STUNNED){
			if (System.DateTime.Now.Subtract (stunnedTime).TotalSeconds > 5){
				state = State.CAUTIOUS;
				}
			
			
			}
	}
	
	void OnControllerColliderHit (ControllerColliderHit hit) {
		// figure out which one we've hit		
		if (hit.gameObject.tag == "Player"){
			if (gameObject.transform.localScale.x > 20 && gameObject.transform.localScale.x < 30 && state != State.STUNNED){
				HealthGUI healthGui = (HealthGUI)FindObjectOfType(typeof(HealthGUI));
				healthGui.ApplyDamage();
				state = State.STUNNED;
				stunnedTime = System.DateTime.Now;
			}
		}
	}
	
	void OnParticleCollision(GameObject other){
		// figure out what has hit me.
		state = State.STUNNED;
		stunnedTime = System.DateTime.Now;
			
		if(other.renderer.material.color == Color.red){
			if (gameObject.transform.localScale.x > 18){
				gameObject.transform.localScale -= new Vector3(.1f, .1f, .1f);
			}
		} else if (other.renderer.material.color == Color.blue){
		if (gameObject.transform.localScale.x < 32){
            		gameObject.transform.localScale += new Vector3(.1f, .1f, .1f);
            	}
        	}
    	}
	
	bool VisionObscured(){
		// makes sure the vision is clear
		RaycastHit hit = new RaycastHit();
		Vector3 playerDir = Vector3.Normalize(playerPos.position - enemyPos.position);
		float dist = Vector3.Distance(playerPos.position, enemyPos.position);
		Physics.Raycast(enemyPos.position, playerDir, out hit, dist);
		return hit.collider != null && hit.collider.tag != "Player";
	}
	
	public enum State {
		OBLIVIOUS, CAUTIOUS, ALERT, STUNNED
	}
}
