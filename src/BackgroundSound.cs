using UnityEngine;

public class BackgroundSound : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Background music objects loop until destroyed.
		gameObject.GetComponent<AudioSource> ().loop = true;
	}
	
}
