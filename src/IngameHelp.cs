/*
 * Tutorial overlay. On level 0 it shows the slides from the first one, and on level 8 from the
 * fourth, freezing time until NextSlide walks past the last slide. Leaving the slides restores
 * time. On level 0 only, it then pauses the game and shows the first hint; HideHelp swaps that for
 * the second hint and resumes the game a second later. HelpExists is static, so every instance
 * shares it, and each Awake resets it.
 */
using UnityEngine;

public class IngameHelp : MonoBehaviour
{
	private int slideNo = 0;
	public GameObject bg;
	public GameObject[] helps;
	public GameObject[] helpSlides;
	public static bool 	HelpExists;

	public static IngameHelp instance = null;

	void Awake ()
	{
		instance = this;
		foreach (GameObject item in this.helps) {
			item.SetActive (false);
		}
		foreach (GameObject slide in this.helpSlides) {
			slide.SetActive (false);
		}
		bg.SetActive (false);
		HelpExists = false;
	}

	void Start ()
	{
		Debug.Log ("LevelsManager.currentLevel" + LevelsManager.currentLevel);
		if (LevelsManager.currentLevel == 0) {
			ShowSlide (this.slideNo);
			Time.timeScale = 0f;
		} else {
			if (LevelsManager.currentLevel == 8) {
				this.slideNo = 3;
				ShowSlide (this.slideNo);
				Time.timeScale = 0f;

			}
		}
	}

	public void NextSlide ()
	{
		if (this.slideNo < this.helpSlides.Length - 1) {
			this.slideNo++;
			this.ShowSlide (this.slideNo);
		} else {
			Time.timeScale = 1f;
			this.bg.SetActive (false);
			for (int i = 0; i < helpSlides.Length; i++) {
				helpSlides [i].SetActive (false);
			}
			InitHelp ();
		}
		SoundManager.obj.playButtonSound (1, 0f);
	}

	private void ShowSlide (int i)
	{
		this.bg.SetActive (true);
		for (int j = 0; j < helpSlides.Length; j++) {
			helpSlides [j].SetActive (false);
		}
		// When the index is past the end, only the background stays visible; for example, slide 3
		// with fewer than four slides.
		if (i < helpSlides.Length) {
			this.helpSlides [i].SetActive (true);
		}
	}

	void InitHelp ()
	{
		if (LevelsManager.currentLevel == 0) {
			GameController3.PauseGame ();
			UIControls.Instance.helpPatch.SetActive (true);
			this.helps [0].SetActive (true);
			HelpExists = true;
		}

	}

	public void HideHelp ()
	{
		// After the first call, further calls do nothing until InitHelp sets the flag again.
		if (HelpExists) {
			this.helps [0].SetActive (false);
			HelpExists = false;
			this.helps [1].SetActive (true);
			base.Invoke ("SayOk", 1f);
		}
		
	}

	private void SayOk ()
	{
		GameController3.ResumeGame ();
		UIControls.Instance.helpPatch.SetActive (false);
		this.helps [1].SetActive (false);
	}
}
