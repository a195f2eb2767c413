/*
 * Static table of clip indexes for in-game sounds, plus a singleton that passes an index to one of
 * two SoundManager sources with zero delay.
 */
using UnityEngine;

public class IngameSounds : MonoBehaviour
{
	/// <summary>
	/// Left at the default value of 0.
	/// </summary>
	public static int 	canonSound;
	public static IngameSounds obj;
	public static int 	failMsgAlert = 1;

	public static int failSound = 2;

	public static int fivePower = 3;

	public static int reversePower = 4;

	public static int powerGenerate = 5;

	public static int lcAlert = 6;

	public static int LcSound = 7;

	public static int starSound = 8;

	public static int freezeEffSound = 9;

	public static int matchSound = 10;


	/// <summary>
	/// This shares index 8 with starSound, and lcFlySound shares 7 with LcSound, so each pair plays
	/// the same clip.
	/// </summary>
	public static int flySound = 8;

	public static int lcFlySound = 7;

	void Awake ()
	{
		obj = this;
	}

	public void PlayInGameSound (int soundNumb)
	{
		SoundManager.obj.PlaySource2Clip (soundNumb, 0f);
	}

	public void PlayBirdSound (int birdNumb)
	{
		SoundManager.obj.PlaySource1Clip (birdNumb, 0f);
	}
}
