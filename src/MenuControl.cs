/*
 * Plays the main menu's timed intro. Awake turns this object's child transforms into a path of
 * points. After that, a flock of bird sprites flies along the path, and then a single bird, the
 * sounds, the title and four buttons appear one after another. Awake must run first, because it
 * fills the static patharray that pathAnim and showPath read. Start sets every step with a fixed
 * delay, so changing one delay changes its timing against all the others.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuControl : MonoBehaviour {
	public static MenuControl obj;
	/// <summary>
	/// Static, so each MenuControl's Awake overwrites it with that object's own child positions.
	/// </summary>
	public static Vector3[] patharray;
	public Quaternion[] pointRotations;
	public GameObject pathShowObj;
	public GameObject canonPosition;
	public GameObject birdObj;
	public GameObject[] pathBirdObjs;
	public Sprite [] pathBirds;
    public GameObject btn1;
    public GameObject btn2;
    public GameObject title;
    public GameObject btn3;
    public GameObject btn4;
    float val=2.5f;

	void Awake () {
		obj = this;
		// Both arrays follow the order of the children in the hierarchy, so reordering the
		// children reorders the path.
		pointRotations = new Quaternion[transform.childCount];
		patharray = new Vector3[transform.childCount];
		for (int i=0; i<transform.childCount; i++) {
			
			patharray [i] = transform.GetChild (i).position;
			pointRotations [i] = transform.GetChild (i).rotation;
		}
		// Stays hidden until shootedBird turns it on four seconds after Start.
		birdObj.SetActive (false);
	}
	
	IEnumerator showPath() {
		yield return new WaitForSeconds (UIControls.targetPageStay);
		// Uses five markers: the scene object plus four clones. The alpha loop gives them 0.1,
		// 0.4, 0.7, 1.0 and 0.8, because the step changes from +0.3 to -0.2 once i reaches 2.5.
		GameObject[] pObjs = new GameObject[5];
		pObjs [0] = pathShowObj;
		for (int i=1; i<pObjs.Length; i++) {
			pObjs [i] = Instantiate (pathShowObj);
		}
		float alpVal = 0.1f;
		for (int i=0; i<pObjs.Length; i++) {
			Color clr = pObjs [i].GetComponent<SpriteRenderer> ().material.color;
			clr.a = alpVal;
			pObjs [i].GetComponent<SpriteRenderer> ().material.color = clr;
			if (i < pObjs.Length * 0.5f) {
				alpVal += 0.3f;
			} else {
				alpVal -= 0.2f;
			}
		}

		// The markers move as a sliding window: marker j sits on point i+j. With 10 points, at i=6
		// marker 4 would need point 10, so it is destroyed.
		for (int i=0; i<patharray.Length; i++) {
			for (int j = 0; j < pObjs.Length; j++) {
				if (i + j <= patharray.Length - 1) {
					pObjs [j].transform.position = patharray [i + j];
				} else {
					Destroy (pObjs [j]);
				}
			}
			yield return new WaitForSeconds (0.2f);
		}
		// Marker 0 always has a valid point inside the loop, so the original scene object is
		// removed here.
		Destroy (pObjs [0]);
	}
	
	
	void Start() {
		StartCoroutine (pathAnim ());
		if (gameConfigs.mee) {
			gameConfigs.mee.runActions (gameConfigs.MENU_page, LevelsManager.currentLevel, 0);
		}
		// These calls are invoked by method name as a string, so renaming shootedBird or
		// ButtonScaleLoop stops them silently.
		Invoke ("shootedBird", 4f);
        Invoke("ButtonScaleLoop", 7f);
        SoundManager.obj.PlaySource1Clip(0,3.5f);
        SoundManager.obj.PlaySource2Clip(0, 4f);
        SoundManager.obj.PlaySource3Clip(0, 4.2f);
        SoundManager.obj.PlaySource4Clip(0, 4f);

        iTween.ScaleFrom(title, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "delay", 5.5f));
        iTween.FadeFrom(title, iTween.Hash("a", 0, "time", 0.5f, "delay", 4));
        iTween.ScaleFrom(btn1, iTween.Hash("scale", Vector3.zero, "time", 0.25f, "delay", 6, "easeType", iTween.EaseType.easeOutBack));
        iTween.ScaleFrom(btn2, iTween.Hash("scale", Vector3.zero, "time", 0.25f, "delay", 6.2f, "easeType", iTween.EaseType.easeOutBack));
        iTween.ScaleFrom(btn3, iTween.Hash("scale", Vector3.zero, "time", 0.25f, "delay", 6.5, "easeType", iTween.EaseType.easeOutBack));
        iTween.ScaleFrom(btn4, iTween.Hash("scale", Vector3.zero, "time", 0.25f, "delay", 6.7f, "easeType", iTween.EaseType.easeOutBack));

        Invoke("checkAuthentication", 1f);
	}

    void checkAuthentication()
    {
        // Only the presence of the key is checked, so the authentication request runs once per
        // install.
        if (!PlayerPrefs.HasKey("PlayingForFirstTime"))
        {
            Prime31.PlayGameServices.authenticate();
            PlayerPrefs.SetInt("PlayingForFirstTime", 1);
        }
    }

    void ButtonScaleLoop()
    {
        // Only btn1 pulses. It goes back and forth between its scale and 1.1 on x with no end.
        iTween.ScaleTo(btn1, iTween.Hash("x", 1.1f, "time", 1.5f, "delay", 0.2f,"loopType", iTween.LoopType.pingPong));
    }

    void shootedBird() {
		birdObj.SetActive (true);
		// Over 2 seconds the bird grows from half scale while moving 2 units down and to the left.
		iTween.ScaleFrom (birdObj, iTween.Hash ("x", 0.5, "y", 0.5f, "time", 2, "easeType", iTween.EaseType.linear));
		iTween.MoveBy (birdObj, iTween.Hash ("x", -2, "y", -2, "time", 2, "easeType", iTween.EaseType.linear));
	}

	IEnumerator pathAnim() {
		yield return new WaitForSeconds (2f+0.5f);
		GameObject[] pObjs = new GameObject[10];
		pObjs [0] = pathShowObj;
		// Clones pathBirdObjs[1] to [9], so that array needs at least 10 entries. The scale factor
		// starts at 2.5 and drops by 0.2 per bird, ending at 0.9 for bird 9.
		for (int i=1; i<pObjs.Length; i++) {
			pObjs [i] = Instantiate (pathBirdObjs [i]);
			pObjs [i].SetActive (true);
			pObjs [i].transform.position = patharray [0];
			iTween.MoveTo (pObjs[i],iTween.Hash("Path",patharray,"time",2,"delay",i*0.22f,"easeType",iTween.EaseType.linear));
			iTween.ScaleBy (pObjs[i],iTween.Hash("x",val,"y",val,"time",2,"delay",i*0.22f,"easeType",iTween.EaseType.linear));
			val -= 0.2f;
		}
		// All tweens stop after 2.12 seconds. By then bird 1, which started at 0.22, has flown 1.9
		// of its 2 seconds, and bird 9, which started at 1.98, has flown only 0.14. The flock
		// freezes spread out along the path.
		yield return new WaitForSeconds (2.18f-0.06f);
		for (int i=1; i<pObjs.Length; i++) {
			iTween.Stop (pObjs[i]);
		}
	}
}
