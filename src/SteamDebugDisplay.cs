/*
 * Shows a hidden debug overlay once S and O are held and P is pressed. It then stays visible,
 * because shown is never set back to false. The overlay shows the saved level and intro flags, has
 * buttons that reset all Steam stats or set the max level and intro-seen values, and lists the
 * progress of every SceneLoader that has a load in progress. lateStart must be called before the
 * overlay is opened, or the stats reference is still null.
 */
using UnityEngine;
using Steamworks;

class SteamDebugDisplay : MonoBehaviour
{
	SteamStatsAndAchievements m_StatsAndAchievements;

	public bool shown = false;

	public void lateStart(){
		m_StatsAndAchievements = FindObjectOfType<SteamStatsAndAchievements>();
	}

	public void Update(){
		// GetKeyDown is true only in the frame P goes down, so S and O must already be held.
		if(Input.GetKey(KeyCode.S) && Input.GetKey(KeyCode.O) && Input.GetKeyDown(KeyCode.P)){
			shown = true;
		}
	}

	private void OnGUI()
	{
		if(!shown){
			return;
		}

		GUILayout.Space(10);

		SteamControllerState_t cState = new SteamControllerState_t();
		bool foundController = SteamController.GetControllerState( 0, ref cState );

		GUILayout.Label( "maxLevel: " + m_StatsAndAchievements.GetLevel() );
		GUILayout.Label( "introSeen: " + m_StatsAndAchievements.GetIntroSeen() );

		foreach(string s in m_StatsAndAchievements.possible_achievements){
		}

		if( GUILayout.Button ("Reset Achievements"))
		{
			// Passing true also clears achievements, and fresh stats are then requested from
			// Steam.
			SteamUserStats.ResetAllStats( true );
			SteamUserStats.RequestCurrentStats();
		}

		if( GUILayout.Button ("Set maxLv 1"))
		{
			SteamStatsAndAchievements.SetMaxLevel_(1);
		}

		if( GUILayout.Button ("Set maxLv 2"))
		{
			SteamStatsAndAchievements.SetMaxLevel_(2);
		}
		
		if( GUILayout.Button ("Set intro seen"))
		{
			SteamStatsAndAchievements.SetIntroSeen();
		}

		// All loaders in the scene are searched again on each OnGUI pass.
		SceneLoader[] loaders = (SceneLoader[])FindObjectsOfType(typeof(SceneLoader));
		foreach(SceneLoader l in loaders){
			if(l.sceneLoadOperation != null){
				GUILayout.Label("SceneLoader loaded index: " + l.loadedIndex);
				GUILayout.Label("SceneLoadedProgress: " + l.sceneLoadOperation.progress + 
				                " allowSceneActivation: " +l.sceneLoadOperation.allowSceneActivation +
				                " isDone: " +l.sceneLoadOperation.isDone);
		}
		}
	}
}
