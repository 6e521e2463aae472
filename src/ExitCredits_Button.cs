/*
 * Shows the credits screen over the title. Start hides the credits and finds the title and start
 * button. starting fades those two out and the credits in. Clicking runs trigger, which spawns the
 * menu-opener button, fades the credits out and the title back in, then destroys the blur and the
 * whole credits object. fade_credits and setAlpha leave blackSprite out so it can be faded on its
 * own.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using UnityEngine.UI;

public class ExitCredits_Button : MonoBehaviour {

	public GameObject updateTimestamp;
	public SpriteRenderer blackSprite;

	public GameObject mainMenuPrefab;
	public GameObject mainMenuOpener;

	public SpriteRenderer title;
	public SpriteRenderer startButton;

	public bool clicked;
	public BlurOptimized activeBlur;
	public int loadedLevel = -5;
	public TextMeshController textmeshController;

	public void fade_credits(float to, float t) {
		Util.fade_ (textmeshController, to, t);
		foreach (SpriteRenderer s in textmeshController.gameObject.GetComponentsInChildren<SpriteRenderer> ()) {
			if (s == blackSprite) {
				Debug.Log ("skip");
				continue;
			}
			Util.fade_ (s, to, t);
		}
		foreach (Text t_ in textmeshController.gameObject.GetComponentsInChildren<Text> ()) {
			Util.fade_ (t_, to, t);
		}
	}

	public void setAlpha(float alph) {
		textmeshController.setAlpha (alph);
		foreach (SpriteRenderer s in textmeshController.gameObject.GetComponentsInChildren<SpriteRenderer> ()) {
			if (s == blackSprite) {
				continue;
			}
			s.color = new Color (1f, 1f, 1f, alph);
		}
		foreach (Text t in textmeshController.gameObject.GetComponentsInChildren<Text> ()) {
			t.color = new Color (1f, 1f, 1f, alph);
		}
	}


	public void Start () {
		Vector3 blackSpriteOriginalPos = blackSprite.transform.position;
		// Moving the parent to the origin also moves blackSprite once UI_OpenCredits has
		// reparented it here, so its world position is saved above and restored below.
		transform.parent.position = Vector3.zero;
		GameObject g = Instantiate (updateTimestamp);
		g.transform.position = Vector3.zero;
		g.transform.parent = transform.parent;

		setAlpha (0f);
		foreach (SpriteRenderer s in GameObject.FindObjectsOfType<SpriteRenderer> ()) {
			if (s.gameObject.name.Contains ("##1")) {
				title = s;
			}
		}
		startButton = GameObject.FindObjectOfType<StartGameButton> ().GetComponentInChildren<SpriteRenderer> ();
		blackSprite.transform.position = blackSpriteOriginalPos;
		StartCoroutine (starting ());
	
	}

	public System.Collections.IEnumerator starting() {
		Util.fade_ (title, 0f, .2f);
		Util.fade_ (startButton, 0f, .2f);
		yield return new WaitForSeconds (.4f);
		// If the player clicked during the wait, trigger has taken over and the credits never fade
		// in.
		if (clicked) yield break;
		fade_credits (1f, .4f);
		// The start button's collider stays off while the credits show and is switched back on in
		// trigger.
		startButton.GetComponent<BoxCollider2D> ().enabled = false;
	}

	public void OnMouseEnter() {
		if (!clicked) {
			GetComponent<Animator> ().speed = 2f;
			PlaySound.playSound (PlaySound.SoundName.ui_continue_hover);
		}
	}

	public void OnMouseExit() {
		if (!clicked) {
			GetComponent<Animator> ().speed = 1f;
		}
	}

	void OnMouseDown() {
		if (!clicked) {
			PlaySound.playSound (PlaySound.SoundName.ui_continue_click);
			StartCoroutine (trigger ());	
		}
	}

	public System.Collections.IEnumerator trigger() {

		GameObject newMain = Instantiate (mainMenuOpener);
		Image newImage = newMain.GetComponentInChildren<Image> ();
		newImage.color = new Color (1f, 1f, 1f, 0f);
		newMain.GetComponentInChildren<UI_OpenMenu> ().mainMenu = mainMenuPrefab;
		startButton.GetComponent<BoxCollider2D> ().enabled = true;



		// clicked blocks further hover and click handling and the delayed fade-in in starting.
		clicked = true;
		GetComponent<Animator> ().speed = 5f;

		fade_credits (0f, .2f);
		Util.fade_ (title, 1f, .4f);
		Util.fade_ (startButton, 1f, .4f);
		Util.fade_ (newImage, 1f, .4f);
		Util.fade_ (blackSprite, 0f, .2f);

		// Waits past the longest 0.4 s fade before destroying the blur and the credits object.
		yield return new WaitForSeconds (.5f);
		Destroy (activeBlur);
		Destroy (transform.parent.gameObject);
	}
}
