using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the example's game as a new process would: the game's static fields back at their first
/// values, the engine started at Logo, and the settings file of this test.
/// </summary>
public static class Game
{
	static readonly List<(FieldInfo field, object value)> firstValues = typeof(CoCGameState).Assembly.GetTypes()
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly && !f.FieldType.IsGenericType)
		.Select(f => (f, f.GetValue(null))).ToList();

	static string prefs;

	/// <summary>A first run, with no saved settings or scores.</summary>
	public static void Start()
	{
		prefs = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-test-" + Guid.NewGuid() + ".prefs");
		Restart();
	}

	/// <summary>The next run: the same settings file, everything else as new.</summary>
	public static void Restart()
	{
		foreach ((FieldInfo field, object value) in firstValues) field.SetValue(null, value);
		Host.Start(prefs);
		UnityEngine.Random.InitState(7);
	}

	public static void ToMenu()
	{
		Host.Wait(6.5f);
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	public static void Click(params string[] texts)
	{
		foreach (string text in texts) Assert.True(Host.Click(text), "no button \"" + text + "\" is drawn");
	}

	/// <summary>From the start, through the menus, into a mission's briefing, and on to play.</summary>
	public static void Mission(string mode, string level, bool play = true)
	{
		ToMenu();
		Click("Game Modes", mode);
		if (mode == "Campaign") Click("Medium");
		Click(level, "Start Mission");
		Host.Frames(2);
		if (play) Click("Play");
	}

	public static bool Drawn(string text) { return GUI.drawn.Any(c => c.text == text); }

	public static GUIControl Control(string text) { return GUI.drawn.First(c => c.text == text); }

	public static GameObject Player { get { return GameObject.Find("Player"); } }

	public static T Find<T>() where T : Component { return (T)UnityEngine.Object.FindObjectOfType(typeof(T)); }

	/// <summary>Holds the throttle slider at its bottom for that long, then lets go.</summary>
	public static void ThrottleDown(float seconds)
	{
		Host.Hold(740, 287);
		Host.Wait(seconds);
		Host.Release();
	}

	/// <summary>The Player's health gone: GameOver loads and draws its screen.</summary>
	public static void ShootDownThePlayer()
	{
		Player.GetComponent<HealthBehaviour>().decHealth(999);
		Host.Frames(3);
		Assert.Equal("GameOver", Application.loadedLevelName);
		Host.Frames(1);
	}

	/// <summary>A private field of one of the game's scripts, read as the script sees it.</summary>
	public static T Field<T>(object script, string name)
	{
		for (Type t = script.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
			if (f != null) return (T)f.GetValue(script);
		}
		throw new MissingFieldException(script.GetType().Name, name);
	}

	/// <summary>Moves a root object, as though it had flown there.</summary>
	public static void Place(GameObject go, Vector3 position, Vector3 forward)
	{
		go.transform.position = position;
		go.transform.forward = forward;
	}
}
