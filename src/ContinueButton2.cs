/*
 * Doubles the Animator speed while hovered unless clicked, and on click sets buttonClicked on the
 * first KameraFahrtTest found in the scene.
 */
using UnityEngine;

public class ContinueButton2 : MonoBehaviour {

	public KameraFahrtTest kameraFahrt;
	public bool clicked;

	public void OnMouseEnter() {
		if (!clicked) {
			GetComponent<Animator> ().speed = 2f;
		}
	}

	public void OnMouseExit() {
		if (!clicked) {
			GetComponent<Animator> ().speed = 1f;
		}
	}

	void OnMouseDown() {
		FindObjectOfType<KameraFahrtTest>().buttonClicked = true;
	}									

}
