/*
 * Checks scenery that runs on its own: a wandering cloud with mist inside it, the turning menu
 * camera, wreckage that explodes, and particle emission that follows the quality level. The cloud
 * and wreckage tests find objects by name and advance time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 34: clouds and mist, the menu camera, wreckage and particle emission (loading screens: MissionTests).</summary>
public class SceneryTests
{
	public SceneryTests() { Game.Start(); }

	[Fact]
	public void CloudsWanderInTheirBoxAndTurnTheMistOnInside()
	{
		Game.ToMenu();
		// A minute at the menu first: the cloud still starts moving within its first few seconds.
		Host.Wait(60f);
		Game.Click("Extras", "Practice");
		Host.Frames(2);
		Game.Click("Play");
		GameObject cloud = GameObject.Find("Cloud");
		Vector3 start = cloud.transform.position;
		ParticleEmitter mist = GameObject.Find("Mist").GetComponent<ParticleEmitter>();
		// The mist is off while the jet is outside the cloud.
		Assert.False(mist.emit);
		Host.Wait(6f);
		Assert.NotEqual(start, cloud.transform.position);
		Host.Wait(24f);
		Assert.NotEqual(start, cloud.transform.position);
		// After 30 s, the cloud is still within 87 of where it started.
		Assert.InRange(Vector3.Distance(start, cloud.transform.position), 0.1f, 87f);

		Game.Place(Game.Player, cloud.transform.position, Vector3.forward);
		// Zeroing the throttle keeps the jet from flying out of the cloud before the check.
		Throttle.throttleBarPos = 0;
		Host.Frames(2);
		Assert.True(mist.emit);
		Game.Place(Game.Player, cloud.transform.position + new Vector3(0, 400, 0), Vector3.forward);
		Host.Frames(2);
		Assert.False(mist.emit);
	}

	[Fact]
	public void MenuCameraTurns()
	{
		Game.ToMenu();
		float heading = Camera.main.transform.eulerAngles.y;
		Host.Wait(2f);
		// The menu camera turns 7 degrees in two seconds, which is 3.5 per second.
		Assert.Equal(7f, Camera.main.transform.eulerAngles.y - heading, 0.1f);
	}

	[Fact]
	public void WreckageExplodesAfterItsTimeAndSmokeFollowsTheQuality()
	{
		Game.Mission("Campaign", "Level 1");
		Host.Frames(2);
		GameObject jet = GameObject.Find("Enemy Jet(Clone)");
		jet.GetComponent<HealthBehaviour>().decHealth(999);
		Host.Frames(1);
		// In the same frame the enemy is destroyed, a wreck takes its place.
		Assert.False(jet);
		GameObject wreck = GameObject.Find("Wreckage(Clone)");
		Assert.True(wreck);
		Host.Wait(1.9f);
		// The explosion appears between 1.9 and 2.1 s after the kill.
		Assert.Null(GameObject.Find("Explosion(Clone)"));
		Host.Wait(0.2f);
		ParticleEmitter smoke = GameObject.Find("Explosion(Clone)").GetComponent<ParticleEmitter>();
		Assert.True(wreck);
		Assert.Equal(80f, smoke.maxEmission);
		QualitySettings.currentLevel = QualityLevel.Fast;
		Host.Wait(1f);
		Assert.False(wreck);
		Host.Wait(2f);
		// At Fast quality the smoke drops from 80 to 10; at Fastest it stops emitting.
		Assert.Equal(10f, smoke.maxEmission);
		Assert.True(smoke.emit);
		QualitySettings.currentLevel = QualityLevel.Fastest;
		Host.Wait(3f);
		Assert.False(smoke.emit);
	}
}
