/*
 * These tests check enemy behaviour per campaign level and difficulty: jet states and stats,
 * banking, turrets, boats, the level 8 convoy and the spawner. Each test enters a level through
 * the menus with Mission, then usually holds the Player still with Hover or moves units with
 * Game.Place. It then lets simulated time pass and asserts on AI state, component fields, live
 * objects and the loaded level.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 25-28: enemy jets, turrets, boats, the convoy and the spawner.</summary>
public class EnemyTests
{
	/// <summary>
	/// xUnit runs this before every fact, and each fact then picks its own level and difficulty.
	/// </summary>
	public EnemyTests() { Game.Start(); }

	/// <summary>Into the map at the difficulty, past the briefing; the jets spawned there all go for the Player.</summary>
	static void Mission(string level, string difficulty = "Medium")
	{
		Game.ToMenu();
		// The clicks follow the menus in order. Two frames after Start Mission, the spawner exists
		// for Game.Find, and its chance is changed before Play starts the map.
		Game.Click("Game Modes", "Campaign", difficulty, level, "Start Mission");
		Host.Frames(2);
		Game.Find<EnemySpawner>().secondaryTargetPercentChance = -1;
		Game.Click("Play");
	}

	/// <summary>
	/// The list is recomputed on each read, so it counts only the jets live at that moment.
	/// </summary>
	static GameObject[] Jets { get { return Engine.Live().Where(go => go.name == "Enemy Jet(Clone)").ToArray(); } }

	/// <summary>The Player holds its place, as though hovering there.</summary>
	static void Hover(Vector3 position, Vector3 forward)
	{
		// With its own flight script off, the Player's placement holds through the waits that
		// follow.
		Game.Player.GetComponent<MoveAirplane>().enabled = false;
		Game.Place(Game.Player, position, forward);
	}

	[Fact]
	public void EnemyJetPatrolsChasesASeenPlayerAndShootsInsideItsCone()
	{
		Mission("Level 1", "Easy");
		AirUnitAI jet = Jets.Single().GetComponent<AirUnitAI>();
		// Easy gives jets 10 max health and a fire rate of 3, while turrets lock on in 6 s and
		// reload in 10 s. Hard, below, gives 35 health and a rate of 12.
		Assert.Equal(10, jet.hp.maxHealth);
		Assert.Equal(3f, jet.gunManager.fireRate);
		TurretAI turret = GameObject.Find("Turrets").GetComponentsInChildren<TurretAI>()[0];
		Assert.Equal(6f, turret.gunManager.lockonTime);
		Assert.Equal(10f, turret.gunManager.reloadTime);
		Host.Frames(1);
		Assert.Equal(AIState.patrol, jet.state);

		// Placed 800 ahead of the jet and facing it, the Player is chased within two frames and
		// has lost health 3 s later.
		Hover(jet.transform.TransformPoint(0, 0, 800), -jet.transform.forward);
		Host.Frames(2);
		Assert.Equal(AIState.chase, jet.state);
		Assert.Same(Game.Player, jet.player);
		int health = Game.Player.GetComponent<HealthBehaviour>().health;
		Host.Wait(3f);
		Assert.True(Game.Player.GetComponent<HealthBehaviour>().health < health, "the jet's bullets hit the Player");

		// Placed 3500 behind the jet, the Player is lost and the jet patrols again.
		Hover(jet.transform.TransformPoint(0, 0, -3500), jet.transform.forward);
		Host.Frames(2);
		Assert.Equal(AIState.patrol, jet.state);
	}

	[Fact]
	public void EnemyJetEvadesWhileLockedAvoidsHeadOnAndKeepsItsHeight()
	{
		Mission("Level 1", "Hard");
		AirUnitAI jet = Jets.Single().GetComponent<AirUnitAI>();
		Assert.Equal(35, jet.hp.health);
		Assert.Equal(12f, jet.gunManager.fireRate);

		Hover(new Vector3(0, 1500, 700), Vector3.forward);
		Host.Wait(1.5f);
		// The jet is placed 500 ahead of the hovering Player, on its line of sight, and switches
		// to evading within three frames.
		Game.Place(jet.gameObject, new Vector3(0, 1500, 1200), -Vector3.forward);
		Host.Frames(3);
		Assert.Equal(AIState.evade, jet.state);

		Game.Place(jet.gameObject, new Vector3(0, 1500, 3000), -Vector3.forward);
		// Jet and Player are 350 apart and nose to nose, so the jet switches to avoiding a
		// collision.
		Game.Place(Game.Player, new Vector3(0, 1500, 2650), Vector3.forward);
		Host.Frames(2);
		Assert.Equal(AIState.avoidCollision, jet.state);

		// The jet is put 100 up, diving straight down. A second later its nose is less than 60
		// degrees below level (forward.y > -0.5) and the roll levels out.
		Game.Place(jet.gameObject, new Vector3(4000, 100, 4000), -Vector3.up);
		Host.Wait(1f);
		Assert.True(jet.transform.forward.y > -0.5f, "below its floor the jet pulls up");
		Assert.Equal(RollState.levelOut, jet.roll.rollState);
	}

	[Fact]
	public void RollBanksTowardTheTargetSide()
	{
		Mission("Level 1");
		AirUnitAI jet = Jets.Single().GetComponent<AirUnitAI>();
		// Held still, away from the spawn point, with its target off to the left, until Roll looks for the target's side, 2 s after the spawn.
		Game.Place(jet.gameObject, new Vector3(0, 1500, 1000), Vector3.forward);
		// With the AI off, nothing overwrites targetVect, which is set here to 500 left and 100
		// ahead in the jet's own frame.
		jet.enabled = false;
		jet.targetVect = jet.transform.TransformPoint(-500, 0, 100);
		Host.Wait(3f);
		Assert.Equal(RollState.left, jet.roll.rollState);
		float bank = jet.roll.transform.localEulerAngles.z;
		// The roll state must be left, with a bank between 1 degree and one degree past maxRoll.
		Assert.InRange(bank, 1f, jet.roll.maxRoll + 1f);
	}

	[Fact]
	public void TurretWakesInRangeTurnsAndShootsThenFiresMissilesAfterItsLock()
	{
		Mission("Level 1");
		TurretAI turret = GameObject.Find("Turrets").GetComponentsInChildren<TurretAI>()[0];
		Hover(new Vector3(-150, 300, 4700), Vector3.forward);
		// The Player is made invincible so it survives 8 s of turret fire.
		Game.Player.GetComponent<HealthBehaviour>().invincible = true;
		Host.Wait(8f);
		Assert.True(turret.enabled);
		Vector3 toPlayer = Game.Player.transform.position - turret.transform.position;
		// The turret has woken, faces the Player within 1 degree and has fired bullets that ignore
		// the Enemy tag.
		Assert.True(Vector3.Angle(turret.transform.forward, toPlayer) < 1f);
		Assert.Contains(Engine.Live(), go => go.name == "Bullet(Clone)" && go.GetComponent<BulletObject>().ignoreTag == "Enemy");
		bool missile = false;
		// This polls up to 150 frames for a missile within 20 units of the turret, meaning one
		// just launched, and then checks that the lock time had been reached.
		for (int i = 0; i < 150 && !missile; i++)
		{
			Host.Frames(1);
			missile = Engine.Live().Any(go => go.name == "Missile(Clone)" && Vector3.Distance(go.transform.position, turret.transform.position) < 20f);
		}
		Assert.True(missile);
		Assert.True(turret.gunManager.curlockonTime >= turret.gunManager.lockonTime);

		// Moved back to z = 1000, the Player leaves the turret's reach, and the turret is disabled
		// again within 6 s.
		Hover(new Vector3(-150, 300, 1000), Vector3.forward);
		Host.Wait(6f);
		Assert.False(turret.enabled);
	}

	[Fact]
	public void BoatSailsToItsTargetAndStopsAtAttackDistance()
	{
		Mission("Level 2");
		BoatAI boat = Game.Find<BoatAI>();
		Assert.Same(Game.Player, boat.GetComponentInChildren<TurretAI>().target);
		// A copy of the boat with no target is gone within two frames.
		GameObject copy = (GameObject)Object.Instantiate(boat.gameObject);
		copy.GetComponent<BoatAI>().target = null;
		Host.Frames(2);
		Assert.False(copy);

		Host.Wait(60f);
		float distance = Vector3.Distance(boat.transform.position, boat.target.transform.position);
		// After 60 s the boat rests 240 to 250 units from its target and moves less than 0.01 in
		// the next second.
		Assert.InRange(distance, 240f, 250f);
		Vector3 stopped = boat.transform.position;
		Host.Wait(1f);
		Assert.Equal(0f, Vector3.Distance(stopped, boat.transform.position), 0.01f);
	}

	[Fact]
	public void ConvoyFollowsItsPathAndReachingTheEndCostsTheDefence()
	{
		Mission("Level 8");
		GroundUnit truck = Game.Find<GroundUnit>();
		Host.Wait(15f);
		// After 15 s the truck is at path index 2. By 40 s in all, the level has changed to
		// GameOver.
		Assert.Equal(2, Game.Field<int>(truck, "pathIndex"));
		Host.Wait(25f);
		Assert.Equal("GameOver", Application.loadedLevelName);
	}

	[Fact]
	public void NukeTruckReachingTheEndCostsNothing()
	{
		Mission("Level 8");
		GroundUnit truck = Game.Find<GroundUnit>();
		// Renamed as the nuke truck, it reaches index 3 within 40 s while Map_8 stays loaded.
		truck.name = "Ural Truck with Nuke";
		Host.Wait(40f);
		Assert.Equal("Map_8", Application.loadedLevelName);
		Assert.Equal(3, Game.Field<int>(truck, "pathIndex"));
	}

	[Fact]
	public void SpawnerKeepsItsCapStopsAtItsTotalAndRespawnsASelfDestruct()
	{
		Mission("Level 1", "Hard");
		Hover(new Vector3(-5000, 2000, -5000), Vector3.forward);
		// Far from everything, 16 s on Hard bring the jets to 4, and 6 s more add none.
		Host.Wait(16f);
		Assert.Equal(4, Jets.Length);
		Host.Wait(6f);
		Assert.Equal(4, Jets.Length);

		// Dropped 5 units up while pointing down, a jet is gone within two frames and replaced
		// within 5 s.
		Game.Place(Jets[0], new Vector3(0, 5, 2000), -Vector3.up);
		Host.Frames(2);
		Assert.Equal(3, Jets.Length);
		Host.Wait(5f);
		Assert.Equal(4, Jets.Length);

		int killed = 0;
		// Round one kills the 4 live jets, and the later rounds kill 2 more in all. The asserts
		// need 6 kills in total and no jets left, so spawning stops there.
		for (int round = 0; round < 4; round++)
		{
			foreach (GameObject jet in Jets) jet.GetComponent<HealthBehaviour>().decHealth(999);
			killed += Jets.Length;
			Host.Wait(21f);
		}
		Assert.Equal(6, killed);
		Assert.Empty(Jets);
	}

	[Fact]
	public void SpawnerWithNothingToSpawnRemovesItself()
	{
		Mission("Level 1");
		// AddComponent gives the new spawner empty public arrays rather than null, so it has
		// nothing to spawn and is gone within two frames.
		EnemySpawner empty = new GameObject("Empty Spawner").AddComponent<EnemySpawner>();
		Host.Frames(2);
		Assert.False(empty);
	}
}
