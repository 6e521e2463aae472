/*
 * Menu button on a UI Image. Hovering swaps in hoverSprite, shows hoverText and plays hoverSound;
 * clicking plays clickSound and calls trigger on the UI_Action beside it. Input is ignored while
 * ready is false or the image is nearly transparent.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Button : MonoBehaviour {

	public Sprite hoverSprite;
	public Text hoverText;
	Sprite basicSprite;
	public bool ready = true;
	public PlaySound.SoundName hoverSound = PlaySound.SoundName.ui_menu_hover;
	public PlaySound.SoundName clickSound = PlaySound.SoundName.ui_menu_hover;

	public bool isInvisible() {
		// Alpha below 0.3 counts as invisible, which blocks input during menu fades.
		return GetComponent<Image> ().color.a < .3f;
	}

	public void Start () {
		if (hoverText) {
			hoverText.enabled = false;
		}

		adjustSize ();
		basicSprite = GetComponent<Image> ().sprite;
	}

	public void OnMouseEnter() {
		if (!ready || isInvisible()) {
			return;
		}
		PlaySound.playSound (hoverSound);
		if (hoverText) {
			hoverText.enabled = true;
		}

		GetComponent<Image> ().sprite = hoverSprite;
		adjustSize ();
	}
	public void OnMouseExit() {
		if (!ready || isInvisible()) {
			return;
		}
		if (hoverText) {
			hoverText.enabled = false;
		}

		GetComponent<Image> ().sprite = basicSprite;
		adjustSize ();
	}


	public void OnMouseDown() {
		if (!ready || isInvisible()) {
			return;
		}
		PlaySound.playSound (clickSound);
		GetComponent<UI_Action> ().trigger ();
	}

	public void adjustSize() {
		Image img = GetComponent<Image> ();
		// Sizes the rect to the sprite's full size: extents of (1.5, 0.5) give a sizeDelta of (3,
		// 1).
		Vector3 bounds = img.sprite.bounds.extents * 2;
		img.rectTransform.sizeDelta = new Vector2 (bounds.x, bounds.y);
	}
}
