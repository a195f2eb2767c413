/*
 * Shows a short in-game toast made of TextMesh text. Showalertpage or ShowToast stores the message
 * in statics and turns the object off and on again. That makes OnEnable copy the text, slide the
 * toast in and schedule it to slide out after two seconds. The static thisobj lets static callers
 * reach the object and is cleared on destroy.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Ingamealert : MonoBehaviour
{
    public TextMesh Alerttext, Title;
    public static GameObject thisobj;
    public Vector3 bgPos;
    public static string Alerttobdisplay = string.Empty;
    public static string TitleToShow = string.Empty;
    public int val = -5;

    private void Awake()
    {
        thisobj = this.gameObject;
        this.gameObject.SetActive(false);
    }

    void OnEnable()
    {
        Alerttext.text = Alerttobdisplay;
        Title.text = TitleToShow;
        Open();
        // Cancels a Closepage or DisableIt left from an earlier showing, so a new toast gets its
        // full two seconds.
        CancelInvoke();
        Invoke("Closepage", 2.0f);
    }

    void OnDestroy()
    {
        thisobj = null;
    }

    void Closepage()
    {
        Close();
    }

    void Open()
    {
        ResetPosesAndScales();

        Hashtable hashTab = new Hashtable();
        hashTab.Add("y", val);
        hashTab.Add("time", .5f);
        hashTab.Add("delay", 0);
        hashTab.Add("isLocal", true);
        hashTab.Add("easeType", iTween.EaseType.easeOutBack);
        // MoveFrom starts the object at local y val, -5 by default, and eases it back to bgPos.
        iTween.MoveFrom(gameObject, hashTab);
    }

    public void DisableIt()
    {
        iTween.Stop(gameObject);
        this.gameObject.SetActive(false);
    }

    void Close()
    {
        Hashtable hashTab = new Hashtable();
        hashTab.Add("y", val * 2);
        Debug.Log("hashTab2 " + hashTab.Values);
        hashTab.Add("time", .3f);
        hashTab.Add("delay", 0);
        hashTab.Add("isLocal", true);
        hashTab.Add("easeType", iTween.EaseType.easeInBack);
        iTween.MoveTo(gameObject, hashTab);
        float tempdelay = 0;
        if (hashTab.ContainsKey("delay"))
        {
            tempdelay = tempdelay + float.Parse(hashTab["delay"].ToString());
        }
        if (hashTab.ContainsKey("time"))
        {
            tempdelay = tempdelay + float.Parse(hashTab["time"].ToString());
        }
        // The disable waits delay plus time, 0 + 0.3 seconds, so the object is hidden once it has
        // moved to y = val * 2.
        Invoke("DisableIt", tempdelay);
    }

    void ResetPosesAndScales()
    {
        this.transform.localPosition = bgPos;
        iTween.Stop(gameObject);
    }

    public static void Showalertpage(string Alertmsg = "", string title = "")
    {
        if (thisobj)
        {
            Alerttobdisplay = Alertmsg;
            TitleToShow = title;
            thisobj.SetActive(false);
            thisobj.SetActive(true);

        }
    }

    #region Alert_page_text_updater

    public void ShowToast(string message)
    {
        if (thisobj)
        {
            Alerttobdisplay = message;
            // Unlike Showalertpage, this keeps the last title.
            thisobj.SetActive(false);
            thisobj.SetActive(true);
        }
    }
    #endregion



}
