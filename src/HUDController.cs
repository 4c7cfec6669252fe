/*
 * Draws the player portrait and a health bar each GUI pass, reading health and maxHealth from the
 * scene's HealthGUI component, whose ApplyDamage lowers health.
 */
using UnityEngine;

public class HUDController : MonoBehaviour {
	public Texture2D portrait;
	public Texture2D healthBar;
	public Texture2D midHealthBar;
	public Texture2D lowHealthBar;
	public Texture2D emptyHealthBar;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnGUI() {		
		Vector2 barSize = new Vector2(200, 25);
		
		
		// The player portrait
		GUI.Label (new Rect (0, 0, 100, 100), portrait);
		
		HealthGUI health = (HealthGUI)FindObjectOfType(typeof(HealthGUI));
		
		// The background bar
		GUI.DrawTexture(new Rect(100, 25, barSize.x, barSize.y), emptyHealthBar);
		
		// The healthbar foreground
		if(((float)health.health/health.maxHealth) > .5) {
			// The health ratio picks the texture: above 0.5 full, above 0.2 mid, else low. At 3 of
			// 5 the bar is 120 of 200 pixels; at 1 of 5 the low texture is 40 wide.
			GUI.DrawTexture(new Rect(100, 25, barSize.x * health.health/health.maxHealth, barSize.y), healthBar);
		} else if(((float)health.health/health.maxHealth) > .2f){
			GUI.DrawTexture(new Rect(100, 25, barSize.x * health.health/health.maxHealth, barSize.y), midHealthBar);
		} else {
			GUI.DrawTexture(new Rect(100, 25, barSize.x * health.health/health.maxHealth, barSize.y), lowHealthBar);
		}
	}
}
