/*
 * Plays a timed credits camera sequence. Waits alternate with quarter turns: one about the right
 * axis, then three about the forward axis. The scene then returns to StartMenu, and Escape skips
 * there at any time.
 */
using UnityEngine;

public class creditsCameraManager : MonoBehaviour {

	private int state;
	private System.DateTime chkpnt;
	public int speedMultiplier;
	public float waitTime;
	
	void Start(){
		// State -1 is the first wait. chkpnt is reset at every advance, so each stage is timed
		// from its own start. The blocks are separate ifs, so a newly entered state is checked in
		// the same frame.
		state = -1;
		chkpnt = System.DateTime.Now;
	}
	
	void Update() {
		
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			Application.LoadLevel("StartMenu");
		}
		
		if (state == -1) 
		{
			if (System.DateTime.Now.Subtract (chkpnt).TotalSeconds > waitTime) 
			{
				state ++;
				chkpnt = System.DateTime.Now;
			}
		}
		
		if (state == 0) 
		{
			gameObject.transform.Rotate(Vector3.right*Time.deltaTime*speedMultiplier);
			// Rotation runs at speedMultiplier degrees per second, so lasting 90/speedMultiplier
			// seconds gives about 90 degrees: with 10, it turns 10 degrees a second for 9 seconds.
			// With 0 the limit is infinite and this state never ends.
			if (System.DateTime.Now.Subtract (chkpnt).TotalSeconds > 90f/speedMultiplier) 
			{
				state ++;
				chkpnt = System.DateTime.Now;
			}
		}
		
		if (state == 1) 
		{
			if (System.DateTime.Now.Subtract (chkpnt).TotalSeconds > waitTime) 
			{
				state ++;
				chkpnt = System.DateTime.Now;
			}
		}
		
		if (state == 2)
		{
			gameObject.transform.Rotate(Vector3.forward*Time.deltaTime*speedMultiplier);
			if (System.DateTime.Now.Subtract (chkpnt).TotalSeconds > 89.25f/speedMultiplier) 
			{
				state ++;
				chkpnt = System.DateTime.Now;
			}
		}
		
		if (state == 3) 
		{
			if (System.DateTime.Now.Subtract (chkpnt).TotalSeconds > waitTime) 
			{
				state ++;
				chkpnt = System.DateTime.Now;
			}
		}
		
		if (state == 4)
		{
			gameObject.transform.Rotate(Vector3.forward*Time.deltaTime*speedMultiplier);
			if (System.DateTime.Now.Subtract (chkpnt).TotalSeconds > 89.5f/speedMultiplier) 
			{
				state ++;
				chkpnt = System.DateTime.Now;
			}
		}
		
		if (state == 5) 
		{
			if (System.DateTime.Now.Subtract (chkpnt).TotalSeconds > waitTime) 
			{
				state ++;
				chkpnt = System.DateTime.Now;
			}
		}
		
		if (state == 6)
		{
			gameObject.transform.Rotate(Vector3.forward*Time.deltaTime*speedMultiplier);
			if (System.DateTime.Now.Subtract (chkpnt).TotalSeconds > 89.5f/speedMultiplier) 
			{
				state ++;
				chkpnt = System.DateTime.Now;
			}
		}
		
		
		if (state == 7) 
		{
			if (System.DateTime.Now.Subtract (chkpnt).TotalSeconds > waitTime) 
			{
				state ++;
				chkpnt = System.DateTime.Now;
			}
		}
		
		if (state == 8) 
		{
			Application.LoadLevel("StartMenu");
		}
	}	
}
