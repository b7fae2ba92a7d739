// Stand-in for the Unity engine, which is not rebuilt: its values and static helpers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public struct Vector2 {

		public float x;
		public float y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {

		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Quaternion {

		public Vector3 eulerAngles;

		public static Quaternion Euler (float x, float y, float z) {
			return new Quaternion { eulerAngles = new Vector3 ((x % 360 + 360) % 360, (y % 360 + 360) % 360, (z % 360 + 360) % 360) };
		}
	}

	public struct Color {

		public float r;
		public float g;
		public float b;
		public float a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color operator + (Color x, Color y) {
			return new Color (x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a);
		}

		public static Color operator - (Color x, Color y) {
			return new Color (x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a);
		}
	}

	public static class Mathf {

		public static float Abs (float f) {
			return Math.Abs (f);
		}

		public static float Max (float a, float b) {
			return Math.Max (a, b);
		}

		public static float Lerp (float a, float b, float t) {
			return a + (b - a) * Math.Clamp (t, 0, 1);
		}
	}

	public static class Random {

		private static readonly System.Random _random = new System.Random ();

		/// <summary>
		/// The result can reach min but never max, while Unity's float Range can also return max.
		/// </summary>
		public static float Range (float min, float max) {
			return min + (float) _random.NextDouble () * (max - min);
		}

		public static int Range (int min, int max) {
			return _random.Next (min, max);
		}
	}

	public static class Debug {

		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	public static class PlayerPrefs {

		private static readonly Dictionary<string, int> _values = new Dictionary<string, int> ();

		/// <summary>
		/// Values are kept in memory only and lost when the process ends, while Unity's PlayerPrefs
		/// persist them.
		/// </summary>
		public static void SetInt (string key, int value) {
			_values [key] = value;
		}

		public static int GetInt (string key, int defaultValue = 0) {
			return _values.TryGetValue (key, out int value) ? value : defaultValue;
		}

		public static void DeleteAll () {
			_values.Clear ();
		}
	}

	public static class LayerMask {

		// Reads the layer names from the project's ProjectSettings/TagManager.asset, copied beside the game.
		public static int NameToLayer (string layerName) {
			string path = Path.Combine (AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset");
			List<string> layers = File.ReadLines (path).SkipWhile (l => l.Trim () != "layers:").Skip (1)
				.TakeWhile (l => l.TrimStart ().StartsWith ("-")).Select (l => l.Trim ().Substring (1).Trim ()).ToList ();
			return layers.IndexOf (layerName);
		}
	}
}
