/*
 * Gives an object an endless jelly wobble with iTween, either ping-ponging its scale by scaleVal
 * along the chosen axes or punching it on y. The resting scale is captured in Awake, or again by
 * Checkscalevalues, and restored before an automatic restart.
 */
using UnityEngine;

public class JellyScaleLoop : MonoBehaviour
{
    public enum Type
    {
        both = 0,
        x = 1,
        y = 2,
        type4 = 3

    }
    public Type ScaleAxis = Type.both;
    private Vector3 orgScale = Vector3.one;
    public bool AutomaticStart;
    public float startupDelay = 0.5f;
    public float time = 1.3f;
    public float scaleVal = .1f;

    void Awake()
    {
        orgScale = this.transform.localScale;
    }


    /// <summary>
    /// A page's buttons (AutomaticStart off) are reset and popped in by the page as it opens, before
    /// this runs; stopping them here would cancel that pop-in.
    /// </summary>
    void OnEnable()
    {
        if (AutomaticStart)
        {
            iTween.Stop(this.gameObject);
            this.transform.localScale = orgScale;
            Debug.Log(" loop scale now ");

            loopIt(1.0f);
        }
    }

    void OnDisable()
    {
    }

    public void loopIt (float _delay = 0)
    {
        if (ScaleAxis == Type.both)
        {
            // The target is taken from the current scale, so the object must be at rest first.
            // Example: with scale 1 and scaleVal 0.1, x swings between 1 and 0.9 and y between 1
            // and 1.1.
            iTween.ScaleTo(this.gameObject, iTween.Hash("x", this.gameObject.transform.localScale.x - scaleVal , "y", this.gameObject.transform.localScale.y + scaleVal, "time", time, "delay", startupDelay, "Islocal", true, "easetype", iTween.EaseType.easeInOutSine, "loopType", iTween.LoopType.pingPong));
        }
        else if (ScaleAxis == Type.x)
        {
            iTween.ScaleTo(this.gameObject, iTween.Hash("x", this.gameObject.transform.localScale.x - scaleVal, "time", time, "delay", startupDelay, "Islocal", true, "easetype", iTween.EaseType.easeInOutSine, "loopType", iTween.LoopType.pingPong));
        }

        else if (ScaleAxis == Type.y)
        {
            iTween.ScaleTo(this.gameObject, iTween.Hash("y", this.gameObject.transform.localScale.y + scaleVal, "time", time, "delay", startupDelay, "Islocal", true, "easetype", iTween.EaseType.easeInOutSine, "loopType", iTween.LoopType.pingPong));
        }

        else if (ScaleAxis == Type.type4)
        {
            // type4 punches y by scaleVal and repeats the punch instead of ping-ponging.
            iTween.PunchScale(this.gameObject, iTween.Hash("y", scaleVal, "time", time, "delay", startupDelay, "Islocal", true, "loopType", iTween.LoopType.loop));
        }
    }

    public void Checkscalevalues()
    {
        // Call this after changing the scale by hand, or the next automatic start snaps back to
        // the old scale.
        orgScale = this.transform.localScale;
    }
}
