/*
 * Walks the splash screen, the menus, the mission setup, the briefing pages, options, extras and
 * the free-version locks by clicking buttons by their text. Each test starts from a first run with
 * an empty settings file. Game.Click asserts that each button is drawn before it clicks it, so a
 * chain of clicks also checks which screen each click leads to. Game.Restart keeps the settings
 * file but resets all statics, which lets the tests check what is saved and read back at the next
 * start.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 1-11: the splash, the menus, the briefing, options, extras and the free-version locks.</summary>
public class MenuTests
{
	public MenuTests() { Game.Start(); }

	[Fact]
	public void LogoMovesToMenuAfterItsLength()
	{
		// The logo is still up at 5.5 s and the menu is showing by 6.5 s, the wait that
		// Game.ToMenu relies on.
		Host.Wait(5.5f);
		Assert.Equal("Logo", Application.loadedLevelName);
		Host.Wait(1f);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.True(Game.Drawn("-- Main Menu --"));
	}

	[Fact]
	public void MainMenuOpensEachScreenAndQuitAsksFirst()
	{
		Game.ToMenu();
		// Each Back must return to the main menu, or the next button in the chain would not be
		// found.
		Game.Click("Credits", "Back", "Extras", "Back", "Game Modes", "Back", "Quit");
		Assert.True(Game.Drawn("Do you want to quit?"));
		Game.Click("No");
		Assert.True(Game.Drawn("-- Main Menu --"));
		// Answering No closes the prompt without quitting.
		Assert.False(Engine.quit);
		Game.Click("Quit", "Yes");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void CampaignSetupStartsTheMapPausedOnItsBriefing()
	{
		Game.ToMenu();
		Game.Click("Game Modes", "Campaign", "Hard", "Level 4");
		Assert.Equal(CoCGameState.Difficulty.hard, CoCGameState.difficulty);
		Assert.True(Game.Drawn("-- Plane Select --"));
		Game.Click("Start Mission");
		Host.Frames(2);
		Assert.Equal("Map_4", Application.loadedLevelName);
		// The map opens paused, with time stopped, on its briefing.
		Assert.Equal(CoCGameState.GameState.gPause, CoCGameState.gameState);
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains(GUI.drawn, c => c.text == "Objective:\n Dog Fight in the Clouds.");
	}

	[Fact]
	public void OtherModesListTheirLevelsAndBackGoesBackAStep()
	{
		// Set before the menu so the test shows that choosing Survival overrides it with medium.
		CoCGameState.difficulty = CoCGameState.Difficulty.hard;
		Game.ToMenu();
		Game.Click("Game Modes", "Survival");
		Assert.Equal(CoCGameState.Difficulty.medium, CoCGameState.difficulty);
		Assert.True(Game.Drawn("-- Survival --"));
		// Back from a level's next screen returns only to the Survival level list.
		Game.Click("Level 2", "Back");
		Assert.True(Game.Drawn("-- Survival --"));
		// Back from a level list returns to Game Modes, where the next mode button is found.
		Game.Click("Back", "Endurance", "Back", "Time Trial", "Level 3", "Start Mission");
		Host.Frames(2);
		Assert.Equal("Map_Rings_Time3", Application.loadedLevelName);
		Assert.Equal(MenuManager.GameMode.timeTrial, MenuManager.gameMode);
		Assert.Contains(GUI.drawn, c => c.text == "Objective\nFly through the rings as fast as you can.");
	}

	static string Shown(AirplaneMeshManager manager)
	{
		// Single fails unless exactly one airplane model has its renderer on.
		return manager.airplanes.Single(model => model.renderer.enabled).name;
	}

	[Fact]
	public void ChosenPlaneIsShownAndFliesInTheMission()
	{
		Game.ToMenu();
		Game.Click("Game Modes", "Campaign", "Easy", "Level 1", "F35");
		// This is the menu's own mesh manager; after the load, the Player's copy shows the same
		// plane.
		Assert.Equal("F35", Shown(Game.Find<AirplaneMeshManager>()));
		Game.Click("Start Mission");
		Host.Frames(2);
		Assert.Equal("F35", Shown(Game.Player.GetComponent<AirplaneMeshManager>()));
	}

	[Fact]
	public void GalleryShowsThePlanesWithItsOwnBack()
	{
		Game.ToMenu();
		Game.Click("Extras", "Airplanes");
		Assert.True(Game.Drawn("-- Unlocked Planes --"));
		// The gallery shows planes but offers no Start Mission.
		Assert.False(Game.Drawn("Start Mission"));
		Game.Click("SU47");
		Assert.Equal("SU47", Shown(Game.Find<AirplaneMeshManager>()));
		Game.Click("Back");
		Assert.True(Game.Drawn("-- Extras --"));
	}

	[Fact]
	public void BriefingPagesTurnBySwipeAndItsButtonsWork()
	{
		Game.Mission("Campaign", "Level 1", play: false);
		Assert.True(Game.Drawn("Objectives Destroyed: 0/1"));
		Host.Swipe(300, 350);
		// Each briefing page draws its text in the control at y 96, and the page's heading shows
		// which page is up.
		Assert.StartsWith("Objective:", GUI.drawn.Single(c => c.rect.y == 96).text);
		Host.Swipe(300, 500);
		Assert.StartsWith("Mission Statement:", GUI.drawn.Single(c => c.rect.y == 96).text);
		Assert.True(Game.Drawn("<- Swipe"));
		// The reverse of the previous swipes turns back a page, and the hint changes to "Swipe
		// ->".
		Host.Swipe(500, 300);
		Assert.True(Game.Drawn("Swipe ->"));

		GameObject before = Game.Player;
		Game.Click("Restart");
		Host.Frames(2);
		Assert.Equal("Map_1", Application.loadedLevelName);
		// Restart reloads the map with a new Player object.
		Assert.NotSame(before, Game.Player);
		Game.Click("Options");
		Assert.True(Game.Drawn("-- Options --"));
		Game.Click("Back", "Play");
		Assert.Equal(CoCGameState.GameState.gPlay, CoCGameState.gameState);
		// Play unpauses the map and restores normal time.
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Game.Drawn("Play"));
		// A tap at 40,120 during play brings up the in-game menu, so Main Menu can be clicked.
		Host.Tap(40, 120);
		Game.Click("Main Menu");
		Host.Frames(2);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.True(Game.Drawn("-- Main Menu --"));
	}

	[Fact]
	public void OptionsAreSavedAndReadBackAtTheNextStart()
	{
		Game.Mission("Campaign", "Level 1", play: false);
		Game.Click("Options", "Turn Aim Assist on", "Use Metric");
		Assert.True(MenuManager.aimAssist);
		Assert.True(MenuManager.metric);
		// The metric toggle's label changes to offer the opposite setting.
		Assert.True(Game.Drawn("Use Standard"));
		Game.Click("Calibrate");
		Assert.True(Game.Drawn("Touch here to calibrate"));
		Game.Click("Back", "Graphic Quality", "Very Low");
		Assert.True(Game.Drawn("Applying settings, \nplease wait . . ."));
		Host.Frames(5);
		// The new quality is applied only after the wait message has been shown for some frames.
		Assert.Equal(QualityLevel.Fastest, QualitySettings.currentLevel);
		Assert.True(Game.Drawn("-- Options --"));
		Game.Click("Back");
		Assert.True(Game.Drawn("Play"));

		Game.Restart();
		Game.ToMenu();
		// These settings survive Restart only because they were written to the kept settings file.
		Assert.True(MenuManager.aimAssist);
		Assert.True(MenuManager.metric);
		Assert.Equal(QualityLevel.Fastest, QualitySettings.currentLevel);
	}

	[Fact]
	public void ExtrasOpenPracticeScoresAndTips()
	{
		// Scores are stored before the menu opens, under the keys the high score screens read.
		PlayerPrefs.SetInt("GameState Map_2", 450);
		PlayerPrefs.SetFloat("GameState_Rings_Time4", 75.5f);
		Game.ToMenu();
		Game.Click("Extras", "High Score", "Campaign");
		Assert.True(Game.Drawn("Level 2: 450"));
		Game.Click("Back", "Time Trial");
		Assert.True(Game.Drawn("Level 4: 75.5"));
		Game.Click("Back", "Survival");
		Assert.True(Game.Drawn("-- Survival HighScores --"));
		Game.Click("Back", "Endurance");
		Assert.True(Game.Drawn("-- Endurance HighScores --"));
		Game.Click("Back", "Back", "Tips");
		Assert.StartsWith("Tips:", GUI.drawn.First(c => c.kind == "Label").text);
		Game.Click("Back", "Practice");
		Host.Frames(2);
		Assert.Equal("Map_Practice", Application.loadedLevelName);
		Assert.True(Game.Drawn("Objective\nFly around to get a feel for the game. Practice your landing in here as well."));
	}

	[Fact]
	public void ExtrasCalibrateStoresTheTiltAndQualityIsAppliedAfterTheWait()
	{
		Game.ToMenu();
		Engine.Tilt(new Vector3(0.1f, -0.2f, -0.9f));
		Game.Click("Extras", "Calibrate", "Touch here to calibrate");
		// Calibration stores the current tilt, here −0.9 on z.
		Assert.Equal(-0.9f, MoveAirplane.accelCalibrated.z);
		Game.Click("Back", "Graphic Quality", "Low");
		Assert.True(Game.Drawn("Applying settings, \nplease wait . . ."));
		// Right after choosing, the quality is still Fantastic; Fast is applied a few frames later
		// and saved as the string "Fast".
		Assert.Equal(QualityLevel.Fantastic, QualitySettings.currentLevel);
		Host.Frames(5);
		Assert.Equal(QualityLevel.Fast, QualitySettings.currentLevel);
		Assert.True(Game.Drawn("-- Extras --"));
		Assert.Equal("Fast", PlayerPrefs.GetString("QualityLevel"));
	}

	[Fact]
	public void ColourChoicesShowAtOnceAndAreSaved()
	{
		Game.ToMenu();
		Game.Click("Extras", "Color Options", "Menu Colors", "Red");
		Assert.True(Game.Drawn("menuBackgroundRed"));
		Game.Click("Back", "Text Color", "Green");
		// The text colour shows at once on the other colour buttons and is stored as 4.
		Assert.Equal(Color.green, Game.Control("Magenta").color);
		Assert.Equal(4, PlayerPrefs.GetInt("menuColor"));

		Game.Restart();
		Game.ToMenu();
		Assert.True(Game.Drawn("menuBackgroundRed"));
		Assert.Equal(Color.green, Game.Control("Game Modes").color);
	}

	[Fact]
	public void CreditsScrollUpAndBackResetsThem()
	{
		Game.ToMenu();
		Game.Click("Credits");
		float top = GUI.drawn.First(c => c.text.StartsWith("Director")).rect.y;
		Host.Wait(2f);
		float later = GUI.drawn.First(c => c.text.StartsWith("Director")).rect.y;
		// The credits scroll up about 30 pixels in two seconds.
		Assert.InRange(top - later, 29f, 31f);
		Game.Click("Back", "Credits");
		// Reopening the credits starts them lower again.
		Assert.True(GUI.drawn.First(c => c.text.StartsWith("Director")).rect.y > later + 29f);
	}

	[Fact]
	public void FreeVersionLocksLeadToTheBuyScreen()
	{
		// Set after Game.Start, since Start resets the statics to their first values.
		MenuManager.isFullVersion = false;
		Game.ToMenu();
		Game.Click("Game Modes");
		Assert.Equal(Color.gray, Game.Control("Survival").color);
		Game.Click("Survival");
		Assert.True(Game.Drawn("What you have selected is restricted to the full version\n\nDo you want to buy the full version?"));
		StringWriter printed = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(printed);
		// Console output is swapped so the OpenURL line can be read, and restored in finally even
		// if the click fails.
		try { Game.Click("Yes"); }
		finally { Console.SetOut(console); }
		Assert.Contains("OpenURL: https://market.android.com/", printed.ToString());
		Game.Click("No");
		Assert.True(Game.Drawn("-- Game Modes --"));
		Game.Click("Campaign", "Easy", "Level 5");
		// Level 5 of the campaign is also locked and leads to the same Yes prompt.
		Assert.True(Game.Drawn("Yes"));

		// Practice, the first thing played after a start, ends in the campaign's game-over screen.
		Game.Restart();
		// Restart has reset the flag, so it is cleared again.
		MenuManager.isFullVersion = false;
		Game.ToMenu();
		Game.Click("Extras", "Practice");
		Host.Frames(2);
		Game.Click("Play");
		Game.ShootDownThePlayer();
		Assert.True(Game.Drawn("Retry"));
	}
}
