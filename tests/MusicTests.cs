/*
 * Checks the generated two-line music. The lower line plays 16 bars from six clips and the upper
 * line plays two notes per bar from ten clips. Music() resets the engine and builds the player
 * with its AudioSource and clips. Sounds are read from Engine.heard, three per bar: a lower and an
 * upper note together, then the second upper note.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MusicTests {
	readonly GenerativeCounterpointScript music;

	public MusicTests() { music = Music(); }

	static GenerativeCounterpointScript Music() {
		Engine.Reset();
		GameObject player = Scene.Make("Music");
		player.AddComponent<AudioSource>();
		GenerativeCounterpointScript music = player.AddComponent<GenerativeCounterpointScript>();
		// There are six lower clips and ten upper clips, named cf0 to cf5 and cp0 to cp9, so Note
		// can read the index back.
		for (int i = 0; i < 10; i++) {
			if (i < 6) music.cf_clips[i] = Scene.Clip("cf" + i);
			music.cp_clips[i] = Scene.Clip("cp" + i);
		}
		return music;
	}

	/// <summary>
	/// Reads the clip index from the name after its two-letter prefix, so cp7 gives 7.
	/// </summary>
	int Note(int heard) { return int.Parse(Engine.heard[heard].clip.name.Substring(2)); }

	[Fact]
	public void TheLinesPlayBarByBarAgainAndAgainWhilePlayIsSet() {
		music.seconds = 0.1f;
		Engine.Frame(0.02f);
		int[] cf = (int[])music.cf_notes.Clone(), cp = (int[])music.cp_notes.Clone();
		Engine.Run(3.3f);
		for (int bar = 0; bar < 16; bar++) {
			Assert.Same(music.cf_clips[cf[bar]], Engine.heard[3 * bar].clip);
			Assert.Same(music.cp_clips[cp[2 * bar]], Engine.heard[3 * bar + 1].clip);
			Assert.Same(music.cp_clips[cp[2 * bar + 1]], Engine.heard[3 * bar + 2].clip);
			Assert.Equal(Engine.heard[3 * bar].time, Engine.heard[3 * bar + 1].time);
			// The second upper note comes a wait later, and the next bar a wait after that.
			Assert.Equal(0.1, Engine.heard[3 * bar + 2].time - Engine.heard[3 * bar].time, 0.001);
			Assert.Equal(0.1, Engine.heard[3 * bar + 3].time - Engine.heard[3 * bar + 2].time, 0.001);
		}
		Assert.True(Engine.heard.Count > 48);

		music.play = false;
		Engine.Run(3.3f);
		int heard = Engine.heard.Count;
		// Once play is off, the running pass finishes. The count then ends on a whole number of
		// 48-sound passes and stops growing.
		Assert.Equal(0, heard % 48);
		Engine.Run(1);
		Assert.Equal(heard, Engine.heard.Count);
	}

	[Fact]
	public void TheLowerLineRunsFromZeroToOneZeroWithoutRepeatsAndTheUpperStaysInRange() {
		music.seconds = 0.01f;
		Engine.Run(30);
		Assert.True(Engine.heard.Count >= 20 * 48);
		for (int pass = 0; pass + 48 <= Engine.heard.Count; pass += 48) {
			int[] lower = Enumerable.Range(0, 16).Select(bar => Note(pass + 3 * bar)).ToArray();
			// Each pass of 48 sounds holds 16 bars. The lower line starts on 0, ends on 1 then 0,
			// stays within its six clips and never repeats a note in neighbouring bars.
			Assert.Equal(new int[] { 0, 1, 0 }, new int[] { lower[0], lower[14], lower[15] });
			Assert.All(lower, note => Assert.InRange(note, 0, 5));
			for (int bar = 0; bar < 15; bar++) Assert.NotEqual(lower[bar], lower[bar + 1]);
			// The two upper notes of a bar sum to between 0 and 18.
			Assert.All(Enumerable.Range(0, 16), bar => Assert.InRange(Note(pass + 3 * bar + 1) + Note(pass + 3 * bar + 2), 0, 18));
		}
	}

	[Fact]
	public void AnUpperLineThatLeapsOutOfRangeAfterAStepKeepsPlaying() {
		// With the first seed the first pass's upper line falls below 0 after a falling step; with
		// the second it rises above 9 after a rising step, late in the line.
		foreach (int seed in new int[] { 26279, 78902 }) {
			Random.seed = seed;
			Music();
			Engine.Frame(0.02f);
			// After the first frame there are two sounds: the lower note and first upper note of
			// bar one.
			Assert.Equal(2, Engine.heard.Count);
		}
	}
}
