/*
 * Spawns a main menu at the origin, passing it its own prefab for reopening.
 */
using UnityEngine;

public class UI_OpenMenu : MonoBehaviour, UI_Action {


	public GameObject mainMenu;

	public void trigger() {
		GameObject newMenu = Instantiate (mainMenu);

		newMenu.transform.position = Vector3.zero;
		newMenu.GetComponent<MainMenu> ().mainMenuPrefab = mainMenu;

	}
}
