/*
 * Button action that closes the open main menu with default options.
 */
using UnityEngine;

public class UI_CloseMain : MonoBehaviour, UI_Action {

	public void trigger() {
		FindObjectOfType<MainMenu> ().close ();
	}
}
