// Stand-in for the Unity engine, which can't be had here.
// Camera, renderers, sound, animation, particles and the plain holders the scripts keep: nothing is
// drawn or played, but each keeps the state the scripts read back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}

	/// <summary>A blank placeholder image of the given size.</summary>
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Font : Object { }

	public class Material
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();

		/// <summary>Enabled and inside the main camera's view.</summary>
		public bool isVisible
		{
			get
			{
				Camera cam = Camera.main;
				if (!enabled || cam == null) return false;
				Vector3 p = cam.WorldToViewportPoint(transform.position);
				return p.z > cam.nearClipPlane && p.z < cam.farClipPlane && p.x >= 0 && p.x <= 1 && p.y >= 0 && p.y <= 1;
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f;

		public float fov { get { return fieldOfView; } set { fieldOfView = value; } }

		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.Live())
					if (go.tag == "MainCamera" && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
				return null;
			}
		}

		/// <summary>0 to 1 across the view from the bottom left; z is the depth in front of the camera.</summary>
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float depth = Math.Abs(local.z) < 1e-4f ? 1e-4f : local.z;
			float tanHalf = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			float aspect = (float)Screen.width / Screen.height;
			return new Vector3(0.5f + local.x / (depth * tanHalf * aspect) / 2, 0.5f + local.y / (depth * tanHalf) / 2, local.z);
		}

		/// <summary>Pixels from the bottom left; z is the depth in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
	}

	public class AudioClip : Object
	{
		public readonly float length;

		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	/// <summary>Plays nothing; isPlaying holds for the clip's length after Play.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		float until = -1f;

		public bool isPlaying { get { return Time.time < until; } }

		public void Play() { until = Time.time + (clip == null ? 0f : clip.length); }

		public void Pause() { until = -1f; }

		public void PlayOneShot(AudioClip sound) { }
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1f;
	}

	/// <summary>Plays nothing; Play records the clip by name.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> states = new List<AnimationState>();
		public string playing;

		public void Play(string clipName)
		{
			if (!states.Exists(s => s.name == clipName)) states.Add(new AnimationState { name = clipName });
			playing = clipName;
		}

		public IEnumerator GetEnumerator() { return states.GetEnumerator(); }
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public float minEmission, maxEmission;
	}

	public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }

	public static class QualitySettings
	{
		public static QualityLevel currentLevel = QualityLevel.Good;
	}

	/// <summary>Kept in a small text file, written on each Set and read when the file is named.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		static string path;

		/// <summary>The file the host names; its values are read at once.</summary>
		public static string file
		{
			get { return path; }
			set
			{
				path = value;
				values.Clear();
				if (File.Exists(path))
					foreach (string line in File.ReadAllLines(path))
					{
						string[] parts = line.Split('\t');
						if (parts.Length == 2) values[parts[0]] = parts[1];
					}
			}
		}

		static void Set(string key, string value)
		{
			values[key] = value;
			if (path == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in values) lines.Add(kv.Key + "\t" + kv.Value);
			File.WriteAllLines(path, lines);
		}

		static string Get(string key, char type)
		{
			return values.TryGetValue(key, out string v) && v.Length > 0 && v[0] == type ? v.Substring(1) : null;
		}

		public static int GetInt(string key) { string v = Get(key, 'i'); return v == null ? 0 : int.Parse(v, CultureInfo.InvariantCulture); }
		public static void SetInt(string key, int value) { Set(key, "i" + value.ToString(CultureInfo.InvariantCulture)); }
		public static float GetFloat(string key) { string v = Get(key, 'f'); return v == null ? 0f : float.Parse(v, CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { Set(key, "f" + value.ToString("R", CultureInfo.InvariantCulture)); }
		public static string GetString(string key) { return Get(key, 's') ?? ""; }
		public static void SetString(string key, string value) { Set(key, "s" + value); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
	}

	public static class iPhoneUtils
	{
		public static void Vibrate() { }
	}
}
