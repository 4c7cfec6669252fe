using UnityEngine;
using System;

public class BoxedEnemyBehavior : MonoBehaviour {

	// Public Variables
	public float giveUpTime = 2;
	public float alertCriteria = 10;
	public float cautiousCriteria = 15;
	public float cautiousSpeed = 5;
	public float alertSpeed = 9;
	public float turnSpeed = 1.5f;
	public int size = 2;
	public float jumpSpeed = 8;
	public float gravity = 20;
	public float maxShotDistance = 15;
	public float minShotDistance = 10;
	public float shotAccuracy = 50;
	public float shotDelay = 1;
	public bool shooter;
	public float reachableXSpan = 20;
	float TADEffectAmount = 0.02f;
	public float reachableZSpan = 20;
	public enum State {OBLIVIOUS, CAUTIOUS, ALERT, STUNNED};
	public State state;

	// Sounds
	public AudioClip shotSound;
	public AudioClip giveUp;
	public AudioClip HeyYou;

	// Components
	Transform enemyPos;
	GameObject player;
	Transform playerPos;
	Vector3 distPos;
	CharacterController controller;
	LineRenderer lineRenderer;
	float falling;
	float lastShot;
	BoxCollider boxcollider;
	bool lostSight;
	float lostSightTime;
	float life = 1.0f;
	public DateTime stunnedTime;
	Vector3 targetPoint;
	HealthGUI healthGui;
	Vector3 startingPos;

	// Functions
	void Start () 
	{
		// Adding necessary components and removing unnecessary ones
		if(gameObject.GetComponent<CharacterController>() == null)
		{
			gameObject.AddComponent<CharacterController>();
		}
		if(gameObject.GetComponent<LineRenderer>() == null)
		{
			gameObject.AddComponent<LineRenderer>();
		}
		if(gameObject.GetComponent<Rigidbody>() != null)
		{
			Destroy(gameObject.GetComponent<Rigidbody>());
		}
		if(gameObject.GetComponent<BoxCollider>() != null)
		{
			Destroy(gameObject.GetComponent<BoxCollider>());
		}

		// Setting components
		controller = gameObject.GetComponent<CharacterController>();
		lineRenderer = gameObject.GetComponent<LineRenderer>();

		// Sound settings
		audio.dopplerLevel = 0f;
		audio.rolloffMode = AudioRolloffMode.Linear;
		audio.maxDistance = 100;

		// Laser settings
		lineRenderer.material = new Material(Shader.Find("Self-Illumin/Diffuse"));
		lineRenderer.SetVertexCount(2);
		lineRenderer.SetWidth(0.1f, 0.1f);
		lineRenderer.SetColors(Color.red, Color.red);
		lineRenderer.material.color = Color.red;

		// Starting state
		state = State.OBLIVIOUS;
		lostSight = false;
		gameObject.renderer.material.color = Color.green;
		player = GameObject.FindWithTag ("Player");

		// Starting position
		startingPos = transform.position;

		// Moving around instead of standing still
		targetPoint = new Vector3(UnityEngine.Random.Range(startingPos.x-reachableXSpan, startingPos.x+reachableXSpan), 0, 
		                          UnityEngine.Random.Range(startingPos.z-reachableZSpan, startingPos.z+reachableZSpan));

		// Transparency
		gameObject.renderer.material.shader = Shader.Find("Transparent/Diffuse");

		healthGui = (HealthGUI) FindObjectOfType(typeof(HealthGUI));
	}
	
	void Update () 
	{
		// Draw the area in which the enemies can move
		Vector3 point1 = new Vector3(startingPos.x + reachableXSpan, startingPos.y + 2, startingPos.z + reachableZSpan);
		Vector3 point2 = new Vector3(startingPos.x + reachableXSpan, startingPos.y + 2, startingPos.z - reachableZSpan);
		Vector3 point3 = new Vector3(startingPos.x - reachableXSpan, startingPos.y + 2, startingPos.z - reachableZSpan);
		Vector3 point4 = new Vector3(startingPos.x - reachableXSpan, startingPos.y + 2, startingPos.z + reachableZSpan);

		Debug.DrawLine(point1, point2);
		Debug.DrawLine(point2, point3);
		Debug.DrawLine(point3, point4);
		Debug.DrawLine(point4, point1);

		// Turning off shooting when laser has been on for a while
		if (Time.time - lastShot > 0.2f)
		{
			lineRenderer.enabled = false;
		}

		// Finding the enemy's position and state
		enemyPos = gameObject.transform;

		// Finding the player's position
		playerPos = player.transform;

		// Finding the direction of the player to the enemy
		Vector3 playerDir = Vector3.Normalize (playerPos.position - enemyPos.position);
		
		// Finding the angle between the player and the enemy
		float angle = Vector3.Angle ((enemyPos.forward), playerDir);

		// No fall builds up while standing on the ground
		if(controller.isGrounded)
		{
			falling = 0;
		}

		// Making decisions based on the enemy state
		if(state == State.OBLIVIOUS)
		{	
			// Checking if the player is in alert criteria
			if (Vector3.Distance(enemyPos.position, playerPos.position) < alertCriteria && angle < 60)
			{
				RaycastHit hit;
				hit = new RaycastHit();
				bool isHit = Physics.Raycast(enemyPos.position, playerDir, out hit, alertCriteria);
				if(isHit && hit.collider.tag == "Player")
				{
					audio.Stop();
					audio.clip = HeyYou;
					audio.Play();
					state = State.ALERT;
					gameObject.renderer.material.color = Color.red;
				}
			}
			// Checking if the player is in caution criteria
			else if(Vector3.Distance(enemyPos.position, playerPos.position) < cautiousCriteria)
			{
				RaycastHit hit;
				hit = new RaycastHit();
				bool isHit = Physics.Raycast(enemyPos.position, playerDir, out hit, cautiousCriteria);
				if(isHit)
				{
					if(hit.collider.tag == "Player")
					{
						state = State.CAUTIOUS;
						gameObject.renderer.material.color = Color.yellow;
						distPos = hit.collider.transform.position;
					}
				}
			}

			// Set a new random target once the current target is reached
			if(Vector3.Distance(new Vector3(targetPoint.x,0,targetPoint.z), new Vector3(transform.position.x,0,transform.position.z)) < 5)
			{
				targetPoint = new Vector3(UnityEngine.Random.Range(startingPos.x-reachableXSpan, startingPos.x+reachableXSpan), 0, 
				                          UnityEngine.Random.Range(startingPos.z-reachableZSpan, startingPos.z+reachableZSpan));
			}

			// Move towards the random target point, if it is still oblivious
			if(state == State.OBLIVIOUS)
			{
				float angleToRight = Vector3.Angle((transform.right), targetPoint - transform.position);
				float angleToLeft = Vector3.Angle((-1)*transform.right, targetPoint - transform.position);
				if(angleToRight < 90)
				{
					if(angleToRight > turnSpeed)
					{
						transform.Rotate(0, (turnSpeed), 0);
					}
					else
					{
						transform.Rotate(0,(angleToRight-turnSpeed),0);
					}
				}
				else
				{
					if(angleToLeft > turnSpeed)
					{
						transform.Rotate(0, -(turnSpeed), 0);
					}
					else
					{
						transform.Rotate(0,-(angleToLeft-turnSpeed), 0);
					}
				}

				// Moving you enemy
				Vector3 newVel = new Vector3(transform.forward.x, 0, transform.forward.z);
				newVel = newVel * cautiousSpeed;
				falling -= gravity * Time.deltaTime;
				newVel.y = falling;
				controller.Move(newVel * Time.deltaTime);
			}

		}
		else if(state == State.CAUTIOUS)
		{	
			// Turn towards the last seen position of the player
			Vector3 newPos = new Vector3(distPos.x,transform.position.y,distPos.z);
			float angleToRight = Vector3.Angle((transform.right), newPos - transform.position);
			float angleToLeft = Vector3.Angle((-1)*transform.right, newPos - transform.position);
			if(angleToRight < 90)
			{
				if(angleToRight > turnSpeed)
				{
					transform.Rotate(0, (turnSpeed), 0);
				}
				else
				{
					transform.Rotate(0,(angleToRight-turnSpeed),0);
				}
			}
			else
			{
				if(angleToLeft > turnSpeed)
				{
					transform.Rotate(0, -(turnSpeed), 0);
				}
				else
				{
					transform.Rotate(0,-(angleToLeft-turnSpeed), 0);
				}
			}

			// Turning and moving you enemy
			Vector3 newVel = new Vector3(transform.forward.x, 0, transform.forward.z);
			newVel = newVel * cautiousSpeed;
			falling -= gravity * Time.deltaTime;
			newVel.y = falling;
			controller.Move(newVel * Time.deltaTime);

			// Checking if the player is in alert criteria
			if(Vector3.Distance(enemyPos.position, playerPos.position) < alertCriteria && angle < 45)
			{
				RaycastHit hit;
				hit = new RaycastHit();
				bool isHit = Physics.Raycast(enemyPos.position, playerDir, out hit, cautiousCriteria);
				if(isHit)
				{
					if(hit.collider.tag == "Player")
					{
						audio.Stop();
						audio.clip = HeyYou;
						audio.Play();
						lostSight = false;
						state = State.ALERT;
						gameObject.renderer.material.color = Color.red;
					}
				}
			}
			// Checking if the player is in caution criteria
			else if(Vector3.Distance(enemyPos.position, playerPos.position) < cautiousCriteria && angle < 60)
			{
				RaycastHit hit;
				hit = new RaycastHit();
				bool isHit = Physics.Raycast(enemyPos.position, playerDir, out hit, cautiousCriteria);
				if(isHit)
				{
					if(hit.collider.tag == "Player")
					{
						distPos = hit.collider.transform.position;
					}
				}
			}

			// Checking if the player is lost out of sight and the time limit is exceeded
			if(Time.time - lostSightTime > giveUpTime && lostSight)
			{
				audio.Stop ();
				state = State.OBLIVIOUS;
				audio.clip = giveUp;
				lostSight = false;
				gameObject.renderer.material.color = Color.green;
				audio.Play ();
			}

			// Player out of cautions criteria for the first time
			if(Vector3.Distance(enemyPos.position, playerPos.position) > cautiousCriteria  && lostSight == false && state != State.OBLIVIOUS)
			{
				lostSight = true;
				lostSightTime = Time.time;
			}
		}
		else if(state == State.ALERT)
		{
			// Shoot only if we can see the player without obstruction
			if(Vector3.Distance(enemyPos.position, playerPos.position) < maxShotDistance && shooter 
			                 && !VisionObscured() && Time.time - lastShot > shotDelay)
			{
					// Play the shot firing
					bool didHit = TakeAShot();
					audio.Stop();
					audio.clip = shotSound;
					audio.Play();
					lastShot = Time.time;
					if(didHit)
					{
						healthGui.ApplyDamage();
					}
			}

			// Turn towards player
			float angleToRight = Vector3.Angle((transform.right), playerPos.position - transform.position);
			float angleToLeft = Vector3.Angle((-1)*transform.right, playerPos.position - transform.position);
			if(angleToRight < 90)
			{
				if(angleToRight > turnSpeed)
				{
					transform.Rotate(0, (turnSpeed), 0);
				}
				else
				{
					transform.Rotate(0,(angleToRight-turnSpeed),0);
				}
			}
			else
			{
				if(angleToLeft > turnSpeed)
				{
					transform.Rotate(0, -(turnSpeed), 0);
				}
				else
				{
					transform.Rotate(0,-(angleToLeft-turnSpeed), 0);
				}
			}
			
			// Turning and moving you enemy
			Vector3 newVel = new Vector3(transform.forward.x, 0, transform.forward.z);
			newVel = newVel * alertSpeed;

			// Jumping
			if(playerPos.position.y - transform.position.y > 1 && VisionObscured() && controller.isGrounded)
			{
				falling = jumpSpeed;
			}

			// Applying gravity
			falling -= gravity * Time.deltaTime;

			// Stop moving if too close and able to shoot
			if(Vector3.Distance(enemyPos.position, playerPos.position) < minShotDistance && shooter)
			{
				newVel = new Vector3(0, 0, 0);
			}

			// Apply changes
			newVel.y = falling;
			controller.Move(newVel * Time.deltaTime);

			// Checking if the player is in cautious criteria
			if(Vector3.Distance(enemyPos.position, playerPos.position) < cautiousCriteria && angle < 60)
			{
				lostSight = false;
			}
			// Checking if the player is lost out of sight and the time limit is exceeded
			else if(Time.time - lostSightTime > giveUpTime && lostSight)
			{
				audio.Stop ();
				audio.clip = giveUp;
				audio.Play ();
				state = State.OBLIVIOUS;
				lostSight = false;
				gameObject.renderer.material.color = Color.green;
			}
			// Player out of cautions criteria for the first time
			else if(Vector3.Distance(enemyPos.position, playerPos.position) > cautiousCriteria && lostSight == false)
			{
				lostSight = true;
				lostSightTime = Time.time;
			}
		}
		else if(state == State.STUNNED)
		{
			// Enemy remains stunned for five seconds and then becomes cautious
			if(DateTime.Now.Subtract(stunnedTime).TotalSeconds > 5){ state = State.CAUTIOUS; }
		}
		gameObject.renderer.material.color = new Color(gameObject.renderer.material.color.r, gameObject.renderer.material.color.g, gameObject.renderer.material.color.b, life);
	}
	
	void OnControllerColliderHit(ControllerColliderHit hit) {
		// If the colider was the player and the enemy is big enough then stun him and damage the player
		if (hit.gameObject.tag == "Player") {
			if (transform.localScale.x > 0.75f) {
				if (transform.localScale.x < 1.5f && state != State.STUNNED)
				{
					healthGui.ApplyDamage();
					state = State.STUNNED;
					stunnedTime = DateTime.Now;
				}
			}
		}
		// RED TAD collision detection
		if (hit.gameObject.tag == "TADRED") 
		{
			life -= TADEffectAmount;
			if(life <= 0.2f)
			{
				healthGui.ApplyDamage();
				Destroy(gameObject);
			}
		}
		// BLUE TAD collision detection
		if(hit.gameObject.tag == "TADBLUE")
		{
			state = State.STUNNED;
			stunnedTime = DateTime.Now;
			if(gameObject.renderer.material.color.a <= 1)
			{
				life += TADEffectAmount;
			}
		}
	}

	void OnParticleCollision(GameObject other) {
		// Stun enemies for being hit by TAD
		state = State.STUNNED;
		stunnedTime = DateTime.Now;

		// RED TAD collision detection
		if(other.renderer.material.color == Color.red)
		{
			life -= TADEffectAmount;
			if(life <= 0.2f)
			{
				healthGui.ApplyDamage();
				Destroy(gameObject);
			}
		}
		// BLUE TAD collision detection
		else if(other.renderer.material.color == Color.blue)
		{
			state = State.STUNNED;
			stunnedTime = DateTime.Now;
			if(gameObject.renderer.material.color.a <= 1)
			{
				life += TADEffectAmount;
			}
		}
	}

	bool VisionObscured()
	{
		RaycastHit hit;
		hit = new RaycastHit();
		Vector3 playerDirection = Vector3.Normalize (playerPos.position - enemyPos.position);
		float distance = Vector3.Distance (playerPos.position, enemyPos.position);
		bool isHit = Physics.Raycast (enemyPos.position, playerDirection, out hit, distance);
		return isHit && hit.collider.tag != "Player";
	}

	bool TakeAShot()
	{
		float shotRange = 2;
		RaycastHit hit;
		hit = new RaycastHit();

		// Generate a random number for shot accuracy
		float randX = UnityEngine.Random.Range(-1+shotAccuracy/100, 1-shotAccuracy/100);
		float randY = UnityEngine.Random.Range(-1+shotAccuracy/100, 1-shotAccuracy/100);
		float randZ = UnityEngine.Random.Range(-1+shotAccuracy/100, 1-shotAccuracy/100);
		Vector3 targetPos = new Vector3(playerPos.position.x + randX*shotRange, playerPos.position.y + randY*shotRange, playerPos.position.z + randZ*shotRange);

		// Get the direction at which the shot goes
		Vector3 shotDir = Vector3.Normalize (targetPos - enemyPos.position);

		// Firing and drawing the laser
		lineRenderer.SetPosition(0, enemyPos.position);
		float distance = Vector3.Distance (targetPos, enemyPos.position);
		if (Physics.Raycast (enemyPos.position, shotDir, out hit, distance)) 
		{
			lineRenderer.SetPosition(1, hit.point);
			lineRenderer.enabled = true;

			// Checking if the shot hit the player
			return hit.collider.tag == "Player";
		}
		lineRenderer.SetPosition(1, targetPos);
		lineRenderer.enabled = true;
		return false;
	}
}
