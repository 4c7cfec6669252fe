using UnityEngine;

public class FlameBehavior : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	void OnParticleCollision(GameObject other){
		if(other.tag == "Player")
		{
			HealthGUI healthGui = (HealthGUI)FindObjectOfType(typeof(HealthGUI));
			healthGui.ApplyDamage();	
		}
	}
	public void Die(){
		Destroy(gameObject);
	}

}
