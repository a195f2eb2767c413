/*
 * Controls a level. It reads the ball path from its children into static patharray, animates a
 * path preview, and spawns ball groups. It also supplies ball colors, counts created and destroyed
 * balls, and runs the freeze and reverse power-ups. Each group starts with the cannon off and
 * balls at startSpeed; after startDelay, normalizeSpeed switches to orignialSpeed and turns the
 * cannon on. Every destroyed ball calls postDistroyFun, which starts a new group once the track is
 * empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameController3 : MonoBehaviour
{
    public GameObject Ball;
    public static GameController3 obj;

    public Material[] ballMats;

    public PoolingSystem poolSystem;

	public Quaternion[] pointRotations;
    public GameObject pathShowObj;

    public delegate void AllowToCreate();
    public static event AllowToCreate allowNewEvent;
	
	public GameObject canonPosition;
	
	public static float freezeTime;
    public static int ballNumb;
    public static int totalBalls;
    public static int totalDestoys;

    private int totalColors = 4;

    List<int> clrs;
    public static bool isReadyToFail = false;
    public static bool isLevelFail = false;
    public static bool isLevelComplete = false;
    public static bool isGamePause = false;

    int lastBallClr;

    bool allowOnce = true;
    
	void Awake () {
        obj = this;

        // Static flags are reset here because static values survive a scene reload.
        ResumeGame();
        isLevelFail = false;
        isLevelComplete = false;
        isReadyToFail = false;

        // Child order sets the path order, and each point's rotation is kept alongside it.
        pointRotations = new Quaternion[transform.childCount];
		patharray = new Vector3[transform.childCount];
		for (int i = 0; i < transform.childCount; i++)
		{
            patharray[i] = transform.GetChild(i).position;
            pointRotations[i] = transform.GetChild(i).rotation ;
        }

        
        totalColors = LevelsManager.Instance.levelsDat[LevelsManager.currentLevel].totalColors;
    }

    public static Vector3[] patharray = null;
	
    IEnumerator showPath()
    {
        yield return new WaitForSeconds(UIControls.targetPageStay);

        // A window of 20 markers: the scene's pathShowObj plus 19 clones.
        GameObject[] pObjs = new GameObject[20];
		pObjs[0] = pathShowObj;
		for (int i = 1; i < pObjs.Length; i++)
        {
			pObjs[i] = Instantiate(pathShowObj);
        }

		// Alpha rises 0.09 per marker for the first 10, to 1, then falls 0.1, giving a bright middle
		// with faded ends.
		float alpVal = 0.1f;
		for (int i = 0; i < pObjs.Length; i++)
		{
			Color clr = pObjs[i].GetComponent<SpriteRenderer>().material.color;
			clr.a = alpVal;
			pObjs[i].GetComponent<SpriteRenderer>().material.color = clr;
			
			if(i < pObjs.Length * .5f)
			{
				alpVal += .09f;
			}
			else
			{
				alpVal -= .1f;
			}
			
		}
		
		

		// At step i, marker j sits on patharray[i + j], so the window crawls along the path by one
		// point every 0.03 s. Markers that run past the end are destroyed. Marker 0 is always in
		// range and is removed last.
		for (int i = 0; i < patharray.Length; i++)
        {
			for (int j = 0; j < pObjs.Length; j++)
			{
				if(i + j <= patharray.Length - 1)
				{
					pObjs[j].transform.position = patharray[i + j];
				}
				else
				{
					Destroy(pObjs[j]);
				}
				
			}
           
            yield return new WaitForSeconds(0.03f);
        }

		Destroy(pObjs[0]);
    }
	
	// Use this for initialization
	void Start () {
		
        StartCoroutine(showPath());

        CreateBallGroup(2, LevelsManager.Instance.levelsDat[LevelsManager.currentLevel].startSpeed, LevelsManager.Instance.levelsDat[LevelsManager.currentLevel].startDelay);
    }


    /// <summary>
    /// Each group resets totalDestoys, so the power-up threshold counts per group, and removes any
    /// leftover PowerUp.
    /// </summary>
    void CreateBallGroup(int timeToCreate,float startSpeed,float startDelay)
    {
        DeactivateCanon();

        Invoke("CreateFirstBall", timeToCreate);

        totalDestoys = 0;

        BallController.checkVal = startSpeed;

        Debug.Log("startDelay is " + startDelay);
        Invoke("normalizeSpeed", startDelay);

        if (FindObjectOfType<PowerUp>())
        {
            FindObjectOfType<PowerUp>().gameObject.DestroyAPS();
        }

    }

    void normalizeSpeed()
    {
        BallController.checkVal = LevelsManager.Instance.levelsDat[LevelsManager.currentLevel].orignialSpeed;
        ActivateCanon();
    }
    void CreateFirstBall()
    {
        Debug.Log("CreateFirstBall..");

        ballNumb = 0;

        totalBalls = LevelsManager.Instance.levelsDat[LevelsManager.currentLevel].totalBallsOfSet;

		freezeTime = 5;
		
        GameObject newBC = GameController3.CreateBall();
        newBC.GetComponent<BallController>()._lead = true;
    }


    /// <summary>
    /// Names balls by ballNumb before incrementing it; postDistroyFun lowers ballNumb again, so it
    /// tracks balls that exist.
    /// </summary>
    public static GameObject CreateBall()
    {
		GameObject newBC = Instantiate(obj.Ball);

        newBC.SetActive(true);
        newBC.name = "Ball" + ballNumb;

        ballNumb += 1;

        return newBC;
    }


    public static bool TotalBallsCreated()
    {
        if (ballNumb >= totalBalls)
        {
            return true;
        }
        else
        {
            return false;
        }
    }


    /// <summary>
    /// Collects each distinct bcolor among live balls, in the order the search returns them.
    /// </summary>
    void getAvlColrs()
    {
        clrs = new List<int>();

        BallController[] balls = FindObjectsOfType<BallController>();

        foreach (BallController bc in balls)
        {
            if (!clrs.Contains(bc.bcolor))
            {
                clrs.Add(bc.bcolor);
            }
        }
    }

    public bool checkIsBallValid(int val)
    {
        getAvlColrs();
        if (clrs.Contains(val))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
   
    /// <summary>
    /// With true, it returns a uniform pick in [0, totalColors), for example 0 to 3 for four
    /// colors. With false, it picks among colors on the track and remembers one of them in
    /// lastBallClr, which is returned when the track is empty.
    /// </summary>
    public int GetColor(bool notFromCanon = true)
    {
        if (notFromCanon)
        {
            return Random.Range(0, totalColors);
        }
        else
        {
            getAvlColrs();

            if (clrs.Count > 0)
            {
                lastBallClr = clrs[0];
              
                return clrs[Random.Range(0, clrs.Count)];
            }
            else
            {
                return lastBallClr;
            }
        }

    }

    #region GAME STATUS
    public static void PauseGame()
    {
        isGamePause = true;
	}

    public static void ResumeGame()
    {
		isGamePause = false;
	}
	
	public void _resumeGame()
    {
        ResumeGame();
    }
    #endregion

    #region POWER UPS TYPES
    public static void freezeBalls()
    {
        BallController.isFreeze = true;
        IngameSounds.obj.PlayInGameSound(IngameSounds.freezeEffSound);
    }

    public static void unfreezeBalls()
    {
        BallController.isFreeze = false;
        BallController[] bals = FindObjectsOfType<BallController>();
        foreach(BallController bc in bals)
        {
            bc.UnfreezeMe();
        }
    }

    public void FreezeBalls()
    {
        freezeBalls();
        BallController[] allbcs = FindObjectsOfType<BallController>();
        Debug.Log("--now Freeze Balls");
        foreach (BallController bc in allbcs)
        {
            bc.freezeME();
            
        }

        // UnFreeze unfreezes every ball present when it fires, then restores freezeTime to 5 for
        // the next freeze.
        StartCoroutine(UnFreeze(allbcs));

        GameObject freezeEffect = EffectsController.instance.ShowEffect("FreezeEffect");
        freezeEffect.transform.position = Camera.main.transform.position - new Vector3(0,10,0);
    }

    static IEnumerator UnFreeze(BallController[] allbcs)
    {
        yield return new WaitForSeconds(freezeTime);

        unfreezeBalls();

        freezeTime = 5;
    }

    /// <summary>
    /// Every current ball gets the reverse direction and steps its target index back one. Speed
    /// drops to startSpeed and the cannon is off for _duration seconds. ToNormalDirection then
    /// undoes this for the same balls only.
    /// </summary>
    public void ReversePowerUp(float _duration)
    {
        BallController[] allbcs = FindObjectsOfType<BallController>();
        foreach(BallController bc in allbcs)
        {
            bc._dir = "baackk";
            bc.targetindex--;
        }
        BallController.checkVal = LevelsManager.Instance.levelsDat[LevelsManager.currentLevel].startSpeed;
        DeactivateCanon();
        StartCoroutine(ToNormalDirection(allbcs, _duration));
        IngameSounds.obj.PlayInGameSound(IngameSounds.reversePower);
    }

    IEnumerator ToNormalDirection(BallController[] bls,float _duration)
    {
        yield return new WaitForSeconds(_duration);

        foreach (BallController bc in bls)
        {
            bc._dir = "f";
            bc.targetindex++;
        }

        BallController.checkVal = LevelsManager.Instance.levelsDat[LevelsManager.currentLevel].orignialSpeed;
        ActivateCanon();
    }
    #endregion
    
    /// <summary>
    /// Counts a destroyed ball. When none remain, it either starts a faster group at once or shows
    /// the fail page if the level has failed. allowOnce stops a second group until balls exist
    /// again. For example, startSpeed 2 and startDelay 5 give the new group speed 2.4 and normal
    /// speed after 3 s.
    /// </summary>
    public void postDistroyFun()
    {
        totalDestoys++;
        ballNumb -= 1;

        BallController[] allbcs = FindObjectsOfType<BallController>();

        if (allbcs.Length < 10)
        {
            if (allbcs.Length <= 0 && allowOnce)
            {
                if (!isLevelFail)
                {
                    allowOnce = false;
                    CreateBallGroup(0, LevelsManager.Instance.levelsDat[LevelsManager.currentLevel].startSpeed * 1.2f, LevelsManager.Instance.levelsDat[LevelsManager.currentLevel].startDelay * .6f);
                    Debug.Log("@#@#@#@# CreateBallGroup");
                }
                else
                {
                    UIControls.Instance.ShowLevelFail();
                }
            }
            else if(allbcs.Length > 0 && !allowOnce)
            {
                allowOnce = true;
            }

        }

        WinConditions.CheckTargetCompleteStatus();
    }

    void OnEnable()
    {
        allowNewEvent += CreateFirstBall;
    }

    void OnDisable()
    {
        allowNewEvent -= CreateFirstBall;
    }

    /// <summary>
    /// Sets the static flag CanonType3.Update checks before accepting input.
    /// </summary>
    public static void ActivateCanon()
    {
        CanonType3.isCanonActive = true;
   }

    public static void DeactivateCanon()
    {
        CanonType3.isCanonActive = false;
    }

}
