/*
 * Checks survival rounds and their boss, the time trial and ring endurance, together with the
 * scores each mode saves. Helpers reach the EnduranceSpawner with FindObjectOfType and read its
 * private counters through Game.Field reflection. ShootDownAll kills every survival enemy alive,
 * and StandAside parks an invincible Player out of the fight so the rounds run on without it. Time
 * is advanced in steps while the tests watch the round counters and the boss.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 31-33: survival, the time trial and ring endurance.</summary>
public class ModeTests
{
	public ModeTests() { Game.Start(); }

	static EnduranceSpawner Rounds { get { return Game.Find<EnduranceSpawner>(); } }

	static int Score { get { return Game.Field<int>(Rounds, "currentScore"); } }

	/// <summary>Shoots down every survival enemy in the air or at sea, as it is reported.</summary>
	static int ShootDownAll()
	{
		// Collected into an array first, so destroying enemies does not disturb the list being
		// walked; the count returned is the number shot down.
		GameObject[] enemies = Engine.Live().Where(go => go.GetComponent<EnduranceObjective>() != null).ToArray();
		foreach (GameObject enemy in enemies) enemy.GetComponent<HealthBehaviour>().decHealth(9999);
		Host.Frames(1);
		return enemies.Length;
	}

	/// <summary>The Player holds still out of the fight, as though hovering there.</summary>
	static void StandAside()
	{
		// With movement off and health invincible, the Player neither flies nor dies while rounds
		// play out.
		Game.Player.GetComponent<MoveAirplane>().enabled = false;
		Game.Player.GetComponent<HealthBehaviour>().invincible = true;
		Game.Place(Game.Player, new Vector3(0, 1500, -5000), Vector3.forward);
	}

	[Fact]
	public void SurvivalRoundsGrowAndEveryFifthEndsWithABossThatCirclesItsSpawn()
	{
		Game.Mission("Survival", "Level 1");
		StandAside();
		Host.Frames(2);
		// The first round has two enemies, and shooting them scores 104.
		Assert.Equal(2, ShootDownAll());
		Assert.Equal(104, Score);
		Assert.Equal(13, Game.Field<int>(Rounds, "objectivesToDestroy"));

		// Waits five seconds between sweeps until the spawner reaches round 2.
		while (Game.Field<int>(Rounds, "roundNumber") < 2) { Host.Wait(5f); ShootDownAll(); }
		// 1.1025 is 1.05 squared; xUnit compares it to 4 decimal places.
		Assert.Equal(1.1025, Game.Field<double>(Rounds, "scoreMultiplier"), 4);
		Assert.Equal(5, Rounds.airplaneSpawner.maxEnemies);
		Assert.Equal(3, Rounds.boatSpawner.maxEnemies);
		Assert.Equal(11, Rounds.airplaneSpawner.prefabs[0].GetComponent<HealthBehaviour>().health);

		GameObject boss = null;
		// Unity's bool operator on GameObject is false until Find returns a spawned boss.
		while (!boss) { Host.Wait(5f); ShootDownAll(); boss = GameObject.Find("Boss(Clone)"); }
		Assert.Equal(5, Game.Field<int>(Rounds, "roundNumber"));
		Transform spawn = Rounds.bossSpawnLocation;
		Host.Wait(30f);
		Vector3 at = boss.transform.position;
		float radius = Vector3.Distance(at, spawn.position);
		// After 30 s the boss is about 400 from its spawn point.
		Assert.InRange(radius, 380f, 420f);
		Host.Wait(5f);
		Assert.True(Vector3.Distance(at, boss.transform.position) > 300f);
		// It moves more than 300 in five seconds while keeping the same radius, so it is circling.
		Assert.InRange(Vector3.Distance(boss.transform.position, spawn.position), 380f, 420f);

		GameObject[] escorts = Engine.Live().Where(go => go.name == "Enemy Jet(Clone)").ToArray();
		Assert.True(escorts.Length > 1);
		escorts[0].GetComponent<HealthBehaviour>().decHealth(9999);
		Host.Frames(1);
		// Killing an escort does not end the round.
		Assert.Equal(5, Game.Field<int>(Rounds, "roundNumber"));
		int before = Score;
		boss.GetComponent<HealthBehaviour>().decHealth(9999);
		Host.Frames(1);
		Assert.True(Score >= before + 5000);
		// A destroyed Unity object tests false, so this shows that every escort was removed along
		// with the boss.
		Assert.All(escorts, escort => Assert.False(escort));
		Assert.Equal(6, Game.Field<int>(Rounds, "roundNumber"));
		// The cleared escorts count in the boss round, not against the next one.
		Assert.Equal(16 + 9, Game.Field<int>(Rounds, "objectivesToDestroy"));
		Assert.Equal(0, Game.Field<int>(Rounds.airplaneSpawner, "currEnemies"));
	}

	[Fact]
	public void SurvivalEndsInGameOverWithTheScoreAndTheKeptHighScore()
	{
		Game.Mission("Survival", "Level 1");
		Host.Frames(2);
		ShootDownAll();
		Game.Place(Game.Player, new Vector3(0, 30, 2000), new Vector3(0, -1, 1));
		Host.Wait(1f);
		Assert.Equal("GameOver", Application.loadedLevelName);
		Host.Frames(1);
		// The labels are read in drawing order.
		Assert.Equal(new[] { "Game Over", "Your Score:", "104", "High Score:", "104" }, GUI.drawn.Where(c => c.kind == "Label").Select(c => c.text));
		// Survival's best score is saved under a key with an underscore, unlike the campaign keys.
		Assert.Equal(104, PlayerPrefs.GetInt("GameState_Endurance1"));

		Game.Click("Restart");
		Host.Frames(2);
		Assert.Equal("Map_Endurance1", Application.loadedLevelName);
		Assert.True(Game.Drawn("Objective\nStay alive as long as possible."));
		Game.Click("Play");
		Game.ShootDownThePlayer();
		// A later run scoring 0 leaves the high score at 104.
		Assert.Equal(new[] { "Game Over", "Your Score:", "0", "High Score:", "104" }, GUI.drawn.Where(c => c.kind == "Label").Select(c => c.text));
		Game.Click("Menu");
		Host.Frames(2);
		Assert.Equal("Menu", Application.loadedLevelName);
		Game.Click("Extras", "High Score", "Survival");
		Assert.True(Game.Drawn("Level 1: 104"));
	}

	/// <summary>The text of the label drawn after the one with the given text.</summary>
	static string After(string label)
	{
		var labels = GUI.drawn.Where(c => c.kind == "Label").Select(c => c.text).ToList();
		// IndexOf gives −1 when the label is missing, which returns the first label; a label drawn
		// last has no next label, and the index throws.
		return labels[labels.IndexOf(label) + 1];
	}

	[Fact]
	public void TimeTrialRingsLightInTurnAndTheLastPassKeepsTheBestTime()
	{
		Game.Mission("Time Trial", "Level 1");
		RingSpawnerTime trial = Game.Find<RingSpawnerTime>();
		RingBehaviour first = trial.firstRing.GetComponent<RingBehaviour>();
		Assert.True(first.collider.enabled);
		Host.Wait(7f);
		// After seven seconds the first ring has been passed and destroyed.
		Assert.False(first);
		RingBehaviour next = Engine.Live().Select(go => go.GetComponent<RingBehaviour>()).First(r => r != null && r.collider.enabled);
		Assert.Equal(2000f, next.transform.position.z);
		// Only the next, lit ring and one more exist at a time.
		Assert.Equal(2, Engine.Live().Count(go => go.GetComponent<RingBehaviour>() != null));
		Game.Click("Boost");
		Host.Wait(12f);
		Assert.True(Game.Drawn("Trial Passed!"));
		Assert.Equal(0f, Time.timeScale);
		float best = PlayerPrefs.GetFloat("GameState Map_Rings_Time1");
		Assert.InRange(best, 10f, 20f);
		string shown = After("Time:");
		// The time reads minutes, seconds and two-digit truncated hundredths: a best of 14.379
		// shows "0:14.37".
		Assert.Equal("0:" + (int)best + "." + ((int)((best - (int)best) * 100)).ToString("00"), shown);

		Game.Click("Restart");
		Host.Frames(1);
		Game.Place(Game.Player, Game.Player.transform.position, -Vector3.forward);
		Host.Wait(1.5f);
		// Facing away from the lit ring brings up a direction arrow.
		Assert.True(Game.Drawn("arrowLeft") || Game.Drawn("arrowRight"));
		Game.Place(Game.Player, Scenes.start, Vector3.forward);
		Host.Wait(22f);
		Assert.True(Game.Drawn("Trial Passed!"));
		// The slower second pass without boost leaves the best time in place and shows it as the
		// high score.
		Assert.Equal(best, PlayerPrefs.GetFloat("GameState Map_Rings_Time1"));
		Assert.Equal(shown, After("High Score:"));
		Assert.NotEqual(shown, After("Time:"));
		Game.Click("Menu");
		Host.Frames(2);
		Game.Click("Extras", "High Score", "Time Trial");
		Assert.True(Game.Drawn("Level 1: " + best));
	}

	[Fact]
	public void RingEnduranceAddsTimeForEachPassAndEndsWhenTimeIsUp()
	{
		Game.Mission("Endurance", "Level 1");
		RingSpawnerEndurance endurance = Game.Find<RingSpawnerEndurance>();
		Host.Wait(7f);
		Assert.Equal(1, Game.Field<int>(endurance, "hitRingCount"));
		// One ring passed leaves about 26 s on the timer.
		Assert.InRange(Game.Field<float>(endurance, "ringEndTimer"), 25.5f, 26.5f);
		Vector3 ring = Engine.Live().Select(go => go.GetComponent<RingBehaviour>()).Single(r => r != null && r.collider.enabled).transform.position;
		Assert.InRange(ring.y, endurance.spawnFloor, endurance.spawnCeiling);
		Assert.InRange(ring.x, endurance.spawnBoxMin, endurance.spawnBoxMax);
		Assert.InRange(ring.z, endurance.spawnBoxMin, endurance.spawnBoxMax);
		// The next ring lies inside the spawn box, between 100 and 300 from the middle on x.
		Assert.InRange(Mathf.Abs(ring.x), 100f, 300f);

		Host.Wait(27f);
		// Once time is up, the Player has been removed.
		Assert.Null(Game.Player);
		Assert.Equal(new[] { "Time's Up!", "Rings Hit:", "1", "High Score:", "1" }, GUI.drawn.Where(c => c.kind == "Label").Select(c => c.text).Take(5));
		Assert.Equal(1, PlayerPrefs.GetInt("GameState Map_Rings_Endur1"));
		Game.Click("Restart");
		Host.Frames(2);
		Assert.Equal("Map_Rings_Endur1", Application.loadedLevelName);
		Assert.True(Game.Player);
	}
}
