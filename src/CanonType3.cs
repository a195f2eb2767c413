/*
 * Runs the player's cannon. When a press is released, it launches a pooled ball and advances a
 * three-slot color queue (current, next, up-next). The queue lives in static fields and is
 * mirrored on three preview renderers. Firing depends on the static isCanonActive flag, which
 * GameController3 switches, and on a per-frame cooldown. Colors come from GameController3.GetColor
 * and materials from its ballMats, so GameController3.obj must be set before Start runs. Power-up
 * pickups overwrite a queue slot with a fixed skin index and set the static currentBallType.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CanonType3 : MonoBehaviour
{
    public GameObject[] canons;

    private Vector3 direction;
    public int addAtIndex;

    public GameController3 myManager;

    /// <summary>
    /// Index into myManager.ballMats of the loaded ball; nextNewBallSkin and UpnextNewBallSkin
    /// queue behind it and move forward one slot per shot.
    /// </summary>
    public static int newBallSkin;
    public static int nextNewBallSkin;
    public static int UpnextNewBallSkin;
    
    public Transform aimPoint;
    public Transform canonGraphic;
    
    RaycastHit hit = new RaycastHit();

    /// <summary>
    /// Lowered by 0.1 on each active Update; a shot needs it at or below 0 and sets it back to 3,
    /// so about 30 frames pass between shots.
    /// </summary>
    float shootDelay = 3f;

    /// <summary>
    /// Checked every Update; false until GameController3.ActivateCanon runs after a group's start
    /// delay.
    /// </summary>
    public static bool isCanonActive;

    /// <summary>
    /// Set on press and read on release, so a press that begins over a blocking collider cancels
    /// the shot wherever it is released.
    /// </summary>
    bool PathClear = true;

    public Transform posToAvoid;
    public Renderer dummyballRenderer;
    public Renderer dummyBallRendNext;
    public Renderer dummyBallRendUpNext;

    public PoolingSystem poolSystem;
    public GameObject dummyBallRef;

    float timeToAdd = 0.5f;

    public GameObject ballEffect;

    public static ballType currentBallType;
   
    public static CanonType3 instance = null;
    public delegate void ballReleased();
    public static event ballReleased ballReleasedEvent;
	void Awake ()
    {
        instance = this;
        // Time.timeScale is forced back to 1 because it is global and carries over from whatever
        // set it earlier.
        isCanonActive = false;
        SkinCanon();
        Time.timeScale = 1;
	}

    void SkinCanon()
    {
        Debug.Log(" SHOW selected Canon " + CanonSelection.selectedCanon);
        foreach (GameObject ob in canons)
        {
            ob.SetActive(false);
        }
        // The up-next preview is hidden for every cannon except index 2.
        dummyBallRendUpNext.GetComponent<Renderer>().enabled = false;
        canons[CanonSelection.selectedCanon].SetActive(true);
        if (CanonSelection.selectedCanon == 2)
        {
            dummyBallRendUpNext.GetComponent<Renderer>().enabled = true;
        }
    }
	
	void Start () {

        myManager = GameController3.obj;

        // The first three colors are drawn from all of the level's colors rather than only those
        // on the track.
        newBallSkin = myManager.GetColor(true);
        dummyballRenderer.material = myManager.ballMats[newBallSkin];

        nextNewBallSkin = myManager.GetColor(true);
        dummyBallRendNext.material = myManager.ballMats[nextNewBallSkin];

        UpnextNewBallSkin = myManager.GetColor(true);
        dummyBallRendUpNext.material = myManager.ballMats[UpnextNewBallSkin];

        poolSystem = PoolingSystem.Instance;

        // Unparented so that rotating the cannon with LookAt does not also move the point it is
        // looking at.
        aimPoint.parent = null;

        currentBallType = ballType.NORMAL;
        ShowBallEffect(false);

        transform.position = GameController3.obj.canonPosition.transform.position;
    }

	// Update is called once per frame
	void Update () {
        // Input is ignored while the cannon is inactive, paused or failed, unless in-game help is
        // showing, which keeps shooting possible.
        if ( (!isCanonActive || GameController3.isGamePause || GameController3.isLevelFail) && !IngameHelp.HelpExists)
        {
            return;
        }

        shootDelay -= 0.1f;
        Mathf.Clamp(shootDelay, 0, 2);
        if (Input.GetMouseButtonDown(0))
        {
            PathClear = true;
            // The ray drops straight down from the press point; a collider whose name contains
            // NoCanon or canon base blocks the shot.
            Ray lRay = new Ray(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.down);
            hit = new RaycastHit();
            if (Physics.Raycast(lRay, out hit, 100f))
            {
                if (hit.collider.name.Contains("NoCanon") || hit.collider.name.Contains("canon base"))
                {
                    PathClear = false;
                }
            }
        }
        if (Input.GetMouseButtonUp(0) && shootDelay <= 0 && PathClear)
        {
            iTween.ScaleTo(canonGraphic.gameObject, iTween.Hash("y", 3.0f, "x",2.5f, "time", 0.5f));
            Vector3 tapPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            tapPoint.y = 0;

            aimPoint.position = tapPoint;
            transform.LookAt(aimPoint);
            Vector3 angles = transform.eulerAngles;
            // Adds a quarter turn of yaw after LookAt, so the final heading is 90 degrees from the
            // direction to aimPoint.
            angles.y += 90;
            transform.eulerAngles = angles;

            direction = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
            direction.y = 0;

            ThrowBallTo(direction);

            // The queue is shifted after timeToAdd seconds; ThrowBallTo has already given the
            // current preview the next color for its slide-in.
            Invoke("PrepareNextBall", timeToAdd);

            shootDelay = 3;
        }
	
	}



    void prepareBall()
    {
    }

    /// <summary>
    /// The ball is spawned at the current preview's position and rotation, and its leftover pooled
    /// velocity is cleared. It is then pushed with 2000 force along its negative up axis, so its
    /// path follows the preview's rotation. Next, the next preview slides into the current slot
    /// (0.5 s) and the up-next preview into the next slot (0.2 s). Listeners are notified, help is
    /// hidden and the shot sound plays.
    /// </summary>
    private void ThrowBallTo(Vector3 targPos)
    {
        GameObject dummyBall = poolSystem.InstantiateAPS("DummyBall", dummyballRenderer.transform.position, dummyballRenderer.transform.rotation);
        dummyBall.GetComponent<Rigidbody>().velocity = Vector3.zero;
        dummyBall.GetComponent<Renderer>().material = myManager.ballMats[newBallSkin];
        dummyBall.GetComponent<Rigidbody>().AddForce(dummyBall.transform.up * -2000);


        iTween.MoveFrom(dummyballRenderer.gameObject, iTween.Hash("position", dummyBallRendNext.transform.localPosition, "time", 0.5, "isLocal", true));
        iTween.MoveFrom(dummyBallRendNext.gameObject, iTween.Hash("position", dummyBallRendUpNext.transform.localPosition, "time", 0.2, "isLocal", true));

        dummyballRenderer.material = myManager.ballMats[nextNewBallSkin];
        ShowBallEffect(false);
        if (ballReleasedEvent != null)
        {
            ballReleasedEvent();
        }

        if (IngameHelp.instance)
        {
            IngameHelp.instance.HideHelp();
        }

        IngameSounds.obj.PlayInGameSound(IngameSounds.canonSound);
    }

    IEnumerator DelayDestroy(GameObject dummyBall)
    {
        yield return new WaitForSeconds(timeToAdd);
        dummyBall.DestroyAPS();
    }

    /// <summary>
    /// Moves each color forward one slot; the new up-next is drawn only from colors still on the
    /// track. A power-up spawns once totalDestoys reaches 12 and no PowerUp exists; totalDestoys
    /// resets with each ball group.
    /// </summary>
    private void PrepareNextBall()
    {
        newBallSkin = nextNewBallSkin;
        dummyballRenderer.material = myManager.ballMats[newBallSkin];

        nextNewBallSkin = UpnextNewBallSkin;
        dummyBallRendNext.material = myManager.ballMats[nextNewBallSkin];

        UpnextNewBallSkin = myManager.GetColor(false);
        dummyBallRendUpNext.material = myManager.ballMats[UpnextNewBallSkin];
        
        if (GameController3.totalDestoys >= 12 && FindObjectOfType<PowerUp>() == null)
        {
            PowerUpsManager.Instance.createPowerUp();
        }
    }


    /// <summary>
    /// When the loaded color is gone from the track, it is replaced by a live color, up-next moves
    /// into next and a fresh up-next is drawn; the next slot itself is not rechecked.
    /// </summary>
    public void ValidateBallColor()
    {
        if (!myManager.checkIsBallValid(newBallSkin))
        {
            newBallSkin = myManager.GetColor(false);
            Debug.Log("now newBallSkin= " + (newBallSkin));

            dummyballRenderer.material = myManager.ballMats[newBallSkin];

            nextNewBallSkin = UpnextNewBallSkin;
            dummyBallRendNext.material = myManager.ballMats[nextNewBallSkin];

            UpnextNewBallSkin = myManager.GetColor(false);
            dummyBallRendUpNext.material = myManager.ballMats[UpnextNewBallSkin];
        }
    }

    #region BALL TYPE
    public enum ballType
    {
        NORMAL,
        COLORBOMB,
        BLAST,
        FREEZ,
        COLORCHANGER,
        BACKPOWER
    }

    /// <summary>
    /// Puts a power-up on the next ball: blast, color and colorChanger give the next slot a fixed
    /// skin index, and blast and color also show the effect. Freeze and back power only change
    /// currentBallType.
    /// </summary>
    public void getBallType(PowerUp powerType)
    {
        if (powerType.thisType == PowerUp.ballType.blast)
        {
            currentBallType = ballType.BLAST;
            nextNewBallSkin = 7;
            ShowBallEffect(true);
        }
        else if (powerType.thisType == PowerUp.ballType.color)
        {
            currentBallType = ballType.COLORBOMB;
            nextNewBallSkin = 6;
            ShowBallEffect(true);
        }
        else if (powerType.thisType == PowerUp.ballType.colorChanger)
        {
            currentBallType = ballType.COLORCHANGER;
            nextNewBallSkin = 9;
        }
        else if (powerType.thisType == PowerUp.ballType.freez)
        {
            currentBallType = ballType.FREEZ;
        }
		else if (powerType.thisType == PowerUp.ballType.backPower)
        {
            currentBallType = ballType.BACKPOWER;
        }

    }

    /// <summary>
    /// Same mapping as getBallType, but applied to the ball already loaded, so the current
    /// preview's material is updated at once.
    /// </summary>
    public void getBallTypeOfBooster(PowerUp powerType)
    {
        if (powerType.thisType == PowerUp.ballType.blast)
        {
            currentBallType = ballType.BLAST;
            newBallSkin = 7;
            ShowBallEffect(true);
        }
        else if (powerType.thisType == PowerUp.ballType.color)
        {
            currentBallType = ballType.COLORBOMB;
            newBallSkin = 6;
            ShowBallEffect(true);
        }
        else if (powerType.thisType == PowerUp.ballType.colorChanger)
        {
            currentBallType = ballType.COLORCHANGER;
            newBallSkin = 9;
        }
        else if (powerType.thisType == PowerUp.ballType.freez)
        {
            currentBallType = ballType.FREEZ;
        }
		else if (powerType.thisType == PowerUp.ballType.backPower)
        {
            currentBallType = ballType.BACKPOWER;
        }

        dummyballRenderer.material = myManager.ballMats[newBallSkin];
    }

    public void ShowBallEffect(bool status)
    {
        ballEffect.SetActive(status);
    }
    #endregion

    #region MAGNETIC 
    /// <summary>
    /// Does nothing when the cannon is already at toPos or an iTween is running on it. Otherwise it
    /// scales to 1.5 over 0.15 s and scaleToNorm scales back over 0.15 s, which together match the
    /// 0.3 s move.
    /// </summary>
    public void MoveMeTo(Vector3 toPos)
    {
        if (toPos == transform.position || GetComponent<iTween>() != null)
        {
            return;
        }

        iTween.Stop(gameObject);
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one * 1.5f, "time", 0.15f, "easeType", "linear", "oncomplete", "scaleToNorm", "oncompletetarget", gameObject));
        iTween.MoveTo(gameObject, iTween.Hash("position", toPos, "time", 0.3f, "easeType", "linear"));
    }

    void scaleToNorm()
    {
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one, "time", 0.15f, "easeType", "linear"));
    }
    #endregion
}
