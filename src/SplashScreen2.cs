/*
 * Loads StartMenu once waitTime seconds of wall-clock time pass after this component is created.
 */
using UnityEngine;
using System;

public class SplashScreen2 : MonoBehaviour {
	
	private DateTime start = DateTime.Now;
	public float waitTime;
	
	void Start(){
	}
	
	void Update() {

		if (System.DateTime.Now.Subtract (start).TotalSeconds >= waitTime)
		{
			Application.LoadLevel("StartMenu");
		}
	}	
}
