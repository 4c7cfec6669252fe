/*
 * Turns its sphere into a black trigger that calls HealthGUI.ApplyDamage each time a Player-tagged
 * collider enters it.
 */
using UnityEngine;

public class BombBlastScript : MonoBehaviour {

	// texture of fire
	public Texture2D fire;

	void Start () 
	{
		fire = Resources.Load ("Enemies/Images/fire0006") as Texture2D;
		collider.isTrigger = true;
		gameObject.renderer.material.color = Color.black;
	}
	
	void Update () 
	{

	}

	void OnTriggerEnter(Collider hit)
	{
		if(hit.gameObject.tag=="Player")
		{
			HealthGUI health = (HealthGUI) FindObjectOfType(typeof(HealthGUI));
			health.ApplyDamage();
		}
	}
	

}
