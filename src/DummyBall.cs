using UnityEngine;

/// <summary>
/// The fired shot. Touching a bird's front or back part adds the cannon's ball there; touching a
/// field power-up loads it into the cannon. Either way the shot goes back to the pool.
/// </summary>
public class DummyBall : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.name.Contains("Front") || other.name.Contains("Back"))
        {
            other.transform.parent.GetComponent<BallController>().AddBallHere(other.name);
        }
        else if (other.GetComponent<PowerUp>())
        {
            PowerUp power = other.GetComponent<PowerUp>();
            CanonType3.instance.getBallType(power);
            PowerUpsManager.Instance.ExecutePower(power);
            other.gameObject.DestroyAPS();
        }
        else
        {
            return;
        }
        gameObject.DestroyAPS();
    }
}
