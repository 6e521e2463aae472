/*
 * Handles the fades around a level: a title card shown on first entry, a fade to black when the
 * level ends, and a thanks screen. lateStart must be called to set things up; it creates the text
 * mesh, hides ShowAfterTitleCard objects and child sprites, then either runs the starting
 * coroutine or reveals the scene at once. starting waits until continueButtonClicked is set from
 * outside before fading the card away. endLevel fades to black and then loads the next scene or
 * calls Reset, which also empties the static visitedLevels record.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TitleCard : MonoBehaviour {


	public TextMeshController textMeshController;

	public SpriteRenderer continueButton;

	public SpriteRenderer line_top;
	public SpriteRenderer line_bot;

	public SpriteRenderer black;

	/// <summary>
	/// Durations here are in seconds.
	/// </summary>
	float fadeIn_Card_Time=1;

	float waitCenter=1;

	float fadeOut_Black_Time=2;

	/// <summary>
	/// Cleared by lateStart for a scene already visited or for an out-of-range or last scene, which
	/// skips the card.
	/// </summary>
	public bool beginequence=true;

	/// <summary>
	/// Set to false while the card is up or the level is ending, and set to true once the card is
	/// dismissed or skipped.
	/// </summary>
	public bool enableNavigation=false;

	public bool spaceEnabled=true;

	float fadeIn_BlackLevelDone_Time=0.6f;


	public Sprite thanksForPlaying;
    public Sprite[] titleCard;

    /// <summary>
    /// Static, so it survives scene loads and lists each scene index entered since the last Reset.
    /// </summary>
    public static List<int> visitedLevels = new List<int>();


	/// <summary>
	/// Fades the two lines and the text together; the continue button and the black sprite are
	/// faded separately.
	/// </summary>
	public void fade_body(float to, float time){
		Util.fade_(line_top, to, time);
		Util.fade_(line_bot, to, time);
		Util.fade_(textMeshController, to, time);
	}


	public void lateStart(){
		print (Data.d == null);
		print (Data.d.textMeshPrefab == null);
		GameObject container = GameObject.Instantiate(Data.d.textMeshPrefab);
		textMeshController = container.GetComponent<TextMeshController>();
		textMeshController.setAlpha(0);
		foreach(ShowAfterTitleCard show in GameObject.FindObjectsOfType<ShowAfterTitleCard>()){
			show.setVisible(false);
		}
		// Every child sprite starts transparent; black is then set to opaque white so the screen
		// starts covered.
		foreach(SpriteRenderer rend in gameObject.GetComponentsInChildren<SpriteRenderer>()){
			rend.color = new Color(1,1,1,0);
		}

		black.color = Color.white;

		if(Util.loadedLevelName().Contains("test")){
			// Scenes whose name contains "test" get no card; the return stops setup, since Destroy
			// only takes effect later.
			Destroy(gameObject);
			return;
		}
		
		// Parenting to the camera and then unparenting places the card 20 units in front of the
		// camera and keeps that world position.
		transform.parent = Camera.main.transform;
		transform.localPosition = new Vector3 (0, 0, 20);
		transform.parent=null;
		
		textMeshController.transform.parent=transform;
		textMeshController.transform.localPosition=new Vector3(0,0,0);
		textMeshController.transform.parent=null;

		// Revisiting a scene skips the card; the index is added again either way, which Contains
		// tolerates.
		if(visitedLevels.Contains (Util.loadedLevel())){
			print ("no 1");
			beginequence = false;
		}
		visitedLevels.Add(Util.loadedLevel());


		// With 5 scenes, index 4 gives 4 <= 4 and skips the card, as does any negative index.
		if (Util.loadedLevel() < 0 ||  Util.levelCount() - 1 <= Util.loadedLevel()) {
			print ("no 2 level count "+Util.levelCount()+"_loaded level "+Util.loadedLevel());
			beginequence = false;
		}
		
		if (beginequence) {
			StartCoroutine(starting ());
		} else {
			print ("no titleCard");
			// Skip path: black fades from opaque to clear over 0.4 seconds, the continue button is
			// hidden with its collider off, and ShowAfterTitleCard objects appear at once.
			enableNavigation = true;
			black.color = Color.white;
			Util.fade_(black, 0, 0.4f);
			continueButton.color = new Color(1,1,1,0);
			
			continueButton.GetComponent<BoxCollider>().enabled=false;
			foreach(ShowAfterTitleCard show in GameObject.FindObjectsOfType<ShowAfterTitleCard>()){
				show.setVisible(true);
			}
		}
	}

	public void loadLevel(int level){
		StartCoroutine (loadLevel_ (level));
	}
	
	public IEnumerator loadLevel_(int level){
		MainMenu menu = FindObjectOfType<MainMenu>();
		if(menu){
			// An open MainMenu is closed before the fade.
			menu.close(true, false, true);
		}

		// Black is moved 2 units in front of the main camera so it covers the view.
		black.transform.position=Data.mainCam().transform.position + Data.mainCam().transform.forward * 2f;
		float t_fade = 0.2f;
		Util.fade_ (black, 1, t_fade);
		
		// Waits twice the fade time, 0.4 seconds, so the screen is fully black before
		// Data.loadLevel runs.
		yield return new WaitForSeconds(t_fade*2);
		
		Data.loadLevel(level);
	}

	public void Update(){
	}


	public bool continueButtonClicked = false;

	public IEnumerator starting(){

		continueButtonClicked = false;

		float semiBlack = Data.blackSpriteMediumAlphaDefault;
		float fadeMiddleTime = 1;
		enableNavigation = false;
		// Body and button fade in over 1 second, then the two waits add 2 seconds before the
		// background dims to the medium black level.
		fade_body (1, fadeIn_Card_Time);
		Util.fade_ (continueButton, 1, fadeMiddleTime);
		
		yield return new WaitForSeconds (waitCenter);


		yield return new WaitForSeconds (fadeIn_Card_Time);


		Util.fade_(black, semiBlack, fadeMiddleTime);

		bool exit = false;
		// Polls every 0.02 seconds; the loop ends on the first poll after continueButtonClicked
		// becomes true.
		while(!exit){
			yield return new WaitForSeconds(0.02f);
			if(continueButtonClicked){
				exit = true;

			fade_body(0, 0.4f);
			Util.fade_(continueButton, 0, 0.4f);
			continueButton.GetComponent<BoxCollider>().enabled=false;
			Util.fade_(black, 0, 0.7f);
			enableNavigation=true;
				// The reveal of ShowAfterTitleCard objects waits for the 0.7-second black fade to
				// finish.
				yield return new WaitForSeconds (0.7f);
				foreach(ShowAfterTitleCard show in GameObject.FindObjectsOfType<ShowAfterTitleCard>()){
					Util.fade_(show, 1, 0.4f);
				}
			}
		}


	}
	
	public static void endLevel_Static(){
		// Loads the next scene index at once, with no fade.
		Application.LoadLevel(Util.loadedLevel() + 1);
	}

	public void endLevel(){
		levelEnded = true;

		StartCoroutine (endLevel_Caroutine ());
	}



	public IEnumerator thanks(){
		// The top line shows thanksForPlaying and the bottom line is emptied before the body fades
		// in over 2 seconds.
		line_top.sprite = thanksForPlaying;
		line_bot.sprite = null;
		
		yield return new WaitForSeconds(0.4f);
		fade_body (1, 2);
		yield return new WaitForSeconds(4);
		// After a 4-second pause, checks every 0.1 seconds for any key held, then returns to scene
		// 0 through Reset.
		while(!Input.anyKey){
			
			yield return new WaitForSeconds(0.1f);
		}
		Reset ();
	}

	bool levelEnded = false;

	public IEnumerator endLevel_Caroutine(){
		enableNavigation = false;
		yield return new WaitForSeconds(0.4f);
			float tFade = 1;
			Util.fade_ (black, 1, tFade);
			yield return new WaitForSeconds(tFade*2);

		// With 5 scenes, index 3 loads the next one through SceneLoader, which must exist in the
		// scene; index 4 calls Reset.
		if(Util.loadedLevel()+1<Util.levelCount()){
			FindObjectOfType<SceneLoader>().loadNext();
		}
		else{
			Reset();
		}
	}

	public static void Reset(){
		// Emptying visitedLevels lets every scene show its title card again.
		Application.LoadLevel(0);
		visitedLevels = new List<int>();
	}
}
