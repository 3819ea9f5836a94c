// The host's part, which Unity's scene files and player do for the game: builds the four scenes that the
// scripts load, runs the stand-in's player loop on a player's commands from standard input, one a line
// (down X Y, move X Y, up, wait SECONDS), and prints what the player sees and hears.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Game {
	static string _shownText;

	public static void Main () {
		Player.buildScene = Build;
		// Scripts look up the main camera by tag, so the scene is built before any frame runs.
		Player.Load ("Title");
		string line;
		while ((line = Console.ReadLine ()) != null)
			Run (line);
	}

	public static void Run (string command) {
		// Words are split on single spaces: a doubled space gives an empty word, and a down or
		// move without two numbers throws.
		string[] words = command.Split (' ');
		if (words[0] == "down" || words[0] == "move") {
			Input.mousePosition = new Vector3 (float.Parse (words[1]), float.Parse (words[2]), 0);
			// Only down presses the button, and the OR keeps it held through a move, so a drag is
			// down, one or more moves, then up.
			Player.mouseHeld |= words[0] == "down";
		}
		if (words[0] == "up")
			Player.mouseHeld = false;
		// At 0.02 seconds a frame, "wait 1" is 50 frames and "wait 9.9" is 495. Every other
		// command runs one frame, so its press or release takes effect.
		int frames = words[0] == "wait" ? (int)Math.Round (float.Parse (words[1]) / Time.deltaTime) : 1;
		for (int i = 0; i < frames; i++)
			Frame ();
		// Sprites are printed once, after all the frames of the command.
		foreach (GameObject o in GameObject.scene.Where (o => o.activeSelf && o.GetComponent<SpriteRenderer> () != null))
			Console.WriteLine ("sprite " + o.GetComponent<SpriteRenderer> ().sprite.name + " at " + Show (o.transform.position)
				+ " scale " + Show (o.transform.localScale) + " angle " + o.transform.eulerAngles.z.ToString ("0.#"));
		Color c = Camera.main.backgroundColor;
		Console.WriteLine ("camera " + Show (new Vector3 (c.r, c.g, c.b)));
	}

	static void Frame () {
		Player.Frame ();
		// The played list only holds the sounds of the last frame, so it is read after every frame
		// of a wait.
		foreach (AudioSource a in AudioSource.played)
			Console.WriteLine ("sound " + a.clip.name + " pitch " + a.pitch + " mute " + a.mute);
		// Only the first Text of the scene is shown, and only when it changes, so a phrase held
		// for many frames prints once.
		string text = GameObject.scene.Select (o => o.GetComponent<Text> ()).FirstOrDefault (t => t != null)?.text;
		if (text != null && text != _shownText)
			Console.WriteLine ("text " + (_shownText = text));
	}

	static string Show (Vector3 v) {
		return "(" + v.x.ToString ("0.##") + ", " + v.y.ToString ("0.##") + ", " + v.z.ToString ("0.##") + ")";
	}

	public static void Build (string name) {
		Console.WriteLine ("scene " + name);
		// Every scene gets this tagged camera, because the player's hit test and the host's output
		// both go through Camera.main.
		GameObject camera = Make ("Main Camera", "MainCamera");
		Add<Camera> (camera);
		if (name == "Title")
			Add<NextSceneMain> (Make ("Title"));
		if (name == "CutScene") {
			PlaceCutScene cutScene = Add<PlaceCutScene> (Make ("CutScene"));
			cutScene._textObject = Make ("Text");
			Add<Text> (cutScene._textObject);
			cutScene.cutScenes = Sprites ("cutScene", 6);
		}
		if (name == "Main") {
			Add<FadeToWhite> (camera);
			Add<PlaceBacking> (Make ("Backing")).backgrounds = Sprites ("page", 3);
			ScreenShotter shotter = Add<ScreenShotter> (Make ("ScreenShotter"));
			shotter.mainBrain = Make ("mainBrain");
			InstantiateSprite rain = Add<InstantiateSprite> (shotter.mainBrain);
			rain.sprites = Sprites ("clipping", 4);
			rain.xMin = -3;
			rain.xMax = 3;
			rain.y = 5;
			rain.cycleAverage = 1;
			rain.cycleDeviation = 0.5f;
			GameObject click = Make ("Click", "noise_click");
			Add<AudioSource> (click).clip = new AudioClip { name = "click" };
			Add<DeterminePitch> (click);
			shotter.bottomBoundary = Make ("Bottom");
			Add<BoxCollider> (shotter.bottomBoundary);
			Add<EmptyUnusedClips> (shotter.bottomBoundary);
			shotter.bottomBoundary.transform.position = new Vector3 (0, -6, 0);
			shotter.bottomBoundary.transform.localScale = new Vector3 (12, 1, 1);
			shotter.alarm_clips = new[] { new AudioClip { name = "alarm1" }, new AudioClip { name = "alarm2" } };
			shotter.alarm_noise = Make ("Alarm");
			// The alarm starts on the first clip; the tests expect alarm1 and then alarm2.
			Add<AudioSource> (shotter.alarm_noise).clip = shotter.alarm_clips[0];
			shotter.beat_noise = Make ("Beat");
			Add<AudioSource> (shotter.beat_noise).clip = new AudioClip { name = "beat" };
		}
	}

	static GameObject Make (string name, string tag = null) {
		return new GameObject { name = name, tag = tag };
	}

	static T Add<T> (GameObject o) where T : Component {
		// Components are made by class name, so the type's short name must be unique among
		// components.
		return o.AddComponent (typeof (T).Name) as T;
	}

	static Sprite[] Sprites (string name, int count) {
		return Enumerable.Range (1, count).Select (i => new Sprite { name = name + i }).ToArray ();
	}
}
