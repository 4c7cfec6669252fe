/*
 * Checks two ambient scripts. LowerVolumeScript eases its audio source's volume down while an
 * Audio-tagged object is close and back up once it is far. ParticleOneTimeEmit makes one burst on
 * an emitter whose emit is off.
 */
using UnityEngine;
using Xunit;

public class AmbientTests {
	public AmbientTests() { Engine.Reset(); }

	[Fact]
	public void TheVolumeFallsNearTheAudioObjectAndRisesAwayFromIt() {
		AudioSource source = Scene.Make("Listener").AddComponent<AudioSource>();
		source.volume = 0.3f;
		source.gameObject.AddComponent<LowerVolumeScript>();
		GameObject speaker = Scene.Make("Speaker", "Audio");
		speaker.transform.position = new Vector3(0, 0, 100);
		Engine.Run(1);
		Assert.Equal(0.25f, source.volume, 0.001);
		Engine.Run(10);
		Assert.Equal(0, source.volume);
		// One unit further out, at z 101, counts as far, so the volume climbs back to its starting
		// 0.3.
		speaker.transform.position = new Vector3(0, 0, 101);
		Engine.Run(1);
		Assert.Equal(0.05f, source.volume, 0.001);
		Engine.Run(10);
		Assert.Equal(0.3f, source.volume, 0.001);
	}

	[Fact]
	public void TheEmitterEmitsOneBurstAtStartAndNoMore() {
		ParticleEmitter sparks = Scene.Make("Sparks").AddComponent<ParticleEmitter>();
		sparks.emit = false;
		sparks.gameObject.AddComponent<ParticleOneTimeEmit>();
		// A particle starts with energy 1, which outlasts the 0.22 s run here, so a second burst
		// would show as two particles.
		Engine.Frame(0.02f);
		Assert.Single(sparks.particles);
		Engine.Run(0.2f);
		Assert.Single(sparks.particles);
	}
}
