/*
 * Checks the level and floor triggers by walking into each one. Five trigger types each load their
 * own level when the player walks in. Two floor triggers put the player at a fixed spot on the
 * other floor, and a walker that is not the player sets off none of them.
 */
using System;
using UnityEngine;
using Xunit;

public class DoorTests {
	// A trigger two units ahead of the one who walks, and the walk into it.
	static GameObject WalkInto(Type door, bool player, Func<bool> done) {
		Engine.Reset();
		GameObject walker;
		if (player) {
			walker = Scene.Player().gameObject;
		} else {
			walker = Scene.Make("Guard");
			walker.transform.position = new Vector3(0, 1, 0);
			walker.AddComponent<CharacterController>();
		}
		GameObject zone = Scene.Make(door.Name);
		zone.AddComponent<BoxCollider>().isTrigger = true;
		zone.AddComponent(door);
		zone.transform.position = new Vector3(0, 1, 2);
		Engine.Frame(0.02f);
		for (int i = 0; i < 20 && !done(); i++) {
			walker.GetComponent<CharacterController>().Move(new Vector3(0, 0, 0.2f));
			Engine.Frame(0.02f);
		}
		return walker;
	}

	static readonly Type[] loaders = { typeof(TimeMachine), typeof(TeleportToMansion), typeof(TutorialGoalScript),
		typeof(ManhattanDoorTrigger), typeof(HitlerBossTrigger) };
	/// <summary>
	/// Each entry is the level loaded by the trigger type at the same index in loaders.
	/// </summary>
	static readonly string[] levels = { "ManhattanStage-Level1", "HitlersHouse", "HomeBase", "GameOver", "HitlerBossStage" };

	[Fact]
	public void ThePlayerWalkingInLoadsTheNextLevel() {
		for (int i = 0; i < loaders.Length; i++) {
			WalkInto(loaders[i], true, () => Application.loadedLevelName != string.Empty);
			Assert.Equal(levels[i], Application.loadedLevelName);
		}
		// This is checked after the last walk, the one into HitlerBossTrigger.
		Assert.True(Screen.showCursor);
	}

	[Fact]
	public void TheFloorDoorsMoveThePlayerToTheOtherFloor() {
		Vector3 first = new Vector3(-29.276f, 13.6215f, 10.4418f), second = new Vector3(-372.35f, -37.209f, 9.0f);
		WalkInto(typeof(FirstFloorScript), true, () => Vector3.Distance(GameObject.FindWithTag("Player").transform.position, first) < 1);
		Assert.Equal(first, GameObject.FindWithTag("Player").transform.position);
		WalkInto(typeof(SecondFloorScript), true, () => Vector3.Distance(GameObject.FindWithTag("Player").transform.position, second) < 1);
		Assert.Equal(second, GameObject.FindWithTag("Player").transform.position);
	}

	[Fact]
	public void AnythingElseWalkingInDoesNothing() {
		foreach (Type door in loaders) {
			WalkInto(door, false, () => false);
			Assert.Equal(string.Empty, Application.loadedLevelName);
		}
		// Twenty steps of 0.2 take the guard from z 0 to z 4, so ending there shows it passed
		// through the floor trigger without being moved.
		Assert.Equal(4, WalkInto(typeof(FirstFloorScript), false, () => false).transform.position.z, 0.01);
	}
}
