/*
 * Moves the first five objects tagged Notes to five distinct spots, picked at random from ten
 * fixed positions. The scene must hold at least five such objects.
 */
using UnityEngine;

public class KeyPlacement : MonoBehaviour {
	
	Vector3 [] keyPos = new Vector3[10]{new Vector3(1661.330f,35.1427f,1176.280f),
		new Vector3(837.231f,43.473f,1740.85f), 
		new Vector3(1151.68f,78.4f,1386.28f), 
		new Vector3(1337.56f,67.53f,1711.21f),
		new Vector3(951.358f,15.5f,1016.35f), 
		new Vector3(1212.25f,67f,1197.58f), 
		new Vector3(1476.52f,55.4f,984.673f), 
		new Vector3(849.929f,13.4f,1254.93f),
		new Vector3(1101.4f,64.5f,1479.82f), 
		new Vector3(1087.32f,54.5f,1622.25f)};

	// Use this for initialization
	void Start () {
		GameObject[] notes = GameObject.FindGameObjectsWithTag("Notes");	
		// -1 marks an empty slot, since every picked index is 0 to 9.
		int[] rand = new int[5] {-1, -1, -1, -1, -1};
		int count = 0;
		
		while(count < 5) 
		{
			bool repeat;
			int index = 0;
			repeat = true;
			int ran = 0;
			
			// The loop stops at the first unused index. If all 15 tries hit a repeat, the while
			// loop simply starts another round.
			for(int tries = 0; tries < 15 && repeat;tries++) 
			{
				repeat = false;
				index = 0;
				// Range(0, 11) returns 0 to 10, and % 10 folds 10 onto 0, so index 0 comes up
				// twice as often as the others.
				ran = Random.Range(0, 11);
				ran = ran % 10;
				while(index < 5)
				{
					if(rand[index] == ran)
					{
						repeat = true;
						break;
					}
					index++;
				}
				if(!repeat)
				{
					rand[count] = ran;
					notes[count].transform.position = keyPos[ran];
					count++;
					break;
				}
			
			}
			
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
