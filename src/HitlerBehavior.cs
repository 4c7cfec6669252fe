/*
 * Drives a two-phase boss. In phase one it turns in place toward the player, falls under gravity
 * and drops bombs when close; particles of one colour hurt it and the other colour heals it. At
 * half health it recolours its body, plays a trainer line and starts walking toward the player,
 * and the damaging colour swaps. At zero health it makes its weapons, head and body die or drop,
 * plays a dying sound and loads the credits ten seconds later.
 */
using UnityEngine;

public class HitlerBehavior : MonoBehaviour {
	
	public enum State{
		PHASEONE,
		PHASETWO,
		DEAD
	};
	private Transform playerPos;
	public State state;
	public float speed = 0.15f;
	public float rotateVelocity = 0.5f;
	public float gravity = 20; // "set equal to ~20 for consistency with unity defaults"
	public AudioClip[] clips;
	public AudioClip dyingSound;
	public float maxHealth = 100;
	private float health = 100;
	private float falling;
	private int bombFreq;
	public GUISkin guiSkin;
	public Texture2D progressBarEmpty;
	public Texture2D progressBarMiddle;
	public Texture2D progressBarFull;
	private CharacterController controller;
	private TrainerSounds trainer;
	public AudioClip halfwayClip;
	public AudioClip defeatedClip;
	public string halfwayText;
	public string defeatedText;
	
	private float deathTime;
	
	// Use this for initialization
	void Start () {
		// Movement goes through a CharacterController and sounds through an AudioSource, so both
		// are added if absent, while any Rigidbody or BoxCollider is removed.
		if(gameObject.GetComponent<CharacterController>() == null) {
			gameObject.AddComponent<CharacterController>();
		}
	
		if(gameObject.GetComponent<AudioSource>() == null) {
			gameObject.AddComponent<AudioSource>();
		}
		
		if(gameObject.GetComponent<Rigidbody>() != null) {
			Destroy(gameObject.GetComponent<Rigidbody>());
		}
		
		if(gameObject.GetComponent<BoxCollider>() != null) {
			Destroy (gameObject.GetComponent<BoxCollider>());
		}
		
		health = maxHealth;
		controller = gameObject.GetComponent<CharacterController>();
		trainer = GameObject.FindWithTag("MainCamera").GetComponent<TrainerSounds>();
		audio.rolloffMode = AudioRolloffMode.Linear;
		audio.dopplerLevel = 0;
		
		clips = new AudioClip[0];
	}
	
	void Update() {
		playerPos = GameObject.FindWithTag("Player").transform;
		if(state == State.PHASEONE) {
			float angleToRight = Vector3.Angle(transform.right, playerPos.position - transform.position);
			float angleToLeft = Vector3.Angle(-1*transform.right, playerPos.position - transform.position);
			// Under 90 degrees from the right vector means the player is on the right, so the boss
			// turns clockwise by rotateVelocity degrees per frame, otherwise counter-clockwise.
			if(angleToRight < 90) {
				if(angleToRight > rotateVelocity) {
					transform.Rotate(0, rotateVelocity, 0);
				} else {
					transform.Rotate(0, angleToRight - rotateVelocity, 0);
				}
			} else {
				if(angleToLeft > rotateVelocity) {
					transform.Rotate(0, -rotateVelocity, 0);
				} else {
					transform.Rotate(0, -angleToLeft + rotateVelocity, 0);
				}
			}
			
			Vector3 pos = new Vector3(0, 0, 0);
			// Vertical speed grows by gravity every frame, and only this vertical part goes to
			// controller.Move, so phase one never moves the boss sideways.
			falling -= gravity * Time.deltaTime;
			pos.y = falling;
			
			controller.Move(pos * Time.deltaTime);
			float dist = Vector3.Distance(playerPos.position, transform.position);
			// bombFreq counts frames modulo 500, so a bomb drops at most once every 500 frames and
			// only while the player is within 20 units.
			if(dist <= 20 && bombFreq == 0) {
				DropBomb();
			}
			bombFreq = (bombFreq + 1) % 500;
			
			// The check runs only in phase one, so the switch, the body recolour and the trainer
			// line each happen once.
			if(health <= 50) {
				state = State.PHASETWO;
				HitlerBodyBehavior bossBody = (HitlerBodyBehavior)FindObjectOfType(typeof(HitlerBodyBehavior));
				bossBody.phaseTwo();
				
				// play a line for the trainer
				trainer.PlayClip(halfwayClip, halfwayText);
			}
		} else if(state == State.PHASETWO) {
			float angleToRight = Vector3.Angle(transform.right, playerPos.position - transform.position);
			float angleToLeft = Vector3.Angle(-1*transform.right, playerPos.position - transform.position);
			if(angleToRight < 90) {
				if(angleToRight > rotateVelocity) {
					transform.Rotate(0, rotateVelocity, 0);
				} else {
					transform.Rotate(0, angleToRight - rotateVelocity, 0);
				}
			} else {
				if(angleToLeft > rotateVelocity) {
					transform.Rotate(0, -rotateVelocity, 0);
				} else {
					transform.Rotate(0, -angleToLeft + rotateVelocity, 0);
				}
			}
			// Translate works in local space, so after turning the boss advances speed units per
			// frame along its facing; the range and interval below are 100 units and 200 frames.
			transform.Translate(speed* Vector3.forward);
			float dist = Vector3.Distance(playerPos.position, transform.position);
			if(dist <= 100 && bombFreq == 0) {
				DropBomb();
			}
			bombFreq = (bombFreq + 1) % 200;
			
			if(health <= 0) {
				state = State.DEAD;	
				Destroy(gameObject.GetComponent<CharacterController>());
				
				FlameBehavior flameTop = (FlameBehavior)FindObjectOfType(typeof(FlameBehavior));
				// Each part is found by type, so the scene must hold one of each for these calls
				// to succeed.
				flameTop.Die();
				
				FlamethrowerBehavior flameBottom = (FlamethrowerBehavior)FindObjectOfType(typeof(FlamethrowerBehavior));
				flameBottom.Drop();				
				
				GatlingGunBehavior gatlingTop = (GatlingGunBehavior)FindObjectOfType(typeof(GatlingGunBehavior));
				gatlingTop.Die();
				
				GatlingBehavior gatlingBottom = (GatlingBehavior)FindObjectOfType(typeof(GatlingBehavior));
				gatlingBottom.Drop();
				
				
				HitlerHeadBehavior bossHead = (HitlerHeadBehavior)FindObjectOfType(typeof(HitlerHeadBehavior));
				bossHead.Drop();
				
				
				HitlerBodyBehavior bossBody = (HitlerBodyBehavior)FindObjectOfType(typeof(HitlerBodyBehavior));
				bossBody.Drop();
				
				trainer.PlayClip(defeatedClip, defeatedText);
				
				audio.Stop();
				audio.clip = dyingSound;
				audio.Play();
				deathTime = Time.time;
					
			}
		}
		else if(state == State.DEAD) {
			if(Time.time - deathTime > 10) {
				Application.LoadLevel("Credits");
			}
		}
	}
	
	void OnParticleCollision(GameObject other) {
		if(other.renderer.material.HasProperty("_Color")) {
			
			// The exact material colour tells which player fired; only particles whose material
			// has a colour count.
			if(other.renderer.material.color == Color.red) {
				// player one firing (damage during phase two only)
				if(health > 0 && state == State.PHASETWO) {
					health -= .1f;
					if(clips.Length > 0 && !audio.isPlaying) {
						int ind = Random.Range(0, clips.Length);
						audio.clip = clips[ind];
						audio.Play();
					}
				}
				
				// player two firing (reset phase two damage)
				if(health > 50 && state == State.PHASEONE) {
					// In phase one, red hits heal 0.1 each while health is above 50, never beyond
					// maxHealth.
					health = Mathf.Min(health + .1f, maxHealth);
				}
				
			} else if (other.renderer.material.color == Color.blue) {
				// player two firing (damage during phase one only)
				if(health > 0 && state == State.PHASEONE) {
					health -= .1f;
					if(clips.Length > 0 && !audio.isPlaying) {
						int ind = Random.Range(0, clips.Length);
						audio.clip = clips[ind];
						audio.Play();
					}
				}
				
				// player one firing (reset phase one damage)
				if(health < 49 && state == State.PHASETWO) {
					// In phase two, blue hits heal 0.1 only below 49, so 30 becomes 30.1 but 49.5
					// is left alone.
					health += .1f;
				}
			}
		}
	}
	
	void OnGUI() {
		GUI.skin = guiSkin; 
		float width = Screen.width * .6f;
		
		
		// The bar is 60% of the screen width, centred and 50 pixels above the bottom; on a
		// 1000-pixel-wide screen it is 600 wide from x = 200.
		Vector2 barPosition = new Vector2((Screen.width/2 - (width/2)), Screen.height - 50);
		Vector2 barSize = new Vector2(width, 25);
		
		
		if(health > 0) {
			// The background bar
			GUI.DrawTexture(new Rect(barPosition.x, barPosition.y, barSize.x, barSize.y), progressBarEmpty);
			
			// The healthbar foreground
			if(health > maxHealth/2) {
				// Above half health the full texture is used, otherwise the middle one; at 40 of
				// 100 the middle bar fills 40% of the width.
				GUI.DrawTexture(new Rect(barPosition.x, barPosition.y, barSize.x * health/maxHealth, barSize.y), progressBarFull);
			} else if (health > 0) {
				GUI.DrawTexture(new Rect(barPosition.x, barPosition.y, barSize.x * health/maxHealth , barSize.y), progressBarMiddle);
			}
		}
	}
	
	void DropBomb() {
		GameObject bomb = GameObject.CreatePrimitive(PrimitiveType.Sphere);
		bomb.name = "bomb";
		// The bomb is a plain sphere placed two units behind the boss; BombBehavior and a
		// Rigidbody are added so physics drops it.
		bomb.transform.position = transform.position - 2*transform.forward;
		bomb.transform.localScale = new Vector3(2, 2, 2);
		bomb.AddComponent<BombBehavior>();
		bomb.AddComponent<Rigidbody>();
		bomb.renderer.material.color = Color.black;
	}
}
