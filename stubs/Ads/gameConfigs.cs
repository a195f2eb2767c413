// Stand-in for the game's ad-network config component: logs each ad request and shows no ads.
using UnityEngine;

public class gameConfigs : MonoBehaviour
{
    public static gameConfigs mee;

    public const string MENU_page = "menu";
    public const string INGAME_page = "ingame";
    public const string LEVELCOMPLETE_page = "levelcomplete";
    public const string LEVELFAIL_page = "levelfail";

    public static float LcAdDelay = 1f;
    public static float LfAdDelay = 1f;
    public static string shareDynamicLink = "https://birdblast.example/share";
    public static string gamePackageID = "birdblast.example";
    public static string NoAdsDone = "NoAdsDone";
    public static bool ismoreGamesShowing;

    public string shareText = "Come and play the Birdblast with lots of exciting levels";

    void Awake()
    {
        mee = this;
    }

    public void runActions(string page, int level, int theme = 0)
    {
        Debug.Log("Ads: runActions page=" + page + " level=" + level + " theme=" + theme);
    }

    public void loadAdmobForMenu()
    {
        Debug.Log("Ads: loadAdmobForMenu -> no ad loaded");
    }

    public void shareWhatsapp(string text)
    {
        Debug.Log("Ads: shareWhatsapp text=" + text + " -> not sent");
    }

    public static void moreGames()
    {
        Debug.Log("Ads: moreGames -> nothing opened");
    }
}
