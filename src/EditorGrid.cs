/*
 * Fills a hex grid with copies of module placeholders and then colours the placed modules so that
 * neighbours look different. replaceFields_withPlaceholders first sets up every Field and hides
 * the fields that sit under torches. It then maps each free grid position to its field. Each
 * placeholder pattern is tested against every field as an anchor, and a copy is placed wherever
 * the whole pattern fits on fields not yet used. Adjacency between placeholders is read from their
 * fields, a greedy pass gives each one of four colours, and finally all placeholder fields are
 * destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EditorGrid : MonoBehaviour
{
	public void Start()
	{
	}



		
	/// <summary>
	/// Takes a parent object whose child ModulePlaceholders are the templates. Every Field in the
	/// scene must be set up before positions are compared, so the first loop runs lateStart on all
	/// of them.
	/// </summary>
	public static void replaceFields_withPlaceholders(GameObject allModulePlaceholders)
	{
		foreach (Field f in Object.FindObjectsOfType<Field> ()) {
			f.lateStart ();
		}
		List<Field> torch_fields = new List<Field> ();
		// Fields under a torch are hidden and later removed from the candidate set, so no module
		// can be placed over a torch.
		foreach (Torch t in Object.FindObjectsOfType<Torch> ()) {
			t.GetComponent<ConvertPosition> ().lateStart ();
			Field tf = Field.getField (t.GetComponent<ConvertPosition> ().getPosi());
			torch_fields.Add (tf);
			tf.GetComponent<SpriteRenderer> ().enabled = false;
		}

		// Templates are keyed by getKey; SortedDictionary.Add throws if two templates share a key.
		SortedDictionary<string, ModulePlaceholder> preparedPlaceholders = new SortedDictionary<string, ModulePlaceholder> ();

		foreach (ModulePlaceholder mp in allModulePlaceholders.GetComponentsInChildren<ModulePlaceholder>()) {
			preparedPlaceholders.Add (mp.getKey (), mp);
		}

		List<ModulePlaceholder> tryPlacements = new List<ModulePlaceholder> ();
		// Inserting at index 0 reverses the sorted order, so higher keys are tried first; sorted
		// keys 1, 12, 2 become 2, 12, 1.
		foreach (string k in preparedPlaceholders.Keys) {
			tryPlacements.Insert (0, preparedPlaceholders [k]);
		}

		List<Field> torch_saved = new List<Field>(FindObjectsOfType<Field> ());

		List<Field> alreadyRemoved = new List<Field> ();
		foreach (Field tt in torch_fields) {
			torch_saved.Remove (tt);
		}

		// Maps each grid position to one occupiable field. A second field at a position already
		// taken is tinted red and ignored. Fields under non-wall bridges, remote bridges or boats
		// are left out, so a pattern cannot cover them.
		Dictionary<Vector2, Field> fieldDict = new Dictionary<Vector2, Field> ();
		foreach(Field f in torch_saved)
		{
			f.lateStart ();
			if (fieldDict.ContainsKey (f.getPosi ())) {
				f.GetComponent<SpriteRenderer> ().color = Color.red;
				print ("e");
				continue;
			}

			if (f.GetComponentInParent<Bridge> ()
				&& !f.GetComponentInParent<Bridge> ().isWall) {
				continue;
			}
			if (f.GetComponentInParent<RemoteBridge> ()) {
				continue;
			}
			if (f.GetComponentInParent<Boat> ()) {
				continue;
			}
			fieldDict.Add (f.getPosi (), f);
		}
		// Every template is tried with every remaining field as the anchor. The template's offsets
		// from its root field are added to the anchor's position, and the placement counts only if
		// each offset passes its check.
		foreach(ModulePlaceholder ph in tryPlacements)
		{
			foreach (Field realF in torch_saved) {
				List<Field> nF = new List<Field> ();
				bool found_all = true;
				Field mpFieldUpdate = null;
				Field realField = null;
				foreach(Vector2 v in ph.posis().Keys)
				{

					Vector2 v2 = realF.getPosi () + v;
					// A negative module field marks a cell that must stay empty: the placement
					// fails if any free field exists there.
					if (ph.posis()[v].GetComponent<NegativeModuleField> () != null) {
						if (fieldDict.ContainsKey (v2)) {
							found_all = false;
							break;
						}
					} else {
						if (fieldDict.ContainsKey (v2)) {

							// A positive cell needs a free field that no earlier placement has
							// claimed. mpFieldUpdate and realField keep the last matched pair for
							// positioning the copy.
							if (!alreadyRemoved.Contains (fieldDict [v2])) {
								mpFieldUpdate = ph.posis () [v];
								realField = fieldDict [v2];
								nF.Add (realField);

							} else {
								found_all = false;
								break;
							}
						} else {
							if (ph.nameList [1] == "7") {
								print ("target open field: " + realF.getPosi ());
								print ("not found: " + v2);
							}

							found_all = false;
							break;
						}
					}
				}
				if (found_all) {

					if (mpFieldUpdate == null) {
						print ("aa");
						continue;
					}
					if (ph == null) {
						print ("bb");
						continue;
					}
					// The copy is moved so that the template field in mpFieldUpdate lands on
					// realField. If that field sits 1 unit right of the template's origin, the
					// copy's origin goes 1 unit left of realField.
					Vector3 shiftF = mpFieldUpdate.transform.position - ph.transform.position;

					ModulePlaceholder newObj = GameObject.Instantiate<ModulePlaceholder> (ph);
					newObj.transform.position = realField.transform.position - shiftF;

					// The covered fields are recorded as used so later templates cannot overlap
					// them, and their sprites are hidden.
					foreach (Field removeF in nF) {
						alreadyRemoved.Add (removeF);
						removeF.GetComponent<SpriteRenderer> ().enabled = false;
					}
					newObj.visual.GetComponent<ConvertPosition> ().offset.z = 0;
					newObj.visual.GetComponent<ConvertPosition> ().lateStart ();
				}
			}
		}

		// Gathers the fields of every placeholder in the scene, which includes both the templates
		// and the placed copies.
		List<Field> placeholderFields = new List<Field> ();
		foreach (var ph in Object.FindObjectsOfType<ModulePlaceholder>()) {
			foreach (Field f 
				in ph.GetComponentsInChildren<Field> ()) {
				placeholderFields.Add (f);
			}
		}
			
		foreach (Field f in placeholderFields) {
			f.lateStart ();
		}

		// setNeighbours runs in its own loop, so every field's lateStart has finished before any
		// neighbour lookup.
		foreach (Field f in placeholderFields) {
			f.setNeighbours ();
		}
		//calc Neighbours
		foreach (Field f in placeholderFields) {
			// Two placeholders become neighbours when any of their fields are adjacent. Each pair
			// is listed once per side, and a placeholder is never its own neighbour.
			foreach (Field n in f.next) {
				ModulePlaceholder pf = f.GetComponentInParent<ModulePlaceholder> ();
				ModulePlaceholder pn =  n.GetComponentInParent<ModulePlaceholder> ();
				if (pf != pn && pf != null && pn != null && !pf.neighbour.Contains(pn)) {
					pf.neighbour.Add (pn);
				}
			}
		}

		//colored
		List<ModulePlaceholder> tryColoring = new List<ModulePlaceholder> (
			                                Object.FindObjectsOfType<ModulePlaceholder> ());
		List<ModulePlaceholder> doneColoring = new List<ModulePlaceholder> ();

		// Greedy colouring: each round colours exactly one placeholder, so the loop runs once per
		// placeholder.
		while (tryColoring.Count > doneColoring.Count) {
			ModulePlaceholder colorCandidat = null;
			List<ModulePlaceholder> candidatNeighbours = new List<ModulePlaceholder> ();

			foreach (ModulePlaceholder p in tryColoring) {
				if (doneColoring.Contains (p)) {
					continue;
				}
				List<ModulePlaceholder> notColoredNeighbours = new List<ModulePlaceholder> ();
				foreach (ModulePlaceholder n in p.neighbour) {
					if (!doneColoring.Contains (n)) {
						notColoredNeighbours.Add (n);
					}
				}
				// Picks the uncoloured placeholder with the most uncoloured neighbours. The strict
				// comparison keeps the first one found when counts tie.
				if (notColoredNeighbours.Count > candidatNeighbours.Count || colorCandidat == null) {
					colorCandidat = p;
					candidatNeighbours = notColoredNeighbours;
				}
			}

			// The candidate takes the lowest of four indices that no already coloured neighbour
			// uses; uncoloured neighbours still hold -1 and are skipped.
			List<int> colorPossibility = new List<int> { 0, 1, 2, 3 };
			foreach (ModulePlaceholder n in colorCandidat.neighbour) {
				if (n == null) {
					continue;
				}
				if (n.colorIndex < 0) {
					continue;
				}
				colorPossibility.Remove (n.colorIndex);
			}
			// If all four indices are taken by neighbours, the list is empty and this indexing
			// throws.
			colorCandidat.colorIndex = colorPossibility [0];
			doneColoring.Add (colorCandidat);
		}
		// Index 0 maps to blue, 1 to red, 2 to yellow and 3 to magenta.
		foreach (ModulePlaceholder p in tryColoring) {
			Color newC = Color.blue;
			if (p.colorIndex == 1) {
				newC = Color.red;
			}
			if (p.colorIndex == 2) {
				newC = Color.yellow;
			}
			if (p.colorIndex == 3) {
				newC = Color.magenta;
			}
			p.visual.color = newC;
		}
			
		
		// Every placeholder field is destroyed at once, leaving only the placeholder objects and
		// their visuals.
		foreach (Field f in placeholderFields) {
			DestroyImmediate(f.gameObject);
		}
	}

}
