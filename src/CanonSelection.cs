/*
 * Cannon picker that shows one cannon from the canons array at a time. It labels an unlocked
 * cannon Play and a locked one Share, and keeps the unlock flags in player prefs. Playing records
 * selectedCanon and loads the InGame scene. Sharing marks the cannon unlocked and saves that two
 * seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CanonSelection : PageAnimationBase
{
    public Text amntTxt;
    public GameObject[] canons;
    public GameObject prevBtn;
    public GameObject nxtBtn;

    private int[] costs = new int[3] { 0, 10000, 15000 };
    private int[] unlockStatus;
    private int currentCanon;
    public GameObject coinImage;
    public GameObject shareTxt;
    public static CanonSelection obj = null;
    public static int selectedCanon;

    public Text levelNoTxt;

    void Awake()
    {
        obj = this;
        Initialzepage();
        gameObject.SetActive(false);

        Init();
    }

    void OnEnable()
    {
        Open(true, false);
        levelNoTxt.text = string.Empty;
        UpdateCanon(currentCanon);
    }

    public override void backClose()
    {
        Close(true);
    }

    public void CloseMe()
    {
        BackNavController.BackNavigationCheck();
        Close(true);
    }

    void Init()
    {
        amntTxt.text = "Play";
        prevBtn.SetActive(false);
        unlockStatus = PlayerPrefManager.getIntArrayVal(PlayerPrefManager.canonsUnlocked, 0, 3);
        // Cannon 0 is always treated as unlocked, whatever the prefs hold.
        unlockStatus[0] = 1;
        coinImage.SetActive(false);
    }

    public void Next()
    {
        currentCanon++;
        // Clamping keeps the index between 0 and the last cannon, so extra presses at either end
        // redraw the same cannon.
        currentCanon = Mathf.Clamp(currentCanon, 0, canons.Length - 1);
        UpdateCanon(currentCanon);
        SoundManager.obj.playButtonSound(1);
    }

    public void Previous()
    {
        currentCanon--;
        currentCanon = Mathf.Clamp(currentCanon, 0, canons.Length - 1);
        UpdateCanon(currentCanon);
        SoundManager.obj.playButtonSound(1);
    }

    void UpdateCanon(int i)
    {
        prevBtn.SetActive(true);
        nxtBtn.SetActive(true);
        foreach (var canon in canons)
        {
            canon.SetActive(false);
        }
        canons[i].SetActive(true);

        // Index 0 returns early: it is always playable and has no previous button, and shareTxt is
        // left as it was.
        if (i <= 0)
        {
            amntTxt.text = "Play";
            coinImage.SetActive(false);
            prevBtn.SetActive(false);
            return;
        }
        // Example: with three cannons, index 2 hides the next button and then falls through to the
        // unlock check.
        if (i >= canons.Length - 1)
        {
            nxtBtn.SetActive(false);
        }

        if (unlockStatus[i] == 1)
        {
            amntTxt.text = "Play";
            coinImage.SetActive(false);
            shareTxt.SetActive(false);
        }
        else
        {
            amntTxt.text = "Share";
            coinImage.SetActive(true);
            shareTxt.SetActive(true);
        }
    }

    public void BuyCanon(int selection)
    {
        // The argument is replaced by the cannon on show, so the value the button passes makes no
        // difference.
        selection = currentCanon;
        SoundManager.obj.playButtonSound(1);
        if (unlockStatus[selection] == 1)
        {
            Debug.Log("----- Canon Available goOn");
            selectedCanon = selection;
            Loading.Instace.LoadLevel("InGame");
        }
        else
        {
            // Cannon 1 shares through Facebook and cannon 2 through WhatsApp with the dynamic link
            // appended; each runs only if its manager exists.
            if (selection == 1)
            {
                if (AdsManager.mee)
                {
                    AdsManager.mee.ShareFBMatch3(1);
                }
            }
            if (selection == 2)
            {
                if (gameConfigs.mee)
                {
                    gameConfigs.mee.shareWhatsapp("Come and play the Birdblast with lots of exciting levels" + gameConfigs.shareDynamicLink);
                }
            }
            // The flag is set in memory at once. unlockIt saves the flags and resets the labels
            // when it fires two seconds later, for whichever cannon is on show then.
            unlockStatus[selection] = 1;
            Invoke("unlockIt", 2.0f);
        }
    }

    void unlockIt ()
    {
        selectedCanon = currentCanon;
        amntTxt.text = "Play";
        unlockStatus[currentCanon] = 1;
        PlayerPrefManager.setIntArrayVal(PlayerPrefManager.canonsUnlocked, unlockStatus);
        coinImage.SetActive(false);
        shareTxt.SetActive(false);

    }

}
