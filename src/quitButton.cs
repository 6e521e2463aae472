/*
 * Sprite button that shows hoverSprite while hovered, restores the sprite captured in Start on
 * exit, and quits the application when clicked.
 */
using UnityEngine;

public class quitButton : MonoBehaviour {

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
		Application.Quit ();
	}
}
