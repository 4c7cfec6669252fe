/*
 * Checks the player's movement, jumping, crouching and falling, its response to injury, and a
 * model that follows the same input. Each test builds the player on a wide ground through
 * Scene.Player.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests {
	public PlayerTests() { Engine.Reset(); }

	[Fact]
	public void TheAxesMoveThePlayerAlongItsFacingAndItJumpsAndCrouches() {
		MainCharacterController player = Scene.Player();
		// Turned 90 degrees about y, the player moves along +x on forward input. It covers about 5
		// units in 0.5 s, which is a speed near 10.
		player.transform.eulerAngles = new Vector3(0, 90, 0);
		Engine.SetAxis("Vertical", 1);
		Engine.Run(0.5f);
		Assert.Equal(5, player.transform.position.x, 0.3);
		Assert.Equal(0, player.transform.position.z, 0.01);
		Assert.Equal(1, player.transform.position.y, 0.01);

		Engine.SetAxis("Vertical", 0);
		Engine.Press("Jump");
		Engine.Run(0.2f);
		Assert.True(player.transform.position.y > 2);
		Engine.Run(1);
		Assert.Equal(1, player.transform.position.y, 0.01);

		// Crouching halves the scale. Forward input then covers about 2 units in 0.5 s instead of
		// 5, and a second Crouch press restores full scale.
		Engine.Press("Crouch");
		Engine.Frame(0.02f);
		Assert.Equal(new Vector3(0.5f, 0.5f, 0.5f), player.transform.localScale);
		Engine.Run(0.2f);
		float x = player.transform.position.x;
		Engine.SetAxis("Vertical", 1);
		Engine.Run(0.5f);
		Assert.Equal(x + 2, player.transform.position.x, 0.2);
		Engine.Press("Crouch");
		Engine.Frame(0.02f);
		Assert.Equal(new Vector3(1, 1, 1), player.transform.localScale);
		// Off a ledge it falls from rest, however long it stood.
		player.transform.position = new Vector3(600, 1, 0);
		Engine.Run(0.1f);
		Assert.True(player.transform.position.y > 0.8f);
	}

	[Fact]
	public void AnInjuredPlayerIsHalfSeenAndSafeForAWhileAndCriesOut() {
		MainCharacterController player = Scene.Player();
		AudioClip ouch = Scene.Clip("ouch");
		player.clips = new AudioClip[] { ouch };
		Engine.Frame(0.02f);
		Assert.True(player.isVulnerable());
		// One injury makes the player safe and half transparent, and plays its first clip. After 2
		// s it is vulnerable and opaque again.
		player.injure();
		Engine.Frame(0.02f);
		Assert.False(player.isVulnerable());
		Assert.Equal(0.5f, player.renderer.material.color.a);
		Assert.Same(ouch, player.audio.clip);
		Assert.True(player.audio.isPlaying);
		Engine.Run(2);
		Assert.True(player.isVulnerable());
		Assert.Equal(1, player.renderer.material.color.a);
	}

	[Fact]
	public void TheModelMovesTheSameWayAndLoopsItsAnimation() {
		Scene.Player();
		GameObject model = Scene.Make("Model");
		model.transform.position = new Vector3(10, 1, 0);
		model.AddComponent<Renderer>();
		model.AddComponent<Animation>();
		model.AddComponent<CharacterController>();
		model.AddComponent<MainModelController>();
		Engine.SetAxis("Vertical", 1);
		Engine.Run(0.5f);
		// With no rotation, forward input moves the model about 5 units along z in 0.5 s, as it
		// moves the player.
		Assert.Equal(5, model.transform.position.z, 0.3);
		// The ground is 1000 wide and centred on 0, so x = 600 is off its edge.
		model.transform.position = new Vector3(600, 1, 0);
		Engine.Run(0.1f);
		Assert.True(model.transform.position.y > 0.8f);
		Assert.True(model.transform.animation.isPlaying);
		Assert.Equal(WrapMode.Loop, model.transform.animation.wrapMode);
	}
}
