/*
 * Help popup that starts hidden and animates open when enabled. Its close button pops the back
 * stack and then closes it, while a back press only closes it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class HelpPopup : PageAnimationBase
{
    public static HelpPopup obj;

    void Awake()
    {
        obj = this;
        Initialzepage();
        this.gameObject.SetActive(false);
    }

    void OnEnable()
    {
        this.Open(true, false);
    }

    public override void backClose()
    {
        this.Close(true);
    }

    public void CloseMe()
    {
        BackNavController.BackNavigationCheck();
        Close(true);
        SoundManager.obj.playButtonSound(1);
    }
}
