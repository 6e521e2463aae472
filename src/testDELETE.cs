using UnityEngine;

public class testDELETE : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Searches the whole scene every frame and sets "Block" on every Animator found, including
        // newly spawned ones.
        Animator[] animators = GameObject.FindObjectsOfType<Animator>();
        foreach (Animator a in animators) {
            a.SetBool("Block", true);
        }
    }
}
