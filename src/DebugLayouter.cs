/*
 * Draws the shared messages list as one label per entry inside a 500 by 300 scroll view on every
 * GUI pass, with a Clear button below it that empties the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class DebugLayouter : MonoBehaviour {

    /// <summary>
    /// Static, so every Debug call and every DebugLayouter instance share one list, which keeps
    /// growing until Clear is pressed.
    /// </summary>
    public static List<string> messages = new List<string>();

	public Vector2 scrollPosition;
	
	// Use this for initialization
	public void Start () {
		GUI.backgroundColor = Color.black;
	}
	
	void OnGUI() {
		scrollPosition  =GUILayout.BeginScrollView(scrollPosition, GUILayout.Width(500), GUILayout.Height(300));
		foreach(string message in messages){
			GUILayout.Label(message);
		}
		GUILayout.EndScrollView();
		if (GUILayout.Button ("Clear")) {
			messages.Clear();
		}
	}
}
