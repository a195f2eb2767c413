/*
 * Popup offering two choices. The first charges 1000 coins to resume play, calls ReversePowerUp
 * and clears isReadyToFail. The second, on close or back, resumes play with isReadyToFail set.
 */
using UnityEngine;

public class LFAlert : PageAnimationBase {

    public static LFAlert obj;

    public GameObject[] stars;


    void Awake()
    {
        obj = this;
        Initialzepage();
        gameObject.SetActive(false);
    }

    void OnEnable()
    {
        Open(true, false);

    }

    public override void backClose()
    {
        Close(true);
        GameController3.isReadyToFail = true;
        GameController3.ResumeGame();
    }

    public void CloseMe()
    {
        BackNavController.BackNavigationCheck();
        Close(true);
        GameController3.isReadyToFail = true;
        GameController3.ResumeGame();
        SoundManager.obj.playButtonSound(1);
    }

    public void ContinueLF()
    {
        // Needs strictly more than 1000 coins; example: a balance of exactly 1000 opens the store
        // instead.
        if (StoreManager.GetCoins() > 1000)
        {
            StoreManager.DeductCoins(1000);
            GameController3.ResumeGame();
            GameController3.obj.ReversePowerUp(2.0f);
            BackNavController.BackNavigationCheck();
            Close(true);
            // Cleared last, after the page has closed, so play goes on without failing.
            GameController3.isReadyToFail = false;
        }
        else
        {
            Close(true);
            UIControls.Instance.ShowStore();
        }
        SoundManager.obj.playButtonSound(1);
    }
}
