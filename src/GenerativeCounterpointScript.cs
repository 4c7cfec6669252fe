/*
 * Generates and plays endless two-voice background music from clip arrays. Each pass of the
 * coroutine builds a new 16-note lower line in cf_notes, with values 0 to 5. It then builds a
 * 32-note upper line in cp_notes, with values 0 to 9, and adjusts it against the lower line, so
 * fillCantusFirmus must run before fillCounterpoint. In every bar the lower note plays with the
 * first of two upper notes, then after a wait the second upper note plays alone. Note values index
 * straight into cf_clips and cp_clips, so those arrays need at least 6 and 10 clips.
 */
using UnityEngine;
using System.Collections;

public class GenerativeCounterpointScript : MonoBehaviour {

	public int cf_note; //cantus firmus note
	public int cp_note; //counterpoint note
	public int bar;
	/// <summary>
	/// Static so the array initializers below can use it; cp_notes holds two upper notes per bar.
	/// </summary>
	public static int num_bars = 16; //Number of bars in the canon

	public AudioClip[] cf_clips = new AudioClip[6]; //6 different CF notes
	public AudioClip[] cp_clips = new AudioClip[10]; //10 different CP notes
	/// <summary>
	/// Each bar takes two of these waits, so one 16-bar pass lasts 32 * seconds.
	/// </summary>
	public float seconds = 1.0f; //The number of seconds between notes
	public bool play = true;
	//Tracks the notes being played in each clip
	public int[] cf_notes = new int[num_bars];
	public int[] cp_notes = new int[num_bars*2];

	void Start () {
		StartCoroutine(CounterpointCoroutine());
	}

	IEnumerator CounterpointCoroutine()
	{
		// play is checked only after a full 16-bar pass ends, so clearing it lets the current pass
		// finish.
		while(play)
		{ //plays the background music over and over
			bar = 0; //reset
			
			fillCantusFirmus();
			fillCounterpoint();
			
			while(bar < num_bars)
			{ //one loop is 4 steps per bar of music
				cf_note = cf_notes[bar]; //at 0, 4, 8, and 12
				cp_note = cp_notes[2*bar]; //at 0, 4, 8, and 12
				audio.PlayOneShot(cf_clips[cf_note]);
				audio.PlayOneShot(cp_clips[cp_note]);
				yield return new WaitForSeconds(seconds);
				
				//at 1, 5, 9, and 13
				cp_note = cp_notes[2*bar+1];
				audio.PlayOneShot(cp_clips[cp_note]);
				yield return new WaitForSeconds(seconds);
				
				//at 2, 6, 10, and 14 are rests
				//at 3, 7, 11, and 15 are rests
				bar++;
			}
			//at 16 (0) the bar ends and the loop begins again
		}
	}
	//----------------------------------------------------------------
	void fillCantusFirmus() 
	{
		// Sets index 0 to 0 and the last two notes to 1 and 0, then fills indices 1 to num_bars-3
		// at random. Choice 0 steps on in the direction of the last two notes. Choice 1 leaps away
		// from 0 or 5, or steps back or sideways after a leap. When no branch matches, a slot
		// keeps whatever it held before. For example, after 1 then 2, choice 0 gives 3 and choice
		// 1 gives 4.
		int i = 1;
		int choice = 0;
		int leap = 0;
		int stepDirection = 0;

		//Sets first, second to last, and last notes (works in every case)
		cf_notes[0] = 0;
		// The ending notes are set before the loop, and the random loop stops at num_bars-3, so it
		// never overwrites them.
		cf_notes[num_bars-2] = 1;
		cf_notes[num_bars-1] = 0;
		
		for(; i < num_bars-2; i++) //Always start at 1
		{
			// Integer Random.Range excludes its upper bound, so choice and stepDirection are 0
			// or 1 and leap is 2 or 3.
			choice = Random.Range(0,2);
			
			//Allows for more variety
			leap = Random.Range(2,4);
			stepDirection = Random.Range(0,2);
			
			/*
			0 = C (1st note being played)
			1 = D
			2 = E
			3 = F
			4 = G
			5 = A (6th note being played)
			Ends with C
			*/
			if(choice == 0) {
				if(cf_notes[i-1] == 0) {
					cf_notes[i] = 1;
				} else if(cf_notes[i-1] == 5) {
					cf_notes[i] = 4;
				} else if(i >= 2) {
					if(cf_notes[i-2] < cf_notes[i-1]) {
						cf_notes[i] = cf_notes[i-1]+1;
					} else if(cf_notes[i-2] > cf_notes[i-1]) {
						cf_notes[i] = cf_notes[i-1]-1;
					}
				}
				
				//What this does:

				//If previous note was 0:
				//Go to 1
				//If previous note was 5:
				//Go to 4
				
				//Otherwise the note keeps moving by 1 step in the direction of the previous 2 notes
			} else if(choice == 1) {
				if(cf_notes[i-1] == 0) {
					// From 0 the line leaps up to 2 or 3; from 5 it leaps down to 3 or 2.
					cf_notes[i] = cf_notes[i-1]+leap;
				} else if(cf_notes[i-1] == 5) {
					cf_notes[i] = cf_notes[i-1]-leap;
				} else if (i >= 2)
				{
					if(cf_notes[i-2] == cf_notes[i-1]-1) {
						if(cf_notes[i-1] == 1) {
							cf_notes[i] = cf_notes[i-1] + leap;
						} else if(cf_notes[i-1] == 2 || cf_notes[i-1] == 3 || cf_notes[i-1] == 4) {
							cf_notes[i] = 4;
						} else if(cf_notes[i-1] == 5) {
							cf_notes[i] = cf_notes[i-1] - leap;
						}
					} else if(cf_notes[i-2] == cf_notes[i-1]+1) {
						if(cf_notes[i-1] >= 3) {
							cf_notes[i] = cf_notes[i-1] - leap;
						} else if(cf_notes[i-1] == 2 || cf_notes[i-1] == 1) {
							cf_notes[i] = 0;
						} else if(cf_notes[i-1] == 0) {
							cf_notes[i] = cf_notes[i-1] + leap;
						}
					} else if(cf_notes[i-2] == cf_notes[i-1]-2) {
						if(cf_notes[i-1] >= 2 && cf_notes[i-1] <= 4) {
							if(stepDirection == 0) {
								cf_notes[i] = cf_notes[i-1] - 1;
							} else {
								cf_notes[i] = cf_notes[i-1] + 1;
							}
						} else if(cf_notes[i-1] == 5) {
							cf_notes[i] = 4;
						}
					} else if(cf_notes[i-2] == cf_notes[i-1]+2) {
						if(cf_notes[i-1] == 1 || cf_notes[i-1] == 2) {
							if(stepDirection == 0) {
								cf_notes[i] = cf_notes[i-1] - 1;
							} else {
								cf_notes[i] = cf_notes[i-1] + 1;
							}
						} else if(cf_notes[i-1] == 0) {
							cf_notes[i] = 1;
						}
					} else if(cf_notes[i-2] == cf_notes[i-1]-3) {
						cf_notes[i] = cf_notes[i-1] - 1;
					} else if(cf_notes[i-2] == cf_notes[i-1]+3) {
						cf_notes[i] = cf_notes[i-1] + 1;
					} 
				}
				//What this does:

				//If note was 0:
				//Choose how much it goes up (2 to 3 steps)
				//If note was 5:
				//Choose how much it goes down (2 to 3 steps)
				
				//If the gap between the last 2 notes is exactly 2 steps, move by one step in a random direction
				//If the gap between the last 2 notes is exactly 3 steps, move by one step back
			}
		}
		// Any pair of equal neighbours makes the method call itself, which refills the whole array
		// and runs its own check. This loop then continues scanning the refilled array.
		i = 0;
		//Goes through again to make sure there aren't repeating notes, redoes if it finds two repeating notes
		for(; i < num_bars - 1; i++) {
			if(cf_notes[i]==cf_notes[i+1])
			{
				fillCantusFirmus();
			}
		}
		//checkValues (Canon Checker)
		checkValues(0,5,cf_notes,num_bars);
	}
	//-------------------------------------------------------------------------------
	void fillCounterpoint() 
	{
		/* Counterpoint, Counter Canon, Canon 2*/
		/*--------------------------------------------------------------------------*/
		/*
		if first note == 4, 1 note will take up 2 notes on the track
		if first note == 7, 1 note will take up 1 note on the track
		*/

		int i = 1;
		// Builds the upper line in two stages: a random walk like the lower line's, starting on 4
		// or 7, then a pass over each bar that shifts that bar's pair of upper notes relative to
		// its lower note. choice3 is a local that is drawn only at i == 1, so the later gap-of-two
		// cases read either that value or 0.
		int choice = 0;
		int choice2 = 0;
		int choice3 = 0;
		int leap = 0;
		
		/* 0=D, 1=E, 2=F, 3=G, 4=A, 5=B, 6=C^, 7=D^, 8=E^, 9=F^ */
		choice = Random.Range (0,2);
		
		//This choice picks the first note
		if(choice == 0) {
			cp_notes[0] = 4;
		} else if(choice == 1) {
			cp_notes[0] = 7;
		}
		
		//-------------------------------------------------------------------------------
		
		for(; i < num_bars*2 ; i++) {
			// leap is 2 to 5 here, wider than the lower line's 2 or 3.
			leap = Random.Range(2,6);
			choice2 = Random.Range (0,2);
			
			if(choice2 == 0) {
				if(cp_notes[i-1] == 0) {
					cp_notes[i] = 1;
				} else if(cp_notes[i-1] == 9) {
					cp_notes[i] = 8;
				} else if(i == 1) {
					if(cp_notes[i-1] == 2) {
						cp_notes[i] = 3;
					} else {
						choice3 = Random.Range(0,2);
						if(choice3 == 0) {
							cp_notes[i] = cp_notes[i-1] + 1;
						} else {
							cp_notes[i] = cp_notes[i-1] - 1;
						}
					}
				} else if(i >= 2) {
					if(cp_notes[i-2] < cp_notes[i-1]) {
						cp_notes[i] = cp_notes[i-1]+1;
					} else if(cp_notes[i-2] > cp_notes[i-1]) {
						cp_notes[i] = cp_notes[i-1]-1;
					}
				}
				
				/*------------------------------------------------------------------------------
				What the previous generated note could do:
				
				If note was 0, it goes to 1 (D->E)
				If note was 9, it goes to 8 (F^->E^)
				On the second note, it moves 1 step up or down (50%)
				Otherwise it keeps moving by 1 step in the direction of the previous 2 notes
				
				------------------------------------------------------------------------------*/
			} else if(choice2 == 1) {
				if(cp_notes[i-1] == 0) {
					cp_notes[i] = cp_notes[i-1]+leap;
				} else if(cp_notes[i-1] == 9) {
					cp_notes[i] = cp_notes[i-1]-leap;
				} else if(i == 1) {
					if(cp_notes[i-1] == 2) {
						cp_notes[i] = cp_notes[i-1]+leap;
					} else {
						choice3 = Random.Range(0,2);
						if(choice3 == 0) {
							cp_notes[i] = cp_notes[i-1] + leap; 
						} else {
							cp_notes[i] = cp_notes[i-1] - leap;
						}
					}
				} else if(i >= 2) {
					if(cp_notes[i-2] == cp_notes[i-1]-1) {
						// After a rising step the line rises by leap but is capped at 9. From
						// 5, a leap of 5 becomes 9; from 6, a leap of 4 or 5 becomes 9; from 7 or
						// 8 the note goes straight to 9.
						if(cp_notes[i-1] <= 4) {
							cp_notes[i] = cp_notes[i-1]+leap;
						} else if(cp_notes[i-1] == 5) {
							if(leap < 5) {
								cp_notes[i] = cp_notes[i-1]+leap;
							} else {
								cp_notes[i] = 9;
							}
						} else if(cp_notes[i-1] == 6) {
							if(leap < 4) {
								cp_notes[i] = cp_notes[i-1]+leap;
							} else {
								cp_notes[i] = 9;
							}
						} else if(cp_notes[i-1] == 7 || cp_notes[i-1] == 8) {
							cp_notes[i] = 9;
						} else if(cp_notes[i-1] == 9) {
							cp_notes[i] = cp_notes[i-1]-leap;
						}
					} else if(cp_notes[i-2] == cp_notes[i-1]+1) {
						// After a falling step the mirror rule applies, with a floor of 0. For
						// example, from 3 a leap of 4 or 5 becomes 0.
						if(cp_notes[i-1] >= 5) {
							cp_notes[i] = cp_notes[i-1]-leap;
						} else if(cp_notes[i-1] == 4) {
							if(leap < 5) {
								cp_notes[i] = cp_notes[i-1]-leap;
							} else {
								cp_notes[i] = 0;
							}
						} else if(cp_notes[i-1] == 3) {
							if(leap < 4) {
								cp_notes[i] = cp_notes[i-1]-leap;
							} else {
								cp_notes[i] = 0;
							}
						} else if(cp_notes[i-1] == 2 || cp_notes[i-1] == 1) {
							cp_notes[i] = 0;
						} else if(cp_notes[i-1] == 0) {
							cp_notes[i] = cp_notes[i-1]+leap;
						}
					} else if(cp_notes[i-2] == cp_notes[i-1]-2) {
						if(cp_notes[i-1] < 9) {
							if(choice3 == 0) {
								cp_notes[i] = cp_notes[i-1] - 1;
							} else {
								cp_notes[i] = cp_notes[i-1] + 1;
							}
						} else if(cp_notes[i-1] == 9) {
							cp_notes[i] = 8;
						}
					} else if(cp_notes[i-2] == cp_notes[i-1]+2) {
						if(cp_notes[i-1] > 0) {
							if(choice3 == 0) {
								cp_notes[i] = cp_notes[i-1] - 1;
							} else {
								cp_notes[i] = cp_notes[i-1] + 1;
							}
						} else if(cp_notes[i-1] == 0) {
							cp_notes[i] = 1;
						}
					} else if(cp_notes[i-2] == cp_notes[i-1]-3 || cp_notes[i-2] == cp_notes[i-1]-4 || cp_notes[i-2] == cp_notes[i-1]-5) {
						cp_notes[i] = cp_notes[i-1] - 1;
					} else if(cp_notes[i-2] == cp_notes[i-1]+3 || cp_notes[i-2] == cp_notes[i-1]+4 || cp_notes[i-2] == cp_notes[i-1]+5) {
						cp_notes[i] = cp_notes[i-1] + 1;
					}
				}
				
			   /*------------------------------------------------------------------------------
				What the previous generated note could do:

				If note was 0, it leaps up by 2 to 5 steps
				If note was 9, it leaps down by 2 to 5 steps
				Otherwise it leaps, steps by 1 or is capped at 0 or 9 depending on the previous 2 notes
				
				------------------------------------------------------------------------------*/
			}
		}
		/*---------------------------------------------------------------------------*/
		i = 0;
		// For bar i, upper notes 2i and 2i+1 are compared with cf_notes[i]. A match is raised by
		// 2, one above is raised by 1, anything below becomes cf+2, and from bar 1 onward anything
		// more than 5 above is lowered by 2. The checks run in order on the updated value, so with
		// cf 2, a note of 1, 2 or 3 each ends as 4.
		for(; i < num_bars ; i++) { //Goes by pairs of 2, and checks if it's good
			if(cp_notes[i*2]==cf_notes[i]) {
				cp_notes[i*2] += 2;
			}
			if(cp_notes[i*2+1]==cf_notes[i]) {
				cp_notes[i*2+1] += 2;
			}
			if(cp_notes[i*2]==cf_notes[i]+1) {
				cp_notes[i*2] += 1;
			}
			if(cp_notes[i*2+1]==cf_notes[i]+1) {
				cp_notes[i*2+1] += 1;
			}
			if(cp_notes[i*2] < cf_notes[i]) {
				cp_notes[i*2] = cf_notes[i]+2;
			}
			if(cp_notes[i*2+1] < cf_notes[i]) {
				cp_notes[i*2+1] = cf_notes[i]+2;
			}
			if(i!=0) {
				if(cp_notes[i*2] > cf_notes[i]+5) {
					cp_notes[i*2] -= 2;
				}
				if(cp_notes[i*2+1] > cf_notes[i]+5) {
					cp_notes[i*2+1] -= 2;
				}
			}
		}
		//checkValues (Counterpoint-Counter Canon-Canon 2 All Different Checker)
		checkValues(0,9,cp_notes,num_bars*2);
	}
	/*---------------------------------------------------------------------------------
	Function to double check generated notes are 'on track'
	Resets any note outside the range to 0
	---------------------------------------------------------------------------------*/
	void checkValues(int min, int max, int[] array, int array_size) {
		for(int i=0; i < array_size; i++) {
			// Out-of-range values become 0. For example, a first upper note of 7 followed by a
			// leap of 5 gives 12 at index 1, which bar 0's pass leaves alone and this check turns
			// into 0.
			if(array[i] < min || array[i] > max) {
				array[i] = 0;
			}
		}
	}
}
