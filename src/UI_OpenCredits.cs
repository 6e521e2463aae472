/*
 * Spawns the credits screen and hands it the menu's black backdrop by reparenting. It then closes
 * the menu, leaving the backdrop unfaded and spawning no reopen button.
 */
using UnityEngine;

public class UI_OpenCredits : MonoBehaviour, UI_Action {

	public GameObject credit_prefab;

	public void trigger() {
		GameObject newMenu = Instantiate (credit_prefab);
		ExitCredits_Button ec = newMenu.GetComponentInChildren<ExitCredits_Button> ();

		MainMenu objMenu = FindObjectOfType<MainMenu>();

		ec.blackSprite = objMenu.blackSprite;
		objMenu.blackSprite.transform.parent = ec.transform.parent;
		objMenu.close (false, false, false);

	}
}
