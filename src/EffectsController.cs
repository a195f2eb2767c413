using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows the pooled effects by prefab name and sends matched birds flying off the chain.
/// </summary>
public class EffectsController : MonoBehaviour
{
    public static EffectsController instance;
    public string flyBirdName = "FlyBird";

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The caller places the effect; it goes back to the pool by itself.
    /// </summary>
    public GameObject ShowEffect(string name)
    {
        return PoolingSystem.Instance.InstantiateAPS(name);
    }

    /// <summary>
    /// Each bird leaves the chain once. A bird whose neighbours no longer point back at it was
    /// already removed this frame (a colour bomb removes its birds before passing the list on).
    /// </summary>
    public void ApplyFlyBirdsEffectTo(List<BallController> balls)
    {
        foreach (BallController ball in balls)
        {
            if (!ball || !IsOnChain(ball))
            {
                continue;
            }
            GameObject bird = PoolingSystem.Instance.InstantiateAPS(flyBirdName, ball.transform.position, Quaternion.identity);
            bird.GetComponent<BirdFlyAnim>().SetSkin(ball.bcolor);
            iTween.MoveBy(bird, iTween.Hash("z", 20, "time", 1.5f, "easeType", iTween.EaseType.easeInQuart));
            ball.DestroyThisBall();
        }
    }

    bool IsOnChain(BallController ball)
    {
        if (!ball.nextball && !ball.prevball)
        {
            return true;
        }
        return (!ball.nextball || ball.nextball.GetComponent<BallController>().prevball == ball.transform)
            && (!ball.prevball || ball.prevball.GetComponent<BallController>().nextball == ball.transform);
    }
}
