/*
 * Level-complete page. When enabled it picks a star count, animates the stars and their effects,
 * shows the score and the coin reward, and counts the coins into the store. It also posts the
 * score and any level achievement and schedules an ad. Back and next return to level selection,
 * and retry goes through UIControls.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class LevelComplete : PageAnimationBase
{

    public static LevelComplete obj;
    public GameObject[] stars;
    public GameObject[] starEffcts;

    public Text scoreTxt;
    public Text coinsTxt;
    public GameObject coinObj;
    public GameObject coinsStatus;

    void Awake()
    {
        obj = this;
        Initialzepage();
        gameObject.SetActive(false);
    }

    void OnEnable()
    {
        Open(true, false);
        IngameSounds.obj.PlayInGameSound(IngameSounds.LcSound);
        ShowStars();
    }

    /// <summary>
    /// Entry k is the level number that unlocks GSConfig.Achievements[k]; example: level 8 is at
    /// index 2, so it unlocks achievement 2.
    /// </summary>
    List<int> levelsToUnlockAch = new List<int>()
    {
        1,3,8,11,15,17,20
    };

    void ShowStars () {
        foreach (var item in stars)
        {
            item.SetActive(false);
            item.transform.localScale = Vector3.zero;
        }

        // Random.Range with ints excludes the upper bound, so 1 to 3 stars; stars and starEffcts
        // need at least three entries.
        int starCount = Random.Range(1, 4);
        Debug.Log(" random Stars " + starCount);

        for (int i = 0; i < starCount; i++)
        {
            stars[i].SetActive(true);
            iTween.ScaleTo(stars[i], iTween.Hash("scale", Vector3.one, "time", 1.0f, "delay", i * .5f,
                "easeType", iTween.EaseType.easeOutBounce));

            // Each effect appears at 80% of the star's one-second scale plus its half-second
            // stagger; example: star 2 starts scaling at 1.0 s and its effect shows at 1.6 s.
            StartCoroutine(ShowEffct(starEffcts[i], 1.0f + (i * .5f)));

            // Star i plays sound starSound + i, so the three star sounds must be numbered one
            // after another.
            IngameSounds.obj.PlayBirdSound(IngameSounds.starSound + i);
        }

        if (gameConfigs.mee)
        {
            Invoke("showAd", gameConfigs.LcAdDelay);
        }

        StartCoroutine(ScoresUpdate(starCount));
        StartCoroutine(CoinsUpdate(starCount));
        if (AdsManager.mee)
        {
            AdsManager.mee.PushLeaderBoardScore(WinConditions.levelScore);
            if(levelsToUnlockAch.Contains(LevelsManager.currentLevel))
            {
                AdsManager.mee.UnlockAchivement(GSConfig.Achievements[levelsToUnlockAch.IndexOf(LevelsManager.currentLevel)]);
            }
        }
    }

    IEnumerator ScoresUpdate(int starCount)
    {
        scoreTxt.text = WinConditions.levelScore.ToString();
        // The reward is 30 coins per star, the same amount CoinsUpdate adds.
        coinsTxt.text = (30 * starCount).ToString();
        yield return new WaitForSeconds(1.0f);
        // Ten coin sprites fly to the coin counter whatever the reward; each clone is destroyed
        // when its 0.25-second move ends.
        for (int i = 0; i < 10; i++)
        {
            yield return new WaitForSeconds(0.1f);
            GameObject tempObj = Instantiate(coinObj);
            tempObj.transform.parent = coinObj.transform.parent;
            tempObj.transform.localPosition = coinObj.transform.localPosition;
            tempObj.transform.localScale = coinObj.transform.localScale;
            tempObj.SetActive(true);
            iTween.MoveTo(tempObj, iTween.Hash("position", coinsStatus.transform.position, "time", 0.25f, "easeType", iTween.EaseType.easeInOutSine));
            Destroy(tempObj, 0.25f);
        }
    }

    Vector3[] getPath (Vector3 startPos, Vector3 endPos)
    {
        Vector3[] path = new Vector3[4];
        path[0] = startPos;
        Vector3 temp = endPos - startPos;
        temp.x -= 30;
        path[1] = temp;
        path[2] = endPos;

        Debug.Log("1"+ path[0]);
        Debug.Log("2" + path[1]);
        Debug.Log("3" + path[2]);
        return path;
    }

    int coinsLeft;

    IEnumerator CoinsUpdate(int starCount)
    {
        // coinsLeft tracks what is still owed so OnDisable can pay the rest; example: 3 stars owe
        // 90 coins, added one per 0.02 s after a one-second wait.
        coinsLeft = 30 * starCount;
        yield return new WaitForSeconds(1.0f);
        for (int i = 0; i < 30 * starCount; i++)
        {
            yield return new WaitForSeconds(0.02f);
            StoreManager.AddCoins(1, false);
            coinsLeft--;
        }
    }

    /// <summary>
    /// Leaving the page stops the count, so the coins it has not added yet are added at once.
    /// </summary>
    void OnDisable()
    {
        if (coinsLeft > 0)
        {
            StoreManager.AddCoins(coinsLeft, false);
            coinsLeft = 0;
        }
    }

    private void showAd()
    {
        gameConfigs.mee.runActions(gameConfigs.LEVELCOMPLETE_page, LevelsManager.currentLevel);
    }

    IEnumerator ShowEffct(GameObject gob, float _delay)
    {
        yield return new WaitForSeconds(_delay * .8f);
        gob.SetActive(true);
    }

    public override void backClose()
    {
        // Back leaves the page the same way the next-level button does.
        NextLevel();

    }

    public void NextLevel()
    {
        Loading.Instace.LoadLevel("level selection",false);
        SoundManager.obj.playButtonSound(1);
    }


    public void Retry()
    {
        UIControls.Instance.Retry();
        SoundManager.obj.playButtonSound(1);

    }

    
}
