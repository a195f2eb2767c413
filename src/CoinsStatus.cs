using UnityEngine;
using UnityEngine.UI;

public class CoinsStatus : MonoBehaviour
{
    public Text txt;

    /// <summary>
    /// Subscribes on enable; txt falls back to a Text on the same object.
    /// </summary>
    void OnEnable()
    {
        StoreManager.coinsUpdatedEvent += updateCoins;

        if (txt == null) 
        {
            txt = GetComponent<Text>();
		}

		txt.text = StoreManager.GetCoins().ToString();
    }

    void updateCoins()
    {
        if (txt)
        {
            txt.text = StoreManager.GetCoins().ToString();
        }
    }

    /// <summary>
    /// Unity never calls a method named Disable, so this does not run by itself.
    /// </summary>
    void Disable()
    {
		StoreManager.coinsUpdatedEvent -= updateCoins;
    }
}
