/*
 * Loads FENVIVIKSplash once waitTime seconds of wall-clock time pass after this component is
 * created.
 */
using UnityEngine;

public class SplashScreen1 : MonoBehaviour {

	private System.DateTime start = System.DateTime.Now;
	public float waitTime;

	void Start(){
	}

	void Update() {

		if (System.DateTime.Now.Subtract (start).TotalSeconds >= waitTime) 
		{
			Application.LoadLevel("FENVIVIKSplash");
		}
	}	
}
