/*
 * Shared slide-in and slide-out behaviour for pop-up pages. Initialzepage builds iTween argument
 * tables from direction (hashTab for opening, hashTab2 for closing) and, when Poup2 is set, tables
 * for that second panel. It also caches the JellyScaleLoop children, the resting position and the
 * button scales. Open and Close read these tables and caches, so Initialzepage must run first.
 * Open restores the cached pose, slides the page in, records it in BackNavController's
 * underscore-joined page string, shows the dark backdrop and pops the buttons in one by one. Close
 * shrinks the buttons in reverse order, slides the page out and deactivates it after the slide's
 * delay plus time.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class PageAnimationBase : MonoBehaviour
{

    /// <summary>
    /// This offset is used for top and bottom slides; left and right use a fixed 10 units.
    /// </summary>
    public int YVal = 7;
    public int XVal = 10;
	public GameObject[] btns;
	public Vector3 bgPos;
	public Vector3[] buttonScales;


	/// <summary>
	/// The none value adds no axis key, so the page only gets timing keys and does not move.
	/// </summary>
	public enum AnimDirection
	{
        top,
        bottom,
		left,
		right,
        none,
	}

    public AnimDirection direction;

	public Hashtable hashTab;

	public Hashtable hashTab2;

	public void Init ()
	{

		// Open passes this table to MoveFrom, so the offset is the starting point and the page
		// ends at its current local position. For example, top with YVal 7 drops in from 7 units
		// above.
		hashTab=new Hashtable();
		if (direction == AnimDirection.top) {

            hashTab.Clear();
			hashTab.Add ("y", YVal);
			
		} else if (direction == AnimDirection.bottom) {

            hashTab.Clear();
			hashTab.Add ("y", YVal*-1f);
			
		} else if (direction == AnimDirection.left) {
				
            hashTab.Clear();
			hashTab.Add ("x", -10);
    
		} else if (direction == AnimDirection.right) {
				
            hashTab.Clear();
			hashTab.Add ("x", 10);

        }else if (direction == AnimDirection.none) {
			    
            hashTab.Clear();

		}
			
		// Each direction adds these keys, and Open adds delay and time to get when the slide ends:
		// 0 + 0.5 = 0.5 s.
		hashTab.Add ("time", 0.5f);
		hashTab.Add ("delay", 0);
		hashTab.Add ("isLocal", true);
		hashTab.Add ("easeType", iTween.EaseType.easeOutBack);


		// Close passes this table to MoveTo, so the same offset becomes the end point, reached in
		// a quicker 0.3 s with easeInBack.
		hashTab2 = new Hashtable();

        if (direction == AnimDirection.top) {

            hashTab2.Clear();
            hashTab2.Add("y", YVal);

        } else if (direction == AnimDirection.bottom) {

            hashTab2.Clear();
            hashTab2.Add("y", YVal * -1f);

        } else if (direction == AnimDirection.left) {

            hashTab2.Clear();
            hashTab2.Add("x", -10);

        } else if (direction == AnimDirection.right) {

            hashTab2.Clear();
            hashTab2.Add("x", 10);

        } else if (direction == AnimDirection.none) {

            hashTab2.Clear();

        }

		hashTab2.Add ("time", 0.3f);
		hashTab2.Add ("delay", 0);
		hashTab2.Add ("isLocal", true);
		hashTab2.Add ("easeType", iTween.EaseType.easeInBack);


	}

    //new tween values
    public float Yvalunew = 10f;

    public Hashtable hashTabnew1;
    public Hashtable hashTabnew2;

    public AnimDirection direction2;

    public float Xvalnew = 0;
    public GameObject Poup2;

    public Vector3 Popup2pos;

    public void Initnew()
    {
        // Without Poup2 the method returns early and hashTabnew1 and hashTabnew2 stay unset. Open
        // and Close only use them when Poup2 is set.
        if (Poup2)
        {
            Popup2pos = Poup2.transform.localPosition;
        }
        else
        {
            return ;
        }

        hashTabnew1 = new Hashtable();
        if (direction2 == AnimDirection.top)
        {

            hashTabnew1.Clear();
            hashTabnew1.Add("y", Yvalunew);

        }
        else if (direction2 == AnimDirection.bottom)
        {

            hashTabnew1.Clear();
            hashTabnew1.Add("y", Yvalunew*-1);

        }
        else if (direction2 == AnimDirection.left)
        {

            hashTabnew1.Clear();
            hashTabnew1.Add("x", -10);

        }
        else if (direction2 == AnimDirection.right)
        {

            hashTabnew1.Clear();
            hashTabnew1.Add("x", 10);

        }
        else if (direction == AnimDirection.none)
        {

            hashTabnew1.Clear();

        }

        // Open uses hashTabnew1 with MoveFrom; Close uses hashTabnew2 with MoveTo.
        hashTabnew1.Add("time", 0.5f);
        hashTabnew1.Add("delay", 0);
        hashTabnew1.Add("isLocal", true);
        hashTabnew1.Add("easeType", iTween.EaseType.easeInBack);


        hashTabnew2 = new Hashtable();

        if (direction2 == AnimDirection.top)
        {

            hashTabnew2.Clear();
            hashTabnew2.Add("y", Yvalunew);

        }
        else if (direction2 == AnimDirection.bottom)
        {

            hashTabnew2.Clear();
            hashTabnew2.Add("y", Yvalunew * -1);

        }
        else if (direction2 == AnimDirection.left)
        {

            hashTabnew2.Clear();
            hashTabnew2.Add("x", -10);

        }
        else if (direction2 == AnimDirection.right)
        {

            hashTabnew2.Clear();
            hashTabnew2.Add("x", 10);

        }
        else if (direction == AnimDirection.none)
        {

            hashTabnew2.Clear();

        }

        hashTabnew2.Add("time", 0.3f);
        hashTabnew2.Add("delay", 0);
        hashTabnew2.Add("isLocal", true);
        hashTabnew2.Add("easeType", iTween.EaseType.easeInBack);
    }

    public void Buttonanim(GameObject Buttonobj,float myDelay)
    {

        // The button grows from zero over 0.3 s. At myDelay + 0.9 it starts its own jelly loop,
        // and every cached jelly loop on the page restarts, once for each button animated.
        iTween.ScaleFrom(Buttonobj, iTween.Hash("scale", Vector3.zero, "time", 0.3, "delay", myDelay, "easetype", "easeoutback"));
        StartCoroutine(Checkjellyloop(Buttonobj, myDelay + 0.9f));
        Invoke("Getalljellybtns", myDelay + 0.9f);
    }

    IEnumerator Checkjellyloop(GameObject obj,float sec)
    {
        yield return new WaitForSeconds(sec);
        // Buttons without a JellyScaleLoop are skipped.
        if (obj.GetComponent<JellyScaleLoop>())
        {
            obj.GetComponent<JellyScaleLoop>().loopIt(0);
        }
    }

    public JellyScaleLoop[] Jellyanim;
    public void Getalljellyreferences()
    {
        // Collects every JellyScaleLoop under the page once, during Initialzepage. Getalljellybtns
        // restarts them all.
        Jellyanim = transform.GetComponentsInChildren<JellyScaleLoop>();
    }

    void Getalljellybtns()
    {
        if (Jellyanim.Length>0)
        {
            for (int i = 0; i < Jellyanim.Length; i++)
            {
                Jellyanim[i].loopIt(0);
            }
        }
    }
	public float thisDelay = 0;
    
	public void UpdatePageStatus()
	{
        Debug.Log("-- UpdatePageStatus "+BackNavController.pageNavigationStr);
        // Removing the handler before adding it leaves exactly one checkBack subscription, however
        // many times the page opens. For example, with "_Menu", opening page "Settings" makes the
        // string "_Menu_Settings", and opening it again adds nothing.
        BackNavController.backfunctionEvent -= checkBack;
        BackNavController.backfunctionEvent += checkBack;
        // Each name in the underscore-joined string is matched whole, with its underscores.
        if ((BackNavController.pageNavigationStr + "_").Contains("_"+gameObject.name+"_")==false)
        {
            //now add
            BackNavController.pageNavigationStr = BackNavController.pageNavigationStr + "_" + gameObject.name;
            BackNavController.Instance.Checklist(gameObject);
            Debug.Log(" add this Name " + gameObject.name);
        }
        Debug.Log("-- After Updating Status " + BackNavController.pageNavigationStr);
	}

	public void Checkbuttonscalevalues()
	{
		// Saves the resting position and button scales once. ResetPosesAndScales puts them back
		// before each Open.
		bgPos = transform.localPosition;
		if (btns != null && btns.Length > 0) {
			buttonScales = new Vector3[btns.Length];
			for (int i = 0; i < btns.Length; i++) {
				buttonScales [i] = btns [i].transform.localScale;
			}
		}
	}

	public void ResetPosesAndScales()
	{

		// Close leaves the page at its offset and the buttons at zero scale. This resets them and
		// stops any tween still running, so a half-finished close does not keep moving.
		this.transform.localPosition = bgPos;
		iTween.Stop (this.gameObject);
        if (Poup2)
        {
            iTween.Stop(Poup2);
            Poup2.transform.localPosition = Popup2pos;
        }
		if (btns != null && btns.Length > 0) {
			for (int i = 0; i < btns.Length; i++) {
				btns [i].transform.localScale = buttonScales [i];
				iTween.Stop (btns [i]);
			}
		}

	}

    /// <summary>
    /// Close invokes this by name once the slide-out has had time to finish.
    /// </summary>
    public void DisableIt()
    {
        iTween.Stop(this.gameObject);
		this.gameObject.SetActive (false);
        if (Poup2)
        {
            iTween.Stop(Poup2);
            Poup2.SetActive(false);
        }
    }

    //when back btn pressed
    void checkBack()
    {
    }

    void OnDestroy()
    {
        // Removes the handler, so the static event keeps no reference to a destroyed page.
        BackNavController.backfunctionEvent -= checkBack;
    }

    /// <summary>
    /// Subclasses override this to set what the back action does on their page.
    /// </summary>
    public virtual void backClose()
    {
        
        Debug.Log(" now go backClose.. ");
    }

	public void Initialzepage()
    {
		// Init and Initnew build the tween tables. The last two calls cache the data that Open and
		// ResetPosesAndScales use.
		Init ();
        Initnew();
		Getalljellyreferences ();
		Checkbuttonscalevalues ();
	}

	IEnumerator playSlideInOutSounds(float waitTime,int index)
	{
        // Index 0 is the open sound and 1 the close sound. Nothing plays when there is no RPlayer.
        yield return new WaitForSeconds(waitTime);
        if (RPlayer.obj)
            RPlayer.obj.PlaySource6Clip(index, 1000);
	}

    public void Open(bool needStoreBtn = true,bool needSetttingBtn = false)
	{
        // A close still sliding out must not hide the page once it is open again.
        CancelInvoke("DisableIt");
		StartCoroutine (playSlideInOutSounds (0.2f,0));

		// Runs before MoveFrom, so the slide starts from the resting position and not from where a
		// previous close stopped.
		ResetPosesAndScales ();

		iTween.MoveFrom(this.gameObject, hashTab);

		// With the default table this is 0.5 s, so the buttons start popping in at 0.5, 0.6, 0.7
		// and so on, after the page lands.
		float totTime = 0;
		if (hashTab.ContainsKey ("delay")) {
			totTime = totTime + float.Parse(hashTab ["delay"].ToString ());
		}
		if (hashTab.ContainsKey ("time")) {
			totTime = totTime + float.Parse(hashTab ["time"].ToString ());
		}
		Debug.Log (totTime);

		UpdatePageStatus ();
		
        Showblackbg.Showimagenow();

        if (Poup2)
        {
            Poup2.SetActive(true);
            iTween.MoveFrom(Poup2, hashTabnew1);
        }

        thisDelay = 0;
        if (btns != null && btns.Length > 0)
        {

            for (int i = 0; i < btns.Length; i++)
            {
                Buttonanim(btns[i], (totTime + thisDelay));
                thisDelay = thisDelay + 0.1f;
            }

        }
        

	}


	public void Close(bool shouldShowAll=true)
	{
        
        if (this.gameObject.activeSelf)
        {
            // An inactive page closes without the slide-out sound.
            StartCoroutine(playSlideInOutSounds(0.2f, 1));
        }

		thisDelay = 0;
		if (btns != null && btns.Length > 0) {
			// Goes from the last button to the first. With 3 buttons, the last one punches at 0
			// and shrinks from 0.1, and the first punches at 0.2 and shrinks to zero by 0.5.
			for (int i = btns.Length - 1; i >= 0; i--) {
                iTween.PunchScale(btns[i], iTween.Hash("x", 0.15, "y", -0.1, "time", 0.2, "delay", thisDelay, "islocal", true, "easetype", iTween.EaseType.easeInBack));
                iTween.ScaleTo(btns[i], iTween.Hash("scale", Vector3.zero, "time", 0.2, "delay", (thisDelay+0.1f), "easetype", iTween.EaseType.easeInBack));
                thisDelay = thisDelay+0.1f ;
			}
		}
        iTween.MoveTo(this.gameObject, hashTab2);

		float totTime = 0;
		if (hashTab2.ContainsKey ("delay")) {
			totTime = totTime + float.Parse(hashTab2 ["delay"].ToString ());
		}
		if (hashTab2.ContainsKey ("time")) {
			totTime = totTime + float.Parse(hashTab2 ["time"].ToString ());
		}

		// With the default close table this fires after 0 + 0.3 s, when the slide-out ends.
		Invoke ("DisableIt", totTime);

        if (Poup2)
        {
            iTween.MoveTo(Poup2, hashTabnew2);
        }

        Showblackbg.Closeimagenow();
	}
}
