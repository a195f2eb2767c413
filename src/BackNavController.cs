/*
 * Keeps a back stack of open UI pages in two static forms: pageNavigationStr, an underscore-joined
 * string of page names whose last name is the top, and Totalobjs, the page GameObjects that go
 * with those names. Checklist registers a page object, shows the shared tint and closes every
 * older page. The Escape key, or a page's own close button, calls BackNavigationCheck, which hands
 * the last name to Trimstring. Trimstring cuts that name out of the string, sends the page
 * backClose, and half a second later shows the page below it again. Both are emptied on each scene
 * load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;
using System;

public class BackNavController : MonoBehaviour
{
    public static BackNavController _instance;
    public static string pageNavigationStr = string.Empty;
    public GameObject tintImage;
    public static GameObject tintImageStatic;
    public static List<GameObject> Totalobjs = new List<GameObject>();

    /// <summary>
    /// Returns the scene's controller, or creates a persistent one on a new GameObject if none
    /// exists; a created one has no tint image.
    /// </summary>
    public static BackNavController Instance
    {
        get
        {
            if (!_instance)
            {
                _instance = FindObjectOfType<BackNavController>();
            }

            if (!_instance)
            {
                _instance = new GameObject().AddComponent<BackNavController>();
                _instance.gameObject.AddComponent<DontDestroy>();
            }
            return _instance;
        }
    }

    private void Awake()
    {
        // The latest Awake becomes the instance, and tintImageStatic keeps the last tint assigned,
        // since an instance without one leaves it unchanged.
        _instance = this;
        if (tintImage)
        {
            tintImageStatic = tintImage;
        }
    }

    public delegate void backFunction();
    public static event backFunction backfunctionEvent;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            {
                if (BackNavController.backfunctionEvent != null)
                {
                }

                BackNavigationCheck();
            }

        }
    }

    public void Checklist(GameObject obj)
    {
        Totalobjs.Add(obj);
        showTint();
        Closeprevious();
    }

    public static void showTint()
    {
        if (tintImageStatic)
        {
            tintImageStatic.SetActive(true);
        }
    }

    public static void hideTint()
    {
        if (tintImageStatic)
        {
            tintImageStatic.SetActive(false);
        }
    }

    private static void Showobjects(string objecttoshow)
    {
        if (Totalobjs.Count > 0)
        {
            for (int index = 0; index < Totalobjs.Count; index++)
            {
                if (Totalobjs[index].name == objecttoshow)
                {
                    Totalobjs[index].SetActive(true);

                }
            }
        }
    }

    private static void Removelist(string nameofobj)
    {
        if (Totalobjs.Count > 0)
        {
            for (int index = 0; index < Totalobjs.Count; index++)
            {
                if (Totalobjs[index].name == nameofobj)
                {
                    // The page gets backClose before it leaves the list, and the tint is hidden
                    // after each removal, whatever stays open.
                    Totalobjs[index].SendMessage("backClose", SendMessageOptions.DontRequireReceiver);

                    Totalobjs.RemoveAt(index);
                    hideTint();
                }
            }
        }
    }


    void OnLevelWasLoaded()
    {
        // The statics outlive the scene but its pages do not, so the stack starts empty again.
        pageNavigationStr = string.Empty;
        Totalobjs.Clear();
    }

    public static void Trimstring(string Nameofsubstring)
    {
        char[] delimiter = { '_' };

        // The last whole name that matches, so a page whose name contains this one is not cut.
        int startindex = (pageNavigationStr + "_").LastIndexOf("_" + Nameofsubstring + "_") + 1;

        string[] pageNames = pageNavigationStr.Split(delimiter);
        int sindex = 0;
        for (int i = 0; i < pageNames.Length; i++)
        {
            if (pageNames[i] == Nameofsubstring)
            {
                sindex = i;
            }
        }
        // Example: "_Store_Settings" with "Settings" gives startindex 7 and sindex 2, so this
        // leaves "_Store_", and the next step drops the '_' before the cut, leaving "_Store".
        string trimmed = pageNavigationStr.Remove(startindex, pageNames[sindex].Length);
        char[] clist = trimmed.ToCharArray();
        if (startindex > 0 && clist[startindex - 1] == '_')
        {
            trimmed = trimmed.Remove(startindex - 1, 1);
        }

        pageNavigationStr = trimmed;


        // Removelist matches by GameObject name, so a page object must be named exactly as its
        // entry in the string.
        Removelist(pageNames[sindex]);

        if (Ingamealert.Alerttobdisplay != "purchasedone")
        {
            // Every name is added with a leading '_', so entry 0 is empty and sindex is at least 1.
            // For the only page open, sindex - 1 names no page and nothing is shown.
            _instance.StartCoroutine(Showobjectsnow(pageNames[sindex - 1], 0.5f));
        }

        // Runs whether or not a page was shown again; only closing a level fail or level complete
        // page returns to level selection.
        _instance.StartCoroutine(Checklevelstatus(Nameofsubstring));
    }

    private static IEnumerator Checklevelstatus(string stringname)
    {
        yield return new WaitForSeconds(.5f);
        // Only these two page names lead back to level selection, after the half-second wait.
        if (stringname == "LevelFailNew" || stringname == "LevelComNew")
        {
            Application.LoadLevelAsync("level selection");
        }

    }

    private static IEnumerator Checklevelfail(int i)
    {
        yield return new WaitForSeconds(.5f);
        if (Totalobjs.Count > 0)
        {
            Totalobjs[i].SendMessage("backClose", SendMessageOptions.DontRequireReceiver);
        }
    }

    private static IEnumerator Showobjectsnow(string stringname, float delayvalue = .5f)
    {
        yield return new WaitForSeconds(delayvalue);
        // Every object in Totalobjs with that name is set active.
        Showobjects(stringname);
    }

    public static void BackNavigationCheck()
    {
        Debug.Log(" Closing.. pageNavigationStr " + pageNavigationStr);
        if (pageNavigationStr.Length > 0)
        {
            char[] delimiterlast = { '_' };

            string[] stringSplit = pageNavigationStr.Split(delimiterlast);
            if (stringSplit.Length > 0)
            {
                // Splitting a non-empty string gives at least one entry, and the last one is the
                // top page.
                Trimstring(stringSplit[stringSplit.Length - 1]);
            }

        }
        else
        {
            Debug.Log("In back final");


        }
        Debug.Log(" After Closing.. pageNavigationStr " + pageNavigationStr);
    }

    public static void Closeprevious()
    {
        // With one page or none there is nothing beneath to close. SendMessageUpwards reaches the
        // page and its parents, and the last entry, the newest, is skipped.
        if (Totalobjs.Count > 1)
        {
            for (int i = 0; i < Totalobjs.Count; i++)
            {
                if (i < Totalobjs.Count - 1)
                {
                    Totalobjs[i].SendMessageUpwards("Close", false, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }
}
