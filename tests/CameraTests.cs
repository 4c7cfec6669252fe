/*
 * Checks the camera scripts. CameraController turns the player by the mouse and sits behind it
 * looking at it, further back in HitlersHouse. MyFailedController and miniMapController track
 * their own targets. Each test gets a fresh player and pause menu, and Follow attaches a
 * CameraController aimed at that player.
 */
using UnityEngine;
using Xunit;

public class CameraTests {
	readonly MainCharacterController player;
	readonly PauseMenu pause;

	public CameraTests() {
		Engine.Reset();
		player = Scene.Player();
		pause = Scene.Make("Pause").AddComponent<PauseMenu>();
	}

	CameraController Follow() {
		CameraController camera = Scene.Make("Camera").AddComponent<CameraController>();
		camera.target = player.gameObject;
		return camera;
	}

	static void Near(Vector3 expected, Vector3 actual) { Assert.True(Vector3.Distance(expected, actual) < 0.01f, actual.ToString()); }

	[Fact]
	public void TheMouseTurnsThePlayerAndTheCameraSitsBehindItLookingAtIt() {
		CameraController camera = Follow();
		Engine.SetAxis("Mouse X", 3);
		for (int i = 0; i < 6; i++) Engine.Frame(0.02f);
		Assert.Equal(90, player.transform.eulerAngles.y, 0.01);
		// At yaw 90 the player faces +x, so being 10 behind and 5 above is the offset (-10, 5, 0).
		Near(player.transform.position + new Vector3(-10, 5, 0), camera.transform.position);
		Assert.Equal(0, Vector3.Angle(camera.transform.forward, player.transform.position - camera.transform.position), 0.1);

		// Pausing stops the mouse from turning the player.
		pause.isPaused = true;
		Engine.Run(0.2f);
		Assert.Equal(90, player.transform.eulerAngles.y, 0.01);
	}

	[Fact]
	public void ThePitchIsHeldWithin330And30Degrees() {
		Follow();
		Engine.SetAxis("Mouse Y", -1);
		Engine.Run(0.5f);
		// Pitch wraps around 360, so the downward limit reads 30 and the upward limit reads 330.
		// Each half-second or second of input pushes the pitch to its limit.
		Assert.InRange(player.transform.eulerAngles.x, 25, 30);
		Engine.SetAxis("Mouse Y", 1);
		Engine.Run(1);
		Assert.InRange(player.transform.eulerAngles.x, 330, 335);
	}

	[Fact]
	public void TheHouseKeepsTheCameraFurtherBack() {
		Application.LoadLevel("HitlersHouse");
		CameraController camera = Follow();
		Engine.Frame(0.02f);
		Near(player.transform.position + new Vector3(0, 15, -30), camera.transform.position);
	}

	[Fact]
	public void TheOtherCamerasFollowTheirTarget() {
		MyFailedController failed = Scene.Make("Failed").AddComponent<MyFailedController>();
		failed.target = player.GetComponent<CharacterController>();
		miniMapController map = Scene.Make("Map").AddComponent<miniMapController>();
		map.target = player.transform;
		map.transform.position = new Vector3(0, 100, 0);
		player.transform.eulerAngles = new Vector3(0, 90, 0);
		Engine.SetAxis("Vertical", 1);
		Engine.Run(0.3f);
		Vector3 at = player.transform.position;
		// The follow offset (0, 2, -5) does not turn with the player, though the camera copies its
		// 90-degree yaw. The map keeps its height of 100 and only tracks x and z.
		Near(at + new Vector3(0, 2, -5), failed.transform.position);
		Assert.Equal(90, failed.transform.eulerAngles.y, 0.01);
		Near(new Vector3(at.x, 100, at.z), map.transform.position);
	}
}
