/*
 * Makes a spawned sprite draggable. Pressing it plays a click at a pitch chosen once per sprite;
 * the sprite then follows the mouse while spinning, and releasing it freezes it in place. It is
 * destroyed once its x position goes past ±4.
 */
using UnityEngine;

public class TextMovability : MonoBehaviour {

	Transform _transform;
	Rigidbody _rigidbody;
	public static float currentSpriteLevel;

    Vector3 mousePos;
    bool held;

    float rotationSpeed = 80;
    int rotationDirection = 1;

    float xBoundaryABS = 4;

	AudioSource noise_click;

	DeterminePitch pitchChanger;
	int myNoteInt;
	void Start () {
		_transform = gameObject.GetComponent<Transform>();
		_rigidbody = gameObject.GetComponent<Rigidbody>();
		noise_click = GameObject.FindGameObjectWithTag ("noise_click").GetComponent<AudioSource> ();
		pitchChanger = noise_click.gameObject.GetComponent<DeterminePitch> ();
		myNoteInt = pitchChanger.GetPitch ();
	}

	void OnMouseDown () {
        held = true;
		// Static, so each grab of any sprite places it 0.1 lower on z than the previous grab; the
		// spin direction also flips on every press.
		currentSpriteLevel -= 0.1f;
        rotationDirection *= -1;
		noise_click.Play ();
		pitchChanger.PitchChange(myNoteInt);
	}

    void OnMouseUp () {
        held = false;
        // A kinematic body ignores physics forces, so after release the sprite stays where it was
        // dropped.
        _rigidbody.isKinematic = true;
	}
	
	// Update is called once per frame
	void Update () {
        if (held) {
    		mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    		_transform.position = new Vector3 (mousePos.x, mousePos.y, currentSpriteLevel);
            _transform.Rotate (Vector3.forward * rotationSpeed * Time.deltaTime * rotationDirection);
        }
        // Checked whether or not the sprite is held; for example, a sprite at x = 4.2 is
        // destroyed.
        if (Mathf.Abs(_transform.position.x) > xBoundaryABS) {
            Destroy (gameObject);
        }
	}
}
