using UnityEngine;

public class EmptyUnusedClips : MonoBehaviour {

        /// <summary>
        /// Disables this whole object, including its colliders, children and scripts.
        /// </summary>
        public void DeactivateBottom(){
            gameObject.SetActive(false);
        }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
