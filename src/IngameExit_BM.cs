/*
 * Button handlers for the in-game exit page. Both answers hide the page and flip the more-games
 * flag. Yes then runs the quit routine and shows level failure when UI controls exist, while No
 * resumes a paused game.
 */
using UnityEngine;

public class IngameExit_BM : MonoBehaviour {

	public ExitPageImage exitPgeScriptRef;

	public void ExitYes()
	{
		exitPgeScriptRef.Hide ();
		gameConfigs.ismoreGamesShowing = !gameConfigs.ismoreGamesShowing;
		GameConfigs2015.myQuitsfun ();
		if(UIControls.Instance)
		{
			UIControls.Instance.ShowLevelFail();
		}

	}

	public void ExitNo()
	{
		exitPgeScriptRef.Hide ();

		gameConfigs.ismoreGamesShowing = !gameConfigs.ismoreGamesShowing;
		if (GameController3.isGamePause) {
			GameController3.ResumeGame ();
		}
	}

	public void  ifActivePlayGame ()
	{
		if (this.gameObject.activeSelf) {
			if (GameController3.isGamePause) {
				GameController3.ResumeGame ();
			}
		}
	}
}
