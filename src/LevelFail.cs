/*
 * Level-fail page. When enabled it opens, stops the music and plays the fail sound. If the config
 * exists, it also runs the fail-page actions after LfAdDelay. Back and next go to level selection,
 * and retry goes through UIControls.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelFail : PageAnimationBase
{
    public static LevelFail obj;

    void Awake()
    {
        obj = this;
        Initialzepage();
        gameObject.SetActive(false);
    }

    void OnEnable()
    {
        Open(true, false);
        if (gameConfigs.mee)
        {
            Invoke("showAd", gameConfigs.LfAdDelay);
        }
        IngameSounds.obj.PlayInGameSound(IngameSounds.failSound);
        SoundManager.obj.StopBgM();
    }

    private void showAd()
    {
        gameConfigs.mee.runActions(gameConfigs.LEVELFAIL_page, LevelsManager.currentLevel);
    }

    public override void backClose()
    {
        NextLevel();
    }

    public void NextLevel()
    {
        Loading.Instace.LoadLevel("level selection",true);
        SoundManager.obj.playButtonSound(1);
    }

    public void closeMe()
    {
        // Only pops the back stack. When this page is the top entry, that sends it backClose,
        // which leaves for level selection.
        BackNavController.BackNavigationCheck();
        SoundManager.obj.playButtonSound(1);
    }

    public void Retry()
    {
        UIControls.Instance.Retry();
        SoundManager.obj.playButtonSound(1);
    }

    public void moreGames()
    {
        gameConfigs.moreGames();
        SoundManager.obj.playButtonSound(1);
    }
}
