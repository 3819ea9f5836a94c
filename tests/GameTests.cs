/*
 * Drives the game through the same calls the host uses, Game.Run for player commands and
 * Player.Frame for bare frames, and checks the resulting scene. Each test loads a scene with
 * Player.Load; the constructor routes scene building through Game.Build while recording the last
 * scene built in _loaded. The helpers search GameObject.scene for components and sprite objects,
 * click at the origin, and run frames until a condition holds. Assertions cover scene changes,
 * displayed text, sprite placement, sounds played, camera colour and the screenshot file.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One class, so that the tests, which share the engine's scene and the scripts' statics, run one at a time.
public class GameTests {
	/// <summary>
	/// Name of the scene most recently built. xUnit creates a new instance for each test, so it
	/// starts out null.
	/// </summary>
	string _loaded;

	// screenshots go to a temporary folder
	static GameTests () {
		// Runs once, before the first test, so the relative "Screenshots/..." path checked later
		// lands under this folder.
		Directory.SetCurrentDirectory (Directory.CreateTempSubdirectory ().FullName);
	}

	public GameTests () {
		// Player.buildScene is static and shared by all tests, so each instance sets it again to
		// point at its own _loaded.
		Player.buildScene = name => Game.Build (_loaded = name);
	}

	static T Find<T> () where T : Component {
		// Returns the first component of type T in scene order, or null if there is none.
		return GameObject.scene.Select (o => o.GetComponent<T> ()).FirstOrDefault (c => c != null);
	}

	static GameObject[] Sprites (string name) {
		// A missing sprite counts as the name "", so Sprites ("") matches every object that has a
		// SpriteRenderer, including those with an empty slot.
		return GameObject.scene.Where (o => o.GetComponent<SpriteRenderer> () is SpriteRenderer s && (s.sprite?.name ?? "").StartsWith (name)).ToArray ();
	}

	/// <summary>
	/// Two frames: the first presses at (0, 0), which makes the press edge; the second releases,
	/// which sends OnMouseUp to whatever was pressed.
	/// </summary>
	static void Click () {
		Game.Run ("down 0 0");
		Game.Run ("up");
	}

	// seconds of frames until done
	static float Until (Func<bool> done) {
		// Stops after 60 simulated seconds (3000 frames at 0.02), so a condition that never holds
		// still ends. Because time is summed in floats, callers check a range of about ±0.1 s.
		float seconds = 0;
		for (; !done () && seconds < 60; seconds += Time.deltaTime)
			Player.Frame ();
		return seconds;
	}

	/// <summary>
	/// The statics are set before loading, so they are in place when Start is sent on the first
	/// frame, which Run ("up") supplies with the button up.
	/// </summary>
	static void PlayCutScene (int cutScene, int phraseNum) {
		PlaceCutScene.cutScene = cutScene;
		PlaceCutScene.phraseNum = phraseNum;
		Player.Load ("CutScene");
		Game.Run ("up");
	}

	/// <summary>
	/// Waits for the first clipping to appear, stops the rain so no others follow, then runs one
	/// frame.
	/// </summary>
	static GameObject FirstClipping () {
		Player.Load ("Main");
		Until (() => Find<TextMovability> () != null);
		Find<InstantiateSprite> ().SetRaining (false);
		Game.Run ("up");
		return Find<TextMovability> ().gameObject;
	}

	[Fact]
	public void TitleClickLoadsTheCutScene () {
		Player.Load ("Title");
		// Fifty frames without a press must leave the title scene loaded.
		Game.Run ("wait 1");
		Assert.Equal ("Title", _loaded);
		Click ();
		Assert.Equal ("CutScene", _loaded);
	}

	[Fact]
	public void CutSceneShowsOnePhraseAClickUntilTheGameCue () {
		PlayCutScene (0, 0);
		Assert.Equal ("After work, I think I might go to a show.", Find<Text> ().text);
		Assert.Single (Sprites ("cutScene1"));
		Click ();
		Assert.Equal ("Maybe I can pass my zine out there.", Find<Text> ().text);
		// With the clicks above, these reach the fifth phrase; the next click loads Main.
		for (int i = 0; i < 3; i++)
			Click ();
		Assert.Equal ("...and go to work.", Find<Text> ().text);
		Click ();
		Assert.Equal ("Main", _loaded);
	}

	[Fact]
	public void StoryGoesOnAfterMainAndAtItsCues () {
		PlayCutScene (1, 6);
		Assert.Equal ("This town is an artistic paradise.", Find<Text> ().text);
		Assert.Single (Sprites ("cutScene2"));
		PlayCutScene (4, 41);
		Assert.Equal ("- Yeah, That's Bianca.", Find<Text> ().text);
		Click ();
		Assert.Equal ("HERE IS MY ZINE!", Find<Text> ().text);
		Assert.Single (Sprites ("cutScene6"));
		for (int i = 0; i < 8; i++)
			Click ();
		Assert.Equal ("CutScene", _loaded);
		Click ();
		Assert.Equal ("End", _loaded);
	}

	[Fact]
	public void MainShowsAScaledBacking () {
		Player.Load ("Main");
		Game.Run ("up");
		Transform backing = Assert.Single (Sprites ("page")).transform;
		// Comparing tuples checks all three coordinates in a single assertion.
		Assert.Equal ((0f, 4f, 100f), (backing.position.x, backing.position.y, backing.position.z));
		Assert.Equal ((3.8f, 3.8f, 3.8f), (backing.localScale.x, backing.localScale.y, backing.localScale.z));
	}

	[Fact]
	public void TextRainsUntilStopped () {
		Player.Load ("Main");
		Game.Run ("wait 6");
		GameObject[] clippings = Sprites ("clipping");
		Assert.InRange (clippings.Length, 4, 12);
		foreach (GameObject c in clippings) {
			Assert.InRange (c.transform.position.x, -3, 3);
			Assert.Equal (5, c.transform.position.y);
			Assert.Equal (RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY,
				c.GetComponent<Rigidbody> ().constraints);
			Assert.NotNull (c.GetComponent<BoxCollider> ());
			Assert.NotNull (c.GetComponent<TextMovability> ());
		}
		Find<InstantiateSprite> ().SetRaining (false);
		Game.Run ("wait 3");
		// Once the rain is stopped, three more seconds add no clippings.
		Assert.Equal (clippings.Length, Sprites ("clipping").Length);
	}

	[Fact]
	public void ClippingIsPickedCarriedAndDropped () {
		GameObject clipping = FirstClipping ();
		Transform t = clipping.transform;
		// Reset because the level is static and shared across tests; the z values below, -0.1 and
		// then -0.2, count down from this zero.
		TextMovability.currentSpriteLevel = 0;
		AudioSource click = GameObject.FindGameObjectWithTag ("noise_click").GetComponent<AudioSource> ();
		// Clippings appear at y 5, so pressing at the clipping's x and y 5 falls inside its
		// collider box.
		Game.Run ("down " + t.position.x + " 5");
		Assert.Contains (click, AudioSource.played);
		float note = click.pitch;
		Game.Run ("move 1 0");
		Assert.Equal ((1f, 0f, -0.1f), (t.position.x, t.position.y, t.position.z));
		Assert.True (t.eulerAngles.z < 0);
		Game.Run ("up");
		Game.Run ("move 2 2");
		// After release, moving the mouse no longer drags the clipping, so it stays at x 1.
		Assert.Equal (1, t.position.x);
		Assert.True (clipping.GetComponent<Rigidbody> ().isKinematic);
		float angle = t.eulerAngles.z;
		Game.Run ("down 1 0");
		Assert.Equal (note, click.pitch);
		Game.Run ("up");
		Assert.Equal (-0.2f, t.position.z);
		Assert.True (t.eulerAngles.z > angle);
	}

	[Fact]
	public void ClippingCarriedPastTheEdgeIsDestroyed () {
		GameObject clipping = FirstClipping ();
		Game.Run ("down " + clipping.transform.position.x + " 5");
		// Dragging to x -4 keeps the clipping; releasing at -4.1 removes it from the scene.
		Game.Run ("move -4 0");
		Assert.Contains (clipping, GameObject.scene);
		Game.Run ("move -4.1 0");
		Game.Run ("up");
		Assert.DoesNotContain (clipping, GameObject.scene);
	}

	[Fact]
	public void CameraFadesToWhiteThenBlackEachTenSeconds () {
		Player.Load ("Main");
		// 9.9 s is 495 frames. The colour is then checked at about 19.9 s and again at 20.9 s.
		Game.Run ("wait 9.9");
		float white = Camera.main.backgroundColor.r;
		Assert.InRange (white, 0.99f, 1);
		Game.Run ("wait 10");
		Assert.InRange (Camera.main.backgroundColor.r, 0, 0.01f);
		Game.Run ("wait 1");
		Assert.InRange (Camera.main.backgroundColor.r, 0.1f, 1);
	}

	[Fact]
	public void PageEndsWithAlarmSnoozeScreenshotAndCutScene () {
		// zinePage is static and survives earlier tests, so it is read first and compared
		// relatively.
		int page = ScreenShotter.zinePage;
		Player.Load ("Main");
		ScreenShotter shotter = Find<ScreenShotter> ();
		AudioSource alarm = shotter.alarm_noise.GetComponent<AudioSource> ();
		// The expected timeline is: alarm at about 30 s, Bottom deactivated about 10 s later,
		// alarm again about 3 s after that, then CutScene about 2 s later.
		Assert.InRange (Until (() => AudioSource.played.Contains (alarm)), 29.9f, 30.1f);
		Assert.Equal ("alarm1", alarm.clip.name);
		Assert.InRange (Until (() => !shotter.bottomBoundary.activeSelf), 9.9f, 10.1f);
		int clippings = Sprites ("clipping").Length;
		Assert.InRange (Until (() => AudioSource.played.Contains (alarm)), 2.9f, 3.1f);
		Assert.Equal (clippings, Sprites ("clipping").Length);
		Assert.True (shotter.beat_noise.GetComponent<AudioSource> ().mute);
		Assert.Equal ("alarm2", alarm.clip.name);
		Assert.True (File.Exists ("Screenshots/" + ScreenShotter.fingerPrint1 + "Y" + ScreenShotter.fingerPrint2 + "Page_" + page + "zine.png"));
		Assert.Equal (page + 1, ScreenShotter.zinePage);
		Assert.InRange (Until (() => _loaded == "CutScene"), 1.9f, 2.1f);
	}

	[Fact]
	public void NullSlotsArePassedOver () {
		Player.Load ("Main");
		// The backing gets one empty slot, and the rain gets seven slots with only index 3 filled.
		Find<PlaceBacking> ().backgrounds = new Sprite[1];
		Sprite[] sprites = Find<InstantiateSprite> ().sprites = new Sprite[7];
		sprites[3] = new Sprite { name = "clipping" };
		Game.Run ("up");
		Assert.Empty (Sprites (""));
		Game.Run ("wait 10");
		Assert.InRange (Sprites ("clipping").Length, 6, 20);
		Assert.All (Sprites (""), o => Assert.Same (sprites[3], o.GetComponent<SpriteRenderer> ().sprite));
		PlaceCutScene.cutScene = 0;
		Player.Load ("CutScene");
		Find<PlaceCutScene> ().cutScenes = new Sprite[1];
		Game.Run ("up");
		Assert.Empty (Sprites (""));
	}

	[Fact]
	public void GaussianAndNotesStayInTheirRanges () {
		// Checked over 1000 draws, because a single draw could land inside the range by chance.
		for (int i = 0; i < 1000; i++)
			Assert.InRange (Distributions.Gaussian (5, 2), 3, 7);
		float[] notes = { 1f, 1.125f, 1.265625f, 1.351524f, 1.5f, 1.6875f, 1.89843f };
		Player.Load ("Main");
		Game.Run ("up");
		DeterminePitch pitch = Find<DeterminePitch> ();
		for (int i = 0; i < 100; i++) {
			// Called directly 100 times, and each result must exactly equal one of the seven
			// listed pitches.
			pitch.PitchChange (pitch.GetPitch ());
			Assert.Contains (pitch.GetComponent<AudioSource> ().pitch, notes);
		}
	}
}
