/*
 * Exposes a scene-wide Instance that spawns random pickups and applies booster effects.
 * createPowerUp takes a pooled "PowerUp" object at a random spawn point, picks one of four types,
 * re-runs initPowerUp so the material matches, and plays a sound. ExecutePower handles only freeze
 * and reverse, and each of these resets the cannon to a normal ball.
 */
using UnityEngine;

public class PowerUpsManager : MonoBehaviour
{
	public static PowerUpsManager Instance;

	public Transform [] powerPoses;


	void Awake()
	{
		Instance = this;
	}
	public void createPowerUp()
	{
	
		// powerPoses must be non-empty; with no entries, Random.Range(0, 0) returns 0 and indexing
		// the empty array throws.
		Vector3 pos = powerPoses [Random.Range (0, powerPoses.Length)].position;
	
		PowerUp powerUp = PoolingSystem.Instance.InstantiateAPS ("PowerUp", pos, Quaternion.identity).GetComponent<PowerUp>();
		// The integer form of Random.Range excludes its upper bound, so i is 0 to 3 and
		// colorChanger is never spawned here.
		int i = Random.Range(0,4);
		if (i == 0)
			powerUp.thisType = PowerUp.ballType.color;
		if (i == 1)
			powerUp.thisType = PowerUp.ballType.blast;
		if (i == 2)
			powerUp.thisType = PowerUp.ballType.freez;
		if (i == 3)
			powerUp.thisType = PowerUp.ballType.backPower;
		powerUp.initPowerUp ();
		IngameSounds.obj.PlayInGameSound (IngameSounds.powerGenerate);
	}


	public void ExecutePower(PowerUp powerUp)
	{
		if(powerUp.thisType == PowerUp.ballType.freez)
		{
			GameController3.obj.FreezeBalls ();
			CanonType3.currentBallType = CanonType3.ballType.NORMAL;
		}

		else if(powerUp.thisType == PowerUp.ballType.backPower)
		{
			GameController3.obj.ReversePowerUp (1f);
			CanonType3.currentBallType = CanonType3.ballType.NORMAL;
		}
	}
}
