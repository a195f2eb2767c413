using UnityEngine;
using Prime31;

public class AdsManager : MonoBehaviour
{
    
    private int LevelCount;
    public static AdsManager mee;
   
    private int themeNum;
    public bool isFromShare;
    void Awake()
    {
        mee = this;
        FB.Init(SetInit, OnHideUnity);
    }
    void Start()
    {
  
    }



    private void SetInit()
    {
        if (FB.IsLoggedIn)
        {
            Debug.Log("Is LoggedIn...");
        }
        else
        {
            Debug.Log("Not Logged In..");
        }
    }
    private void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }

    void Update()
    {

    }



    #region AD PlacementS =>MENU, INGAME , LVLCOMPLETE  , LVLFAIL
    

		public void MenuAd (int CurrentLevel = 1 , int ThemeNo = 1){

		if (Application.platform == RuntimePlatform.Android) {

			LevelCount = CurrentLevel;
			themeNum = ThemeNo;
			
			if (gameConfigs.mee) gameConfigs.mee.runActions (gameConfigs.MENU_page , CurrentLevel ,themeNum );
		}
	}

		public void IngameAd (int CurrentLevel = 1 , int ThemeNo = 1 ){

		if (Application.platform == RuntimePlatform.Android) {

			LevelCount = CurrentLevel;
			themeNum = ThemeNo;
			if (gameConfigs.mee) gameConfigs.mee.runActions (gameConfigs.INGAME_page, CurrentLevel, themeNum);
		}

	}
    
		public void LevelCompAd (int CurrentLevel = 1 , int ThemeNo =  1){
		if (Application.platform == RuntimePlatform.Android) {

			LevelCount = CurrentLevel;
			themeNum = ThemeNo;
			Invoke("LC_WITH_DELAY",gameConfigs.LcAdDelay + 0.3f);
		}

	}

		public void LevelFailAd (int CurrentLevel = 1 , int ThemeNo = 1){
		
		if (Application.platform == RuntimePlatform.Android) {
			
			LevelCount = CurrentLevel;
			themeNum = ThemeNo;
			Invoke("LF_WITH_DELAY",gameConfigs.LfAdDelay  + 0.3f);
			
		}

	}

		public void LC_WITH_DELAY(){

			if (gameConfigs.mee) gameConfigs.mee.runActions(gameConfigs.LEVELCOMPLETE_page, LevelCount, themeNum);
			
		}

		public void LF_WITH_DELAY(){
			
			if (gameConfigs.mee) gameConfigs.mee.runActions(gameConfigs.LEVELFAIL_page, LevelCount , themeNum);
			
		}
    #endregion

    
    


#region GPLUS SERVICE
    public void PushLeaderBoardScore(long score)
    {
        PlayGameServices.submitScore(GSConfig.LeaderBoardID, score);
    }


    public void Authenticate()
    {
        if (PlayGameServices.isSignedIn())
        {
            GameConfigs2015.ShowAchievementsOnSignIn = false;
            PlayGameServices.signOut();
        }
        else
        {
            GameConfigs2015.ShowAchievementsOnSignIn = false;
            PlayGameServices.authenticate();
        }

    }
    public void ShowAchievements()
    {
        if (PlayGameServices.isSignedIn())
        {
            GameConfigs2015.ShowAchievementsOnSignIn = false;
            PlayGameServices.showAchievements();
        }
        else
        {
            GameConfigs2015.ShowAchievementsOnSignIn = true;
            PlayGameServices.authenticate();
        }

    }

    public void ShowLeaderBoard()
    {
        if (PlayGameServices.isSignedIn())
        {
            GameConfigs2015.ShowLeaderBoardsOnSignIn = false;
            PlayGameServices.showLeaderboard(GSConfig.LeaderBoardID);
        }
        else
        {
            GameConfigs2015.ShowLeaderBoardsOnSignIn = true;
            PlayGameServices.authenticate();
        }

    }





#endregion

    public void loadAdmobNow()
    {
        gameConfigs.mee.loadAdmobForMenu();
    }


    public void UnlockAchivement(string achievementId)
    {
        PlayGameServices.unlockAchievement(achievementId);
    }
#if UNITY_ANDROID

    public void rateMeURL()
    {
      Application.OpenURL("market://details?id=" + gameConfigs.gamePackageID);
    }

#endif


    public void HideGplus()
    {
        PlusButtonsAPIExample.mee.HideButtons();
    }

    #region FB LOGIN

    private void LoginCallback(FBResult result)
    {
        if (FB.IsLoggedIn && isFromShare)
        {
            isFromShare = false;
            ShareFBMatch3();
        }
    }







    public void ShareFBMatch3(int type = 1)
    {
        Debug.Log("FB SHARE ....IsLoggedIn" + FB.IsLoggedIn);
        isFromShare = true;
        if (!FB.IsLoggedIn)
        {
            FB.Login("public_profile,email", LoginCallback);
            Debug.Log("FB SHARE ....notloged");
            return;
        }
        Debug.Log("FB SHARE ....isloggedin");

        string shareMessage = string.Empty;
        switch (type)
        {
            case 1:
                shareMessage = "Come and play the Birdblast with lots of exciting levels";
                break;

            default:
                break;
        }
            shareMessage = gameConfigs.mee.shareText;

        FB.Feed(FB.UserId, gameConfigs.shareDynamicLink, "Bird blast", "Bird blast", shareMessage, "", "", "", "", "", null, ShareCallBack);
        isFromShare = false;
        Debug.Log("FB SHARE ....Feed");
    }




    private void ShareCallBack(FBResult response)
    {
        if (response.Error == null)
        {
            GameConfigs2015.myClicksfun("FBSHAREDone");
            Debug.Log("FB SHARE ....Done");
        }
        else
        {
            Debug.Log("FB SHARE ....error");
        }
    }




		#endregion
}
