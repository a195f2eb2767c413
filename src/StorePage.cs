/*
 * The store page. When enabled, it opens and sets each text from PlayerPrefs under the matching
 * SKU, with "Buy" as the default, so texts[i] goes with allSkus[i].
 */
using UnityEngine;
using UnityEngine.UI;
using Prime31;

public class StorePage : PageAnimationBase
{
    public static StorePage obj;

    public Text[] texts;


    void Awake()
    {
        obj = this;
        Initialzepage();
        this.gameObject.SetActive(false);
    }

    void OnEnable()
    {
        Open();
        for (int i = 0; i < texts.Length; i++)
        {
            texts[i].text = PlayerPrefs.GetString(InAppPurchaseManager.allSkus[i],"Buy");
        }
    }

    public override void backClose()
    {
        Close();
        // The back action always resumes the game; CloseMe below resumes only when the game is
        // paused.
        GameController3.ResumeGame();
    }

    public void CloseMe()
    {
        BackNavController.BackNavigationCheck();
        Close();
        if (GameController3.isGamePause)
        {
            GameController3.ResumeGame();
        }
        SoundManager.obj.playButtonSound(1);
    }

    public void BuyItem(int i)
    {
        GoogleIAB.purchaseProduct(InAppPurchaseManager.allSkus[i]);
        SoundManager.obj.playButtonSound(1);

    }
}
