// Does the engine's part for the game's scripts: builds the running scene in code, as the engine would
// load it, then plays the words given on the command line, a frame at a time, and prints each frame.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
	public const float step = 0.1f;
	public static string[] clips;
	public static Bats[] bats;
	public static MonoBehaviour runner;

	public static void Main (string[] args)
	{
		Scene (args[0] == "one");
		foreach (string word in args.Skip (1))
			Play (word);
	}

	// Runner one or two, with its clips: run (looping, playing from the start), jump, slide, death.
	public static void Scene (bool one)
	{
		Engine.Clear ();
		new GameObject ("Main Camera").AddComponent<Camera> ();
		new GameObject ("Road").AddComponent<Road> ();
		bats = Enumerable.Range (0, 3).Select (i => new GameObject ("Bat").AddComponent<Bats> ()).ToArray ();
		for (int i = 0; i < 3; i++)
			bats[i].transform.position = new Vector3 (0, -0.5f, 10 + 40 * i);
		GameObject character = new GameObject ("Runner");
		Animation animation = character.AddComponent<Animation> ();
		clips = one ? new [] { "running_inPlace", "jump_inPlace", "slide", "shoulder_hit_and_fall" } : new [] { "run", "jump", "slide", "death" };
		animation.AddClip (clips[0], 1, true);
		animation.AddClip (clips[1], 0.5f, false);
		animation.AddClip (clips[2], 0.5f, false);
		animation.AddClip (clips[3], 1, false);
		animation.Play (clips[0]);
		character.AddComponent<BoxCollider> ();
		runner = one ? character.AddComponent<CharacterOneAnimation> () : character.AddComponent<CharacterTwoAnimation> ();
	}

	public static void Play (string word)
	{
		string[] p = word.Split (':', ',');
		Road road = (Road)UnityEngine.Object.FindObjectOfType (typeof(Road));
		switch (p[0]) {
		case "space": Key (KeyCode.Space); break;
		case "up": Key (KeyCode.UpArrow); break;
		case "down": Key (KeyCode.DownArrow); break;
		case "swipe":
			Touch (TouchPhase.Began, 0, 0);
			Touch (TouchPhase.Moved, int.Parse (p[1]), int.Parse (p[2]));
			break;
		case "cam":
			Camera.main.transform.position = new Vector3 (0, 0, int.Parse (p[1]));
			Frame ();
			break;
		case "score": road.score = int.Parse (p[1]); break;
		case "coins": road.coins = int.Parse (p[1]); break;
		case "wait":
			for (int i = 0; i < int.Parse (p[1]); i++)
				Frame ();
			break;
		case "die":
			((dynamic)runner).Die ();
			while (Application.loadedLevelName == null)
				Frame ();
			Console.WriteLine ("level " + Application.loadedLevelName);
			foreach (string key in new [] { "cur_score", "cur_coin", "total_coin" }.Concat (Enumerable.Range (0, 5).Select (i => "high_score_" + i)))
				Console.WriteLine (key + " = " + PlayerPrefs.GetInt (key));
			break;
		default: throw new ArgumentException ("unknown word " + word);
		}
	}

	static void Key (KeyCode key)
	{
		Input.keys.Add (key);
		Frame ();
	}

	// One finger's touch at DX, DY pixels from where it began.
	public static void Touch (TouchPhase phase, int dx, int dy)
	{
		Input.touches = new [] { new Touch { fingerId = 0, position = new Vector2 (100 + dx, 100 + dy), phase = phase } };
		Frame ();
	}

	static void Frame ()
	{
		Engine.Frame (step);
		string clip = clips.FirstOrDefault (runner.GetComponent<Animation> ().IsPlaying) ?? "-";
		Console.WriteLine ($"{clip,-22} centre {runner.GetComponent<BoxCollider> ().center}  bats {string.Join (" ", bats.Select (b => b.transform.position))}");
	}
}
