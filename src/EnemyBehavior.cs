using UnityEngine;

public class EnemyBehavior : MonoBehaviour {
	
	// For enemy behavior.  Adjust as necessary
	public float giveUpTime;  // Time Before Enemy Forgets player
	public float alertCriteria; // How close Enemy Must be to react
	public float cautiousCriteria; // how close Enemy must be to get curious
	public float cautiousSpeed; // Cautious movement speed
	public float alertSpeed; // Alert movement speed
	public int size;
	public Vector3[] patrolPoints; // List of patrol points
	public bool shooter;
	
	// For sound 
	public AudioClip shotSound; 
	public AudioClip giveUp;
	public AudioClip HeyYou;
	
	// Shooting Mechanics
	public float maxShotDistance = 15.0f; // maximum distance it can shoot from
	public float minShotDistance = 10.0f;  // minimum shooting distance
	public float shotAccuracy = 50; // Accuracy of shots (0 - 100%)
	public float shotDelay = 1.0f; // Time between shots
	
	
	private float lastShot; // time since last shot
	
	// TAD Mechanics
	private float TADEffectAmount = .02f;  // amount it grows/shrinks from tad
	
	// for calculating damage upon collision with player
	private float life = 1;  
	
	// for Enemy Logic
	public State state;
	private bool lostSight;
	private float lostSightTime;
	public System.DateTime stunnedTime;
	
	
	private Transform enemyPos;
	private GameObject player;
	private Transform playerPos;
	private Vector3 distPos;
	private int counter;
	private float falling;
	
	//For Location Calculations
	private CharacterController controller;
	
	// For Visualizations
	private LineRenderer lineRenderer;
	
	// For Physics Simulation and Collision
	private BoxCollider boxcollider;
	
	// For Player Attributes
	private HealthGUI healthGui;
	
	// jump speed and gravity.
	public float jumpSpeed = 8.0f;
	public float gravity = 20.0f;
	
	
	void Start () {
		// assign attributes
		if (gameObject.GetComponent<CharacterController>() == null){
			gameObject.AddComponent<CharacterController>();
		}
		
		if (gameObject.GetComponent<LineRenderer>() == null){
			gameObject.AddComponent<LineRenderer>();
		}
		
		if (gameObject.GetComponent<Rigidbody>() != null){
			Destroy(gameObject.GetComponent<Rigidbody>());
		}
		
		if (gameObject.GetComponent<BoxCollider>() != null){
			Destroy(gameObject.GetComponent<BoxCollider>());
		}
		
		controller = gameObject.GetComponent<CharacterController>();
		lineRenderer = gameObject.GetComponent<LineRenderer>();
		
		// Sound
		audio.dopplerLevel = 0;
		audio.rolloffMode = AudioRolloffMode.Logarithmic;
		audio.maxDistance = 100.0f;
		
		// For illuminating lasers
		lineRenderer.material = new Material(Shader.Find("Self-Illumin/Diffuse"));
		lineRenderer.SetVertexCount(2);
		lineRenderer.SetWidth(.1f, .1f);
		lineRenderer.SetColors(Color.red, Color.red);
		lineRenderer.material.color = Color.red;
		
			
		state = State.OBLIVIOUS;
		lostSight = false;
		gameObject.renderer.material.color = Color.green;
		counter = 0;
		player = GameObject.FindWithTag("Player");
		
		// Enemy rendering
		gameObject.renderer.material.shader = Shader.Find("Transparent/Diffuse");
		
		// player attributes
		healthGui = (HealthGUI)FindObjectOfType(typeof(HealthGUI));
			
		
	}
	
	
	// Update is called once per frame
	void Update () {
		// For laser fade
		if (Time.time - lastShot > .2f){
			lineRenderer.enabled = false;
		}
		
		// My position and the player's position
		enemyPos = gameObject.transform;
		playerPos = player.transform;
		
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
					gameObject.renderer.material.color = Color.red;
					}
			} else if(Vector3.Distance(enemyPos.position, playerPos.position) < cautiousCriteria){
				// make sure nothing is blocking said vision
				RaycastHit hit = new RaycastHit();
				bool didHit = Physics.Raycast(enemyPos.position, playerDir, out hit, cautiousCriteria);
				if (didHit && hit.collider.tag == "Player"){
					state = State.CAUTIOUS;
					gameObject.renderer.material.color = Color.yellow;
					distPos = hit.collider.transform.position;
					}
			}
			
			// if I'm close enough to a patrol point, move onto the next one.
			if (Vector3.Distance(enemyPos.position, patrolPoints[counter%size]) < 3){
				counter++;
			}
			
			// then, as long as we're still oblivious, travel to the next point.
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
			
			controller.Move( newMove*Time.deltaTime  );
			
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
					gameObject.renderer.material.color = Color.red;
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
			if(Time.time - lostSightTime > giveUpTime && lostSight){
				audio.Stop ();
				state = State.OBLIVIOUS;
				audio.clip = giveUp;
				lostSight = false;
				gameObject.renderer.material.color = Color.green;
                audio.Play ();
			}
			
			// if the enemy cannot see the player, start the clock
			if((Vector3.Distance(enemyPos.position, playerPos.position) > cautiousCriteria ||
				playerAngle > 60) && lostSight == false && state != State.OBLIVIOUS){
				lostSight = true;
				lostSightTime = Time.time;
			}
		}
		
		// Alert Mode
		else if (state == State.ALERT){
			
			// don't be scared, Enemy.  Look towards player.
			transform.LookAt( new Vector3(playerPos.position.x, transform.position.y , playerPos.position.z)  );
			
			// if you find yourself within shooting range, and you can see him well, shoot him!
			if(Vector3.Distance(enemyPos.position, playerPos.position) < maxShotDistance
				&& shooter == true && !VisionObscured() && Time.time - lastShot  > shotDelay){
				bool hit = TakeAShot(); // hit player?
				audio.Stop ();
                audio.clip = shotSound;
                audio.Play ();
				lastShot = Time.time;
				if (hit){
					healthGui.ApplyDamage ();
					}
			}
			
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
				
			// stay in shooting distance
			if(Vector3.Distance(enemyPos.position, playerPos.position) < minShotDistance
				&& shooter == true){
				newMove = new Vector3(0,0,0);
			}
			
			newMove.y = falling;
			controller.Move( newMove*Time.deltaTime );
			
			// enemy is intelligent, do not forget
			if(Vector3.Distance(enemyPos.position, playerPos.position) < cautiousCriteria
				&& playerAngle < 60){
				lostSight = false;
			} else if(Time.time - lostSightTime > giveUpTime && lostSight){
				// shit.  he forgot
				audio.Stop ();
				audio.clip = giveUp;
				audio.Play ();
				state = State.OBLIVIOUS;
				lostSight = false;
				gameObject.renderer.material.color = Color.green;
			} else if(Vector3.Distance(enemyPos.position, playerPos.position) > cautiousCriteria && !lostSight){
				// enemy must remember
				lostSight = true;
				lostSightTime = Time.time;	
			}
			
		}
		
		else if (state == State.STUNNED){
			if (System.DateTime.Now.Subtract (stunnedTime).TotalSeconds > 5){
				state = State.CAUTIOUS;
				}
			
			
			}
			
		// alpha renderer
		gameObject.renderer.material.color = new Color(gameObject.renderer.material.color.r,
				gameObject.renderer.material.color.g,
				gameObject.renderer.material.color.b,
				life);
		
	}
	
	void OnControllerColliderHit (ControllerColliderHit hit) {
		// figure out which one we've hit	
		
		if (hit.gameObject.tag == "Player" && state != State.STUNNED){
			healthGui.ApplyDamage();
			state = State.STUNNED;
			stunnedTime = System.DateTime.Now;
			}
		
		if (hit.gameObject.tag == "TADRED"){
			life -= TADEffectAmount;
			if (life <= .2f){
				healthGui.ApplyDamage();
				Destroy (gameObject);
			}
		}
		
		if (hit.gameObject.tag == "TADBLUE"){
			state = State.STUNNED;
			stunnedTime = System.DateTime.Now;	
			if (gameObject.renderer.material.color.a <= 1.0)
			{
				life += TADEffectAmount;
			}
		}
	}
	
	void OnParticleCollision(GameObject other){
		
		// figure out what has hit me.
		if(other.renderer.material.color == Color.red){
			life -= TADEffectAmount;
			if (life <= .2f){
				healthGui.ApplyDamage();
				Destroy (gameObject);
			}
			
		} else if (other.renderer.material.color == Color.blue){
			state = State.STUNNED;
			stunnedTime = System.DateTime.Now;	
			if (gameObject.renderer.material.color.a <= 1.0){
				life += TADEffectAmount;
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
	
	bool TakeAShot(){
		// substantially horrible code
		// if the shot hits, returns true.
		// for shooting stuff
		float wiggleRoom = 2.0f;
		RaycastHit hit = new RaycastHit();
		float dx = Random.Range(-1+shotAccuracy/100.0f, 1-shotAccuracy/100.0f);
		float dy = Random.Range(-1+shotAccuracy/100.0f, 1-shotAccuracy/100.0f);
		float dz = Random.Range(-1+shotAccuracy/100.0f, 1-shotAccuracy/100.0f);
		
		Vector3 randomVector = new Vector3(playerPos.position.x + (dx * wiggleRoom),
			playerPos.position.y + (dy * wiggleRoom),
			playerPos.position.z + (dz * wiggleRoom));
		Vector3 shotDir = Vector3.Normalize(randomVector - enemyPos.position);
	
		lineRenderer.SetPosition(0, enemyPos.position );
		
		float dist = Vector3.Distance(randomVector, enemyPos.position);
		
		
		if (Physics.Raycast(enemyPos.position, shotDir, out hit, dist)){
			lineRenderer.SetPosition(1, hit.point );
			lineRenderer.enabled = true;
			return hit.collider.tag == "Player";
		}
		lineRenderer.SetPosition(1,randomVector);
		lineRenderer.enabled = true;
		
		return false;
	
	}
	
	public enum State {
		OBLIVIOUS, CAUTIOUS, ALERT, STUNNED
	}
}
