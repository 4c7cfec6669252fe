/*
 * Checks the trainer's voice on the main camera. PlayClip plays a clip and draws its text only
 * while the clip plays. A trigger zone sends its clip only when the player walks in, and then the
 * zone is destroyed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TrainerTests {
	readonly TrainerSounds trainer;
	readonly AudioClip clip = Scene.Clip("line");

	public TrainerTests() {
		Engine.Reset();
		trainer = Scene.MainCamera();
		Engine.Frame(0.02f);
	}

	[Fact]
	public void AClipWithTextShowsTheTextWhileItPlaysAndOneWithoutShowsNone() {
		trainer.PlayClip(clip, "Well done");
		Engine.Frame(0.02f);
		Assert.True(trainer.audio.isPlaying);
		Assert.Same(clip, trainer.audio.clip);
		Assert.True(Scene.Drew("Well done"));
		// Scene.Clip makes clips of length 1, so after 1.1 s the clip has stopped and nothing is
		// drawn.
		Engine.Run(1.1f);
		Assert.False(trainer.audio.isPlaying);
		Assert.Empty(Engine.drawn);

		// Without text, the clip still plays and nothing is drawn.
		trainer.PlayClip(clip);
		Engine.Frame(0.02f);
		Assert.True(trainer.audio.isPlaying);
		Assert.Empty(Engine.drawn);
	}

	[Fact]
	public void ThePlayerWalkingIntoAClipTriggerPlaysItOnceAndOthersDoNot() {
		MainCharacterController player = Scene.Player();
		foreach (string text in new string[] { "Run!", string.Empty }) {
			GameObject zone = Scene.Make("Zone");
			zone.AddComponent<BoxCollider>().isTrigger = true;
			AudioTriggerClipSender sender = zone.AddComponent<AudioTriggerClipSender>();
			sender.clip = Scene.Clip(text);
			sender.text = text;
			// The zone is 2 units ahead along z, and 0.3 s of forward input carries the player
			// into it.
			zone.transform.position = player.transform.position + new Vector3(0, 0, 2);
			Engine.SetAxis("Vertical", 1);
			Engine.Run(0.3f);
			Engine.SetAxis("Vertical", 0);
			Assert.Same(sender.clip, trainer.audio.clip);
			// An empty text draws nothing, and in both cases the zone is destroyed once it has
			// fired.
			Assert.Equal(text != string.Empty, Scene.Drew(text));
			Assert.True(zone == null);
		}
	}

	[Fact]
	public void AnotherObjectWalkingIntoAClipTriggerLeavesItAlone() {
		GameObject zone = Scene.Make("Zone");
		zone.AddComponent<BoxCollider>().isTrigger = true;
		zone.AddComponent<AudioTriggerClipSender>().clip = clip;
		zone.transform.position = new Vector3(0, 1, 2);
		CharacterController guard = Scene.Make("Guard").AddComponent<CharacterController>();
		guard.transform.position = new Vector3(0, 1, 0);
		Engine.Frame(0.02f);
		// A CharacterController without the Player tag moves through the zone, and the trainer
		// stays silent while the zone stays in place.
		guard.Move(new Vector3(0, 0, 2));
		Engine.Frame(0.02f);
		Assert.False(trainer.audio.isPlaying);
		Assert.True(zone != null);
	}
}
