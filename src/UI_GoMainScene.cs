/*
 * Button action that hands off to Data.demoGoFirstLevel when pressed.
 */
using UnityEngine;

public class UI_GoMainScene : MonoBehaviour, UI_Action {

	public void trigger() {
		Data.demoGoFirstLevel ();

	}
}
