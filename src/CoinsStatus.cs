/*
 * Shows the StoreManager coin count in a text label and refreshes it on each coinsUpdatedEvent,
 * but only while the component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinsStatus : MonoBehaviour
{
    public Text txt;

    void OnEnable()
    {
        StoreManager.coinsUpdatedEvent += updateCoins;

        // Falls back to a Text on the same object when none is assigned.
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

    void OnDisable()
    {
		StoreManager.coinsUpdatedEvent -= updateCoins;
    }
}
