// Stand-in for the ad and leaderboard plug-in (MasterCenter_IOS): no ads or leaderboard are
// rebuilt; each call writes one log line of what it would show or publish.
using UnityEngine;

public class MasterCenter_IOS
{
    public static readonly MasterCenter_IOS Instance = new MasterCenter_IOS();

    public void ShowCBAds() { Debug.Log("Ads: interstitial shown"); }
    public void ShowAdmobAds() { Debug.Log("Ads: banner shown"); }
    public void ShowMoreGames() { Debug.Log("Ads: more games shown"); }
    public void Leaderboard_ShowLeaderboard() { Debug.Log("Leaderboard shown"); }
    public void Leaderboard_Publish(long score) { Debug.Log("Leaderboard: published " + score); }
}
