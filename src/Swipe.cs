/*
 * Touch gestures for mobile; Start removes the component on other platforms. While a touch or
 * mouse button 0 is held, the first character touched must be the selected one (char1), and a
 * later, different character becomes char2. Dragging a char1 with colour level above 1 more than
 * 100 units away splits it; otherwise touching char2 calls its OnRightMouseDown. swiping then
 * blocks repeats until the release calls reset.
 */
using UnityEngine;

public class Swipe : MonoBehaviour {

	public bool swiping;
	public Character char1;
	public Character char2;

	void Start() {
		if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer) {
			Destroy (this);
		}
	}

	// Update is called once per frame
	void Update () {
		if (rightClickCommand()) {
			RaycastHit2D h = Physics2D.Raycast (gettouchPoint(), Vector2.zero);
			if (h.collider != null && !swiping) {
				Character newChar = h.collider.gameObject.GetComponentInChildren<Character> ();
				if (newChar) {
					if (char1 == null) {
						if (newChar.GetComponent<Navigator_New> () == Data.d.currentlySelected) {
							char1 = newChar;
						}
					} else {
						if (newChar != char1) {
							char2 = newChar;
						}
					}
				}

				if (char1 != null) {
					if (char1.colorLevel () > 1) {
						float d = Vector2.Distance (gettouchPoint (), toVec2(char1.transform.position));
						// The distance is only checked while the touch point is over a collider.
						if (d > 100) {
							char1.GetComponent<Navigator_New> ().splitCommand ();
							swiping = true;
						}
					} else if (char2 != null) {
						char2.OnRightMouseDown ();
						swiping = true;
					}
				}
			}

		} else {
			reset ();
		}
} 

	public void reset() {
		char1 = null;
		char2 = null;
		swiping = false;
	}

	public Vector2 gettouchPoint() {
		// Returns the origin when no touch or button is held.
		Vector3 touchPosWorld = new Vector3 (0, 0, 0);
		if (Application.platform == RuntimePlatform.Android) {
			if (Input.touchCount > 0) {
				touchPosWorld = Camera.main.ScreenToWorldPoint (Input.GetTouch (0).position);
			}
		} else {
			if (Input.GetMouseButton (0)) {
				touchPosWorld = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			}
		}
		return toVec2 (touchPosWorld);
	}

	public Vector2 toVec2(Vector3 v) {
		return new Vector2 (v.x, v.y);
	}

	public bool rightClickCommand() {
		if (Application.platform == RuntimePlatform.Android) {
			if (Input.touchCount > 0) {
				return true;
			}
		} else {
			if (Input.GetMouseButton (0)) {
				return true;
			}
		}
		return false;
	}

}
