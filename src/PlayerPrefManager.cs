/*
 * Wraps Unity's PlayerPrefs, and PlayerPrefsX for int arrays, in static helpers, and holds the key
 * strings that the game's saved values are stored under. Callers pass one of the static key fields
 * to a getter or setter. Getters return the supplied default when the key is absent, so a fresh
 * install reads zero or an empty string unless the caller gives another default.
 */
using UnityEngine;

public class PlayerPrefManager : MonoBehaviour
{
	/// <summary>
	/// The key fields are static and not readonly, so any code can reassign one, and every later
	/// read or write then goes through the new key.
	/// </summary>
	public static string levelsUnlocked = "levelsUnlocked_Zuma";
	public static string canonsUnlocked = "canonsUnlocked_Zuma";
	public static string shirtsUnlocked = "shirtsUnlocked_Zuma";
	public static string pantsUnlocked = "pantsUnlocked_Zuma";
	public static string helmetsUnlocked = "helmetsUnlocked_Zuma";
	public static string totalPacksUnlocked = "totalPacksUnlocked_Zuma";
	public static string totalCoinsHave = "totalCoins_Zuma";
	public static string musicKEY = "musicKey_Zuma";
	public static string soundsKey = "soundsKey_Zuma";
	public static string authenticationAsked = "authenticationAsked";
	public static string rated = "rated_Zuma";
	public static string liked = "liked_Zuma";
	public static string shared = "shared_Zuma";
	public static string levelCash = "levelCashWin_Zuma";
	public static string bikesAlreadyUnlocked = "bikesAlreadyUnlocked_Zuma";
	public static string dailyCTime = "dailyCTime_Zuma";
	public static string dailyCoins = "RDailyCoins";
	public static string totalScore = "totalScore_Zuma";
	public static string Last_UserName="lastusername";
		
	public static void setIntVal (string key, int val)
	{
		PlayerPrefs.SetInt (key, val);
	}


    public static int getIntVal(string key, int defaultVal = 0)
    {
		return PlayerPrefs.GetInt (key, defaultVal);
	}


    public static bool hasKey(string key)
    {

		return PlayerPrefs.HasKey (key);
	}


    public static void setIntArrayVal(string key, int[] values)
    {
		PlayerPrefsX.SetIntArray (key, values);
	}

	/// <summary>
	/// defVal and defSize are passed straight through to PlayerPrefsX.GetIntArray.
	/// </summary>
	public static int[] getIntArrayVal(string key, int defVal = 0,int defSize=0){
		return PlayerPrefsX.GetIntArray(key,defVal,defSize);
	}

	public static void setStrVal(string key, string val)
    {
		PlayerPrefs.SetString (key, val);
	}

	public static string getStrVal(string key, string defaultVal = ""){
		return PlayerPrefs.GetString (key, defaultVal);
	}
}
