/*
 * Keeps the coin balance in a static field backed by player prefs and raises coinsUpdatedEvent
 * when the balance changes. GetCoins reloads the saved value and uses the in-memory total as the
 * default, so a first run starts with 500 coins.
 */
using UnityEngine;

public class StoreManager : MonoBehaviour
{

	public delegate void CoinsUpdateStatus ();

	public static event CoinsUpdateStatus coinsUpdatedEvent;

	public static int totalCoins = 500;
	//------------------------------------------------

	public static int GetCoins ()
	{

		totalCoins = PlayerPrefManager.getIntVal (PlayerPrefManager.totalCoinsHave, totalCoins);
		return totalCoins;
	}

	public static void AddCoins (int _coins, bool toastEnable = true)
	{
		totalCoins = GetCoins () + _coins;	
		PlayerPrefManager.setIntVal (PlayerPrefManager.totalCoinsHave, totalCoins);
		if (coinsUpdatedEvent != null)
			coinsUpdatedEvent.Invoke ();
		if (toastEnable)
			Ingamealert.Showalertpage ("purchasedone");
	}

	public static void DeductCoins (int coins)
	{
		// Subtracts from the cached total without reloading it, so callers fetch GetCoins first,
		// as PowerUpPanel does.
		totalCoins = totalCoins - coins;
		PlayerPrefManager.setIntVal (PlayerPrefManager.totalCoinsHave, totalCoins);
		coinsUpdatedEvent.Invoke ();
	}

	//--------------------------------------------------
}
