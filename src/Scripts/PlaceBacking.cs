/*
 * At start, creates one background object from a randomly chosen sprite, placed at (0, 4, 100) and
 * scaled uniformly by size.
 */
using UnityEngine;

public class PlaceBacking : MonoBehaviour {

	public Sprite[] backgrounds;
	public float size = 3.8f;
	// Use this for initialization
	void Start () {
		MakeBacking ();
	}
	
	// Update is called once per frame
	void Update () {
	}

	void MakeBacking () {
		int i = Random.Range (0, backgrounds.Length);
		// A null slot leaves the scene with no backing, because there is no retry here.
		if (backgrounds [i] != null) {
			GameObject backing = new GameObject ();
			
			SpriteRenderer s = backing.AddComponent ("SpriteRenderer") as SpriteRenderer;
			s.sprite = backgrounds [i];
			
			backing.transform.position = new Vector3 (0, 4, 100);
			backing.transform.localScale = new Vector3 (size, size, size);
		}
	}
}
