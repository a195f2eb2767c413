/*
 * Each time the object is enabled, it restores the fully opaque color saved in Awake. It then pops
 * in from zero scale over 0.5 s, and after 1 s drifts by local (-20, 2) while fading to
 * transparent.
 */
using UnityEngine;

public class ComboEffect : MonoBehaviour
{
    Color orgClr;
    Renderer myRend;
    
    void Awake()
    {
        orgClr = transform.GetComponentInChildren<Renderer>().material.color;
        orgClr.a = 1;

       myRend  = transform.GetComponentInChildren<Renderer>();
    }
    
    void OnEnable()
    {
        myRend.material.color = orgClr;

        iTween.ScaleFrom(gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easeType", iTween.EaseType.easeInOutExpo));
        iTween.MoveBy(gameObject, iTween.Hash("y", 2, "x", -20, "time", 1, "islocal", true, "delay", 1,"easeType","linear"));
        iTween.FadeTo(myRend.gameObject, iTween.Hash("a", 0, "time", 0.5, "delay", 1));
	}
}
