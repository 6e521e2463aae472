/*
 * Holds a module's sprite, its fields and the naming data taken from the sprite name. It also
 * keeps the neighbour and colour state used by the grid colouring.
 */
using System.Collections.Generic;
using UnityEngine;

public class ModulePlaceholder : MonoBehaviour {

	public SpriteRenderer visual;
	public Field rootField;
	public List<Field> fields = new List<Field> ();

	public List<string> nameList = new List<string> ();

	public List<ModulePlaceholder> neighbour = new List<ModulePlaceholder> ();
	public int colorIndex = -1;

	/// <summary>
	/// Splits the sprite name on '-' and replaces the second part with one or two pieces. A
	/// one-character part stays as it is. A two-character part splits into two single characters. A
	/// longer part splits into its first two characters and its third. For example, "a-12" gives a,
	/// 1, 2 and "a-105" gives a, 10, 5. The name needs at least two dash-separated parts.
	/// </summary>
	public void setup(SpriteRenderer s1)
	{
		visual = s1;

		nameList = new List<string> (s1.sprite.name.Split ('-'));

		string lastString = nameList [1];

		nameList.Remove (lastString);
		string s;
		if (lastString.Length == 1) {
			s = lastString;
			nameList.Add (s);
		} else if (lastString.Length == 2) {
			s = lastString.Substring (0, 1);
			string s2 = lastString.Substring (1, 1);
			nameList.Add (s);
			nameList.Add (s2);
		} else {
			s = lastString.Substring (0, 2);
			string s2 = lastString.Substring (2, 1);
			nameList.Add (s);
			nameList.Add (s2);
		}
		name = s1.name;
	}
	/// <summary>
	/// Maps each child field's offset from rootField to that field; two fields at the same position
	/// make Add throw.
	/// </summary>
	public Dictionary<Vector2, Field> posis()
	{
		Vector2 rootP = rootField.getPosi();

		Dictionary<Vector2, Field> l = new Dictionary<Vector2, Field> ();
		foreach (Field f in GetComponentsInChildren<Field> ()) {
			l.Add (f.getPosi () - rootP, f);
		}

		return l;
	}

	/// <summary>
	/// Joins the second and third name parts, so "a-12" gives "12".
	/// </summary>
	public string getKey()
	{
		string str = nameList [1];
		if (nameList.Count > 2) {
			str += nameList [2];
		}
		return str;
	}
	public string getKey_long()
	{
		string str = nameList [1];
		if (nameList.Count > 2) {
			str += nameList [2];
		}
		return str;
	}
	/// <summary>
	/// Uses the last non-field SpriteRenderer among the children. It returns the third dash part of
	/// that sprite's name, with "xs" added when the name contains it.
	/// </summary>
	public string getSpriteKey_new()
	{
		SpriteRenderer sRenderer = null;
		foreach (SpriteRenderer sp in gameObject.GetComponentsInChildren<SpriteRenderer>()) {
			if (sp.GetComponent<Field> ()) {
				continue;
			}
			sRenderer = sp;
		}
		if (sRenderer == null || sRenderer.sprite == null) {
			return "error";
		}
		string pathName = sRenderer.sprite.name;

		string[] split = pathName.Split ('-');

		string key = split [2];
		if (pathName.Contains ("xs")) {
			key += "xs";
		}
		return key;
	}
}
