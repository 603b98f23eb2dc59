/*
 * Plays campaign maps to their end: destroying objectives, landing, scoring, losing, and the
 * chapter-end cinematic. Game.Mission goes from the start through the menus into a map and presses
 * Play. HealthBehaviour.decHealth with large values destroys targets at once. Game.Restart runs a
 * second time against the same settings file to check the saved best score.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 29 and 30: winning and losing a campaign map, its best score, and the chapter ends.</summary>
public class MissionTests
{
	public MissionTests() { Game.Start(); }

	static HealthBehaviour Health(string name) { return GameObject.Find(name).GetComponent<HealthBehaviour>(); }

	/// <summary>Throttle down on the runway until the jet stands still.</summary>
	static void LandSlowly() { Game.ThrottleDown(4f); }

	[Fact]
	public void DestroyingTheObjectivesAndLandingSlowlyCompletesTheMission()
	{
		Game.Mission("Campaign", "Level 1");
		// A copy of the depot, with the objective count raised to match, gives a second objective
		// so the single-kill message can be seen before the final one.
		GameObject second = (GameObject)Object.Instantiate(GameObject.Find("Supply Depot"), new Vector3(500, 200, 5200), Quaternion.identity);
		CoCGameState.objectivesToDestroy = 2;
		second.GetComponent<HealthBehaviour>().decHealth(999);
		Host.Frames(2);
		Assert.True(Game.Drawn("Objective Destroyed"));
		Health("Supply Depot").decHealth(999);
		GameObject.Find("Turrets").GetComponentInChildren<HealthBehaviour>().decHealth(999);
		Host.Frames(2);
		Assert.True(Game.Drawn("All Objectives Destroyed"));
		// With all objectives destroyed, the mission is not yet over; it stays in play until the
		// jet lands.
		Assert.Equal(CoCGameState.GameState.gPlay, CoCGameState.gameState);

		LandSlowly();
		Assert.True(Game.Drawn("--Mission Complete--"));
		Assert.True(Game.Drawn("Turrets Points:    10"));
		// The 210 total includes the turret's 10 points and is saved under the map's key.
		Assert.True(Game.Drawn("Score:               210"));
		Assert.Equal(210, PlayerPrefs.GetInt("GameState Map_1"));
		Game.Click("Continue");
		Host.Frames(2);
		Assert.Equal("Map_2", Application.loadedLevelName);
		// Continue opens the next map paused on its briefing.
		Assert.Equal(CoCGameState.GameState.gPause, CoCGameState.gameState);
		Assert.True(Game.Drawn("Objective:\n Enemy pirates are attacking our carrier. Protect the carrier from enemies."));
	}

	[Fact]
	public void LevelNineKeepsItsBestScoreOverALowerOne()
	{
		Game.Mission("Campaign", "Level 9");
		Health("Supply Depot").decHealth(999);
		GameObject.Find("Turrets").GetComponentInChildren<HealthBehaviour>().decHealth(999);
		LandSlowly();
		// The depot and the turret together score 110.
		Assert.Equal(110, PlayerPrefs.GetInt("GameState Map_9"));

		Game.Restart();
		Game.Mission("Campaign", "Level 9");
		Health("Supply Depot").decHealth(999);
		LandSlowly();
		Assert.True(Game.Drawn("Score:               100"));
		// A 100 run later leaves the stored 110 in place.
		Assert.Equal(110, PlayerPrefs.GetInt("GameState Map_9"));

		Game.Restart();
		Game.ToMenu();
		Game.Click("Extras", "High Score", "Campaign");
		Assert.True(Game.Drawn("Level 9: 110"));
	}

	[Fact]
	public void LosingTheDefenceEndsInGameOverAndRetryStartsTheMapAgain()
	{
		Game.Mission("Campaign", "Level 1");
		Health("Carrier").decHealth(5);
		Host.Frames(1);
		// A small hit shows the warning, and it is still up two seconds later.
		Assert.True(Game.Drawn("Warning - Your Objective is Under Attack"));
		Host.Wait(2f);
		Assert.True(Game.Drawn("Warning - Your Objective is Under Attack"));
		Health("Carrier").decHealth(999);
		Host.Frames(3);
		Assert.Equal("GameOver", Application.loadedLevelName);
		Host.Frames(1);
		Assert.StartsWith("Tips: ", GUI.drawn.Single(c => c.kind == "Label").text);
		Assert.True(Game.Drawn("gameOver1"));
		Game.Click("Retry");
		Host.Frames(2);
		Assert.Equal("Map_1", Application.loadedLevelName);
		// Retry reloads the same map, paused on its briefing.
		Assert.Equal(CoCGameState.GameState.gPause, CoCGameState.gameState);
		Assert.True(Game.Drawn("Play"));

		Game.Click("Play");
		Game.ShootDownThePlayer();
		Game.Click("Main Menu");
		Host.Frames(2);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.True(Game.Drawn("-- Main Menu --"));
	}

	/// <summary>Also job 1's Cinematic, and job 34's loading screen, which covers the load into it.</summary>
	[Fact]
	public void ChapterEndsPlayTheCinematicThenTheNextMapOrTheMenu()
	{
		Game.Mission("Campaign", "Level 6");
		Health("Supply Depot").decHealth(999);
		Host.Frames(3);
		Assert.Equal("Cinematic", Application.loadedLevelName);
		Host.Wait(6.2f);
		// The cinematic runs for about six seconds before the next map loads.
		Assert.Equal("Map_7", Application.loadedLevelName);

		Game.Restart();
		MenuManager.isFullVersion = false;
		// In the free version, the end of Level 3 plays the cinematic and then goes back to the
		// menu.
		Game.Mission("Campaign", "Level 3");
		Health("Supply Depot").decHealth(999);
		Host.Frames(4);
		Assert.Equal("Cinematic", Application.loadedLevelName);
		// The loading screen covers the whole 800 by 480 screen.
		Assert.Equal(new Rect(0, 0, 800, 480), Game.Control("loadingScreen").rect);
		Host.Wait(6.2f);
		Assert.Equal("Menu", Application.loadedLevelName);
	}
}
