/*
 * Decides which scene comes next and starts loading it in the background, held back until loadNext
 * asks for it. The start screen resumes the level stored in the stats, or level 1 if there is
 * none. Other scenes take the following level and wrap to 0 past the last one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour, StatRequester {
	public bool isStartScreen;

	public int loadedIndex = 1;
	public AsyncOperation sceneLoadOperation;
	public bool shown;

	public void Start()
	{
		SteamStatsAndAchievements.requestStats (this);
	}
	/// <summary>
	/// Both stats callbacks end in prepareScene; a failed request falls back to level 1 on the
	/// start screen.
	/// </summary>
	public void receiveSteamStats(SteamStatsAndAchievements stats)
	{
		prepareScene (stats);
	}
	public void requestFailed()
	{
		prepareScene (null);
	}

	public void Update()
	{
	}

	public void prepareScene(SteamStatsAndAchievements steamStats)
	{
		if (isStartScreen) {
			if (steamStats != null) {
				loadedIndex = steamStats.GetLevel ();
				if (loadedIndex <= 0) {
					loadedIndex = 1;
				}
			} else {
				loadedIndex = 1;
			}
		} else {
			loadedIndex = Util.loadedLevel () + 1;
			if (loadedIndex >= Util.levelCount ()) {
				print ("eee");
				loadedIndex = 0;
			}
		}
		if (doPreLoad ()) {
			sceneLoadOperation = SceneManager.LoadSceneAsync (loadedIndex);
			// Activation is held back, so the loaded scene waits until loadNext allows it.
			sceneLoadOperation.allowSceneActivation = false;
		} else {
			print ("no preload");
		}
	}

	private bool doPreLoad()
	{
		return true;
	}
	public void loadNext()
	{
		loadNext (loadedIndex);
	}
	void OnGUI()
	{
		if (!shown) {
			return;
		}
		GUILayout.Space (300);
	}
	/// <summary>
	/// An index outside the level range is replaced with 1. Only the preloaded index reuses the
	/// async operation; any other index loads synchronously.
	/// </summary>
	public void loadNext(int index)
	{
		if (index < 0 || index >= Util.levelCount ()) {
			Debug.Log ("impossible scene index. changed index to 1");
			index = 1;
		}
		print ("load: " + index);
		if (sceneLoadOperation != null && index == loadedIndex) {
			sceneLoadOperation.allowSceneActivation = true;
			StartCoroutine (waitAndLoadAsynch (index, sceneLoadOperation));
		} else {
			SceneManager.LoadScene (index);
		}
	}
	/// <summary>
	/// If the preloaded scene has not finished activating within three seconds, it is held back
	/// again and the level is loaded synchronously instead.
	/// </summary>
	public IEnumerator waitAndLoadAsynch(int levelIndex, AsyncOperation operation)
	{
		yield return new WaitForSeconds (3f);
		if (!operation.isDone) {
			operation.allowSceneActivation = false;
			SceneManager.LoadScene (levelIndex);
		}
	}

}
