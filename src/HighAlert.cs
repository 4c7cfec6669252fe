/*
 * Runs a timed alarm. Alert starts a siren, moves two extra enemies to the doorways nearest the
 * player and puts every guard in the alert state. Update then flashes the light until alertLength
 * seconds have passed since the last Alert. After that it turns the light off, sends the extra
 * enemies back to fixed positions and stops the siren. Start picks the doorway list by scene name,
 * and the spawned flag keeps the extras in place until the alarm ends.
 */
using UnityEngine;

public class HighAlert : MonoBehaviour {

	private bool on;
	private float startTime;
	private EnemyBehavior[] behaviors;
	private GameObject[] extraEnemies;
	private Vector3[] doorways;
	private Vector3[] Manhattan = {new Vector3(102,1,166), new Vector3(150,1,221), new Vector3(162, 1, 290), new Vector3(103, 1, 335),
								   new Vector3(-82, 1, 235), new Vector3(-84, 1, 186), new Vector3(-56, 1, 93), new Vector3(5, 1, 30)};
	private Vector3[] Tutorial = {new Vector3(25, 3, -60), new Vector3(-42, 3, -60)};
	private bool spawned;
	public float alertLength = 20;
	
	// Use this for initialization
	void Start () {
		on = false;
		audio.dopplerLevel = 0;
		
		behaviors = (EnemyBehavior[])FindObjectsOfType(typeof(EnemyBehavior));
		extraEnemies = GameObject.FindGameObjectsWithTag("ExtraEnemy");
		if(Application.loadedLevelName == "ManhattanStage-Level1") { doorways = Manhattan; }
		else if(Application.loadedLevelName == "TutorialStage") { doorways = Tutorial; }
	}
	
	// Update is called once per frame
	void Update () {
		if(on) {
			if(Time.time - startTime < alertLength) {
				flashLights();
			}
			else {
				light.intensity = 0;
				destroySpawnedEnemies();
				audio.Stop();
				on = false;
			}
		}
		
	}
	
	public void Alert() {
		if(!on) {
			audio.Play();
			spawnEnemies();
			alertGuards();	
		}
		startTime = Time.time; // extend the alert length if it goes off again
		on = true;
	}
	
	private void spawnEnemies() {
		int i = 0, closest = 0, snd = 0;
		float closestDist = 10000, sndClosestDist = 10000;
		Vector3 playerPos = GameObject.FindGameObjectWithTag("Player").transform.position;
		
		if(!spawned) {
			foreach(Vector3 doorway in doorways) {
				float dist = Vector3.Distance(playerPos, doorway);
				// Tracks the nearest and second-nearest doorway in one pass: distances 30, 10, 20
				// end with closest = 1 and snd = 2.
				if(dist < closestDist) {
					snd = closest;
					sndClosestDist = closestDist;
					closest = i;
					closestDist = dist;
				}
				else if(dist < sndClosestDist) {
					sndClosestDist = dist;
					snd = i;
				}
				i++;
			}
			extraEnemies[0].transform.position = doorways[closest];
			extraEnemies[1].transform.position = doorways[snd];
			
			spawned = true;
		}
	}
	
	private void flashLights() {
		if(on) {
			// Odd whole elapsed seconds brighten the light by 0.002 per frame and even ones dim
			// it, giving a slow pulse.
			if((int)(Time.time - startTime) % 2 == 1) {
				light.intensity += 2*(1/1000f);	
			} else {
				light.intensity -= 2*(1/1000f);
			}
		}
	}
	
	private void alertGuards() {
		foreach(EnemyBehavior behavior in behaviors) {
			behavior.state = EnemyBehavior.State.ALERT;
			behavior.renderer.material.color = Color.red;
			// Runs only when an alarm starts, so each start adds five more to every guard's
			// giveUpTime.
			behavior.giveUpTime += 5;
		}
	}
	
	private void destroySpawnedEnemies() {
		extraEnemies[0].transform.position = new Vector3(-203,1,371);
		extraEnemies[1].transform.position = new Vector3(-223,1,287);
		spawned = false;
	}
}
