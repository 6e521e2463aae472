/*
 * Tracks how the player acts within a level and unlocks Steam achievements through the shared
 * SteamStatsAndAchievements.st when a count reaches its threshold. Start stores this instance in
 * the static a and unlocks the finish achievement when the component is on the end screen.
 * charSelect and charMove keep a selection streak, reject counts repeated rejections by one
 * object, and levelEnd checks that no rejection happened. defaultActions_everyLevelStart must run
 * as each level starts, so that counts from one level do not carry into the next.
 */
#define STEAMWORKS_NET

using UnityEngine;


public class AchievementUnlocker : MonoBehaviour {
	public bool isEndScreen = false;
	public static AchievementUnlocker a;
	
	public int selectionStreak = 0;
	public int rejectSequenceCount;
	public object lastRejectObject;
	
	public void Start(){
		a = this;

		if(isEndScreen){
			SteamStatsAndAchievements.st.UnlockAchievement("FINISHEDGAME");
		}
	}

	public void defaultActions_everyLevelStart(){
		rejectSequenceCount = 0;
		selectionStreak = 0;
	}

	public void charSelect(){
		selectionStreak++;
		// The test is for exactly 5, so the unlock call is made once, when the streak reaches
		// five, and not again on later selects.
		if(selectionStreak == 5){
			SteamStatsAndAchievements.st.UnlockAchievement("MULTISELECTION");
		}
	}

	public void charMove(){
		selectionStreak = 0;
	}

	public void reject(object rejectingObestacle){
		// Compares references, so A, A, A gives counts 1, 2, 3 and unlocks, while A, B resets the
		// count to 1 for B.
		if(lastRejectObject == rejectingObestacle){
			rejectSequenceCount++;
			print(rejectSequenceCount);
			if(rejectSequenceCount == 3){
				SteamStatsAndAchievements.st.UnlockAchievement("MULTIREJECT");
			}
		}else{
			rejectSequenceCount = 1;
			lastRejectObject = rejectingObestacle;
		}
	}

	public	void levelEnd(){
		print("levelend: rejectCount = " + rejectSequenceCount + " loadedLevel = " + Util.loadedLevel());
		// The loaded level must be above 1.
		if(rejectSequenceCount == 0 && Util.loadedLevel() > 1){
			print("noRej");
			SteamStatsAndAchievements.st.UnlockAchievement("NOREJECT");
		}
	}

}
