// Stand-in for the Unity engine, which can't be had here.
// The immediate-mode GUI: every control drawn is recorded for the frame in place of rendering, and
// a click goes to the first control, front-most script first, whose rect holds it.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public float fixedWidth;
	}

	public class GUISkin : Object
	{
		public Font font;
		public GUIStyle verticalScrollbar = new GUIStyle();
		public GUIStyle verticalScrollbarThumb = new GUIStyle();
	}

	/// <summary>One control as drawn: its kind, its text or texture name, where, its colour and depth.</summary>
	public class GUIControl
	{
		public string kind, text;
		public Rect rect;
		public Color color;
		public int depth;

		public override string ToString() { return kind + " \"" + text + "\" " + rect + " " + color + " depth " + depth; }
	}

	/// <summary>The stand-in calls OnGUI once a frame, as the repaint.</summary>
	public sealed class Event
	{
		public static Event current { get; } = new Event();
		public EventType type { get { return EventType.Repaint; } }
	}

	public enum EventType { Repaint }

	public static class GUI
	{
		static readonly GUISkin defaultSkin = new GUISkin();
		static List<GUIControl> drawing = new List<GUIControl>();
		static MonoBehaviour current;
		static bool used;

		/// <summary>What the GUI drew in the last frame, in drawing order.</summary>
		public static IReadOnlyList<GUIControl> drawn { get; private set; } = new List<GUIControl>();

		public static Color color, contentColor, backgroundColor;
		public static GUISkin skin;

		public static int depth
		{
			get { return current == null ? 0 : current.guiDepth; }
			set { if (current != null) current.guiDepth = value; }
		}

		internal static void Frame()
		{
			drawing = new List<GUIControl>();
			used = false;
			foreach (MonoBehaviour b in Engine.Drawing())
			{
				current = b;
				color = contentColor = backgroundColor = Color.white;
				skin = defaultSkin;
				Engine.Call(b, "OnGUI");
			}
			current = null;
			drawn = drawing;
		}

		static void Record(string kind, Rect position, string text)
		{
			drawing.Add(new GUIControl { kind = kind, text = text, rect = position, color = contentColor, depth = depth });
		}

		static string Name(Texture image) { return image == null ? "" : image.name; }

		/// <summary>A point in input pixels (from the bottom left) in GUI coordinates (from the top left).</summary>
		static Vector3 ToGui(Vector3 point) { return new Vector3(point.x, Screen.height - point.y, 0); }

		static Vector3 Pointer() { return ToGui(Input.mousePosition); }

		public static void Label(Rect position, string text) { Record("Label", position, text); }
		public static void Label(Rect position, string text, GUIStyle style) { Record("Label", position, text); }
		public static void Label(Rect position, Texture image) { Record("Label", position, Name(image)); }
		public static void Box(Rect position, string text) { Record("Box", position, text); }
		public static void DrawTexture(Rect position, Texture image) { Record("DrawTexture", position, Name(image)); }

		/// <summary>True on the frame a click, pressed and released inside it, lands here first.</summary>
		public static bool Button(Rect position, string text)
		{
			Record("Button", position, text);
			if (used || !Input.mouseUp || !position.Contains(ToGui(Input.pressedAt)) || !position.Contains(Pointer())) return false;
			return used = true;
		}

		public static bool Button(Rect position, string text, GUIStyle style) { return Button(position, text); }

		/// <summary>True on every frame the pointer is held inside it.</summary>
		public static bool RepeatButton(Rect position, string text)
		{
			Record("RepeatButton", position, text);
			if (used || !Input.mouseHeld || !position.Contains(Pointer())) return false;
			return used = true;
		}

		/// <summary>The value under the held pointer, top to bottom, else the value passed in.</summary>
		public static float VerticalScrollbar(Rect position, float value, float size, float topValue, float bottomValue)
		{
			Record("VerticalScrollbar", position, value.ToString("0.##"));
			if (used || !Input.mouseHeld || !position.Contains(Pointer())) return value;
			used = true;
			float along = (Pointer().y - position.y) / position.height;
			float v = topValue + (bottomValue - topValue) * along;
			return Mathf.Clamp(v, System.Math.Min(topValue, bottomValue), System.Math.Max(topValue, bottomValue) - size);
		}
	}
}
