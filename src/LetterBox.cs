using UnityEngine;
using UnityEngine.SceneManagement;

public class LetterBox : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Transform camTrans = Camera.main.transform;
		// Places the box two units in front of the main camera and keeps it across scene loads.
		transform.position = camTrans.position + camTrans.forward * 2;
		DontDestroyOnLoad (gameObject);
	}
	


	// Update is called once per frame
	void Update () {
		
	}
}
