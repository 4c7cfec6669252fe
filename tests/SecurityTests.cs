/*
 * Checks the stealth level's security: a camera that sees the player, a moving laser, a sweeping
 * camera and the vision cone mesh. The constructor loads ManhattanStage-Level1 and places the
 * player at (100, 1, 300). It also builds an alarm with a 60 s siren, a light and a 2 s
 * alertLength.
 */
using UnityEngine;
using Xunit;

public class SecurityTests {
	readonly MainCharacterController player;
	readonly HighAlert alarm;

	public SecurityTests() {
		Engine.Reset();
		Application.LoadLevel("ManhattanStage-Level1");
		player = Scene.Player(100, 300);
		GameObject siren = Scene.Make("Alarm");
		siren.AddComponent<AudioSource>().clip = new AudioClip("siren", 60);
		siren.AddComponent<Light>();
		alarm = siren.AddComponent<HighAlert>();
		alarm.alertLength = 2;
	}

	[Fact]
	public void ACameraThatSeesThePlayerRaisesTheAlarmUntilItRunsOut() {
		// A guard from GuardTests, used here to check whether the alarm reaches it.
		EnemyBehavior guard = GuardTests.Guard(0, 40, false);
		GameObject first = Scene.Make("Extra", "ExtraEnemy"), second = Scene.Make("Extra", "ExtraEnemy");
		CameraBehavior camera = Scene.Make("Camera").AddComponent<CameraBehavior>();
		camera.range = 20;
		camera.transform.position = new Vector3(100, 11, 310);
		// From (100, 11, 310) the camera raises no alarm in 0.2 s. Moved straight above the player
		// at (100, 11, 300), it raises the alarm within one frame.
		camera.transform.eulerAngles = new Vector3(180, 0, 0);
		Engine.Run(0.2f);
		Assert.False(alarm.audio.isPlaying);

		camera.transform.position = new Vector3(100, 11, 300);
		Engine.Frame(0.02f);
		Assert.True(alarm.audio.isPlaying);
		// The alarm moves each ExtraEnemy object to a set point. It also sets the guard to ALERT,
		// turns it red and gives it a giveUpTime of 6.
		Assert.Equal(new Vector3(103, 1, 335), first.transform.position);
		Assert.Equal(new Vector3(162, 1, 290), second.transform.position);
		Assert.Equal(EnemyBehavior.State.ALERT, guard.state);
		Assert.Equal(Color.red, guard.renderer.material.color);
		Assert.Equal(6, guard.giveUpTime);
		// Lifted to 40 units, beyond its range of 20, the camera no longer sees the player, and
		// the light's intensity drops below 1.
		camera.transform.position = new Vector3(100, 40, 300);
		Engine.Run(0.5f);
		Assert.True(alarm.light.intensity < 1);

		// Calling Alert again restarts the 2 s alert. The first alert would have ended at about
		// 2.1 s, yet the siren is still playing. By 2.1 s after the restart it has stopped, the
		// light is off and the extra enemies are at a second set of points.
		alarm.Alert();
		Engine.Run(1.6f);
		Assert.True(alarm.audio.isPlaying);
		Engine.Run(0.5f);
		Assert.False(alarm.audio.isPlaying);
		Assert.Equal(0, alarm.light.intensity);
		Assert.Equal(new Vector3(-203, 1, 371), first.transform.position);
		Assert.Equal(new Vector3(-223, 1, 287), second.transform.position);
	}

	[Fact]
	public void ALaserMovesUpAndDownAndRaisesTheAlarmWhenItsBeamHitsThePlayer() {
		GameObject laser = Scene.Make("Laser");
		laser.AddComponent<LineRenderer>();
		laser.AddComponent<LaserTrap>();
		laser.transform.position = new Vector3(94, 0, 305);
		player.transform.position = new Vector3(100, 1, 310);
		laser.transform.eulerAngles = new Vector3(0, 90, 0);
		for (int i = 0; i < 50; i++) {
			Engine.Frame(0.02f);
			// The laser's height follows (1 + sin 2t) * 1.6, so it ranges from 0 to 3.2.
			Assert.Equal((1 + Mathf.Sin(Time.time * 2)) * 1.6f, laser.transform.position.y, 0.001);
		}
		Assert.False(alarm.audio.isPlaying);
		// Turned 90 degrees, the laser at x 94 and z 305 points along +x, so a player at x 100 on
		// z 305 lies in its beam.
		player.transform.position = new Vector3(100, 1, 305);
		Engine.Run(2);
		Assert.True(alarm.audio.isPlaying);
	}

	[Fact]
	public void ASecurityCameraSweeps45DegreesEachWay() {
		SecurityCameraRotate camera = Scene.Make("Camera").AddComponent<SecurityCameraRotate>();
		// A speed that doesn't add up to 45 exactly turns back all the same.
		SecurityCameraRotate uneven = Scene.Make("Camera").AddComponent<SecurityCameraRotate>();
		uneven.rotateSpeed = 0.3f;
		for (int i = 0; i < 180; i++) Engine.Frame(0.02f);
		// Reaching 45 in 180 frames is 0.25 degrees a frame. After 360 more frames the camera is
		// at 315, which is -45, and after 180 more it is back at 0.
		Assert.Equal(45, camera.transform.eulerAngles.y, 0.01);
		// At 0.3 a frame it sits at 36.6 after 180 frames, past 45 and on its way back.
		Assert.Equal(36.6, uneven.transform.eulerAngles.y, 0.1);
		for (int i = 0; i < 360; i++) Engine.Frame(0.02f);
		Assert.Equal(315, camera.transform.eulerAngles.y, 0.01);
		for (int i = 0; i < 180; i++) Engine.Frame(0.02f);
		Assert.Equal(0, camera.transform.eulerAngles.y, 0.01);
	}

	[Fact]
	public void TheVisionConeIsAFanOfTrianglesSeenThroughHalfway() {
		GameObject cone = Scene.Make("Cone");
		cone.AddComponent<MeshFilter>();
		cone.AddComponent<Renderer>();
		VisualVision vision = cone.AddComponent<VisualVision>();
		vision.angle = 30;
		vision.radius = 10;
		vision.segments = 4;
		Engine.Frame(0.02f);
		Mesh mesh = cone.GetComponent<MeshFilter>().mesh;
		// Four segments give 12 vertices. Every triangle starts at vertex 0 and then takes the
		// third and second vertex of its own group of three.
		Assert.Equal(12, mesh.vertices.Length);
		Assert.Equal(new int[] { 0, 2, 1, 0, 5, 4, 0, 8, 7, 0, 11, 10 }, mesh.triangles);
		// The first edge point is at 30 degrees from forward with radius 10. That gives x = 10 sin
		// 30 = 5 and z = 10 cos 30 = 8.66. The last point is at -30 degrees, so x = -5.
		Assert.Equal(5, mesh.vertices[1].x, 0.001);
		Assert.Equal(8.66, mesh.vertices[1].z, 0.001);
		Assert.Equal(-5, mesh.vertices[11].x, 0.001);
		// The cone's material is half transparent.
		Assert.Equal(0.5f, cone.renderer.material.color.a);
	}
}
