/*
 * Copies the two hex grid basis vectors set in the inspector into ConvertPosition's static
 * defaults when the object starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class GridSetup : MonoBehaviour {

	public Vector2 hexGrid_A = new Vector2 (112f, 14f);
	public Vector2 hexGrid_B = new Vector2 (32f, 54f);

	public bool enableSnap = true;

	// Use this for initialization
	void Start () {	
		setGridSize ();

	}
	public void setGridSize()
	{		
		ConvertPosition.def_A =hexGrid_A;
		ConvertPosition.def_B =hexGrid_B;
	}
}
