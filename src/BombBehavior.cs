/*
 * Spawns a growing blast sphere that follows this object. After a 50-frame countdown the sphere
 * grows each unpaused frame until it is over 30 units wide. It then lasts 50 more frames before
 * both objects are destroyed.
 */
using UnityEngine;

public class BombBehavior : MonoBehaviour {

	private GameObject blastRadius;
	private float radius;
	private int timer, life;
	private bool isPaused;

	void Start(){
		blastRadius = GameObject.CreatePrimitive(PrimitiveType.Sphere);
		blastRadius.name = "Bombblast";
		blastRadius.AddComponent<BombBlastScript>();
		blastRadius.AddComponent<Rigidbody>();
		blastRadius.GetComponent<Rigidbody>().rigidbody.isKinematic = true;
		radius = 0.01f;
		blastRadius.transform.localScale = new Vector3(radius, radius, radius);
		timer = 50;
		life = 50;

		// The camera gets a controller if it has none, so the lookup below always finds one to
		// exclude.
		if (Camera.main.gameObject.GetComponent<CharacterController> () == null) {
			Camera.main.gameObject.AddComponent<CharacterController> ();
		}

		// Ignore the character controller on collision
		CharacterController character_controller = Camera.main.GetComponent<CharacterController>();
		SphereCollider sphere_coll = gameObject.GetComponent<SphereCollider> ();
		Physics.IgnoreCollision (sphere_coll, character_controller, true);

	}

	void Update(){
		if (Input.GetKeyDown("escape") && isPaused == false) 
		{
			isPaused = true;
		} 
		else if (Input.GetKeyDown("escape") && isPaused == true) 
		{
			isPaused = false;
		}
		
		// Don't do anything if the game is paused
		if(isPaused == false)
		{
			blastRadius.transform.position = transform.position;
			
			// The step grows each frame: radius 0.02 adds 0.02, then 0.03, then 0.04, so the scale
			// goes 0.01, 0.03, 0.06, 0.10 and speeds up.
			if (blastRadius.transform.localScale.x < 30 && timer <= 0) 
			{
				radius += 0.01f;
				blastRadius.transform.localScale += new Vector3(radius, radius, radius);
			}
			else
			{
				timer--;
			}
			
			if (blastRadius.transform.localScale.x > 30) 
			{
				life--;
			}

			if (life <= 0) 
			{
				Destroy(blastRadius);
				Destroy(gameObject);
			}
		}
	}
}
