/*
 * Flashing red light sprite. Start resets its sprite, tint and scale and starts a coroutine that
 * pulses its alpha. When adjustZ is set, it also moves the light to 40 less than the z of the grid
 * cell it sits on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CityLight : MonoBehaviour {

	public Sprite lightRed;
	public Sprite lightWhite;
	public Sprite lightWhite_big;
	public bool adjustZ = true;

	void Start () {
		SpriteRenderer sRen = GetComponent<SpriteRenderer> ();
		sRen.sprite = lightRed;
		sRen.color = Color.white;
		transform.localScale = new Vector3 (1f, 1f, 1f);
		StartCoroutine (flash ());

		Vector2 ca = ConvertPosition.get_A_B (transform.position);
		Vector3 cw = ConvertPosition.converGridToWorld (ca.x, ca.y);
		Vector3 newPos = transform.position;
		// The position is turned into grid coordinates and back, so the light's depth follows its
		// cell's world z.
		newPos.z = cw.z - 40;
		if (adjustZ) {
			transform.position = newPos;
		}
	}

	public System.Collections.IEnumerator flash() {
		SpriteRenderer s = GetComponent<SpriteRenderer> ();
		float timeA = 0f;

		while (true) {
			timeA += Time.deltaTime;
			// Alpha is |sin(3·timeA)|, rising from 0 to 1 and back every π/3 ≈ 1.05 units of
			// timeA; it is recomputed every 0.05 s.
			float alph = Mathf.Abs(Mathf.Sin(timeA * 3));
			Color newColor = new Color (1f, 1f, 1f, alph);
			s.color = newColor;
			yield return new WaitForSeconds (.05f);
		}
	}
}
