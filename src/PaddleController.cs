/*
 * Reads held keys each frame and moves the object on Y and Z, keeping X at its starting value.
 * Start caches the start position in x, y and z. Update changes y and z, clamps them, then writes
 * all three back to transform.position. Because the cached values are written every frame, any
 * other change to this object's position is overwritten on the next Update. A player value other
 * than 1 or 2 reads no keys and holds the paddle still.
 */
using UnityEngine;

// This script will move a paddle in 2D space (Y and Z axis).
// Put this script on a box

public class PaddleController : MonoBehaviour 
{
	// Which player the paddle belongs to (player one or player two)
	public int player;
	// X position
	private float x;
	// Y position
	private float y;
	// Z position
	private float z;
	// This is like saying "float speed = 0.5;", but you can change it

	// inside the inspector to the speed of your choosing

	public float speed = 0.5f;
	
	// This runs when the scene first starts.
	// It sets the initial position of the Paddle
	void Start () 
	{
		// Set initial x position
		x = transform.position.x;

		// Set initial y position
		y = transform.position.y;

		// Set initial z position
		z = transform.position.z;
	}
	
	// This runs once a frame.
	// Our logic will be placed in here
	void Update () 
	{
		// Player one controls
		if(player == 1)
		{
			// If we want the paddle to move left, on the Z axis
			if(Input.GetKey(KeyCode.A))
			{
				// We minus Z since to move left, we need to go negative Z
				z -= speed;
				
				// Make sure the paddle does not fall off the side of the map
				if(z < -25)
				{ 
					// The step happens before the clamp, so z lands exactly on the limit: at z =
					// -24.8 with speed 0.5, the step gives -25.3, which is set back to -25.
					z = -25;
				}
				
			}
			
			// What if the S Key is pressed? The S Key is down.
			if(Input.GetKey(KeyCode.S))
			{
				// Since we are moving down, we minus Y
				y -= speed; 
			
				// The lowest the paddle can go is 4 on the Y axis
				if(y < 4)
				{ 
					y = 4;
				}
			}
			
			// What if the D Key is pressed? The D Key is Right.
			if(Input.GetKey(KeyCode.D))
			{
				// Since we are moving to the Right, we need to go positive, we add Z
				z += speed; 
				
				// Makre sure we do not go over 25 on the Z axis, where we fall off the map.
				if(z > 25)
				{ 
					z = 25;
				}
			}
			
			// What if the W Key is pressed? The W Key is Up.
			if(Input.GetKey(KeyCode.W))
			{
				// Since we are moving up, we add Y
				y += speed; 
				
				// Make sure the Paddle does not go too high at Y level 16
				if(y > 16)
				{ 
					// Each key is checked on its own, so two keys can move the paddle diagonally
					// in one frame. Holding S and W together cancels out unless a clamp cuts one
					// step short.
					y = 16;
				}
				
			}
		}
		
		// Player two controls
		else if(player == 2)
		{
			// What if the left arrow key is pressed
			// The same code is above, but the Arrow keys are used
			if(Input.GetKey(KeyCode.LeftArrow))
			{
				// Each held frame moves the paddle by the full speed, so holding for ten frames at
				// 0.5 moves z by 5.
				z -= speed;
				
				if(z < -25)
				{ 
					z = -25;
				}
				
			}
			
			if(Input.GetKey(KeyCode.DownArrow))
			{
				y -= speed; 
				
				if(y < 4)
				{ 
					y = 4;
				}
			}
			
			if(Input.GetKey(KeyCode.RightArrow))
			{
				z += speed; 
				
				if(z > 25)
				{ 
					z = 25;
				}
			}
			
			if(Input.GetKey(KeyCode.UpArrow))
			{
				y += speed; 
				
				if(y > 16)
				{ 
					y = 16;
				}
			}
		}
		
		// We are finally done with all the controls, so lets set the new coordinates
		
		// transform.position is a built in property, and we just
		// assign it a new Vector3 made from three variables in Format:
		// X, Y, Z
		// Since we only change Y and Z, the first X is allways the same
		// but the rest are variables that can and will change
		transform.position = new Vector3(x, y, z); 
	}
}
