// Stand-in for the Unity engine, which is not rebuilt: the host's part of it. Scenes are built in code by the
// builders registered in Scenes; Step runs one frame, Tap delivers a tap to the next frame. Collisions,
// triggers, clicks and animation events are delivered by the host through GameObject.SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {

		public const float FrameTime = 1.0f / 60;
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action> ();
		public static readonly List<string> Played = new List<string> ();
		public static bool HasQuit;
		internal static readonly List<GameObject> Objects = new List<GameObject> ();
		internal static readonly List<Routine> Routines = new List<Routine> ();
		internal static readonly List<Routine> Invokes = new List<Routine> ();
		internal static string Pending;
		private static bool _tapped;

		internal record Routine (MonoBehaviour Owner, string Name, IEnumerator Body, float Due);

		public static void Reset () {
			Clear ();
			Played.Clear ();
			PlayerPrefs.DeleteAll ();
			Time.timeScale = 1;
			Time.time = 0;
			HasQuit = false;
			Pending = null;
			Application.loadedLevelName = null;
		}

		public static void Load (string scene) {
			Clear ();
			Application.loadedLevelName = scene;
			Scenes [scene] ();
		}

		private static void Clear () {
			Objects.Clear ();
			Routines.Clear ();
			Invokes.Clear ();
		}

		public static GameObject Find (string name) {
			return Objects.FirstOrDefault (o => o.name == name);
		}

		public static void Tap (float x, float y) {
			Input.mousePosition = new Vector3 (x, y, 0);
			_tapped = true;
		}

		public static void Step (int frames = 1) {
			for (int f = 0; f < frames; f++) {
				Input.Down = _tapped;
				_tapped = false;
				float dt = FrameTime * Time.timeScale;
				Time.time += dt;
				// Bodies move once per frame by the scaled frame time. Unity moves them in fixed
				// steps, apart from the frame rate.
				foreach (Rigidbody2D body in Live<Rigidbody2D> ()) {
					body.Move (dt);
				}
				// A coroutine started in this frame resumes from the next one.
				List<Routine> routines = Routines.ToList ();
				foreach (Routine invoke in Invokes.Where (i => i.Due <= Time.time).ToList ()) {
					Invokes.Remove (invoke);
					if (Runs (invoke.Owner)) {
						Call (invoke.Owner, invoke.Name, null);
					}
				}
				foreach (MonoBehaviour behaviour in Live<MonoBehaviour> ()) {
					if (!behaviour.Started && Runs (behaviour) && behaviour.enabled) {
						behaviour.Started = true;
						Call (behaviour, "Start", null);
					}
				}
				foreach (MonoBehaviour behaviour in Live<MonoBehaviour> ()) {
					if (behaviour.Started && Runs (behaviour) && behaviour.enabled) {
						Call (behaviour, "Update", null);
					}
				}
				foreach (Routine routine in routines) {
					// Whatever a coroutine yields, it resumes on the next frame here. Unity would
					// honour a WaitForSeconds it yields.
					if (Routines.Contains (routine) && (!Runs (routine.Owner) || !routine.Body.MoveNext ())) {
						Routines.Remove (routine);
					}
				}
				Input.Down = false;
				if (Pending != null) {
					string scene = Pending;
					Pending = null;
					Load (scene);
				}
			}
		}

		private static List<T> Live<T> () {
			return Objects.Where (o => o.activeSelf).SelectMany (o => o.Components.OfType<T> ()).ToList ();
		}

		internal static bool Runs (Component component) {
			GameObject owner = component.gameObject;
			return owner.activeSelf && Objects.Contains (owner) && owner.Components.Contains (component);
		}

		internal static object Call (object target, string method, object argument) {
			MethodInfo info = target.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (info == null) {
				return null;
			}
			object[] arguments = info.GetParameters ().Length == 0 ? null : new [] { argument };
			return info.Invoke (target, BindingFlags.DoNotWrapExceptions, null, arguments, null);
		}
	}

	public static class Application {

		public static string loadedLevelName;

		public static void LoadLevel (string name) {
			Engine.Pending = name;
		}

		public static void Quit () {
			Engine.HasQuit = true;
		}
	}

	public static class Input {

		public static Vector3 mousePosition;
		internal static bool Down;

		public static bool GetMouseButtonDown (int button) {
			return button == 0 && Down;
		}
	}

	public static class Screen {

		public static int width = 800;
		public static int height = 480;
	}

	public static class Time {

		public static float timeScale = 1;
		public static float time;
	}
}
