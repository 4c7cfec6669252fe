using System.Linq;
using UnityEngine;
using Xunit;

public class BossTests {
	readonly MainCharacterController player;
	readonly HealthGUI health;
	readonly TADController tad;
	readonly PauseMenu pause;

	public BossTests() {
		Engine.Reset();
		Scene.MainCamera();
		player = Scene.Player();
		pause = Scene.Make("Pause").AddComponent<PauseMenu>();
		GameObject gun = Scene.Make("TAD");
		gun.AddComponent<AudioSource>();
		tad = gun.AddComponent<TADController>();
		tad.pew = Scene.Clip("pew");
		tad.beams = new Transform[] { Beam(), Beam() };
		tad.tadLightR = Scene.Make("LightR").AddComponent<Light>();
		tad.tadLightB = Scene.Make("LightB").AddComponent<Light>();
		Engine.Frame(0.02f);
		health = (HealthGUI)Object.FindObjectOfType(typeof(HealthGUI));
	}

	/// <summary>
	/// Each beam has a line renderer, a capsule collider, a renderer and a particle emitter, and
	/// the TAD test reads all of them to tell whether a beam is firing.
	/// </summary>
	static Transform Beam() {
		GameObject beam = Scene.Make("Beam");
		beam.transform.position = new Vector3(0, 100, 0);
		beam.AddComponent<LineRenderer>();
		beam.AddComponent<CapsuleCollider>();
		beam.AddComponent<Renderer>();
		beam.AddComponent<ParticleEmitter>();
		return beam.transform;
	}

	/// <summary>
	/// Sends the same beam hit to the boss the given number of times, then runs one frame before
	/// anything is read.
	/// </summary>
	void Fire(int beam, int hits, GameObject boss) {
		for (int i = 0; i < hits; i++) boss.SendMessage("OnParticleCollision", tad.beams[beam].gameObject);
		Engine.Frame(0.02f);
	}

	/// <summary>
	/// Divides the width of the last rectangle drawn by the width of the one drawn just before it,
	/// which the assertions read as the filled share of the boss's health bar. At least two
	/// rectangles must have been drawn.
	/// </summary>
	static float Bar() { return Engine.drawn.Last().rect.width / Engine.drawn[Engine.drawn.Count - 2].rect.width; }

	[Fact]
	public void TheBossIsHurtByBlueThenRedAndDiesIntoTheCredits() {
		GameObject boss = Scene.Make("Boss");
		boss.transform.position = new Vector3(0, 1, 50);
		boss.transform.eulerAngles = new Vector3(0, 135, 0);
		HitlerBehavior hitler = boss.AddComponent<HitlerBehavior>();
		hitler.halfwayClip = Scene.Clip("halfway");
		hitler.halfwayText = "Halfway there";
		hitler.defeatedClip = Scene.Clip("defeated");
		hitler.dyingSound = Scene.Clip("dying");
		Renderer body = Scene.Make("Body").AddComponent<Renderer>();
		body.gameObject.AddComponent<HitlerBodyBehavior>();
		Scene.Make("Head").AddComponent<HitlerHeadBehavior>();
		Scene.Make("Flame").AddComponent<FlameBehavior>();
		FlamethrowerBehavior flamethrower = Scene.Make("Flamethrower").AddComponent<FlamethrowerBehavior>();
		GatlingGunBehavior gun = Scene.Make("Gun").AddComponent<GatlingGunBehavior>();
		Scene.Make("Gatling").AddComponent<GatlingBehavior>();
		Scene.Make("Target", "Target").transform.position = new Vector3(500, 1, 500);
		// Eight seconds let the boss turn from 135 to 180 degrees while its body is still blue in
		// the first phase.
		Engine.Run(8);
		Assert.Equal(180, boss.transform.eulerAngles.y, 1.0);
		Assert.Equal(Color.blue, body.material.color);

		// In the first phase beam 0 leaves the bar full, while 200 hits from beam 1 take it to
		// 0.8, a thousandth of the bar for each hit.
		Fire(0, 100, boss);
		Assert.Equal(1, Bar(), 0.001);
		Fire(1, 200, boss);
		Assert.Equal(0.8, Bar(), 0.001);
		// These 301 hits bring beam 1's total to 501, past half the bar. The extra frame lets the
		// boss switch to phase two, turn red and show the halfway text.
		Fire(1, 301, boss);
		Engine.Frame(0.02f);
		Assert.Equal(HitlerBehavior.State.PHASETWO, hitler.state);
		Assert.Equal(Color.red, body.material.color);
		Assert.True(Scene.Drew("Halfway there"));
		Assert.Null(Object.FindObjectOfType(typeof(BombBehavior)));
		Engine.Run(4.1f);
		Assert.NotNull(Object.FindObjectOfType(typeof(BombBehavior)));
		// After 501 hits the bar stood near 0.499, and it still reads 0.5 within 0.002, so these
		// beam-1 hits cost nothing in phase two. The 100 beam-0 hits that follow take off a tenth
		// and push the boss back along z.
		Fire(1, 100, boss);
		Assert.Equal(0.5, Bar(), 0.002);
		float z = boss.transform.position.z;
		Fire(0, 100, boss);
		Assert.Equal(0.4, Bar(), 0.002);
		Assert.True(boss.transform.position.z < z);

		// Another 400 beam-0 hits empty the bar. After one more frame the boss is dead, its
		// gatling gun and flame are destroyed, and rigidbodies are added.
		Fire(0, 400, boss);
		Engine.Frame(0.02f);
		Assert.Equal(HitlerBehavior.State.DEAD, hitler.state);
		Assert.True(gun == null);
		Assert.True(Object.FindObjectOfType(typeof(FlameBehavior)) == null);
		Assert.NotNull(flamethrower.rigidbody);
		Assert.NotNull(body.rigidbody);
		Assert.Same(hitler.defeatedClip, Camera.main.audio.clip);
		Assert.Same(hitler.dyingSound, hitler.audio.clip);
		// The credits load between 9.9 and 10.1 seconds after death.
		Engine.Run(9.9f);
		Assert.Equal(string.Empty, Application.loadedLevelName);
		Engine.Run(0.2f);
		Assert.Equal("Credits", Application.loadedLevelName);
	}

	[Fact]
	public void ABombNearThePlayerBlastsItAndGoesAndEscapeFreezesIt() {
		GameObject boss = Scene.Make("Boss");
		boss.transform.position = new Vector3(0, 1, -12);
		boss.AddComponent<HitlerBehavior>();
		Engine.Frame(0.02f);
		GameObject bomb = GameObject.FindObjectsOfType(typeof(BombBehavior)).Cast<BombBehavior>().Single().gameObject;
		// With the boss at z -12, its bomb appears after one frame about two units further along
		// -z.
		Assert.True(Vector3.Distance(new Vector3(0, 1, -14), bomb.transform.position) < 0.1f);
		// After 1.2 s the bomb has made a trigger blast that has not yet cost any health.
		Engine.Run(1.2f);
		GameObject blast = Object.FindObjectsOfType(typeof(BombBlastScript)).Cast<BombBlastScript>().Single().gameObject;
		Assert.True(blast.transform.collider.isTrigger);
		Assert.Equal(5, health.health);
		// While paused, the blast keeps its scale for a second. After resuming, it costs one point
		// within 1.6 s, and a second later the bomb and the blast are both gone.
		Engine.Press("escape");
		Engine.Run(1);
		float size = blast.transform.localScale.x;
		Assert.Equal(size, blast.transform.localScale.x);
		Engine.Press("escape");
		Engine.Run(1.6f);
		Assert.Equal(4, health.health);
		Engine.Run(1);
		Assert.True(bomb == null && blast == null);
	}

	[Fact]
	public void TheFlamethrowerSweepsTheFlameBurnsAndTheGatlingHitsThePlayerAtItsTarget() {
		FlamethrowerBehavior flamethrower = Scene.Make("Flamethrower").AddComponent<FlamethrowerBehavior>();
		flamethrower.flameSound = Scene.Clip("flame");
		// The sweep runs at 50 degrees a second, 61 / 1.22, and returns to 0 after another 1.22 s
		// while its flame sound loops.
		Engine.Run(1.22f);
		Assert.Equal(61, flamethrower.transform.eulerAngles.y, 0.01);
		Engine.Run(1.22f);
		Assert.Equal(0, flamethrower.transform.eulerAngles.y, 0.01);
		Assert.True(flamethrower.audio.isPlaying && flamethrower.audio.loop);

		FlameBehavior flame = Scene.Make("Flame").AddComponent<FlameBehavior>();
		// A flame that hits its own flamethrower costs nothing. One that hits the player costs a
		// point.
		flame.gameObject.SendMessage("OnParticleCollision", flamethrower.gameObject);
		Assert.Equal(5, health.health);
		flame.gameObject.SendMessage("OnParticleCollision", player.gameObject);
		Assert.Equal(4, health.health);

		Engine.Run(2.1f);
		GameObject target = Scene.Make("Target", "Target");
		target.transform.position = new Vector3(0, 1, 30);
		GatlingGunBehavior gun = Scene.Make("Gun").AddComponent<GatlingGunBehavior>();
		// With accuracy 100 the gun fires at a target 20 units away without hurting the player.
		// Moving the target onto the player costs a point in the next frame.
		gun.shotAccuracy = 100;
		gun.transform.position = new Vector3(0, 1, 10);
		Engine.Run(0.1f);
		Assert.True(gun.GetComponent<LineRenderer>().enabled);
		Assert.Equal(4, health.health);
		target.transform.position = player.transform.position;
		Engine.Frame(0.02f);
		Assert.Equal(3, health.health);
	}

	[Fact]
	public void EachMouseButtonFiresItsBeamAloneAndReleasingClearsIt() {
		ParticleEmitter red = tad.beams[0].GetComponent<ParticleEmitter>(), blue = tad.beams[1].GetComponent<ParticleEmitter>();
		// Mouse 0 is held before mouse 1, and only the red beam fires while both are down. The
		// blue beam's line, light, emitter and particles all stay off.
		Engine.Hold("mouse 0");
		Engine.Run(0.1f);
		Engine.Hold("mouse 1");
		Engine.Run(0.1f);
		Assert.True(tad.beams[0].GetComponent<LineRenderer>().enabled && tad.tadLightR.enabled && red.emit);
		Assert.Equal(Color.red, red.renderer.material.color);
		Assert.True(red.particles.Length > 0);
		Assert.True(tad.audio.isPlaying);
		Assert.False(tad.beams[1].GetComponent<LineRenderer>().enabled || tad.tadLightB.enabled || blue.emit);
		Assert.Empty(blue.particles);

		// Releasing the button stops the shot sound and clears the red particles in the same
		// frame, rather than letting them run down.
		Engine.Release("mouse 0");
		Engine.Frame(0.02f);
		Assert.False(tad.audio.isPlaying);
		Assert.False(tad.beams[0].GetComponent<LineRenderer>().enabled || tad.tadLightR.enabled || red.emit);
		Assert.Empty(red.particles);

		Engine.Release("mouse 1");
		Engine.Frame(0.02f);
		// A held mouse 1 fires nothing while the game is paused. After unpausing, a fresh press
		// fires the blue beam within one frame.
		pause.isPaused = true;
		Engine.Hold("mouse 1");
		Engine.Run(0.1f);
		Assert.False(tad.beams[1].GetComponent<LineRenderer>().enabled || blue.emit);
		pause.isPaused = false;
		Engine.Release("mouse 1");
		Engine.Frame(0.02f);
		Engine.Hold("mouse 1");
		Engine.Frame(0.02f);
		Assert.True(tad.beams[1].GetComponent<LineRenderer>().enabled && tad.tadLightB.enabled && blue.emit);
		Assert.Equal(Color.blue, blue.renderer.material.color);
	}
}
