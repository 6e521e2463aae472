/*
 * Pairs a field with a float cost.
 */
using UnityEngine;

public class PathNode{
	public Field f;
	public float cost;

	public PathNode(Field f, float cost){
		this.f = f;
		this.cost = cost;
	}
	
}
