/*
 * Holds a path as an ordered list of fields together with its total distance.
 */
using UnityEngine;
using System.Collections.Generic;

public class PathData{
	public float distance = 0;
	public List<Field> fields = new List<Field>();

	public PathData(List<Field> fields, float distance){
		this.fields = fields;
		this.distance = distance;
	}

	public Field fieldByIndex(int index){
		// Copies the list to an array on every call and throws if the index is out of range.
		return fields.ToArray()[index];
	}
}
