using UnityEngine;

public class BombBlastScript : MonoBehaviour {

	// texture of fire
	public Texture2D fire = Resources.Load ("Enemies/Images/fire0006.jpeg") as Texture2D;

	void Start () 
	{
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
