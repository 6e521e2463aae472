/*
 * Opens and closes the in-game menu. Start unfolds every Image from the dontFade item while fading
 * it in, and lowers the audio low-pass cutoff. setStarted dims the scene with blackSprite, enables
 * the buttons after about 0.14 s, then fades in the title cards. close runs fadeOut, which
 * reverses this and destroys the menu, or only its canvases on a level reset. It can also spawn
 * the closed-menu button that rebuilds the menu from mainMenuPrefab.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {

	public GameObject mainMenuPrefab;
	public BlurOptimized templateBlur;
	public GameObject decoLines;
	public SpriteRenderer blackSprite;
	public GameObject closedMenu;
	public Image dontFade;
	bool ready;
	public TextMeshController textMeshController;
	public bool forceCloseAfterStart;
	public bool useTitlecards = true;

	public void checkDisableQuit() {
		// A disableQuit.txt file in the working directory removes every child whose name contains
		// Quit.
		if (System.IO.File.Exists ("disableQuit.txt")) {
			foreach (Transform t in gameObject.GetComponentsInChildren<Transform> ()) {
				if (t.gameObject.name.Contains ("Quit")) {
					Destroy (t.gameObject);
				}
			}
		}
	}

	public void Start () {
		checkDisableQuit ();
		// Title cards are used only when the loaded level's index is above 0.
		useTitlecards = Data.getLevelIndex (Util.loadedLevelName ()) > 0;
		if (Torch.isInEndSequence ()) {
			Destroy (gameObject);
			return;
		}

		float t_fade = .07f;

		UI_OpenMenu open = FindObjectOfType<UI_OpenMenu> ();
		// Removes the closed-menu button that opened this menu.
		if (open) {
			Destroy (open.transform.parent.gameObject);
		}

		foreach (CamSizeUpdate c in FindObjectsOfType<CamSizeUpdate>()) {
			c.Update ();
		}

		foreach (Image image in gameObject.GetComponentsInChildren<Image> ()) {
			if (image == dontFade) {
				continue;
			}

			Vector3 newPos = image.GetComponent<RectTransform> ().anchoredPosition;

			// Each image starts at dontFade's anchored position and slides back to its own while
			// fading in over t_fade, so the menu unfolds from that item.
			image.GetComponent<RectTransform> ().anchoredPosition = dontFade.GetComponent<RectTransform> ().anchoredPosition;
			Util.fade_ (image.GetComponent<RectTransform>(), newPos, t_fade);

			image.color = new Color (1f, 1f, 1f, 0f);
			Util.fade_ (image, 1f, t_fade);
		}
		dontFade.color = Color.white;

		foreach (UI_Button but in gameObject.GetComponentsInChildren<UI_Button> ()) {
			// Buttons ignore input until setStarted marks them ready.
			but.ready = false;
		}

		if (useTitlecards) {
			GameObject text = Instantiate (Data.d.textMeshPrefab);
			textMeshController = text.GetComponent<TextMeshController> ();
			textMeshController.transform.parent = transform;
			textMeshController.transform.localPosition = new Vector3 (0f, 0f, 0f);
			textMeshController.setAlpha (0f);
		}

		// Lerp at 1 gives a cutoff of 2000 while the menu is open; close restores 8000 with Lerp
		// at 0.
		PlaySound.setLowPass (Mathf.Lerp (8000, 2000, 1f));
		StartCoroutine (setStarted (t_fade));


	}
		
	public System.Collections.IEnumerator setStarted(float t_fade) {
		PlaySound.playSound (PlaySound.SoundName.ui_menu_open);
		blackSprite.color = new Color (1f, 1f, 1f, 0f);
		foreach (SpriteRenderer s in decoLines.GetComponentsInChildren<SpriteRenderer> ()) {
			s.color = new Color (1f, 1f, 1f, 0f);
		}

		if (useTitlecards) {
			textMeshController.transform.position = Camera.main.transform.position + new Vector3 (0f, 0f, 5f); 
			decoLines.transform.position = Camera.main.transform.position + new Vector3 (0f, 0f, 5f);
		}
		// Places the backdrop 10 units along z from the camera, further than the title-card text
		// at 5.
		blackSprite.transform.position = Camera.main.transform.position + new Vector3 (0f, 0f, 10f);

		Util.fade_ (blackSprite, Data.blackSpriteMediumAlphaDefault, t_fade);
		// With t_fade at 0.07, the menu becomes ready after 0.14 s, and the title cards begin
		// their 0.28 s fade 0.14 s after that.
		yield return new WaitForSeconds (t_fade * 2f);
		ready = true;
		foreach (UI_Button but in gameObject.GetComponentsInChildren<UI_Button> ()) {
			but.ready = true;
		}
		if (forceCloseAfterStart) {
			close (false, true, false);
		}
			
		yield return new WaitForSeconds (t_fade * 2f);
		if (useTitlecards) {
			Util.fade_ (textMeshController, 1f, t_fade * 4);
			foreach (SpriteRenderer s in decoLines.GetComponentsInChildren<SpriteRenderer> ()) {
				Util.fade_ (s, 1f, t_fade * 4);
			}
		}

	}

	public void close() {
		close (true, true, false);
	}

	public void close(bool showEnableButton, bool disableBlur, bool dontFadeAlphas) {
		// Ignored until setStarted has finished, and after a close has begun, since fadeOut clears
		// ready.
		if (!ready) {
			return;
		}
		PlaySound.setLowPass (Mathf.Lerp (8000, 2000, 0f));
		StartCoroutine (fadeOut(showEnableButton, disableBlur, dontFadeAlphas));
	}

	/// <summary>
	/// The third argument, called dontFadeAlphas in close, arrives here as isLevelReset. A reset
	/// removes the menu's Text components and canvases but leaves the backdrop and title-card text
	/// unfaded.
	/// </summary>
	public System.Collections.IEnumerator fadeOut(bool showEnableButton, bool disableBlur, bool isLevelReset) {
		float t_fade = .07f;
		if (isLevelReset) {
			foreach (Text t in gameObject.GetComponentsInChildren<Text> ()) {
				Destroy (t);
			}
		}
		PlaySound.playSound(PlaySound.SoundName.ui_menu_close);

		if (disableBlur && !isLevelReset) {
			Util.fade_ (blackSprite, 0f, t_fade);
		}

		foreach (UI_Button but in gameObject.GetComponentsInChildren<UI_Button> ()) {
			but.ready = false;
		}
			
		foreach (Image image in gameObject.GetComponentsInChildren<Image> ()) {
			if (image == dontFade) {
				continue;
			}
			Util.fade_ (image, 0f, t_fade);
			Util.fade_ (image.GetComponent<RectTransform> (), dontFade.GetComponent<RectTransform> ().anchoredPosition, t_fade);
		}

		if (useTitlecards && !isLevelReset) {
			Util.fade_ (textMeshController, 0f, t_fade);
			foreach (SpriteRenderer s in decoLines.GetComponentsInChildren<SpriteRenderer> ()) {
				Util.fade_ (s, 0f, t_fade);
			}
		}
		ready = false;
		yield return new WaitForSeconds (t_fade * 2f);
		// Destroy takes effect at the end of the frame, so the closed-menu spawn below still runs.
		if (!isLevelReset) {
			Destroy (gameObject);
		} else {
			foreach (Canvas c in gameObject.GetComponentsInChildren<Canvas> ()) {
				Destroy (c.gameObject);
			}
		}


		if (showEnableButton) {
			GameObject newClosed = Instantiate (closedMenu);
			newClosed.transform.position = Vector3.zero;
			newClosed.GetComponentInChildren<UI_OpenMenu> ().mainMenu = mainMenuPrefab;
		}
	}

}
