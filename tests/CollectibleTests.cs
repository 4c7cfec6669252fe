/*
 * Checks what collecting does. Notes are picked up in each level with that level's own sound, and
 * a placement script spreads notes, keys and cameras over separate spots. The door, portal and
 * bath open only once five notes are counted. Zone makes tagged trigger boxes, and Visit walks the
 * player through one, running a frame after each move.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CollectibleTests {
	readonly MainCharacterController player;
	readonly ManhattanObjectives objectives;
	readonly AudioClip clip = Scene.Clip("done");

	public CollectibleTests() {
		Engine.Reset();
		Scene.MainCamera();
		player = Scene.Player();
		objectives = Scene.Make("Objectives").AddComponent<ManhattanObjectives>();
	}

	static GameObject Zone(string tag, Vector3 at) {
		GameObject zone = Scene.Make("Zone", tag);
		zone.AddComponent<BoxCollider>().isTrigger = true;
		zone.transform.position = at;
		return zone;
	}

	// The player walks into the zone and back out.
	void Visit(GameObject zone) {
		Vector3 from = player.transform.position;
		player.GetComponent<CharacterController>().Move(zone.transform.position - from);
		Engine.Frame(0.02f);
		player.GetComponent<CharacterController>().Move(from - player.transform.position);
		// Without this frame back outside, the next Visit would begin from inside the zone.
		Engine.Frame(0.02f);
	}

	[Fact]
	public void ThePlayerPicksUpANoteAndHearsTheLevelsSound() {
		string[] levels = { "ManhattanStage-Level1", "HitlersHouse", "HitlerStage" };
		// The objectives object and Engine.heard both last across LoadLevel. The count therefore
		// climbs to 3, one sound is heard per note, and level i plays the ith clip: paper, tink,
		// then ducky.
		for (int i = 0; i < levels.Length; i++) {
			Application.LoadLevel(levels[i]);
			GameObject note = Zone("Notes", new Vector3(5, 1, 0));
			NoteTrigger trigger = note.AddComponent<NoteTrigger>();
			trigger.paper = Scene.Clip("paper");
			trigger.tink = Scene.Clip("tink");
			trigger.ducky = Scene.Clip("ducky");
			Visit(note);
			Assert.True(note == null);
			Assert.Equal(i + 1, objectives.notesCollected);
			Assert.Same(new AudioClip[] { trigger.paper, trigger.tink, trigger.ducky }[i], Engine.heard.Last().clip);
			Assert.Equal(i + 1, Engine.heard.Count);
		}
	}

	[Fact]
	public void NotesKeysAndCamerasArePlacedOnDistinctSpots() {
		for (int i = 0; i < 5; i++) Scene.Make("Note", "Notes");
		for (int i = 0; i < 10; i++) Scene.Make("Camera", "Cameras");
		Scene.Make("Placement").AddComponent<ProceduralPlacement>();
		Engine.Frame(0.02f);
		GameObject[] notes = GameObject.FindGameObjectsWithTag("Notes"), cameras = GameObject.FindGameObjectsWithTag("Cameras");
		Assert.Equal(5, notes.Select(n => n.transform.position).Distinct().Count());
		Assert.Equal(10, cameras.Select(c => c.transform.position).Distinct().Count());
		// Cameras must be placed at a height of at least 9.6 and turned to a multiple of 45
		// degrees. The IEEE remainder is near 0 both just above and just below such a multiple.
		Assert.All(cameras, c => Assert.True(c.transform.position.y >= 9.6f && System.Math.Abs(System.Math.IEEERemainder(c.transform.eulerAngles.y, 45)) < 0.01));

		// KeyPlacement moves the Notes-tagged objects past x 800 and keeps their five spots
		// distinct.
		Scene.Make("Keys").AddComponent<KeyPlacement>();
		Engine.Frame(0.02f);
		Assert.Equal(5, notes.Select(n => n.transform.position).Distinct().Count());
		Assert.All(notes, n => Assert.True(n.transform.position.x > 800));
	}

	[Fact]
	public void AtFiveTheDoorPortalAndBathOpenTheWayAndNotBefore() {
		GameObject door = Zone("Door", new Vector3(5, 1, 0)), portal = Zone("Portal", new Vector3(0, 1, 5)), bath = Zone("Bath", new Vector3(-5, 1, 0));
		DoorToMansion mansion = door.AddComponent<DoorToMansion>();
		mansion.keysCollectedClip = clip;
		mansion.guiText = "The door is open";
		TeleportToHomeBase2 teleport = portal.AddComponent<TeleportToHomeBase2>();
		teleport.notesCollectedClip = clip;
		teleport.guiText = string.Empty;
		bath.AddComponent<BathTimeWithRubberDuckies>();
		objectives.notesCollected = 4;
		// With four notes, visiting the door or the bath loads nothing, the door stays shut, the
		// portal stays put and no clip plays.
		Engine.Run(0.1f);
		Visit(door);
		Visit(bath);
		Assert.Equal(string.Empty, Application.loadedLevelName);
		Assert.Equal(0, door.transform.eulerAngles.y, 0.01);
		Assert.Equal(new Vector3(0, 1, 5), portal.transform.position);
		Assert.False(Camera.main.audio.isPlaying);

		// At five notes a single frame swings the door to 45, moves the portal and plays the clip.
		// The next frame leaves the door at 45 rather than turning it further.
		objectives.notesCollected = 5;
		Engine.Frame(0.02f);
		Assert.Equal(45, door.transform.eulerAngles.y, 0.01);
		Assert.Equal(new Vector3(-39.50f, 17.11f, -0.589f), portal.transform.position);
		Assert.Same(clip, Camera.main.audio.clip);
		Assert.True(Camera.main.audio.isPlaying);
		Engine.Frame(0.02f);
		Assert.Equal(45, door.transform.eulerAngles.y, 0.01);
		Visit(door);
		Assert.Equal("HitlerStage", Application.loadedLevelName);
		// The portal is visited at its new position.
		Visit(portal);
		Assert.Equal("HomeBase2", Application.loadedLevelName);
		Visit(bath);
		Assert.Equal("HitlerBossStage", Application.loadedLevelName);
	}
}
