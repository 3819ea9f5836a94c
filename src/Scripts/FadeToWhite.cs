/*
 * Eases the camera's background colour toward white or black each frame, reversing the target
 * every cycle seconds and also whenever the colour exactly reaches white.
 */
using UnityEngine;

public class FadeToWhite : MonoBehaviour {

	Camera _camera;
	Color currentColor;
	float timer;
	float cycle = 10; // in seconds

	bool moveToWhite = true;
	public float speed = 1;
	// Use this for initialization
	void Start () {
		_camera = gameObject.GetComponent<Camera>();
	}
	
	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		if(timer > cycle){
			moveToWhite = !moveToWhite;
			timer = 0;
		}
		Fade ();
	}

	void Fade () {
		if (moveToWhite) {
			currentColor = _camera.backgroundColor;
			if (currentColor == Color.white) {
				moveToWhite = false;
			}
			// Lerp closes deltaTime × speed of the remaining gap per frame. At 60 fps and speed 1,
			// about 1/60 of the gap is closed each frame, so the colour approaches its target
			// gradually.
			_camera.backgroundColor = Color.Lerp (currentColor, Color.white, Time.deltaTime * speed);
		}
		if (!moveToWhite) {
			currentColor = _camera.backgroundColor;
			if (currentColor == Color.black) {
				moveToWhite = false;
			}
			_camera.backgroundColor = Color.Lerp (currentColor, Color.black, Time.deltaTime * speed);
		}
	}
}
