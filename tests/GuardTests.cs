/*
 * Checks the guards. EnemyBehavior patrols, grows cautious or alert depending on the player's
 * distance and line of sight, shoots, gives up, and is stunned or faded by beams. Two other guard
 * types are also covered. Guard builds a standard guard with alert range 10 and cautious range 20,
 * and Place moves the player and runs a frame. The beam prefabs and clips are static and shared by
 * every test.
 */
using UnityEngine;
using Xunit;

public class GuardTests {
	readonly MainCharacterController player;
	readonly HealthGUI health;
	static readonly AudioClip heyYou = Scene.Clip("hey"), giveUp = Scene.Clip("giveUp"), shot = Scene.Clip("shot");
	static readonly GameObject red = Beam(Color.red), blue = Beam(Color.blue);

	public GuardTests() {
		Engine.Reset();
		player = Scene.Player();
		health = (HealthGUI)Object.FindObjectOfType(typeof(HealthGUI));
	}

	/// <summary>
	/// The renderer colour is what makes a beam object red or blue to a guard.
	/// </summary>
	static GameObject Beam(Color color) {
		GameObject beam = new GameObject("beam");
		beam.AddComponent<Renderer>().material.color = color;
		return Engine.Prefab(beam);
	}

	// A guard at (x, 1, z) that patrols between two points along x.
	internal static EnemyBehavior Guard(float x, float z, bool shooter) {
		GameObject guard = Scene.Make("Guard");
		guard.transform.position = new Vector3(x, 1, z);
		guard.AddComponent<Renderer>();
		guard.AddComponent<AudioSource>();
		EnemyBehavior enemy = guard.AddComponent<EnemyBehavior>();
		enemy.giveUpTime = 1;
		enemy.alertCriteria = 10;
		enemy.cautiousCriteria = 20;
		enemy.cautiousSpeed = 5;
		enemy.alertSpeed = 9;
		enemy.size = 2;
		// The patrol points lie 20 units to either side, and the first is visited first. The 1 s
		// give-up time and the speeds of 5 and 9 are what the timings below depend on.
		enemy.patrolPoints = new Vector3[] { new Vector3(x + 20, 1, z), new Vector3(x - 20, 1, z) };
		enemy.shooter = shooter;
		enemy.shotAccuracy = 100;
		enemy.HeyYou = heyYou;
		enemy.giveUp = giveUp;
		enemy.shotSound = shot;
		return enemy;
	}

	static Color Colour(Component guard) { return guard.renderer.material.color; }

	void Place(Vector3 at) {
		player.transform.position = at;
		Engine.Frame(0.02f);
	}

	[Fact]
	public void AGuardPatrolsSeesThePlayerShootsAndGivesUpWhenItIsGone() {
		EnemyBehavior guard = Guard(0, 40, true);
		Engine.Run(1);
		// The guard covers about five units of its patrol in one second.
		Assert.Equal(5, guard.transform.position.x, 0.3);
		Assert.Equal(EnemyBehavior.State.OBLIVIOUS, guard.state);
		Assert.Equal(Color.green, Colour(guard));

		// Eight units is inside the alert range of 10, so the guard is alerted at once. It shoots
		// within 0.1 s, costing one point, and its shot line is gone 0.3 s later.
		Place(guard.transform.position + new Vector3(8, 0, 0));
		Assert.Equal(EnemyBehavior.State.ALERT, guard.state);
		Assert.Equal(Color.red, Colour(guard));
		Assert.Same(heyYou, guard.audio.clip);
		Engine.Run(0.1f);
		Assert.Same(shot, guard.audio.clip);
		Assert.True(guard.GetComponent<LineRenderer>().enabled);
		Assert.Equal(4, health.health);
		Engine.Run(0.3f);
		Assert.False(guard.GetComponent<LineRenderer>().enabled);

		Place(new Vector3(500, 1, 500));
		// The guard stays alert for the 1 s give-up time, so at 0.9 s it is still alert and by 1.1
		// s it has given up.
		Engine.Run(0.9f);
		Assert.Equal(EnemyBehavior.State.ALERT, guard.state);
		Engine.Run(0.2f);
		Assert.Equal(EnemyBehavior.State.OBLIVIOUS, guard.state);
		Assert.Equal(Color.green, Colour(guard));
		Assert.Same(giveUp, guard.audio.clip);
	}

	[Fact]
	public void AGuardGoesCautiouslyToWhereItSawThePlayerAndSeesNothingBehindAWall() {
		EnemyBehavior guard = Guard(0, 40, false);
		Engine.Frame(0.02f);
		GameObject wall = Scene.Make("Wall");
		wall.AddComponent<BoxCollider>();
		wall.transform.position = new Vector3(4, 1, 40);
		// The wall at x 4 lies between the guard near x 0 and the player at x 8, so the guard sees
		// nothing.
		Place(new Vector3(8, 1, 40));
		Engine.Run(0.2f);
		Assert.Equal(EnemyBehavior.State.OBLIVIOUS, guard.state);

		Object.Destroy(wall);
		// Fifteen units is between 10 and 20, so the guard becomes cautious.
		Place(new Vector3(15, 1, 40));
		Assert.Equal(EnemyBehavior.State.CAUTIOUS, guard.state);
		Assert.Equal(Color.yellow, Colour(guard));
		Place(new Vector3(15, 1, 80));
		float x = guard.transform.position.x;
		Engine.Run(0.5f);
		// At cautious speed 5 the guard covers 2.5 units in 0.5 s. It heads along z 40 toward
		// where it saw the player, not toward the player's new spot at z 80.
		Assert.Equal(x + 2.5f, guard.transform.position.x, 0.3);
		Assert.Equal(40, guard.transform.position.z, 0.01);
		// On its way it sees the player close by, away from that spot.
		Place(guard.transform.position + new Vector3(8, 0, 3));
		Assert.Equal(EnemyBehavior.State.ALERT, guard.state);
	}

	[Fact]
	public void AGuardThatRunsIntoThePlayerHurtsItAndIsStunned() {
		EnemyBehavior guard = Guard(0, 5, false);
		// Alerted directly, the guard five units away reaches the player within 0.6 s.
		guard.state = EnemyBehavior.State.ALERT;
		Engine.Run(0.6f);
		Assert.Equal(EnemyBehavior.State.STUNNED, guard.state);
		Assert.Equal(4, health.health);
		Engine.Run(1);
		Assert.Equal(EnemyBehavior.State.STUNNED, guard.state);
		// Instead of running out the stun, the test shifts stunnedTime 5 seconds into the past,
		// and the next frame ends it.
		guard.stunnedTime = guard.stunnedTime.AddSeconds(-5);
		Engine.Frame(0.02f);
		Assert.Equal(EnemyBehavior.State.CAUTIOUS, guard.state);
	}

	[Fact]
	public void RedBeamsFadeAGuardUntilItIsGoneAndBlueOnesStunAndRestoreIt() {
		EnemyBehavior guard = Guard(0, 40, false);
		Engine.Frame(0.02f);
		for (int i = 0; i < 10; i++) guard.gameObject.SendMessage("OnParticleCollision", red);
		Engine.Frame(0.02f);
		// Each red hit takes 0.02 off the alpha, so ten hits give 0.8. Each blue hit adds 0.02
		// back, so five hits give 0.9.
		Assert.Equal(0.8f, Colour(guard).a, 0.001);
		for (int i = 0; i < 5; i++) guard.gameObject.SendMessage("OnParticleCollision", blue);
		Engine.Frame(0.02f);
		Assert.Equal(0.9f, Colour(guard).a, 0.001);
		Assert.Equal(EnemyBehavior.State.STUNNED, guard.state);

		// Red hits go on, one a frame, for at most 40 frames or until the guard is destroyed.
		for (int i = 0; i < 40 && guard != null; i++) {
			guard.gameObject.SendMessage("OnParticleCollision", red);
			Engine.Frame(0.02f);
		}
		Assert.True(guard == null);
	}

	[Fact]
	public void TheBoxedGuardRoamsItsSpanChasesWhatItSeesAndFadesUnderRedBeams() {
		GameObject box = Scene.Make("Boxed");
		box.transform.position = new Vector3(0, 1, 60);
		box.AddComponent<Renderer>();
		box.AddComponent<AudioSource>();
		BoxedEnemyBehavior guard = box.AddComponent<BoxedEnemyBehavior>();
		guard.HeyYou = heyYou;
		// Over 20 seconds the boxed guard must stay within 25 units of its start in x and z, and
		// it must have moved in z.
		for (int i = 0; i < 20; i++) {
			Engine.Run(1);
			Assert.InRange(box.transform.position.x, -25, 25);
			Assert.InRange(box.transform.position.z, 35, 85);
		}
		Assert.NotEqual(60, box.transform.position.z);
		Assert.Equal(BoxedEnemyBehavior.State.OBLIVIOUS, guard.state);

		Place(box.transform.position + box.transform.forward * 8);
		Assert.Equal(BoxedEnemyBehavior.State.ALERT, guard.state);
		Assert.Same(heyYou, guard.audio.clip);
		for (int i = 0; i < 10; i++) box.SendMessage("OnParticleCollision", red);
		Engine.Frame(0.02f);
		Assert.Equal(BoxedEnemyBehavior.State.STUNNED, guard.state);
		Assert.Equal(0.8f, Colour(guard).a, 0.001);
	}

	[Fact]
	public void TheModelGuardSeesThePlayerNearItsCautiousSpotAndShrinksUnderRedBeamsAndGrowsUnderBlue() {
		GameObject model = Scene.Make("Model");
		model.transform.position = new Vector3(0, 1, 40);
		model.AddComponent<AudioSource>();
		EnemyModelBehavior guard = model.AddComponent<EnemyModelBehavior>();
		guard.alertCriteria = 10;
		guard.cautiousCriteria = 20;
		guard.size = 1;
		guard.patrolPoints = new Vector3[] { new Vector3(20, 1, 40) };
		guard.HeyYou = heyYou;
		Engine.Frame(0.02f);
		Place(new Vector3(15, 1, 40));
		Assert.Equal(EnemyModelBehavior.State.CAUTIOUS, guard.state);
		Place(model.transform.position + new Vector3(8, 0, 3));
		Assert.Equal(EnemyModelBehavior.State.ALERT, guard.state);
		Assert.Same(heyYou, guard.audio.clip);

		model.transform.localScale = new Vector3(25, 25, 25);
		for (int i = 0; i < 100; i++) model.SendMessage("OnParticleCollision", red);
		Assert.Equal(18, model.transform.localScale.x, 0.15);
		Assert.Equal(EnemyModelBehavior.State.STUNNED, guard.state);
		for (int i = 0; i < 200; i++) model.SendMessage("OnParticleCollision", blue);
		Assert.Equal(32, model.transform.localScale.x, 0.15);
	}
}
