/*
 * Each unpaused frame, fires a simulated shot at the object tagged Target, draws it as a red line,
 * and damages the player through HealthGUI when the ray strikes the player. A looping sound plays
 * from Start onward, and Die destroys the object.
 */
using UnityEngine;

public class GatlingGunBehavior : MonoBehaviour
{
	// Set Up
	public AudioClip gatlingSound; 
	Transform target;
	LineRenderer lineRenderer;
	PauseMenu pausemenu;
	
	
	public float shotAccuracy = 50;
	// Use this for initialization
	void Start () 
	{
		
		if (gameObject.GetComponent<LineRenderer>() == null){
			gameObject.AddComponent<LineRenderer>();
		}
		
		// For illuminating lasers
		lineRenderer = gameObject.GetComponent<LineRenderer>();
		lineRenderer.SetVertexCount(2);
		lineRenderer.SetWidth(.1f, .1f);
		lineRenderer.SetColors(Color.red, Color.red);
		lineRenderer.material.color = Color.red;
		
		pausemenu = (PauseMenu)FindObjectOfType(typeof(PauseMenu));
		if(gameObject.GetComponent<AudioSource>() == null)
			gameObject.AddComponent<AudioSource>();
		audio.loop = true;
		audio.clip = gatlingSound;
		audio.dopplerLevel = 0.0f;
		audio.rolloffMode = AudioRolloffMode.Logarithmic;
		audio.maxDistance = 40.0f;
		audio.Play ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!pausemenu.isPaused)
		{
			target = GameObject.FindWithTag("Target").transform;
			bool didHit = TakeAShot();
			if(didHit){
				HealthGUI healthGui = (HealthGUI)FindObjectOfType(typeof(HealthGUI));
				healthGui.ApplyDamage();
			}
		}
	}
	
		
	bool TakeAShot(){
		// if the shot hits, returns true.
		// for shooting stuff
		float wiggleRoom = 5.0f;
		RaycastHit hit = new RaycastHit();
		// Each offset is drawn from plus or minus (1 - accuracy/100), so accuracy 50 gives ±0.5,
		// which wiggleRoom scales to ±2.5 units around the target; accuracy 100 aims exactly at
		// it.
		float dx = Random.Range(-1+shotAccuracy/100.0f, 1-shotAccuracy/100.0f);
		float dy = Random.Range(-1+shotAccuracy/100.0f, 1-shotAccuracy/100.0f);
		float dz = Random.Range(-1+shotAccuracy/100.0f, 1-shotAccuracy/100.0f);
	
		Vector3 randomVector = new Vector3(target.position.x + (dx * wiggleRoom),
			target.position.y + (dy * wiggleRoom),
			target.position.z + (dz * wiggleRoom));
		Vector3 shotDir = Vector3.Normalize(randomVector-gameObject.transform.position);
		lineRenderer.SetPosition(0,gameObject.transform.position +
						new Vector3(dx*2, dy*2, dz*2) );
		
		// The ray is capped at 15 units whatever the target's distance; only a player collider
		// counts as a hit, and the drawn line ends at the aimed point either way.
		if (Physics.Raycast(gameObject.transform.position, shotDir, out hit, 15)){
			lineRenderer.SetPosition(1, randomVector);
			lineRenderer.enabled = true;
			return hit.collider.tag == "Player";
		}
		lineRenderer.SetPosition(1,randomVector);
		lineRenderer.enabled = true;
		return false;
	}	
	
	public void Die(){
		Destroy(gameObject);
	}
	
}
