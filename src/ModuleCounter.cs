/*
 * On Start, runs a coroutine that five times waits one second and then loads scene index i, for i
 * from 0 to 4, printing trace text around each wait.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ModuleCounter : MonoBehaviour {

	// Use this for initialization
	public void Start () {
	    print ("b");
        StartCoroutine (count ());
	}
	
	public IEnumerator count(){
	    print ("x");
        for (int i = 0; i < 5; i++)
        {
            print("aaa");
            yield return new WaitForSeconds(1f);
            print("bbb");
            Application.LoadLevel(i);
        }
	}
}
