using UnityEngine;

/// <summary>
/// The current level's targets: a score, a number of birds per colour and a time to survive.
/// Set from the level's data when InGame starts.
/// </summary>
public class WinConditions : MonoBehaviour
{
    public static WinConditions instance;
    public static int levelScore;
    public static int targetScore;
    public static int targetTime;
    public static int[] targBallsData = new int[0];

    /// <summary>
    /// Seconds left of a time target; the clock runs while the chain moves.
    /// </summary>
    public static float timeLeft;

    void Awake()
    {
        instance = this;
        LevelsManager.LevelData data = LevelsManager.Instance.levelsDat[LevelsManager.currentLevel];
        levelScore = 0;
        targetScore = data.targetScore;
        targetTime = data.targetTime;
        timeLeft = targetTime;
        targBallsData = (int[])data.targetBalls.Clone();
    }

    void Update()
    {
        if (targetTime <= 0 || timeLeft <= 0 || GameController3.isGamePause || GameController3.isLevelComplete
            || GameController3.isLevelFail || Time.timeSinceLevelLoad < UIControls.targetPageStay)
        {
            return;
        }
        timeLeft -= Time.deltaTime;
        if (timeLeft <= 0)
        {
            CheckTargetCompleteStatus();
            if (!GameController3.isLevelComplete)
            {
                GameController3.isLevelFail = true;
                UIControls.Instance.ShowLevelFail();
            }
        }
    }

    public static void AddScore(int score)
    {
        levelScore += score;
    }

    public static void decreaseTarget(int clr)
    {
        if (clr < targBallsData.Length && targBallsData[clr] > 0)
        {
            targBallsData[clr]--;
        }
    }

    public static int TargetBallsLeft()
    {
        int left = 0;
        foreach (int count in targBallsData)
        {
            left += count;
        }
        return left;
    }

    /// <summary>
    /// Completes the level once every target it sets is met, then saves the next level as open.
    /// </summary>
    public static void CheckTargetCompleteStatus()
    {
        if (GameController3.isLevelComplete || GameController3.isLevelFail || levelScore < targetScore
            || TargetBallsLeft() > 0 || (targetTime > 0 && timeLeft > 0))
        {
            return;
        }
        GameController3.isLevelComplete = true;
        if (LevelsManager.currentLevel + 1 > PlayerPrefManager.getIntVal(PlayerPrefManager.levelsUnlocked, 0))
        {
            PlayerPrefManager.setIntVal(PlayerPrefManager.levelsUnlocked, LevelsManager.currentLevel + 1);
        }
        LCALert.obj.gameObject.SetActive(true);
        instance.Invoke("ShowLevelComplete", 2.5f);
    }

    void ShowLevelComplete()
    {
        LevelComplete.obj.gameObject.SetActive(true);
    }
}
