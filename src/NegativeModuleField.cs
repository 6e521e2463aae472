using UnityEngine;

/// <summary>
/// Marker only: a field with this component must land on an empty cell.
/// </summary>
public class NegativeModuleField : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
