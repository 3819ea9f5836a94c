/*
 * Spawns randomly chosen sprites one at a time, at random x positions along height y. The wait
 * between spawns is redrawn from Distributions.Gaussian after each spawn, and SetRaining(false)
 * pauses the timer, which stops spawning.
 */
using UnityEngine;

public class InstantiateSprite : MonoBehaviour {
    public Sprite[] sprites;

    public float xMin;
    public float xMax;
    public float y;

    public float cycleAverage;
    public float cycleDeviation;
    private float cycle;
    float timer;

    private bool rainingText;

	// Use this for initialization
	void Start () {
        TimerStart();
        rainingText = true;
	}

    void TimerStart(){
        timer = 0;
        cycle = Distributions.Gaussian (cycleAverage, cycleDeviation);
    }
	
	// Update is called once per frame
	void Update () {
        if(rainingText)timer+= Time.deltaTime;
        if(timer > cycle){
            MakeSprite ();
            TimerStart();
        }
	}

    void MakeSprite () {
		// If the chosen slot is null, the method recurses with a fresh random pick.
		int i = Random.Range (0, sprites.Length);
		if (sprites [i] != null) {
			GameObject sprite = new GameObject ();

			SpriteRenderer s = sprite.AddComponent ("SpriteRenderer") as SpriteRenderer;
			s.sprite = sprites [i];

			Rigidbody r =  sprite.AddComponent ("Rigidbody") as Rigidbody;
			// Freezing z position and x/y rotation keeps the body in its plane, turning only about
			// z; TextMovability then handles dragging and removal.
			r.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;

			sprite.AddComponent ("BoxCollider");

			sprite.AddComponent ("TextMovability");

			RandomHorizontal(sprite);
		} else MakeSprite ();
    }

    void RandomHorizontal (GameObject _gameObject) {
        // The float overload of Random.Range includes both ends, so x can equal xMin or xMax; z
        // keeps the new object's default.
        float x = Random.Range (xMin, xMax);
        _gameObject.transform.position = new Vector3 (x, y, _gameObject.transform.position.z);
    }

    public void SetRaining (bool isRaining) {
        rainingText = isRaining;
    }
}
