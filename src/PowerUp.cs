/*
 * Gives a pooled pickup the ball material that matches its type, taken from GameController3's
 * shared ballMats table, and returns the pickup to the pool eight seconds after each enable.
 * Disabling cancels the pending return, so a pickup that is reused starts a fresh timer.
 */
using UnityEngine;

public class PowerUp : MonoBehaviour
{
	public ballType thisType;


	public Renderer thisRend;

	public enum ballType
	{
		color,
		blast,
		freez,
		colorChanger,
		backPower

	}


	void OnEnable()
	{

		initPowerUp ();

		Invoke ("DestroyByTime", 8f);
	}


	void OnDisable()
	{
		
		CancelInvoke ("DestroyByTime");
	}

	void DestroyByTime()
	{
		
		gameObject.DestroyAPS (); 
	}


	/// <summary>
	/// OnEnable can run before a spawner assigns thisType, so PowerUpsManager.createPowerUp calls
	/// this again after setting the type.
	/// </summary>
	public void initPowerUp()
	{
		if (thisType == ballType.color) {

			thisRend.material = GameController3.obj.ballMats [6];
		}

		if (thisType == ballType.blast) {

			thisRend.material = GameController3.obj.ballMats [7];
		}

		if (thisType == ballType.freez) {

			thisRend.material = GameController3.obj.ballMats [8];
		}

		if (thisType == ballType.colorChanger) {

			thisRend.material = GameController3.obj.ballMats [10];
		}

		if (thisType == ballType.backPower) {

			thisRend.material = GameController3.obj.ballMats [9];
		}
	}

}
