/*
 * Registers itself in the static m on lateStart. On PreRender it sets each CharacterAnimator's
 * animator local position to that animator's multi-offset.
 */
using System.Collections.Generic;
using UnityEngine;

public class MultiPosiControl : MonoBehaviour {

	public Dictionary<Transform, Dictionary<string, Vector3>> posis = new Dictionary<Transform, Dictionary<string, Vector3>>();
	public static MultiPosiControl m;

	public void lateStart()
	{
		m = this;
	}
	public void PreRender()
	{
		foreach (CharacterAnimator ca in FindObjectsOfType<CharacterAnimator> ()) {
			ca.animator.transform.localPosition = ca.getMultiOffset ();			
		}
	}
}
