/*
 * Queues a MaxLevel stat of 1 when a Steam stats object exists.
 */
using UnityEngine;

public class DemoEnd : MonoBehaviour {
    public GameObject mainMenuPrefab;
    void Start() {
        SteamStatsAndAchievements.SetMaxLevel_(1);
    }
}
