// Stand-in for the game's Play Games ids: the leaderboard and one achievement per LevelComplete reward level.
public static class GSConfig
{
    public static string LeaderBoardID = "leaderboard_birdblast";

    // In the order of LevelComplete's levels 1, 3, 8, 11, 15, 17 and 20.
    public static string[] Achievements = new string[]
    {
        "achievement_level_1",
        "achievement_level_3",
        "achievement_level_8",
        "achievement_level_11",
        "achievement_level_15",
        "achievement_level_17",
        "achievement_level_20",
    };
}
