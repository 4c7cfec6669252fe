using UnityEngine;

public class HealthGUI : MonoBehaviour {
	
	public int maxHealth = 5;
	public int health;
	private MainCharacterController playerController;
	
	// Use this for initialization
	void Start () {
		health = maxHealth;
		playerController = GameObject.FindGameObjectWithTag("Player").GetComponent<MainCharacterController>();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	// Apply damage
	public void ApplyDamage() {
		if(playerController.isVulnerable()) {
			playerController.injure();
			health -= 1;
			if(health == 0) {
				Screen.showCursor = true;
				Application.LoadLevel("GameOver");
			}
		}
	}	
}
