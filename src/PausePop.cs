/*
 * The pause menu page. It opens through the base slide-in when enabled, and every exit path sets
 * Time.timeScale back to 1.
 */
using UnityEngine;

public class PausePop : PageAnimationBase {

	public static PausePop obj;
	void Awake()
	{
		obj = this;
		Initialzepage ();
		this.gameObject.SetActive (false);
	}

	void OnEnable()
	{		
		Open (true,false);
	}

    public override void backClose()
    {
        ResumeGame();
    }


    public void Retry()
    {
        UIControls.ResumeGame();
        UIControls.Instance.Retry();
        Time.timeScale = 1;
        SoundManager.obj.playButtonSound(1);
    }

    public void GoHome()
    {
        UIControls.ResumeGame();
        UIControls.Instance.GoHome();
        Time.timeScale = 1;
        SoundManager.obj.playButtonSound(1);
    }

    public void ResumeGame()
    {
        // The scale goes back to 1 before the Invoke, because Invoke runs on scaled time and would
        // never fire while time is frozen at 0.
        Time.timeScale = 1;
        BackNavController.BackNavigationCheck();
        Invoke("ResumeIT", 0.2f);
        Close();
        SoundManager.obj.playButtonSound(1);
    }

    void ResumeIT()
    {
        UIControls.ResumeGame();
        Time.timeScale = 1;
    }
}
