/*
 * Drives two beams from the mouse: holding the left button fires the red beam at beams[0], and
 * holding the right button fires the blue beam at beams[1]. A beam starts only while the game is
 * not paused and the other beam is off. Start makes sure an AudioSource exists, gives it a looping
 * clip, tints and silences every child particle emitter, and switches both lights off. Each frame,
 * Update turns mouse presses and releases into the redOn and blueOn flags and starts or stops the
 * shared sound. It then applies each flag to that beam's line renderer, emitters and light.
 */
using UnityEngine;

public class TADController : MonoBehaviour {

	public Transform TAD;
	public Transform[] beams;
	ParticleEmitter[] particlesR;
	ParticleEmitter[] particlesB;
	public Light tadLightR;
	public Light tadLightB;
	public AudioClip pew;
	bool redOn;
	bool blueOn;
	PauseMenu pausemenu;
	// Use this for initialization
	void Start () {
		if(gameObject.GetComponent<AudioSource>()==null)
		{
			gameObject.AddComponent<AudioSource>();
		}
		audio.dopplerLevel = 0;
		audio.loop = true;
		audio.clip = pew;
		audio.rolloffMode = AudioRolloffMode.Linear;
		redOn = false;
		blueOn = false;
		// Update reads isPaused every frame, so a PauseMenu must exist in the scene.
		pausemenu = (PauseMenu)FindObjectOfType (typeof(PauseMenu));
		TAD = gameObject.GetComponent<Transform> ();
		// beams needs at least two entries: index 0 is the red beam and index 1 the blue one.
		particlesR = beams[0].GetComponentsInChildren<ParticleEmitter>();
		particlesB = beams[1].GetComponentsInChildren<ParticleEmitter>();
		foreach(ParticleEmitter pR in particlesR)
		{
			pR.renderer.material.color = Color.red;
			pR.emit = false;
		}
		foreach(ParticleEmitter pB in particlesB)
		{
			pB.renderer.material.color = Color.blue;
			pB.emit = false;
		}
		tadLightR.enabled = false;
		tadLightB.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		// The !blueOn and !redOn checks keep only one beam active at a time. Both beams share one
		// AudioSource, so releasing either button stops the sound.
		if(Input.GetMouseButtonDown(0)&&!pausemenu.isPaused&&!blueOn)
		{
			redOn = true;
			audio.Play();
		}
		if(Input.GetMouseButtonUp(0))
		{
			redOn = false;
			audio.Stop();
		}
		if(Input.GetMouseButtonDown(1)&&!pausemenu.isPaused&&!redOn)
		{
			blueOn = true;
			audio.Play();
		}
		if(Input.GetMouseButtonUp(1))
		{
			blueOn = false;
			audio.Stop();
		}
		if(redOn)
		{
			tadLightR.color = Color.red;
			beams[0].GetComponent<LineRenderer>().enabled = true;
			foreach(ParticleEmitter pR in particlesR)
			{
				pR.renderer.material.color = Color.red;
				pR.emit = true;
			}
			tadLightR.enabled = true;
		}
		else
		{
			// Each live particle's energy is set to zero and the array is written back, which
			// removes particles already in flight so the beam vanishes at once instead of fading.
			foreach(ParticleEmitter pR in particlesR)
			{
				pR.emit = false;
				Particle[] redShots = pR.particles;
				for(int i = 0; i<redShots.Length;i++)
				{
					redShots[i].energy = 0;
				}
				pR.particles = redShots;
			}
			beams[0].GetComponent<LineRenderer>().enabled = false;
			beams[0].GetComponent<CapsuleCollider>().enabled = false;
			tadLightR.enabled = false;
		}
		if(blueOn)
		{
			tadLightB.color = Color.blue;
			beams[1].GetComponent<LineRenderer>().enabled = true;
			foreach(ParticleEmitter pB in particlesB)
			{
				pB.renderer.material.color = Color.blue;
				pB.emit = true;
			}
			tadLightB.enabled = true;
		}
		else
		{
			foreach(ParticleEmitter pB in particlesB)
			{
				pB.emit = false;
				Particle[] blueShots = pB.particles;
				for(int i = 0; i<blueShots.Length;i++)
				{
					blueShots[i].energy = 0;
				}
				pB.particles = blueShots;
			}
			beams[1].GetComponent<LineRenderer>().enabled = false;
			beams[1].GetComponent<CapsuleCollider>().enabled = false;
			tadLightB.enabled = false;
		}
	}
}
