/*
 * Handles clicks on 3D menu objects by GameObject name. "play" loads level selection. Names
 * containing canon base, achievment, leaderboard or moregames move the cannon, open achievements
 * or the leaderboard, or show the more-games popup.
 */
using UnityEngine;

public class ClicksController : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    void OnMouseUpAsButton()
    {
        Debug.Log("clicked On" + gameObject.name);
        SoundManager.obj.playButtonSound(1);
        if (gameObject.name == "play")
        {
            Loading.Instace.LoadLevel("level selection", false);
        }

        if(gameObject.name.Contains("canon base"))
        {
            CanonType3.instance.MoveMeTo(transform.position);
        }
        if (gameObject.name.Contains("achievment"))
        {
            AdsManager.mee.ShowAchievements();
        }
        if (gameObject.name.Contains("leaderboard"))
        {
            AdsManager.mee.ShowLeaderBoard();
        }
        if (gameObject.name.Contains("moregames"))
        {
            MoregamePop.obj.gameObject.SetActive(true);
        }
    }
}
