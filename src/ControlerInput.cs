/*
 * Drives the selected Navigator_New from a gamepad. The swap button cycles the selection by index.
 * The combine button merges into the remembered combine target or, with none, splits a character
 * whose colour index is 3. Each frame Update looks at the fields next to the navigator (or its
 * target field while move is set), keeps a combine target marked by a notice object, and maps the
 * stick angle to the nearest neighbouring direction, which it then highlights or moves to.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ControlerInput : MonoBehaviour {
	public TextMesh text1;
	public TextMesh text2;
	public TextMesh text3;
	public TextMesh text4;
	public SpriteRenderer test;
	public bool move;
	public Navigator_New selectThis;
	static List<float> angles = new List<float> ();
	bool joystickActive;
	public GameObject combineNotice;
	public Navigator_New lastCombineTarget;
	public Navigator_New lastSelected;

	void Start() {
		if (selectThis) {
			selectThis.select (true);
		}
		// Target angle in radians for each direction index 0 to 5, as produced below by mod(2 -
		// direction, 6).
		angles = new List<float> {.4f, 6f, 5.1f, 3.6f, 2.8f, 1.6f};
	}

	/// <summary>
	/// Returns a different joystick button on the macOS editor and player than on other platforms;
	/// combineButton does the same.
	/// </summary>
	public KeyCode swapButton() {
		if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer) {
			return KeyCode.JoystickButton19;
		} else {
			return KeyCode.JoystickButton3;
		}
	}

	public KeyCode combineButton() {
		if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer) {
			return KeyCode.JoystickButton17;
		} else {
			return KeyCode.JoystickButton1;
		}
	}

	/// <summary>
	/// Picks the navigator with the smallest index above the current one, wrapping to the lowest
	/// index: with indices 1, 3, 5, a selection of 3 gives 5 and a selection of 5 gives 1. With
	/// nothing selected it takes the last navigator the scene search returns.
	/// </summary>
	public static void selectNext() {
		if (Data.d.currentlySelected != null) {
			int ind = Data.d.currentlySelected.index;
			Navigator_New lowestIndInScene = null;
			Navigator_New lowestEqualOrGreaterInScene = null;
			foreach (Navigator_New nav in GameObject.FindObjectsOfType<Navigator_New>()) {
				if (lowestIndInScene == null || nav.index < lowestIndInScene.index) {
					lowestIndInScene = nav;
				}
				if (nav.index > ind) {
					if (lowestEqualOrGreaterInScene == null || nav.index < lowestEqualOrGreaterInScene.index) {
						lowestEqualOrGreaterInScene = nav;
					}
				}
			}
			Navigator_New select = lowestEqualOrGreaterInScene;
			if (select == null) {
				select = lowestIndInScene;
			}
			if (select) {
				select.select (false);
			}
		} else {
			Navigator_New t = null;
			foreach (Navigator_New nav in GameObject.FindObjectsOfType<Navigator_New>()) {
				t = nav;
			}
			t.select (false);
		}
	}

	void Update () {
		Navigator_New nav = Data.d.currentlySelected;
		// A new selection forgets the previous combine target.
		if (nav != lastSelected) {
			lastCombineTarget = null;
			lastSelected = nav;
		}
	
		if (Input.GetKeyDown(swapButton())) {
			selectNext();
			return;
		} else if (Input.GetKeyDown(combineButton()) && Data.d.currentlySelected != null) {
			if (lastCombineTarget != null) {
				Data.d.currentlySelected.combineCommand(lastCombineTarget.GetComponent<Character>());
				return;
			} else {
				print (nav.GetComponent<Character>().getColorIndex());
				if (nav.GetComponent<Character>().getColorIndex () == 3) {
					nav.splitCommand ();
				}
			}
		}


		if (nav) {
			Field navField = nav.currentField;
			if (nav.targetField != null && move) {
				navField = nav.targetField;
			}
			Navigator_New newCombineTarget = null;
			bool breakafter = false;
			// A target already chosen stays while it is still on a neighbouring field, because
			// meeting it skips all later candidates and the reassignment below. Otherwise the last
			// mergeable neighbour other than nav becomes the target, or null.
			foreach (Field n in navField.next) {
				foreach (Navigator_New nn in n.navigatorsNew) {
					if (nn == lastCombineTarget) {
						breakafter = true;
					}
					if (breakafter) {
						continue;
					}
					if (!nav.GetComponent<Character>().canMerge(nn.GetComponent<Character>())) {
						continue;
					}
					if (nn != nav) {
						newCombineTarget = nn;
					}
				}
			}

			if (!breakafter) {
				lastCombineTarget = newCombineTarget;
			}

			if (lastCombineTarget) {
				if (combineNotice == null) {
					combineNotice = Instantiate (Data.d.combineButtonNotice);
				}
				combineNotice.transform.position = lastCombineTarget.transform.position;
			} else if (combineNotice) {
				Destroy (combineNotice);
				combineNotice = null;
			}
				

			List<int> validDirections = new List<int> ();
			List<int> validAndNavDirections = new List<int> ();
			foreach (Field g in navField.next) {
				// Converts the field direction into an index into angles.
				int angleIndex = (int)Util.mod (2 - Field.getDirec_new (navField, g), 6);
				if (g.navigatorsNew.Count > 0) {
					validAndNavDirections.Add (angleIndex);
				}
				validDirections.Add (angleIndex);
				
			}
			// Every sprite is reset to white each frame, so the highlight set below lasts only one
			// frame at a time.
			foreach (SpriteRenderer s in GameObject.FindObjectsOfType<SpriteRenderer>()) {
				s.color = Color.white;
			}

			float x = Input.GetAxis ("JoyX");
			float y = Input.GetAxis ("JoyY");


			if (Mathf.Abs (x) + Mathf.Abs (y) > 0) {
				joystickActive = true;
				// Atan2(x, y) measures from the stick's up axis; subtracting π/2 and wrapping
				// gives the angle compared with angles, kept non-negative below.
				float c_d = Mathf.Atan2 (x, y) - Mathf.PI / 2;
				c_d = Util.mod (c_d, 2 * Mathf.PI);
				text1.text = c_d.ToString ();
				if (c_d < 0) {
					c_d += 2 * Mathf.PI;
				}
				float distance = float.MaxValue;
				int i = -1;
				float distanceNav = float.MaxValue;
				int i_nav = -1;
				// Finds the closest direction within 70 degrees, tracked separately for empty
				// fields (i) and fields holding a navigator (i_nav).
				for (int t = 0; t < angles.Count; t++) {
					if (validDirections.Contains (t)) {
						float angle = angles [t];
						float d_a = Mathf.Abs (Mathf.DeltaAngle (360 / (2 * Mathf.PI) * c_d, 360 / (2 * Mathf.PI) * angle));
						if (d_a > 70) {
							continue;
						}
						if (!validAndNavDirections.Contains (t)) {
							if (d_a < distance) {
								i = t;
								distance = d_a;
							}
						} else {
							if (d_a < distanceNav) {
								i_nav = t;
								distanceNav = d_a;
							}
						}
					}
				}
				// An occupied field wins when the empty one is more than 45 degrees further away.
				// Empty at 60° and occupied at 10° gives 50, so i_nav is used; empty at 30° and
				// occupied at 5° keeps i. With no empty candidate, distance stays MaxValue and
				// i_nav is taken, even when it is -1.
				if (distance - distanceNav > 45) {
					i = i_nav;
					distance = distanceNav;
				}
				text2.text = i.ToString ();
				text3.text = "d_a_max: " + distance.ToString ();
				text4.text = "valid: ";
				foreach (int t in validDirections) {
					text4.text += t.ToString () + "_";
				}

				Field targetNew = null;
				if (i >= 0) {
					targetNew = Field.getField (navField.getPosi () + Field.getOffset (i));
				}
				if (targetNew) {
					// Without move, the choice is only previewed by tinting the field.
					if (!move) {
						targetNew.GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 0.7f, 1f);
					}
					if (move) {
						nav.moveInput(targetNew);
					}
				}
			} else if (joystickActive) {
				// Releasing the stick clears the navigator's buffered input once.
				print ("stop nav");
				nav.inputBuffer = null;
				joystickActive = false;
			}
			
		} else {
			// With no selection, the first navigator found is selected.
			GameObject.FindObjectOfType<Navigator_New> ().select (true);
		}

	}





}
