/*
 * A pop-up page that builds its tweens in Awake, hides itself, and plays the base slide-in every
 * time it is enabled.
 */
using UnityEngine;

public class MoregamePop : PageAnimationBase
{
    public static MoregamePop obj;

    void Awake()
    {
        obj = this;

        Initialzepage();
        this.gameObject.SetActive(false);
    }

    void OnEnable()
    {
        Open();
    }

    public override void backClose()
    {
        Close();
    }

    public void CloseMe()
    {
        BackNavController.BackNavigationCheck();
        SoundManager.obj.playButtonSound(1);

    }
}
