/*
 * Shows and hides a dark Image behind pop-ups through static calls. Awake caches the Image and
 * hides it, so Awake must run before the static methods are called.
 */
using UnityEngine;
using UnityEngine.UI;

public class Showblackbg:MonoBehaviour
{

    public static int Depthvalue = -48;

    public static Showblackbg obj;

    public static GameObject thisobj;

	public static Image thisRend;

    void Awake()
    {
		thisRend = GetComponent<Image> ();  
		obj = this;
        thisobj = gameObject;
		thisRend.enabled=false;
    }

    public static void Showimagenow()
    {
		thisRend.enabled=true;

    }

    public static void Closeimagenow()
    {
		thisRend.enabled=false;
    }

}
