/*
 * At scene start, moves ten "Cameras"-tagged objects and five "Notes"-tagged objects to spots
 * drawn at random, with no repeats, from fixed position tables, so each run scatters them
 * differently. Each camera also takes the rotation paired with its chosen spot. Both routines use
 * the same loop: draw an index, reject it if it is already in the used list, and retry.
 */
using UnityEngine;

public class ProceduralPlacement : MonoBehaviour {
	
	/// <summary>
	/// Entry k pairs with entry k of CameraRot, so the two arrays must keep the same length and
	/// order.
	/// </summary>
	Vector3[] CameraPos =  {	new Vector3(-92.4f, 9.6f, 231.143f),   // 1
								new Vector3(-91.99f, 9.6f, 430.85f),   // 2
								new Vector3(110.015f, 9.6f, 231.475f), // 3
								new Vector3(-150.82f, 9.6f, 86.46f),   // 4
								new Vector3(109.357f, 9.6f, 429.62f),  // 5
								new Vector3(-41.18f, 9.6f, 382.345f),  // 6
								new Vector3(196f, 9.6f, 296.48f),	   // 7
								new Vector3(144.715f, 9.6f, 296.08f),  // 8
								new Vector3(144.44f, 9.6f, 192.61f),   // 9
								new Vector3(59.015f, 9.6f, 283.73f),   // 10
								new Vector3(59.376f, 9.6f, 377.276f),  // 11
								new Vector3(63.44f, 9.6f, 279.11f),	   // 12
								new Vector3(63.86f, 9.6f, 382.18f),    // 13
								new Vector3(-41.45f, 9.6f, 278.91f),   // 14
								new Vector3(-36.93f, 9.6f, 283.474f),  // 15
								new Vector3(-36.89f, 9.6f, 377.79f),   // 16
								new Vector3(-103.09f, 10.0f, 86.37f),  // 17
								new Vector3(-103.09f, 10.0f, 189.95f), // 18
								new Vector3(-52.065f, 10.0f, 190.123f),// 19
								new Vector3(-99.625f, 9.6f, 86.225f),  // 20
								new Vector3(51.986f, 9.6f, -52.65f)    // 21
							};
	Vector3[] CameraRot = {	new Vector3(0f, 45f, 0f),	// 1
							new Vector3(0, 135f, 0),	// 2
							new Vector3(0, 315f, 0),	// 3
							new Vector3(0f, 45, 0),	// 4
							new Vector3(0f, 225f, 0),	// 5
							new Vector3(0f, 135f, 0),	// 6
							new Vector3(0, 225f, 0),	// 7
							new Vector3(0, 135f, 0),	// 8
							new Vector3(0, 45f, 0),	// 9
							new Vector3(0f, 135f, 0),	// 10
							new Vector3(0, 45f, 0),	// 11
							new Vector3(0, -45f, 0),	// 12
							new Vector3(0f, -135f, 0),	// 13
							new Vector3(0, 45f, 0),	// 14
							new Vector3(0f, 225f, 0),	// 15
							new Vector3(0, -45f, 0),	// 16
							new Vector3(0f, 45f, 0),	// 17
							new Vector3(0, 135f, 0),	// 18
							new Vector3(0f, -135f, 0),	// 19
							new Vector3(0, -45f, 0),	// 20
							new Vector3(0f, -45f, 0)	// 21
						};
	
	/// <summary>
	/// Twelve candidate spots, from which five are chosen.
	/// </summary>
	Vector3[] NotePos = {	new Vector3(125.884f, 0.5f, 124.836f),
							new Vector3(45.5162f, 3.2f, 304.051f), 
							new Vector3(-22.37f, 3.2f, 326.065f), 
							new Vector3(-144.203f, 0, 93.676f),
							new Vector3(-106.23f, 0, 94.49f),
							new Vector3(230.263f, 0.5f, 224.071f), 
							new Vector3(-23.838f, 3.2f, 299.11f),
							new Vector3(-64.045f, 0.5f, 408.194f),	
							new Vector3(-106.6f, 0, 132.225f), 
							new Vector3(47.0293f, 0, 45),	
							new Vector3(-45.68f, 0.5f, 17.0332f),
							new Vector3(44.4898f, 0.5f, -45.852f)
						};

							

	void Start () {
		spawnCameras();
		spawnNotes();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void spawnNotes() {
		// Needs at least five Notes objects; the order FindGameObjectsWithTag returns decides
		// which note gets which spot.
		GameObject[] notes = GameObject.FindGameObjectsWithTag("Notes");
		// -1 marks an empty slot; it can never match a drawn index, which is always 0 or more.
		int[] posArray = {-1, -1, -1, -1, -1};
		bool flag;
		int j = 0, randy = 0;

		for (int i = 0; i < 5; ) 
		{
			j = 0;
			flag = true;		
			// Up to 15 draws per attempt; if all 15 hit used indices, the outer loop starts again
			// with the same i, because i advances only on a success.
			for(int iter = 0; iter < 15 && flag; iter++) {
				flag = false;
				// The integer Range excludes its max, so draws fall in 0..11 here.
				randy = Random.Range(0,NotePos.Length);
				// Scans all five slots, including the -1 ones, for the drawn index.
				for (j = 0; j < 5; j++) {
					if (posArray[j] == randy) {
						flag = true;
						break;
					}
				}
				if (!flag) {
					posArray[i] = randy;
					notes[i].transform.position = NotePos[randy];
					i++;
					break;
				}
			}
		}	
	}
	
	void spawnCameras() {
		GameObject[] cameras = GameObject.FindGameObjectsWithTag("Cameras");
		// One slot per camera, using the same -1 marker as spawnNotes.
		int[] posArray = {-1, -1, -1, -1, -1, -1, -1, -1, -1, -1};
		int j = 0, randy = 0;
		bool flag;
		
		for (int i = 0; i < 10; ) {
			j = 0;
			flag = true;
			for(int iter = 0; iter < 15 && flag; iter++) {
				flag = false;
				// Draws an index from 0..20 across the 21 camera spots.
				randy = Random.Range(0,CameraPos.Length);
				for (j = 0; j < 10; j++) {
					if (posArray[j] == randy) {
						flag = true;
						break;
					}	
				}
				
				if (!flag) {
					posArray[i] = randy;
					cameras[i].transform.position = CameraPos[randy];
					// Rotation uses the same index, so each camera gets the angle paired with its
					// spot.
					cameras[i].transform.eulerAngles = CameraRot[randy];
					i++;
					break;
				}
			}
		}	
	}
}
