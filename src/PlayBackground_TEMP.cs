using UnityEngine;

public class PlayBackground_TEMP : MonoBehaviour {
    public float startTime;
	// Use this for initialization
	void Start () {
        AudioSource s = GetComponent<AudioSource>();
        // Starts the background audio at startTime seconds into the clip.
        s.time = startTime;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
