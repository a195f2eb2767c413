/*
 * Drives a button that buys a booster for coinsReq coins during play. SelectPowerUp refuses while
 * the level has failed, the game is paused, the cannon holds a non-normal ball or the balls are
 * frozen, and it opens the store when coins fall short. Otherwise it disables the button, builds a
 * PowerUp of the matching type, hands it to CanonType3, charges the coins and, if asked, runs the
 * effect through PowerUpsManager. CanonType3.ballReleasedEvent re-enables the button while this
 * object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerUpPanel : MonoBehaviour
{
	public enum ballType
	{
		color,
		blast,
		freez,
		colorChanger,
		backPower

	}
	public ballType powertype;

	private Button btn;

	public int coinsReq = 100;



	void Start()
	{
		btn = GetComponent<Button> ();
	}

	//--------------------PowerUpControls
	public void SelectPowerUp(bool executeNow)
	{
		if (GameController3.isLevelFail == true || GameController3.isGamePause == true || CanonType3.currentBallType != CanonType3.ballType.NORMAL || BallController.isFreeze == true)
			return;

		if (StoreManager.GetCoins () < coinsReq) {
			UIControls.Instance.ShowStore ();
			return;
		}


		// Keeping the button disabled blocks a second purchase until the cannon releases a ball,
		// when DeselectPower turns it back on.
		if (btn.IsInteractable ())
			btn.interactable = false;

		PowerUp powerpanelType = ValidateType ();

		CanonType3.instance.getBallTypeOfBooster (powerpanelType);

		// DeductCoins works from StoreManager's cached total, which the GetCoins call above has
		// just refreshed.
		StoreManager.DeductCoins (coinsReq);

		// Only when executeNow is true does the effect run at once; otherwise the cannon carries the
		// booster.
		if (executeNow == true)
			PowerUpsManager.Instance.ExecutePower (powerpanelType);
	}

	void DeselectPower()
	{
		btn.interactable = true;
	}

	void NormalizePower()
	{
		CanonType3.currentBallType = CanonType3.ballType.NORMAL;
	}

	/// <summary>
	/// Maps the panel's enum to PowerUp's by name; colorChanger has no branch, so it keeps the
	/// default enum value, color.
	/// </summary>
	PowerUp ValidateType()
	{
		PowerUp power = new PowerUp ();
		if (powertype == ballType.blast)
		{
			power.thisType = PowerUp.ballType.blast;
		}

		else if (powertype == ballType.color)
		{
			power.thisType = PowerUp.ballType.color;
		}

		else if (powertype == ballType.freez)
		{
			power.thisType = PowerUp.ballType.freez;
		}
			
		else if (powertype == ballType.backPower)
		{
			power.thisType = PowerUp.ballType.backPower;
		}
		return power;
	}

	void OnEnable()
	{
		// The static event is subscribed on enable and unsubscribed on disable, so it never calls
		// back into a disabled panel.
		CanonType3.ballReleasedEvent += DeselectPower;
	}

	void OnDisable()
	{
		CanonType3.ballReleasedEvent -= DeselectPower;
	}
}
