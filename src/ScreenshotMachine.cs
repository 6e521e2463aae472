/*
 * Captures one screenshot for each combination of a standing character on the mid field and
 * sitting characters on every outter field. doScreenshots goes through six ordered color pairs,
 * six mid directions and six edge directions, giving 216 images. It clones scene objects found by
 * the names that getStanding and getSitting build, places the clones at the fields with z lowered
 * by 50, and destroys them after each capture.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class ScreenshotMachine : MonoBehaviour
{

	public Field mid;

	public List<Field> outter;

	// Use this for initialization
	void Start ()
	{
		StartCoroutine (doScreenshots ());
	}

	public IEnumerator doScreenshots ()
	{
		List<List<string>> tasks = new List<List<string>> ();

		tasks.Add (new List<string> (new string[] {"blue", "red"})); 
		tasks.Add (new List<string> (new string[] {"blue", "yellow"})); 
		tasks.Add (new List<string> (new string[] {"red", "blue"})); 
		tasks.Add (new List<string> (new string[] {"red", "yellow"})); 
		tasks.Add (new List<string> (new string[] {"yellow", "blue"})); 
		tasks.Add (new List<string> (new string[] {"yellow", "red"}));

		foreach (List<string> task in tasks) {
						
						string midCol = task [0];

						string edgeCol = task [1];

						// Directions run from 1 through 6 inclusive, for both the mid and the edge
						// loops.
						for (int dMid=1; dMid<7; dMid++) {
								// GameObject.Find returns null when no active object has the built
								// name, and instantiating null throws, which ends the coroutine.
								GameObject dummy = Object.Instantiate (GameObject.Find (getStanding (midCol, dMid)));
								dummy.transform.position = mid.transform.position + new Vector3 (0, 0, -50);

								for (int dEdge=1; dEdge<7; dEdge++) {

										List<GameObject> delete = new List<GameObject> ();
										// One sitting template is found per edge direction and
										// cloned onto every outter field, so all edges show the
										// same color and direction in one image.
										GameObject master = GameObject.Find (getSitting (edgeCol, dEdge));
										foreach (Field f in outter) {
												GameObject dummy2 = Object.Instantiate (master);
												dummy2.transform.position = f.transform.position + new Vector3 (0, 0, -50);
												delete.Add (dummy2);
										}

										// For midCol "blue", dMid 3, edgeCol "red" and dEdge 5
										// this gives "Screenshots/blue3_red5.png".
										string screenshotName="Screenshots/" + midCol + dMid + "_" + edgeCol + dEdge + ".png";
										print (screenshotName);
										Application.CaptureScreenshot (screenshotName);
					
					
					
										// Waiting lets a frame render with the clones in place,
										// because CaptureScreenshot writes the image at the end of
										// a frame.
										yield return new WaitForSeconds (0.025f);
					
										foreach (GameObject deleteSmall in delete) {
												GameObject.Destroy (deleteSmall);
										}
								}
								// The standing clone stays through all six edge directions and is
								// removed only after them.
								GameObject.Destroy (dummy.gameObject);
						}
				}
	}

	public string getStanding(string color, int direc){
		string col = color;
		string colFirstLetterUp = Util.UppercaseFirst (col);
		// With color "blue", direc 2 and UppercaseFirst turning "blue" into "Blue", the name is
		// "Blue Idle-Blue Idle 2-blue-idle-2-0001".
		string standingRow = colFirstLetterUp + " Idle-" + colFirstLetterUp + " Idle " + direc + "-" + col + "-idle-" + direc + "-0001";
		return standingRow;
	}

	public string getSitting (string color, int direc)
	{
		string col = color;
		string colFirstLetterUp = Util.UppercaseFirst (col);
		// Same pattern as getStanding with "Wake" and "wake" in place of "Idle" and "idle", for
		// example "Red Wake-Red Wake 4-red-wake-4-0001".
		string standingRow = colFirstLetterUp + " Wake-" + colFirstLetterUp + " Wake " + direc + "-" + col + "-wake-" + direc + "-0001";
		return standingRow;
	}

}
