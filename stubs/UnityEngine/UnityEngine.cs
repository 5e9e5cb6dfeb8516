// A plain stand-in for the Unity engine, which is not here: only what the game's scripts, the tests and
// the example call. Engine.Frame plays one frame of the scene that was built in code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 operator - (Vector2 a, Vector2 b) => new Vector2 (a.x - b.x, a.y - b.y);
		public float magnitude => (float)Math.Sqrt (x * x + y * y);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public override string ToString () => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public static class Mathf
	{
		public static float Abs (float f) => Math.Abs (f);
		public static float Min (float a, float b) => Math.Min (a, b);
	}

	public static class Random
	{
		static System.Random random = new System.Random ();
		public static float Range (float min, float max) => min + (float)random.NextDouble () * (max - min);
		public static int Range (int min, int max) => random.Next (Math.Min (min, max), Math.Max (min, max));
	}

	public class Object
	{
		public static Object FindObjectOfType (Type type) => Engine.All<Component> ().FirstOrDefault (type.IsInstanceOfType);
	}

	public class GameObject : Object
	{
		public string name;
		public Transform transform;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		// Runs the component's Awake at once, as the engine does.
		public T AddComponent<T> () where T : Component, new ()
		{
			T component = new T { gameObject = this };
			components.Add (component);
			(component as MonoBehaviour)?.Call ("Awake");
			return component;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.components.OfType<T> ().FirstOrDefault ();
		public Component GetComponent (Type type) => gameObject.components.FirstOrDefault (type.IsInstanceOfType);
		// Nothing has children here: the object's own components.
		public Component GetComponentInChildren (Type type) => GetComponent (type);
	}

	public class Transform : Component
	{
		public Vector3 position;
		// Nothing has a parent here, so the local position is the position.
		public Vector3 localPosition { get => position; set => position = value; }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		internal void Call (string method) => GetType ().GetMethod (method, Type.EmptyTypes)?.Invoke (this, null);

		public void StartCoroutine (IEnumerator routine) => Engine.Run (routine);
	}

	public class Camera : Behaviour
	{
		public static Camera main => (Camera)FindObjectOfType (typeof(Camera));
	}

	public class BoxCollider : Component
	{
		public Vector3 center;
	}

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class AnimationState
	{
		public float speed = 1, length, time;
		public bool loop;
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> clips = new Dictionary<string, AnimationState> ();
		List<AnimationState> queue = new List<AnimationState> ();
		AnimationState playing;

		public AnimationState this [string name] => clips.GetValueOrDefault (name);

		public void AddClip (string name, float length, bool loop) => clips[name] = new AnimationState { length = length, loop = loop };

		public void Play (string name)
		{
			queue.Clear ();
			playing = clips[name];
			playing.time = 0;
		}

		public void PlayQueued (string name)
		{
			if (playing == null)
				Play (name);
			else
				queue.Add (clips[name]);
		}

		public bool IsPlaying (string name) => playing != null && playing == this[name];
		public bool isPlaying => playing != null;

		internal void Advance (float step)
		{
			if (playing == null || playing.loop || (playing.time += step) < playing.length / playing.speed)
				return;
			playing = queue.FirstOrDefault ();
			if (playing != null) {
				queue.RemoveAt (0);
				playing.time = 0;
			}
		}
	}

	public enum KeyCode { Space, UpArrow, DownArrow, LeftArrow }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	// The scene sets this frame's key presses and touches; the frame clears them.
	public static class Input
	{
		public static HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		public static Touch[] touches = new Touch[0];
		public static bool GetKeyDown (KeyCode key) => keys.Contains (key);
	}

	// Kept in a plain text file, one key=value a line, so that the values outlast the program.
	public static class PlayerPrefs
	{
		public static string path = "PlayerPrefs.txt";

		static Dictionary<string, int> Load () => File.Exists (path)
			? File.ReadAllLines (path).Select (line => line.Split ('=')).ToDictionary (p => p[0], p => int.Parse (p[1]))
			: new Dictionary<string, int> ();

		public static int GetInt (string key, int defaultValue = 0) => Load ().GetValueOrDefault (key, defaultValue);

		public static void SetInt (string key, int value)
		{
			var prefs = Load ();
			prefs[key] = value;
			File.WriteAllLines (path, prefs.Select (p => p.Key + "=" + p.Value));
		}
	}

	public static class Application
	{
		public static string loadedLevelName;

		// Ends the running scene.
		public static void LoadLevel (string name)
		{
			Engine.Clear ();
			loadedLevelName = name;
		}
	}

	// The engine's frame: Start once before a behaviour's first Update, Update on enabled behaviours,
	// coroutines whose wait is over, animations, then this frame's input is cleared.
	public static class Engine
	{
		static float time;
		static int frame;
		internal static List<GameObject> objects = new List<GameObject> ();
		static List<(IEnumerator routine, int frame, float at)> routines = new List<(IEnumerator, int, float)> ();

		internal static IEnumerable<T> All<T> () => objects.SelectMany (o => o.components).OfType<T> ().ToArray ();

		public static void Clear ()
		{
			objects.Clear ();
			routines.Clear ();
			Application.loadedLevelName = null;
		}

		// Runs to the next yield; null resumes next frame, WaitForSeconds after that much game time.
		internal static void Run (IEnumerator routine)
		{
			if (routine.MoveNext ())
				routines.Add ((routine, frame, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		public static void Frame (float step)
		{
			time += step;
			frame++;
			foreach (var behaviour in All<MonoBehaviour> ())
				if (behaviour.enabled) {
					if (!behaviour.started) {
						behaviour.started = true;
						behaviour.Call ("Start");
					}
					behaviour.Call ("Update");
				}
			foreach (var r in routines.ToArray ())
				if (r.frame < frame && r.at <= time && routines.Remove (r))
					Run (r.routine);
			foreach (var animation in All<Animation> ())
				if (animation.enabled)
					animation.Advance (step);
			Input.keys.Clear ();
			Input.touches = new Touch[0];
		}
	}
}
