/*
 * Steps through a fixed dialogue list one mouse click at a time, showing each line in a UI Text
 * over a backing sprite picked by scene number. Marker entries in the list load the Main scene,
 * swap to the next backing, or load the End scene. The static phraseNum and cutScene survive scene
 * loads, so each return from Main resumes just after the marker that left it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlaceCutScene : MonoBehaviour {

public Sprite[] cutScenes;
/// <summary>
/// Static, so the number of backings already shown carries over between loads; it indexes
/// cutScenes.
/// </summary>
public static int cutScene;

/// <summary>
/// Static position in phrases; it starts at 0 and is only ever incremented.
/// </summary>
public static int phraseNum;

private int popIndex;

private string[] phrases = new string[500];

/// <summary>
/// Matched by value against list entries as a marker; it is never displayed.
/// </summary>
private string cueGame = "I don't fucking know, something odd, Do I even have to initialize this?";
private string catWoman = "catwoman";
private string end = "the end";

public float yPos = 1.5f;
public float size = 2;
	public GameObject _textObject;
	private Text _text;
	void Start () {
		_text = _textObject.GetComponent<Text> ();
		CutsceneInitialization ();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			phraseNum++;
			if (phrases[phraseNum] != null){
				// This branch skips ShowPhrase, so the previous line stays on screen while Main
				// loads.
				if(phrases[phraseNum] == cueGame){
					Application.LoadLevel ("Main");
				}
				else {
					ShowPhrase ();
				}
				if(phrases[phraseNum] == catWoman){
					// Reached after the marker text was shown. This call advances past the marker
					// and shows the next backing. Because popIndex is not reset, it also appends
					// another copy of the dialogue after the existing entries.
					CutsceneInitialization();
				}
				if(phrases[phraseNum] == end){
					Application.LoadLevel ("End");
				}
			}
		}
	}

	public void ShowCutSceneBacking (){
			if (cutScenes [cutScene] != null) {
				GameObject backing = new GameObject ();
				
				SpriteRenderer s = backing.AddComponent ("SpriteRenderer") as SpriteRenderer;
				s.sprite = cutScenes [cutScene];
				
				backing.transform.position = new Vector3 (0, yPos, 100);
				backing.transform.localScale = new Vector3 (size, size, size);
			}
		}

	void Say (string message) {
		phrases [popIndex] = message;
		popIndex++;
	}

	void PhrasePop () {
		//intro text about zines in general
		Say ("This will never be seen.");
		Say ("After work, I think I might go to a show.");
		Say ("Maybe I can pass my zine out there.");
		Say ("It'll be fun.");
		Say ("But first I'll have to make a zine!");
		Say ("...and go to work.");

		Say (cueGame);

		Say ("This town is an artistic paradise.");
		Say ("I want to go to all of these shows!");
		Say ("But I'm a sucker for puppet-theatre.");
		Say ("How could I not be?");
		Say ("Puppets are the best thing ever.");
		Say ("Why wouldn't I like the best thing?");
		Say ("That would kinda silly not to like the best thing.");
		Say ("I kinda feel sorry for the other places now.");
		Say ("But I can't feel too bad for them.");
		Say ("After all, it's their fault for not having puppets.");
		Say ("Sometimes I wonder how some places stay in business.");

		Say (cueGame);
		
		Say ("During my lunch-break, I'm going to work on my zine!");
		Say ("- You are making a zine?");
		Say ("Yeah.");
		Say ("- Cool.");

		Say (cueGame);

		Say ("I'm going to a puppet-show, do you want to come?");
		Say ("- No.");
		Say ("Are you sure? There are going to be puppets there.");
		Say ("- No thanks.");
		Say ("I'm going to pass out my zine.");
		Say ("- You made a zine?");
		Say ("Yeah, I just have to make one more page.");
		Say ("- Cool.");

		Say (cueGame);

		Say ("Here's my zine!");
		Say ("- Cool, thanks. You made this?");
		Say ("Yup.");
		Say ("- That's cool.");
		Say ("I loved the puppet-show. Did you make that puppet?");
		Say ("- Yup.");
		Say ("That's awesome.");
		Say ("...");
		Say ("Is that a woman dressed as a cat balancing on bottles?");
		Say ("- Yeah, That's Bianca.");

		Say (catWoman);

		Say ("HERE IS MY ZINE!");
		Say ("- Thanks.");
		Say ("YOU ARE SO COOL!");
		Say ("- Thanks.");
		Say ("I think I spat on you a little bit, I'm really sorry.");
		Say ("- That's ok, thanks for the zine.");
		Say ("NO PROBLEM!");
		Say ("...");
		Say ("DAY NADA!");

		Say (end);
	}

	void ShowPhrase () {
		if (phrases [phraseNum] != null) {
			_text.text = phrases [phraseNum];
			}
	}

	void CutsceneInitialization () {
		Debug.Log (cutScene);
		// Order matters here. phraseNum moves past the entry that caused this call, the backing
		// uses cutScene before its increment, and phrases must be filled before ShowPhrase reads
		// them. For example, on the first return from Main, phraseNum 6 (the first game marker)
		// becomes 7, which shows "This town is an artistic paradise." over cutScenes[1].
		phraseNum++;
		ShowCutSceneBacking ();
		PhrasePop ();
		ShowPhrase ();
		cutScene++;
	}

}
