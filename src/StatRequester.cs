/*
 * Callback contract that receives Steam stats or a request-failure notice.
 */
using UnityEngine;
using Steamworks;

public interface StatRequester
{
    void receiveSteamStats(SteamStatsAndAchievements stats);
    void requestFailed();
}
