/*
 * Runs per-frame work just before the camera renders. It sets inPreRender while
 * SynchAnimation.preRenderStuff runs. When didStuff is set, it inverts the RGB of the "flag"
 * object's colour and keeps alpha at 1, so (0.2, 0.5, 1) becomes (0.8, 0.5, 0). It then resets
 * didStuff and calls preRenderMove on every KameraFahrtTest.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PreRenderList : MonoBehaviour {

	public SpriteRenderer flag;

	public static bool didStuff;

	public static bool inPreRender = false;
	public void doPreRender()
	{
		OnPreRender ();
	}
	void OnPreRender()
	{
		inPreRender = true;
		SynchAnimation.preRenderStuff ();
		inPreRender = false;
		if (didStuff) {
			GameObject flag = GameObject.Find ("flag");
			if (flag) {
				SpriteRenderer sr = flag.GetComponent<SpriteRenderer> ();
				Color s = Color.white - sr.color;
				s.a = 1;
				sr.color = s;
			}
		}

		didStuff = false;
		foreach (KameraFahrtTest k in FindObjectsOfType<KameraFahrtTest> ()) {
			k.preRenderMove ();
		}
	}
}
