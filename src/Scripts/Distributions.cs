/*
 * Supplies a static random sampler that returns average plus an offset within [-dev, dev],
 * favouring small offsets.
 */
using UnityEngine;

public class Distributions : MonoBehaviour {

	public static float Gaussian (float average, float dev) {
		float offset = 1f;
		float line = 0f;
		// An offset is kept only when |offset| ≤ |line|, so its likelihood falls linearly toward
		// ±dev. The starting values force at least one draw, and a dev of 0 returns average.
		while (Mathf.Abs (offset) > Mathf.Abs (line)) {
			offset = Random.Range(-dev, dev);
			line = Random.Range(-dev, dev);
		}
		return average + offset;
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
}
