using UnityEngine;

/// <summary>
/// Only declares Transform and AudioSource fields; Start and Update run nothing.
/// </summary>
public class FiretaggedSpeaker : MonoBehaviour {

    Transform _transform;

    AudioSource _audioSource;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
