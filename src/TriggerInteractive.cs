/*
 * Passes each of the four field enter and exit callbacks on to the triggered Interactive and
 * returns its result unchanged. triggered starts as null and must be set before any field event
 * reaches this object.
 */
using UnityEngine;

public class TriggerInteractive : Interactive {

	public Interactive triggered = null;

	public override bool fieldEnter_Start(Character c, Field f){
		return triggered.fieldEnter_Start(c, f);
	}
	
	public override bool fieldEnter_End(Character c, Field f){
		return triggered.fieldEnter_End(c, f);
	}
	
	
	public override bool fieldExit_Start(Character c, Field f){
		return triggered.fieldExit_Start(c, f);
	}
	
	public override bool fieldExit_End(Character c, Field f){
		return triggered.fieldExit_End(c, f);
	}
}
