using UnityEngine;

/// <summary>
/// In-game UI: the target page at the start, pause, store, fail page, retry and home.
/// </summary>
public class UIControls : MonoBehaviour
{
    public static UIControls Instance;

    /// <summary>
    /// Seconds the target page stays before play starts.
    /// </summary>
    public static float targetPageStay = 3f;

    public GameObject targetPage;
    public GameObject helpPatch;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        Invoke("HideTargetPage", targetPageStay);
    }

    void HideTargetPage()
    {
        targetPage.SetActive(false);
    }

    public void PauseGame()
    {
        GameController3.PauseGame();
        PausePop.obj.gameObject.SetActive(true);
        SoundManager.obj.playButtonSound(1);
    }

    public static void ResumeGame()
    {
        GameController3.ResumeGame();
    }

    public void ShowLevelFail()
    {
        LevelFail.obj.gameObject.SetActive(true);
    }

    public void ShowStore()
    {
        GameController3.PauseGame();
        StorePage.obj.gameObject.SetActive(true);
    }

    public void Retry()
    {
        Loading.Instace.LoadLevel("InGame");
    }

    public void GoHome()
    {
        Loading.Instace.LoadLevel("menu");
    }
}
