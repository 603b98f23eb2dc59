// Stand-in for the Unity engine, which can't be had here.
// Input as the host sets it each frame: axes, keys, mouse button 0 and the tilt.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { Space, LeftShift, R }

	public static class Input
	{
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
		internal static bool mouseHeld, mouseDown, mouseUp;
		internal static Vector3 pressedAt;

		/// <summary>Pixels from the bottom left.</summary>
		public static Vector3 mousePosition { get; internal set; }
		public static Vector3 acceleration { get; internal set; }

		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return released.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

		internal static void Reset()
		{
			axes.Clear();
			held.Clear();
			EndFrame();
			mouseHeld = false;
			mousePosition = pressedAt = acceleration = Vector3.zero;
		}

		internal static void EndFrame()
		{
			mouseDown = mouseUp = false;
			released.Clear();
		}
	}

	public static partial class Engine
	{
		public static void SetAxis(string name, float value) { Input.axes[name] = value; }

		public static void SetKey(KeyCode key, bool down)
		{
			if (down) Input.held.Add(key);
			else if (Input.held.Remove(key)) Input.released.Add(key);
		}

		public static void Tilt(Vector3 acceleration) { Input.acceleration = acceleration; }

		/// <summary>Presses mouse button 0 at a point given in GUI coordinates (from the top left).</summary>
		public static void Press(float x, float y)
		{
			Input.mousePosition = Input.pressedAt = new Vector3(x, Screen.height - y, 0);
			Input.mouseHeld = Input.mouseDown = true;
		}

		/// <summary>Moves the pointer, in GUI coordinates, and lets the button go.</summary>
		public static void Release(float x, float y)
		{
			Input.mousePosition = new Vector3(x, Screen.height - y, 0);
			Input.mouseHeld = false;
			Input.mouseUp = true;
		}
	}
}
