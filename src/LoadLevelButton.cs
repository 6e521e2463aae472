/*
 * Sprite button that swaps to hoverSprite while hovered. On click it either reloads the current
 * level (isRestart) or clears visited levels and loads level 0, then closes the main menu.
 */
using UnityEngine;

public class LoadLevelButton : MonoBehaviour {

	Sprite basicSprite;
	public Sprite hoverSprite;
	public bool isRestart;

	public void Start () {
		basicSprite = GetComponent<SpriteRenderer> ().sprite;
	}

	public void OnMouseOver() {
		GetComponent<SpriteRenderer> ().sprite = hoverSprite;
	}

	public void OnMouseExit() {
		GetComponent<SpriteRenderer> ().sprite = basicSprite;
	}

	public void OnMouseDown() {
		if (isRestart) {
			FindObjectOfType<SceneLoader> ().loadNext (Util.loadedLevel ());
		} else {
			TitleCard.visitedLevels.Clear ();
			FindObjectOfType<SceneLoader> ().loadNext (0);
		}
		FindObjectOfType<MainMenu> ().close ();
	}
}
