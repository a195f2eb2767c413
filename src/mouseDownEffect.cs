/*
 * Gives press feedback: pressing shrinks the object to 0.9, greys it and then punches it;
 * releasing brings back scale 1 and white. Each handler stops running tweens first, so pressing
 * and releasing never fight over the scale.
 */
using UnityEngine;

public class mouseDownEffect : MonoBehaviour {

    public static Color clr;
    Vector3 orgScale = Vector3.one;
    Color Initialcolor;

	void Start () {
	    
	}

    void OnEnable()
    {
        clr.r=255;
        clr.g=255;
        clr.b=255;
        gameObject.GetComponentInChildren<SpriteRenderer>().color = Color.white;
        orgScale = this.transform.localScale;
    }

    void ClickHandler()
    {
    }

    void OnMouseDown()
    {
        CancelInvoke("ClickHandler");
        iTween.Stop(gameObject);
        // When the shrink ends, iTween calls onCompleteTween by name on this object.
        iTween.ScaleTo(gameObject, iTween.Hash("x", 0.9f, "y", 0.9, "time", 0.3f, "easeType", iTween.EaseType.easeOutBack,"onComplete","onCompleteTween","oncompletetarget",gameObject));
		iTween.ColorTo(gameObject, iTween.Hash("color", Color.grey, "time", 0.2f));

    }

    void onCompleteTween()
    {
        iTween.PunchScale(gameObject, iTween.Hash("x", 0.25, "y", 0.25, "time", 0.5f, "easetype", "easeoutback"));
    }
       
    void OnMouseUp()
    {
        iTween.Stop(gameObject);
        // The object returns to scale 1 on x and y, not to orgScale.
        iTween.ScaleTo(gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.3f, "easeType", iTween.EaseType.easeInOutBack));
        iTween.ColorTo(gameObject, iTween.Hash("color", Color.white, "time", 0.3f));
        Invoke("ClickHandler", 0.15f);
    }


}
