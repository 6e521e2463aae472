using UnityEngine;

public class DetectDPI : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Looks up the component and rebuilds the string every frame.
		TextMesh text = gameObject.GetComponent<TextMesh>();
		text.text="dpi check: "+Screen.dpi+" dpi";
		
	}
}
