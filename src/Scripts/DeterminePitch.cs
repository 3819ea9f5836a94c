/*
 * Holds pitch multipliers for this object's AudioSource; other scripts draw a note index with
 * GetPitch and later apply it with PitchChange, which needs Start to have cached the AudioSource
 * first.
 */
using UnityEngine;

public class DeterminePitch : MonoBehaviour {

	AudioSource _audioSource;

	float[] pitches = new float[12];
	float note1 = 1f;
	float note3 = 1.125f;
	float note5 = 1.265625f;
	float note6 = 1.351524f;
	float note8 = 1.5f;
	float note10 = 1.6875f;
	float note12 = 1.89843f;

	/// <summary>
	/// The int overload of Random.Range excludes its upper bound, so this returns 0 through 5.
	/// </summary>
	public int GetPitch () {
		return Random.Range (0, 6);
	}

	public void PitchChange (int noteInt) {
		_audioSource.pitch = pitches[noteInt];
	}

	void Start () {
		_audioSource = gameObject.GetComponent<AudioSource> ();
		pitches [0] = note1;
		pitches [1] = note3;
		pitches [2] = note5;
		pitches [3] = note6;
		pitches [4] = note8;
		pitches [5] = note10;
		pitches [6] = note12;
	}

	// Update is called once per frame
	void Update () {
		
	}
}
