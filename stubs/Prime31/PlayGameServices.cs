// Stand-in for Prime31's Play Game Services plugin: signs in locally, shows and sends nothing.
using UnityEngine;

namespace Prime31
{
    public static class PlayGameServices
    {
        static bool signedIn;

        public static void authenticate()
        {
            // Signs in at once with no call to Google Play Games, and sign-in never fails, unlike
            // the plugin.
            signedIn = true;
            Debug.Log("PlayGames: authenticate -> signed in");
        }

        public static bool isSignedIn()
        {
            return signedIn;
        }

        public static void signOut()
        {
            signedIn = false;
            Debug.Log("PlayGames: signOut -> signed out");
        }

        public static void showAchievements()
        {
            Debug.Log("PlayGames: showAchievements -> nothing shown");
        }

        public static void showLeaderboard(string leaderboardId)
        {
            Debug.Log("PlayGames: showLeaderboard " + leaderboardId + " -> nothing shown");
        }

        public static void submitScore(string leaderboardId, long score)
        {
            Debug.Log("PlayGames: submitScore " + leaderboardId + " score=" + score + " -> not sent");
        }

        public static void unlockAchievement(string achievementId)
        {
            Debug.Log("PlayGames: unlockAchievement " + achievementId + " -> not sent");
        }
    }
}
