using UnityEngine;

public class triggerTEST : MonoBehaviour {

    /// <summary>
    /// Empty on purpose; callers can invoke it with no effect.
    /// </summary>
    public void triggerThis() {
	}

	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	}
}
