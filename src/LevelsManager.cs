/*
 * Holds the data for every level and one scene object per level, both indexed by the static
 * currentLevel. Awake activates that level's object, then runs the in-game actions of
 * gameConfigs.mee for the level when that object exists.
 */
using UnityEngine;

public class LevelsManager : MonoBehaviour
{
	public static int currentLevel = 0;

    [System.Serializable]
    public class LevelData
    {
        public float startDelay;

        /// <summary>
        /// The ball speed used until startDelay seconds have passed, after which orignialSpeed
        /// applies.
        /// </summary>
        public float startSpeed;
        
        public float orignialSpeed;

        public int targetScore;

        public int totalBallsOfSet;

        public int totalColors;

        public int targetTime; // in seconds

        public int[] targetBalls;
    }

    public LevelData[] levelsDat;
    public GameObject[] levels;

    public static LevelsManager Instance;
    void Awake()
    {
        Instance = this;

       ShowLevel(currentLevel);
        
        
        if (gameConfigs.mee)
        {
            gameConfigs.mee.runActions(gameConfigs.INGAME_page, LevelsManager.currentLevel);
        }
    }

	void Start()
	{
		Debug.Log("Rate" + Application.targetFrameRate);
    }

    void ShowLevel(int lvNo)
    {
        levels[lvNo].SetActive(true);
	}
}
