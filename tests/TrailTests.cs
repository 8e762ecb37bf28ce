/*
 * Checks that setting the static FlyScript.wingTrails flag switches every ParticleEmitter under
 * trails on or off at the next Update, inactive objects included.
 */
using UnityEngine;
using Xunit;

public class TrailTests : SceneTest {
	[Fact]
	public void WingTrailsSwitchEveryEmitterIncludingInactiveOnes() {
		ParticleEmitter[] emitters = s.trails.GetComponentsInChildren<ParticleEmitter>(true);
		foreach (ParticleEmitter emitter in emitters)
			emitter.enabled = false;
		s.Send("Start");
		FlyScript.wingTrails = true;
		s.Send("Update");
		Assert.All(emitters, e => Assert.True(e.enabled));
		FlyScript.wingTrails = false;
		s.Send("Update");
		Assert.All(emitters, e => Assert.False(e.enabled));
	}
}
