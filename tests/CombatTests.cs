/*
 * These tests fly the jet through Level 1 of the campaign to check guns, missiles, the lock-on
 * reticle, the missile warning, health bars, markers and the objective pointer. Each test moves
 * the Player with Game.Place, presses keys through Engine.SetKey, Host.Key or Host.Tap, and lets
 * simulated time pass with Host.Frames or Host.Wait before asserting. Results are read back from
 * the scene by clone names such as "Bullet(Clone)", from component fields (private ones through
 * Game.Field) and from the GUI controls drawn.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 20-24: guns, missiles, lock-on, the missile warning, health, markers and the pointer.</summary>
public class CombatTests
{
	/// <summary>
	/// xUnit builds a new instance for each fact, so this runs before every test and each test
	/// begins by entering Level 1.
	/// </summary>
	public CombatTests()
	{
		Game.Start();
		Game.Mission("Campaign", "Level 1");
	}

	/// <summary>
	/// The depot is found by name on each read rather than cached, so it reflects the scene as it
	/// is now.
	/// </summary>
	static GameObject Depot { get { return GameObject.Find("Supply Depot"); } }

	static GunManager Guns { get { return Game.Player.GetComponent<GunManager>(); } }

	/// <summary>Puts the jet there and lets the chase camera, and the reticle on it, catch up.</summary>
	static void FlyFrom(Vector3 position, Vector3 forward, float seconds = 1.5f)
	{
		Game.Place(Game.Player, position, forward);
		Host.Wait(seconds);
	}

	/// <summary>Flies at the depot until the reticle locks it.</summary>
	static void LockDepot()
	{
		FlyFrom(new Vector3(0, 300, 4200), Vector3.forward);
		// This polls one frame at a time for at most 60 frames and stops as soon as anything is
		// locked. The assert then fails if nothing, or something other than the depot, was locked.
		for (int i = 0; i < 60 && MissileLock.target == null; i++) Host.Frames(1);
		Assert.Same(Depot, MissileLock.target);
	}

	/// <summary>
	/// This collects every live object with exactly this name, so it counts clones still in flight.
	/// </summary>
	static GameObject[] Named(string name) { return Engine.Live().Where(go => go.name == name).ToArray(); }

	[Fact]
	public void SpaceFiresAlternatingGunsAtTheFireRateAndHitsTakeDamage()
	{
		FlyFrom(new Vector3(0, 300, 4200), Vector3.forward);
		Engine.SetKey(KeyCode.Space, true);
		Host.Frames(1);
		Transform jet = Game.Player.transform;
		// The first bullet sits about 3 units right of the jet in the jet's own frame (x = 3
		// within 0.5). Three frames later the newest bullet is at x = -3, so the guns alternate
		// sides.
		Assert.Equal(3f, jet.InverseTransformPoint(Named("Bullet(Clone)").Single().transform.position).x, 0.5f);
		Host.Frames(3);
		GameObject second = Named("Bullet(Clone)").Last();
		Assert.Equal(-3f, jet.InverseTransformPoint(second.transform.position).x, 0.5f);
		Assert.Equal("Player", second.GetComponent<BulletObject>().ignoreTag);
		Host.Frames(11);
		// After 15 frames of holding Space, 4 to 6 bullets exist, which bounds the fire rate.
		Assert.InRange(Named("Bullet(Clone)").Length, 4, 6);
		Engine.SetKey(KeyCode.Space, false);
		Host.Wait(1.5f);
		// Health between 14 and 19 shows that some bullets reached the depot within 1.5 s of
		// firing stopping.
		Assert.InRange(Depot.GetComponent<HealthBehaviour>().health, 14, 19);
	}

	[Fact]
	public void MissilesLeaveThePodsInTurnWhileAmmoLasts()
	{
		int ammo = Guns.missileAmmo;
		Engine.SetKey(KeyCode.LeftShift, true);
		Host.Frames(3);
		Engine.SetKey(KeyCode.LeftShift, false);
		// Three frames of Left Shift launch two missiles and spend two ammo.
		Assert.Equal(ammo - 2, Guns.missileAmmo);
		Assert.Equal(2, Named("Missile(Clone)").Length);
		Host.Wait(2.1f);
		// After 2.1 s, a tap at (100, 420) fires one more missile.
		Host.Tap(100, 420);
		Assert.Equal(ammo - 3, Guns.missileAmmo);

		Host.Key(KeyCode.R, true);
		Host.Key(KeyCode.R, false);
		// R adds ten missiles, so ammo - 3 becomes ammo + 7, and the new count is drawn.
		Assert.Equal(ammo + 7, Guns.missileAmmo);
		Assert.True(Game.Drawn((ammo + 7).ToString()));

		Host.Wait(2.1f);
		Guns.missileAmmo = 0;
		int flying = Named("Missile(Clone)").Length;
		Engine.SetKey(KeyCode.LeftShift, true);
		Host.Frames(3);
		Host.Tap(100, 420);
		Assert.Equal(0, Guns.missileAmmo);
		// With ammo at 0, neither the key nor the tap launches anything, and the number of
		// missiles in flight is unchanged.
		Assert.Equal(flying, Named("Missile(Clone)").Length);
	}

	[Fact]
	public void MissilesHomeOnTheLockAndExplodeOnAHitOrAtTheEndOfTheirLife()
	{
		LockDepot();
		Engine.SetKey(KeyCode.LeftShift, true);
		Host.Frames(1);
		Engine.SetKey(KeyCode.LeftShift, false);
		GameObject missile = Named("Missile(Clone)").Single();
		Assert.Same(Depot, missile.GetComponent<MissileObject>().target);
		Host.Wait(3f);
		// Within 3 s the missile aimed at the locked depot is gone, the depot's health is 18 and
		// one explosion exists.
		Assert.False(missile);
		Assert.Equal(18, Depot.GetComponent<HealthBehaviour>().health);
		Assert.Single(Named("Explosion(Clone)"));

		// Heading along x from (-3000, 1500, 0), nothing is locked, so the next missile has no
		// target.
		FlyFrom(new Vector3(-3000, 1500, 0), Vector3.right, 0.5f);
		Assert.Null(MissileLock.target);
		Engine.SetKey(KeyCode.LeftShift, true);
		Host.Frames(1);
		Engine.SetKey(KeyCode.LeftShift, false);
		missile = Named("Missile(Clone)").Single();
		Host.Wait(5.8f);
		// A missile without a lock lives more than 5.8 s and less than 6.1 s, then explodes,
		// giving the second explosion.
		Assert.True(missile);
		Host.Wait(0.3f);
		Assert.False(missile);
		Assert.Equal(2, Named("Explosion(Clone)").Length);
	}

	[Fact]
	public void ReticleLocksAnEnemyShowsAFriendAndAimAssistTurnsTowardTheLock()
	{
		LockDepot();
		Assert.True(Game.Drawn("lockonRed"));
		float metres = Vector3.Distance(Game.Player.transform.position, Depot.transform.position);
		Host.Frames(1);
		// The distance label is the control drawn at y = 160. It reads in feet at first, so
		// dividing by 3.28084 must land within 20 m below the distance measured a frame earlier.
		GUIControl distance = GUI.drawn.Single(c => c.rect.y == 160f);
		Assert.InRange(int.Parse(distance.text) / 3.28084f, metres - 20f, metres);
		MenuManager.metric = true;
		Host.Frames(1);
		// With metric on, the same label reads whole metres in the same range.
		Assert.InRange(int.Parse(GUI.drawn.Single(c => c.rect.y == 160f).text), (int)metres - 20, (int)metres);
		// GunManager's private target field follows the reticle's lock.
		Assert.Same(Depot, Game.Field<GameObject>(Guns, "target"));

		FlyFrom(new Vector3(0, 1500, 0), Vector3.right, 0.5f);
		Assert.Null(MissileLock.target);
		Assert.False(Game.Drawn("lockonRed"));

		FlyFrom(new Vector3(150, 40, -350), Vector3.forward, 0.6f);
		// At (150, 40, -350) facing forward, the green reticle is drawn while nothing is locked.
		Assert.True(Game.Drawn("lockonGreen"));
		Assert.Null(MissileLock.target);

		MenuManager.aimAssist = true;
		// The jet points 0.08 sideways per unit forward, about 4.6 degrees off straight ahead.
		// With aim assist on, once the depot is locked, the angle to it must shrink by more than a
		// degree in 0.3 s.
		Game.Place(Game.Player, new Vector3(0, 300, 4500), new Vector3(0.08f, 0, 1));
		Host.Wait(1.2f);
		Assert.Same(Depot, MissileLock.target);
		float before = Vector3.Angle(Game.Player.transform.forward, Depot.transform.position - Game.Player.transform.position);
		Host.Wait(0.3f);
		Assert.True(Vector3.Angle(Game.Player.transform.forward, Depot.transform.position - Game.Player.transform.position) < before - 1f);
	}

	[Fact]
	public void EnemyMissileNearThePlayerFlashesTheWarningOncePerMissile()
	{
		FlyFrom(new Vector3(0, 1000, 0), Vector3.forward, 0.5f);
		Assert.False(Game.Drawn("Missile\nIncoming"));
		GameObject enemy = GameObject.Find("Enemy Jet(Clone)");
		Game.Place(enemy, Game.Player.transform.position + new Vector3(0, 0, 500), -Vector3.forward);
		GunManager enemyGuns = enemy.GetComponent<GunManager>();
		enemyGuns.setTarget(Game.Player);
		enemyGuns.shootMissile();
		Host.Frames(20);
		// Twenty frames after the enemy fires from 500 units ahead, the warning is red, the HUD
		// light is on and the missile has been counted once.
		Assert.Equal(Color.red, Game.Control("Missile\nIncoming").color);
		Assert.True(Game.Drawn("HUDLightOn"));
		Assert.Equal(1, Game.Field<int>(Game.Player.GetComponent<MissileIncoming>(), "notifyCount"));
		Host.Wait(1.2f);
		// After 1.2 s the light is off, so it flashes. After another 3 s, both the flashing and
		// the warning text have stopped.
		Assert.True(Game.Drawn("HUDLightOff"));
		Host.Wait(3f);
		Assert.False(MissileIncoming.flashHUD);
		Assert.False(Game.Drawn("Missile\nIncoming"));
	}

	[Fact]
	public void DamageDrainsTheBarAndDeathDestroysWithItsEffect()
	{
		Game.Player.GetComponent<HealthBehaviour>().decHealth(25);
		Host.Frames(1);
		// After 25 damage, the health bar is 300 wide and the draining bar starts at x = 500.
		Assert.Equal(300f, Game.Control("healthTexture").rect.width, 0.5f);
		Assert.Equal(500f, Game.Control("drainingTexture").rect.x, 0.5f);
		float draining = Game.Control("drainingTexture").rect.width;
		Host.Wait(1f);
		// The draining bar shrinks by 40 in one second (within 2) and is no longer drawn 2 s
		// later.
		Assert.Equal(draining - 40f, Game.Control("drainingTexture").rect.width, 2f);
		Host.Wait(2f);
		Assert.False(Game.Drawn("drainingTexture"));

		GameObject boat = GameObject.Find("Turrets");
		HealthBehaviour turret = boat.GetComponentsInChildren<HealthBehaviour>()[0];
		// Setting the turret's rootObject to the boat makes the turret's death destroy the whole
		// boat, with an explosion at the turret's position.
		turret.rootObject = boat;
		Vector3 at = turret.transform.position;
		turret.decHealth(999);
		Host.Frames(1);
		Assert.False(boat);
		Assert.Contains(Named("Explosion(Clone)"), e => Vector3.Distance(e.transform.position, at) < 0.01f);
	}

	[Fact]
	public void MarkersShowNearestFirstAndThePointerTurnsToTheRunwayOnceObjectivesAreDown()
	{
		string[] markers = GUI.drawn.Where(c => c.text.EndsWith("Marker")).Select(c => c.text).ToArray();
		// Markers are drawn nearest first, with one health bar image per marker. Flying in from z
		// = 7000 facing back reverses the first two.
		Assert.Equal(new[] { "defendMarker", "destroyMarker" }, markers.Take(2));
		Assert.Equal(markers.Length, GUI.drawn.Count(c => c.text == "healthBarImg"));
		FlyFrom(new Vector3(0, 300, 7000), -Vector3.forward);
		markers = GUI.drawn.Where(c => c.text.EndsWith("Marker")).Select(c => c.text).ToArray();
		Assert.Equal(new[] { "destroyMarker", "defendMarker" }, markers.Take(2));

		TargetLocator pointer = Camera.main.GetComponent<TargetLocator>();
		FlyFrom(new Vector3(0, 1500, 0), -Vector3.right);
		// Facing along -x at the origin, the pointer shows markerRight. Within two frames of the
		// depot's death, it points to the runway.
		Assert.True(Game.Drawn("markerRight"));
		Depot.GetComponent<HealthBehaviour>().decHealth(999);
		Host.Frames(2);
		Assert.Same(GameObject.Find("Runway").transform, pointer.Target);
	}
}
