/*
 * Sets up Google in-app billing, caches store prices and turns consumed purchases into coin grants
 * plus an ad-free flag. Start writes default prices, initialises billing, subscribes the handlers
 * below to the static GoogleIABManager events and schedules an inventory query five seconds later.
 * A successful purchase is consumed, except for one product ID. Rewards are granted only when
 * consumption succeeds, so owned items found by an inventory query are consumed too and reach the
 * same reward path.
 */
using UnityEngine;
using System.Collections.Generic;


public class InAppPurchaseManager : MonoBehaviour
{

	public static string pricesArrayKey = "pricesArrayKey";

		/// <summary>
		/// Order matters: consumePurchaseSucceededEvent maps each index to a reward, for example
		/// index 0 gives 5000 coins. Reordering entries changes what a purchase grants.
		/// </summary>
		public static string[] allSkus = new string[]
		{
				"com.calvivia.zumabirdmarble.stack" ,
				"com.calvivia.zumabirdmarble.jar" ,
				"com.calvivia.zumabirdmarble.basket" ,
			"com.calvivia.zumabirdmarble.crate" ,
			"com.calvivia.zumabirdmarble.chest" ,
			"com.calvivia.zumabirdmarble.wagon" ,
				"com.calvivia.zumabirdmarble.crate"
		};

		public static List<string> prices = new List<string>();


    void Start()
    {

	      // Runs on every Start, so this stored array is reset to these three strings on each
	      // launch. Live per-SKU prices go to separate keys later.
	      string [] defaultPrices =    {"1","2","3"};

		PlayerPrefsX.SetStringArray (pricesArrayKey , defaultPrices);


        string publicKey = "your public key from the Android developer portal here";
        publicKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
     GoogleIAB.init(publicKey);


		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;

		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;

		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;

		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;

		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;

		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;

		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;

		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;


		// The query is deferred until after init and subscription, so its results arrive at the
		// handlers registered above.
		Invoke ("initQueryInventory", 5f);

    }


	/// <summary>
	/// Stays null until a successful inventory query assigns the store's SKU list.
	/// </summary>
	public static List<GoogleSkuInfo> storeProducts ;

	void initQueryInventory()
	{
		GoogleIAB.queryInventory ( allSkus);

	}

	void billingSupportedEvent()
	{
		
		Debug.Log("IAPLog billingSupportedEvent");
	}

	void billingNotSupportedEvent(string error)
	{
		Debug.Log("IAPLog billingNotSupportedEvent: " + error);
	}

	void purchaseSucceededEvent(GooglePurchase purchase)
	{

		Debug.Log("IAPLog purchased Item=" + purchase.productId);

		// Returning from consumeProduct raises consumePurchaseSucceededEvent, which is where
		// rewards are granted.
		if (purchase.productId == "com.calvivia.speedxunstoppable.allcars") {

		}
		else {

			GoogleIAB.consumeProduct(purchase.productId);
		}
          
	}

	void purchaseFailedEvent(string error, int response)
	{
		Debug.Log("purchaseFailedEvent: " + error + ", response: " + response);

		// Re-querying means any purchase the store still holds gets consumed and granted through
		// queryInventorySucceededEvent.
		GoogleIAB.queryInventory ( allSkus);
	}

	void queryInventoryFailedEvent(string error)
	{

	}
	
	void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		storeProducts = skus ;
		
		Debug.Log(string.Format("queryInventorySucceededEvent." +"=="));



		foreach(GooglePurchase sk in purchases) {

			Debug.Log("IAPLog found owned Item Warning..###" + sk.productId);

			GoogleIAB.consumeProduct (sk.productId);
		}

		foreach (GoogleSkuInfo sk in skus) {
			// Each price string is stored under the SKU ID itself as the PlayerPrefs key, so
			// readers look it up by product ID.
			PlayerPrefs.SetString (sk.productId , sk.price);
			Debug.Log("-- Found items prices " + PlayerPrefs.GetString(sk.productId) + " " + sk.productId);

		}




	}

	void consumePurchaseSucceededEvent(GooglePurchase purchase)
	{

		Debug.Log("consumePurchaseSucceededEvent: " + purchase.productId);


		// Coin packs step up by index: 5000, 10000, 25000, 50000, 75000 and 100000. Every matched
		// SKU also sets NoAdsDone to "true", and the last entry sets only that flag.
		if (purchase.productId == allSkus[0])
		{
			StoreManager.AddCoins(5000, true);
			PlayerPrefs.SetString (gameConfigs.NoAdsDone , "true");
		}

		else if (purchase.productId == allSkus[1])
		{
			StoreManager.AddCoins(10000, true);
			
			PlayerPrefs.SetString (gameConfigs.NoAdsDone , "true");
		}

		else if (purchase.productId == allSkus[2])
		{
			StoreManager.AddCoins(25000, true);
			
			PlayerPrefs.SetString (gameConfigs.NoAdsDone , "true");
		}

		else if (purchase.productId == allSkus[3])
		{
			StoreManager.AddCoins(50000, true);
			
			PlayerPrefs.SetString (gameConfigs.NoAdsDone , "true");
		}

		else if (purchase.productId == allSkus[4])
		{
			StoreManager.AddCoins(75000, true);
			PlayerPrefs.SetString (gameConfigs.NoAdsDone , "true");
		}

		else if (purchase.productId == allSkus[5])
		{
			StoreManager.AddCoins(100000, true);
			
			PlayerPrefs.SetString (gameConfigs.NoAdsDone , "true");
		}
		else if (purchase.productId == allSkus[6])
		{
			PlayerPrefs.SetString (gameConfigs.NoAdsDone , "true");
		}

		
		if (Application.loadedLevelName.Equals ("Loopscene1")) {

		}
		else if (Application.loadedLevelName.Equals ("LevelSelection")) {

			}
		if(GameObject.Find("Cointext")){

        }

    }



    /// <summary>
    /// A failure is only logged, and no reward is granted.
    /// </summary>
    void consumePurchaseFailedEvent(string error)
	{
		Debug.Log("consumePurchaseFailedEvent: " + error);
	}

}
