/*
 * The settings page with music and sound toggles. When enabled, it opens and reads SoundManager's
 * static mute flags to set its local state and button images. Each toggle flips the local flag,
 * swaps the sprite, switches SoundManager and, when it exists, RPlayer, and saves 1 or 0 through
 * PlayerPrefManager.
 */
using UnityEngine;
using UnityEngine.UI;
using Prime31;

public class SettingsPage : PageAnimationBase
{
    public static SettingsPage obj;
    
	public Sprite onTexture;
	public Sprite offTexture;

	public Image musicBtnImage;
	public Image soundBtnImage;

    bool isMusicOn = true;
    bool isSoundOn = true;


	

    void Awake()
    {
        obj = this;
		Initialzepage ();
        this.gameObject.SetActive(false);
    }

    void OnEnable()
    {
        Open();
        UpdateBtnStatuses();
    }

    public override void backClose()
    {
        Close();
    }

    void UpdateBtnStatuses()
    {
        // The local flags come from SoundManager on every open, so the next toggle starts from the
        // current state.
        isMusicOn = !SoundManager.ismutemusic;
        isSoundOn = !SoundManager.ismutesound;
        if (SoundManager.ismutemusic)
        {
			musicBtnImage.overrideSprite = offTexture;
        }

        if (SoundManager.ismutesound)
        {
			soundBtnImage.overrideSprite = offTexture;
        }
    }

    public void OnOffMusic()
    {
        isMusicOn = !isMusicOn;
        if (isMusicOn)
        {
			musicBtnImage.overrideSprite = onTexture;
            SoundManager.obj.EnableMusic();
            if (RPlayer.obj) RPlayer.obj.EnableMusic();
        }
        else
        {
			musicBtnImage.overrideSprite = offTexture;
            SoundManager.obj.DisableMusic();
            if (RPlayer.obj) RPlayer.obj.DisableMusic();
        }
        // The value is stored as 1 for on and 0 for off.
        PlayerPrefManager.setIntVal(PlayerPrefManager.musicKEY, isMusicOn ? 1 : 0);

        SoundManager.obj.playButtonSound(1);

    }

    public void OnOffSound()
    {
        isSoundOn = !isSoundOn;
        if (isSoundOn)
        {
			soundBtnImage.overrideSprite = onTexture;
            SoundManager.obj.EnableSounds();
            if (RPlayer.obj) RPlayer.obj.EnableSounds();
        }
        else
        {
			soundBtnImage.overrideSprite = offTexture;
            SoundManager.obj.DisableSounds();
            if (RPlayer.obj) RPlayer.obj.DisableSounds();
        }
        PlayerPrefManager.setIntVal(PlayerPrefManager.soundsKey, isSoundOn ? 1 : 0);
        SoundManager.obj.playButtonSound(1);

    }

    

    public void GoHome()
    {
        Loading.Instace.LoadLevel("menu");
        SoundManager.obj.playButtonSound(1);

    }
     
    public void showHelp()
    {
        // This page slides out before the help popup is activated.
        Close();
        HelpPopup.obj.gameObject.SetActive(true);
        SoundManager.obj.playButtonSound(1);
    }

    
    public void CloseMe()
    {
        BackNavController.BackNavigationCheck();
        Close();
        SoundManager.obj.playButtonSound(1);
    }

}
