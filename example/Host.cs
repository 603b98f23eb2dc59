// Plays the host's part: starts the engine at Logo, runs the frame loop, turns typed commands into
// input, and prints what the GUI drew.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Host
{
	public const int FramesPerSecond = 30;
	static float pointerX, pointerY;

	public const string Help = "commands: click TEXT | tap X Y | hold X Y | release | swipe X1 X2 | key NAME | keyup NAME | axis NAME VALUE | tilt X Y Z | wait SECONDS | show | objects | quit";

	/// <summary>A new run of the game on an 800 x 480 screen, with its settings and scores in prefsFile.</summary>
	public static void Start(string prefsFile)
	{
		Engine.Reset();
		UnityEngine.Random.InitState(Environment.TickCount);
		Screen.SetResolution(800, 480, false);
		Time.captureFramerate = FramesPerSecond;
		PlayerPrefs.file = prefsFile;
		Scenes.Register();
		Application.LoadLevel(0);
		Engine.Step();
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count && !Engine.quit; i++) Engine.Step();
	}

	public static void Wait(float seconds) { Frames(Math.Max(1, (int)Math.Round(seconds * FramesPerSecond))); }

	/// <summary>The button or repeat button drawn last frame with that text, the first in drawing order.</summary>
	public static GUIControl Find(string text)
	{
		foreach (GUIControl c in GUI.drawn)
			if ((c.kind == "Button" || c.kind == "RepeatButton") && c.text == text) return c;
		return null;
	}

	public static bool Click(string text)
	{
		GUIControl button = Find(text);
		if (button == null) return false;
		Tap(button.rect.x + button.rect.width / 2, button.rect.y + button.rect.height / 2);
		return true;
	}

	/// <summary>
	/// Press on one frame and release on the next, in GUI coordinates (from the top left); one more
	/// frame lets the GUI draw what the click changed.
	/// </summary>
	public static void Tap(float x, float y)
	{
		Hold(x, y);
		Release();
		Frames(1);
	}

	public static void Hold(float x, float y)
	{
		pointerX = x;
		pointerY = y;
		Engine.Press(x, y);
		Frames(1);
	}

	public static void Release()
	{
		Engine.Release(pointerX, pointerY);
		Frames(1);
	}

	/// <summary>A sideways drag across the middle of the screen.</summary>
	public static void Swipe(float fromX, float toX)
	{
		Hold(fromX, Screen.height / 2);
		pointerX = toX;
		Release();
	}

	public static void Key(KeyCode key, bool down)
	{
		Engine.SetKey(key, down);
		if (!down) Frames(1);
	}

	public static IEnumerable<string> Show()
	{
		foreach (GUIControl c in GUI.drawn) yield return c.ToString();
	}

	public static IEnumerable<string> Objects()
	{
		foreach (GameObject go in Engine.Live())
			if (go.transform.parent == null) yield return go.name + " [" + go.tag + "] at " + go.transform.position;
	}

	/// <summary>Reads commands, one a line, until quit, the end of the input or the game's own Quit.</summary>
	public static void Run(TextReader input, TextWriter output)
	{
		string scene = Application.loadedLevelName;
		output.WriteLine("scene: " + scene);
		string line;
		while (!Engine.quit && (line = input.ReadLine()) != null)
		{
			if (!Command(line.Trim(), output)) break;
			if (Application.loadedLevelName != scene)
			{
				scene = Application.loadedLevelName;
				output.WriteLine("scene: " + scene);
			}
		}
		if (Engine.quit) output.WriteLine("the game quit");
	}

	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	static bool Command(string line, TextWriter output)
	{
		string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		string rest = line.Substring(words[0].Length).Trim();
		try
		{
			switch (words[0])
			{
				case "click":
					if (!Click(rest)) output.WriteLine("no button \"" + rest + "\" is drawn");
					break;
				case "tap": Tap(Number(words[1]), Number(words[2])); break;
				case "hold": Hold(Number(words[1]), Number(words[2])); break;
				case "release": Release(); break;
				case "swipe": Swipe(Number(words[1]), Number(words[2])); break;
				case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), rest), true); break;
				case "keyup": Key((KeyCode)Enum.Parse(typeof(KeyCode), rest), false); break;
				case "axis":
					Engine.SetAxis(rest.Substring(0, rest.LastIndexOf(' ')), Number(words[words.Length - 1]));
					break;
				case "tilt": Engine.Tilt(new Vector3(Number(words[1]), Number(words[2]), Number(words[3]))); break;
				case "wait": Wait(Number(words[1])); break;
				case "show": foreach (string s in Show()) output.WriteLine(s); break;
				case "objects": foreach (string s in Objects()) output.WriteLine(s); break;
				case "quit": return false;
				default: output.WriteLine(Help); break;
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
		{
			output.WriteLine("can't read \"" + line + "\": " + Help);
		}
		return true;
	}
}
