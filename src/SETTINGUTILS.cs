using UnityEngine;

/// <summary>
/// Saved music and sound settings. Both are on until switched off and saved as 0.
/// </summary>
public class SETTINGUTILS
{
	public static bool music = true;
	public static bool sound = true;

	public static void GetSaved_MusicStatus ()
	{
		music = PlayerPrefManager.getIntVal (PlayerPrefManager.musicKEY, 1) == 1;
	}

	public static void GetSaved_SoundStatus ()
	{
		sound = PlayerPrefManager.getIntVal (PlayerPrefManager.soundsKey, 1) == 1;
	}
}
