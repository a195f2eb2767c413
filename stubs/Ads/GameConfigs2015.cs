// Stand-in for the game's sign-in flags and click/quit analytics hooks: logs instead of reporting.
using UnityEngine;

public static class GameConfigs2015
{
    public static bool ShowAchievementsOnSignIn;
    public static bool ShowLeaderBoardsOnSignIn;

    public static void myClicksfun(string clickName)
    {
        Debug.Log("Ads: myClicksfun " + clickName + " -> not reported");
    }

    public static void myQuitsfun()
    {
        Debug.Log("Ads: myQuitsfun -> not reported");
    }
}
