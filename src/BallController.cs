/*
 * Moves one ball in a chain of balls along the shared path points in GameController3.patharray.
 * Each ball links to the ball ahead (nextball) and the ball behind (prevball). Update picks a mode
 * from _dir: "f" advances toward targetindex, "b" eases toward a computed back point, and any
 * other value reverses along the path. A ball whose _nextcreated is still false spawns a follower
 * at the path start, so the chain grows from the rear. Inserting, matching and destroying balls
 * relink neighbours, push the rear of the chain back one spacing, or roll the front part back. The
 * static checkVal is the per-frame step shared by every ball, and the static isFreeze halts
 * forward motion for all of them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class BallController : MonoBehaviour
{
    /// <summary>
    /// Colour index: it selects the material in GameController3.obj.ballMats, is compared to find
    /// matches, and tints the blast effect.
    /// </summary>
    public int bcolor;
    /// <summary>
    /// nextball is the neighbour further along the path and prevball the one nearer the start;
    /// either is null at an end of the chain.
    /// </summary>
    public Transform nextball, prevball;
    /// <summary>
    /// Index in patharray of the point this ball is heading for; forward movement raises it and
    /// reverse movement lowers it.
    /// </summary>
    public int targetindex = 1;
    /// <summary>
    /// Passed on to prevball when this ball is destroyed while holding it.
    /// </summary>
    public bool _lead = true;
    public Renderer freezeRender, freezeRender2;
    public GameController3 manager;
    /// <summary>
    /// Centre-to-centre spacing of balls, and the distance from the path start that triggers
    /// spawning the next ball.
    /// </summary>
    float radious = 1.2f;
    /// <summary>
    /// "f" means forward, "b" means easing back to tpoint, and any other value (StartMovingBack
    /// uses "ppp") means reversing along the path.
    /// </summary>
    public string _dir = "f";
    /// <summary>
    /// _nextcreated stops this ball from spawning a follower; StartToCheckNextBall makes
    /// MoveForward test the ball ahead for contact and a colour match.
    /// </summary>
    public bool _nextcreated = false, StartToCheckNextBall = false;
    /// <summary>
    /// Set on the ball whose neighbour was removed when it starts a roll back; when its prevball
    /// catches up, the chain turns forward again.
    /// </summary>
    bool backMoveEnable = false;
    public static bool isFreeze = false;
    BallController startFrom;
    Vector3 tpoint;
    /// <summary>
    /// Distance every ball moves per frame, shared by all balls and reset from level speeds when
    /// the direction changes.
    /// </summary>
    public static float checkVal = 0;
    /// <summary>
    /// Path index that GetBackPoint steps back toward.
    /// </summary>
    int _backindex;
    public Renderer myRenderer;

    void Awake()
    {
        InitBall();
    }

    public void AssignNext(Transform next)
    {
        nextball = next;
    }

    public void AssignPrev(Transform prev)
    {
        prevball = prev;
    }

    void InitBall()
    {
        // A new ball always starts on the first path point, with a colour from the controller and
        // the matching material.
        transform.position = GameController3.patharray[0];
        bcolor = GameController3.obj.GetColor(true);
        SetSkin();
    }

    /// <summary>
    /// The ball steps checkVal straight toward its target point only while the ball behind is
    /// within 1.05 spacings, so a lagging follower holds up everything ahead of it.
    /// </summary>
    void MoveForward()
    {
        if (isPrevballCloseEnough())
        {
            transform.position += (GameController3.patharray[targetindex] - transform.position).normalized * checkVal;
            // The slerp factor scales with speed: at checkVal 0.05 it is deltaTime * 3.
            transform.rotation = Quaternion.Slerp(transform.rotation, GameController3.obj.pointRotations[targetindex], Time.deltaTime * (checkVal * 60));
            CheckIndex();
        }

        if (StartToCheckNextBall)
        {
            isNextballCloseEnough();
        }
    }

    void MoveBackwards()
    {
        // The gap has closed once the ball behind is back in contact: this ball and every ball
        // ahead turn forward and the cannon is re-enabled.
        if (backMoveEnable)
            if (isPrevballCloseEnough())
            {
                changeDirToForward();

                targetindex++;
                backMoveEnable = false;
                GameController3.ActivateCanon();
                return;
            }

        // A ball that reverses past the first point is removed without effect or score.
        if (targetindex <= 0)
        {
            DestroyThisBall(true);
            return;
        }
        transform.position -= (transform.position - GameController3.patharray[targetindex]).normalized * checkVal;
        transform.rotation = Quaternion.Slerp(transform.rotation, GameController3.obj.pointRotations[targetindex], Time.deltaTime * (checkVal * 60));
        // On arriving within one step of its target, the ball aims one point further back toward
        // the start.
        if (Vector3.Distance(transform.position, GameController3.patharray[targetindex]) <= checkVal)
        {
            if (targetindex < GameController3.patharray.Length - 1)
                targetindex--;
            else
            {
                DestroyThisBall(true);
            }
        }
    }


    /// <summary>
    /// Spawns a follower once this ball is more than one spacing from the start and the level total
    /// is not reached. The new ball becomes prevball, aims at point 1 and is not lead. If that
    /// spawn reaches the total, the new ball is marked so it spawns nothing more.
    /// </summary>
    public void CheckForNext()
    {
        if (Vector3.Distance(GameController3.patharray[0], transform.position) > radious && !GameController3.TotalBallsCreated())
        {
            _nextcreated = true;
            GameObject gob = GameController3.CreateBall();
            if (GameController3.TotalBallsCreated())
                gob.GetComponent<BallController>()._nextcreated = true;
            gob.GetComponent<BallController>().AssignNext(transform);
            AssignPrev(gob.transform);
            gob.GetComponent<BallController>().targetindex = 1;
            gob.GetComponent<BallController>()._lead = false;
        }
    }

    /// <summary>
    /// Advances the target on arrival. At the last path point the chain has reached the end: if
    /// failing is allowed, the ball is removed and the level fails; otherwise the game pauses and
    /// an alert is shown.
    /// </summary>
    void CheckIndex()
    {
        if (Vector3.Distance(transform.position, GameController3.patharray[targetindex]) <= checkVal)
        {
            if (targetindex < GameController3.patharray.Length - 1)
                targetindex++;
            else
            {
                if (GameController3.isReadyToFail)
                {
                    DestroyThisBall(true);
                    // Because checkVal is shared, every remaining ball now moves at 1.2 times the
                    // level start speed.
                    checkVal = LevelsManager.Instance.levelsDat[LevelsManager.currentLevel].startSpeed * 1.2f;
                    GameController3.isLevelFail = true;

                }
                else
                {
                    GameController3.PauseGame(); LFAlert.obj.gameObject.SetActive(true); IngameSounds.obj.PlayInGameSound(IngameSounds.failMsgAlert);

                }
            }
        }
    }

    void LFContinue()
    {

    }

    void OnMouseDown()
    {

        Debug.Log("addBall at " + name);
    }

    /// <summary>
    /// Handles a cannon shot hitting this ball, according to the cannon's current ball type. A
    /// normal ball is inserted ahead when _addAt contains "Front" and behind otherwise, but only
    /// when newBallSkin is below 6. The colour bomb and blast types reset the type to NORMAL; FREEZ
    /// and COLORCHANGER do nothing here. In every case the cannon colour is revalidated and Resume
    /// runs after 2 seconds.
    /// </summary>
    public void AddBallHere(string _addAt)
    {
        if (CanonType3.currentBallType == CanonType3.ballType.NORMAL)
        {
            if (_addAt.Contains("Front"))
            { if (CanonType3.newBallSkin < 6) { AddFrontSide(); } IngameSounds.obj.PlayBirdSound(bcolor); }
            else
            { if (CanonType3.newBallSkin < 6) AddBackSide(); IngameSounds.obj.PlayBirdSound(bcolor); }
        }
        else if (CanonType3.currentBallType == CanonType3.ballType.COLORBOMB)
        {
            ColorBombCheck(this);
            CanonType3.currentBallType = CanonType3.ballType.NORMAL;
        }
        else if (CanonType3.currentBallType == CanonType3.ballType.FREEZ)
        {

        }
        else if (CanonType3.currentBallType == CanonType3.ballType.BLAST)
        {
            BombBlast(this);
            GameObject tBlast = EffectsController.instance.ShowEffect("Blast");
            tBlast.transform.position = transform.position;
            CanonType3.currentBallType = CanonType3.ballType.NORMAL;
        }
        else if (CanonType3.currentBallType == CanonType3.ballType.COLORCHANGER)
        {

        }
        CanonType3.instance.ValidateBallColor();
        Invoke("Resume", 2f);
    }

    /// <summary>
    /// Resumes only when the pause popup is not showing, so a player pause is kept.
    /// </summary>
    void Resume()
    {
        if (!PausePop.obj.gameObject.activeSelf)
        {
            GameController3.ResumeGame();
        }
    }


    /// <summary>
    /// Inserts the fired ball between this ball and its prevball.
    /// </summary>
    void AddBackSide()
    {

        GameObject gob = GameController3.CreateBall();
        gob.GetComponent<BallController>().AssignNext(transform);
        gob.GetComponent<BallController>()._nextcreated = true;
        gob.GetComponent<BallController>()._lead = false;
        gob.GetComponent<BallController>().bcolor = CanonType3.newBallSkin; gob.GetComponent<BallController>().SetSkin();

        // The new ball takes this ball's place and index, then MoveStepBack pushes it and every
        // ball behind it back one spacing before the old prevball is relinked.
        if (prevball)
        {
            gob.transform.position = transform.position;
            gob.transform.rotation = transform.rotation;
            gob.GetComponent<BallController>().targetindex = targetindex;
            gob.GetComponent<BallController>().AssignPrev(prevball);

            gob.GetComponent<BallController>().MoveStepBack();


            prevball.GetComponent<BallController>().AssignNext(gob.transform);
        }
        else
        {
            if (nextball)
            {
                // With no bird behind, the new bird is placed two path points behind the bird
                // ahead, or on the first point when that is nearer than two points to the start.
                gob.GetComponent<BallController>().targetindex = Mathf.Max(nextball.GetComponent<BallController>().targetindex - 2, 0);
                gob.transform.position = GameController3.patharray[gob.GetComponent<BallController>().targetindex];
                gob.transform.rotation = nextball.transform.rotation;

                gob.GetComponent<BallController>().MoveStepBack();
            }
            else
            {
                gob.GetComponent<BallController>().targetindex = Mathf.Max(targetindex - 2, 0);
                gob.transform.position = GameController3.patharray[gob.GetComponent<BallController>().targetindex];
            }
            gob.transform.rotation = transform.rotation;
        }
        AssignPrev(gob.transform);
        // When not frozen, matching waits for contact through isNextballCloseEnough. If the new
        // ball matches the ball behind, that ball does the watching; otherwise the new ball does.
        // While frozen nothing moves, so CheckMatch runs directly after its delay.
        if (!isFreeze)
        {
            if (gob.GetComponent<BallController>().prevball && gob.GetComponent<BallController>().bcolor == gob.GetComponent<BallController>().prevball.GetComponent<BallController>().bcolor)
                gob.GetComponent<BallController>().prevball.GetComponent<BallController>().StartToCheckNextBall = true;
            else
                gob.GetComponent<BallController>().StartToCheckNextBall = true;
        }
        else
        {
            StartCoroutine(CheckMatch(gob.GetComponent<BallController>()));
        }

    }




    /// <summary>
    /// Takes the first ball found without a prevball as the rear of the chain and steps it back
    /// along with the chain.
    /// </summary>
    void findLastBallAndMove()
    {
        var Allballs = FindObjectsOfType<BallController>();
        BallController lastball = null;

        foreach (BallController ball in Allballs)
        {
            if (ball.prevball == null)
            {
                lastball = ball;
                break;
            }
        }

        lastball.MoveStepBack();
    }

    /// <summary>
    /// Inserts the fired ball ahead of this ball. The new ball takes this ball's place and index.
    /// This ball moves to its prevball's place while that ball and every ball behind it step back
    /// one spacing. With no prevball, this ball goes two points behind the ball ahead, or to point
    /// 0.
    /// </summary>
    void AddFrontSide()
    {
        GameObject gob = GameController3.CreateBall();

        gob.transform.position = this.transform.position;
        gob.transform.rotation = this.transform.rotation;
        gob.GetComponent<BallController>().targetindex = this.targetindex;

        gob.GetComponent<BallController>()._nextcreated = true;
        gob.GetComponent<BallController>()._lead = false;
        gob.GetComponent<BallController>().bcolor = CanonType3.newBallSkin; gob.GetComponent<BallController>().SetSkin();

        gob.GetComponent<BallController>().AssignPrev(transform);

        if (nextball)
        {
            gob.GetComponent<BallController>().AssignNext(nextball);
            nextball.GetComponent<BallController>().AssignPrev(gob.transform);
        }
        else
        {

        }

        if (prevball)
        {
            transform.position = prevball.transform.position;
            transform.rotation = prevball.transform.rotation;
            targetindex = prevball.GetComponent<BallController>().targetindex;
            prevball.GetComponent<BallController>().MoveStepBack();


        }
        else
        {
            if (nextball)
            {
                targetindex = Mathf.Max(nextball.GetComponent<BallController>().targetindex - 2, 0);
                transform.position = GameController3.patharray[targetindex];
                transform.rotation = nextball.transform.rotation;
                MoveStepBack();
            }
            else
            {
                targetindex = Mathf.Max(targetindex - 2, 0);
                transform.position = GameController3.patharray[targetindex];
            }
        }

        AssignNext(gob.transform);
        // The match check uses the new ball's colour and runs after CheckMatch's 0.2 second delay.
        StartCoroutine(CheckMatch(gob.GetComponent<BallController>()));
    }

    /// <summary>
    /// After 0.2 seconds, collects bc plus the unbroken runs of its colour behind it and then ahead
    /// of it. Example: bc is colour 2, the balls behind are 2, 2, 5 and the balls ahead are 2, 3;
    /// the list is bc, two behind and one ahead, four in all, so they fly off. With checkCombo, 100
    /// points are added and a combo effect appears 8 units above the first listed ball.
    /// </summary>
    IEnumerator CheckMatch(BallController bc, bool checkCombo = false)
    {
        yield return new WaitForSeconds(0.2f);
        bool stopCheckingToLeft = false;
        bool stopCheckingToRight = false;
        BallController myBall = bc;
        List<BallController> matchedBlList = new List<BallController>();
        matchedBlList.Add(myBall);
        // Each walk stops at the first different colour or at the end of the chain.
        if (bc.prevball)
        {
            BallController ballToCheck = bc.prevball.GetComponent<BallController>();
            while (!stopCheckingToLeft)
            {
                if (myBall.bcolor == ballToCheck.bcolor)
                {
                    matchedBlList.Add(ballToCheck);
                    if (ballToCheck.prevball)
                        ballToCheck = ballToCheck.prevball.GetComponent<BallController>();
                    else
                        break;
                }
                else
                {
                    stopCheckingToLeft = true;
                    break;
                }
            }
        }

        if (bc.nextball)
        {
            BallController ballToCheck = bc.nextball.GetComponent<BallController>();
            while (!stopCheckingToRight)
            {
                if (myBall.bcolor == ballToCheck.bcolor)
                {
                    matchedBlList.Add(ballToCheck);
                    if (ballToCheck.nextball)
                        ballToCheck = ballToCheck.nextball.GetComponent<BallController>();
                    else
                        break;
                }
                else
                {
                    stopCheckingToRight = true;
                    break;
                }
            }
        }


        // Fewer than three same-coloured balls in a row leaves the chain as it is.
        if (matchedBlList.Count >= 3)
        {
            EffectsController.instance.ApplyFlyBirdsEffectTo(matchedBlList);
            if (checkCombo)
            {
                WinConditions.AddScore(100);
                GameObject gob = EffectsController.instance.ShowEffect("Combo");
                gob.transform.position = matchedBlList[0].transform.position + gob.transform.up * 8f;
            }
            CanonType3.instance.ValidateBallColor();
            IngameSounds.obj.PlayInGameSound(IngameSounds.matchSound);
        }
    }



    /// <summary>
    /// Pauses the game, then walks the whole chain both ways, skipping balls of another colour
    /// instead of stopping. It gathers every ball in the chain with bc's colour, including bc, and
    /// removes each one through ApplyColorBomb.
    /// </summary>
    void ColorBombCheck(BallController bc)
    {
        GameController3.PauseGame();
        bool stopCheckingToLeft = false;
        bool stopCheckingToRight = false;
        BallController myBall = bc;
        List<BallController> matchedBlList = new List<BallController>();
        matchedBlList.Add(myBall);
        if (bc.prevball)
        {
            BallController ballToCheck = bc.prevball.GetComponent<BallController>();
            while (!stopCheckingToLeft)
            {
                if (myBall.bcolor == ballToCheck.bcolor)
                {
                    matchedBlList.Add(ballToCheck);
                    if (ballToCheck.prevball)
                        ballToCheck = ballToCheck.prevball.GetComponent<BallController>();
                    else
                    {
                        stopCheckingToLeft = true;
                        break;
                    }

                }
                else
                {
                    if (ballToCheck.prevball)
                        ballToCheck = ballToCheck.prevball.GetComponent<BallController>();
                    else
                    {
                        stopCheckingToLeft = true;
                        break;
                    }

                }
            }
        }

        if (bc.nextball)
        {
            BallController ballToCheck = bc.nextball.GetComponent<BallController>();
            while (!stopCheckingToRight)
            {
                if (myBall.bcolor == ballToCheck.bcolor)
                {
                    matchedBlList.Add(ballToCheck);
                    if (ballToCheck.nextball)
                        ballToCheck = ballToCheck.nextball.GetComponent<BallController>();
                    else
                    {
                        stopCheckingToRight = true;
                        break;
                    }
                }
                else
                {
                    if (ballToCheck.nextball)
                        ballToCheck = ballToCheck.nextball.GetComponent<BallController>();
                    else
                    {
                        stopCheckingToRight = true;
                        break;
                    }

                }
            }
        }

        Debug.Log("list matched left side " + matchedBlList.Count);
        foreach (BallController _ball in matchedBlList)
        {
            _ball.ApplyColorBomb();
        }
        EffectsController.instance.ApplyFlyBirdsEffectTo(matchedBlList);
        CanonType3.instance.ValidateBallColor();

    }

    /// <summary>
    /// Sends a pooled star effect from (-8, 0, 0) to this ball over 0.5 seconds, schedules the game
    /// to resume after 1 second, then destroys the ball with scoring.
    /// </summary>
    void ApplyColorBomb()
    {

        GameObject gob = PoolingSystem.Instance.InstantiateAPS("StarsEffect", new Vector3(-8, 0, 0), Quaternion.identity);
        iTween.MoveTo(gob, iTween.Hash("position", transform.position, "time", 0.5f));
        
        GameController3.obj.Invoke("_resumeGame", 1.0f);
        IngameSounds.obj.PlayInGameSound(IngameSounds.fivePower);

        DestroyThisBall(false);
    }


    /// <summary>
    /// Collects the hit ball and up to two neighbours on each side, at most five, whatever their
    /// colour.
    /// </summary>
    void BombBlast(BallController bc)
    {
        BallController myBall = bc;
        List<BallController> matchedBlList = new List<BallController>();
        matchedBlList.Add(myBall);
        if (bc.nextball)
        {
            matchedBlList.Add(bc.nextball.gameObject.GetComponent<BallController>());
            if (bc.nextball.gameObject.GetComponent<BallController>().nextball)
            {
                matchedBlList.Add(bc.nextball.gameObject.GetComponent<BallController>().nextball.gameObject.GetComponent<BallController>());
            }
        }
        if (bc.prevball)
        {
            matchedBlList.Add(bc.prevball.gameObject.GetComponent<BallController>());
            if (bc.prevball.gameObject.GetComponent<BallController>().prevball)
            {
                matchedBlList.Add(bc.prevball.gameObject.GetComponent<BallController>().prevball.gameObject.GetComponent<BallController>());
            }
        }
        EffectsController.instance.ApplyFlyBirdsEffectTo(matchedBlList);
        CanonType3.instance.ValidateBallColor();
    }

    void playBalls() { GameController3.unfreezeBalls(); }

    /// <summary>
    /// Computes tpoint one spacing back along the path and switches to "b", so Update eases the
    /// ball there, then repeats for prevball. The whole rear of the chain therefore shifts at once.
    /// A rear ball already at index 0 is destroyed with effect and score.
    /// </summary>
    public void MoveStepBack()
    {
        _backindex = targetindex - 1;
        tpoint = GetBackPoint();
        _dir = "b";
        if (prevball == null)
        {
            if (targetindex > 0)
            {
            }
            else
                DestroyThisBall();
            return;
        }

        prevball.GetComponent<BallController>().MoveStepBack();
    }

    /// <summary>
    /// Places the ball one spacing back from its current target point; GetBackPoint2 may lower
    /// targetindex.
    /// </summary>
    void MoveToPrevBallPos()
    {
        Debug.Log("backIndex=" + _backindex + " myTargPos" + GetBackPoint2(targetindex) + " -- " + prevball.transform.position);
        transform.position = GetBackPoint2(targetindex);
    }

    /// <summary>
    /// Unlinks this ball by joining prevball and nextball, and passes the lead to prevball if this
    /// ball held it. prevball starts watching for contact with the ball ahead.
    /// </summary>
    public void DestroyThisBall(bool isFinishPoint = false)
    {
        if (prevball)
        {
            if (_lead)
                prevball.GetComponent<BallController>()._lead = true;
            //mark prev as lead instead if you are the lead!

            prevball.GetComponent<BallController>().AssignNext(nextball);
            prevball.GetComponent<BallController>().StartToCheckNextBall = true;
        }
        if (nextball)
        {
            nextball.GetComponent<BallController>().AssignPrev(prevball);
            // If the two balls now side by side share a colour and no colour bomb is active, the
            // ball ahead starts rolling back after 0.2 seconds, carrying backMoveEnable, so the
            // front part closes the gap.
            if (prevball && nextball.GetComponent<BallController>().bcolor == prevball.GetComponent<BallController>().bcolor && CanonType3.currentBallType != CanonType3.ballType.COLORBOMB)
            {
                CancelInvoke("NotifyToMoveBack");
                backMoveEnable = false;
                nextball.GetComponent<BallController>().Invoke("NotifyToMoveBack", 0.2f);
                nextball.GetComponent<BallController>().backMoveEnable = true;
            }
        }
        // Only removals that are not at the path ends show a blast in the ball's colour, count
        // toward the colour target and add 20 points.
        if (!isFinishPoint)
        {
            GameObject tblast = EffectsController.instance.ShowEffect("SmallBlast");
            tblast.transform.position = transform.position;
            tblast.GetComponent<BlastEffect>().SetMaterial(bcolor);
            WinConditions.decreaseTarget(bcolor);
            WinConditions.AddScore(20);
        }
        GameController3.obj.Invoke("postDistroyFun", 0.5f);
        Destroy(gameObject);
    }

    public void NotifyToMoveBack()
    {
        StartMovingBack();
    }

    /// <summary>
    /// Switches to the reversing mode, aims one point back, disables the cannon and sets the shared
    /// speed to half the start speed. It then recurses through nextball so every ball ahead
    /// reverses too.
    /// </summary>
    void StartMovingBack()
    {
        _dir = "ppp";
        targetindex--;

        GameController3.DeactivateCanon();
        checkVal = LevelsManager.Instance.levelsDat[LevelsManager.currentLevel].startSpeed * .5f;
        if (nextball != null)
        {

            nextball.GetComponent<BallController>().StartMovingBack();
        }
    }

    /// <summary>
    /// Restores forward mode and the level's original speed on this ball and every ball ahead of
    /// it.
    /// </summary>
    public void changeDirToForward()
    {
        _dir = "f";

        targetindex++;

        checkVal = LevelsManager.Instance.levelsDat[LevelsManager.currentLevel].orignialSpeed;
        if (nextball == null)
        {
            return;
        }
        nextball.GetComponent<BallController>().changeDirToForward();
    }

    /// <summary>
    /// Finds a lead ball's prevball (the last lead found wins) and re-spaces the chain backward
    /// from there with Adjust.
    /// </summary>
    void AdjustBallDistances(float dist)
    {
        var allBalls = FindObjectsOfType<BallController>();
        foreach (BallController ball in allBalls)
        {
            if (ball._lead)
            {
                startFrom = ball.prevball.GetComponent<BallController>();
            }
        }
        Debug.Log(" start with ball" + startFrom.name);
        startFrom.GetComponent<BallController>().Adjust();
    }

    /// <summary>
    /// Pauses the game, snaps the ball onto nextball's position and then one spacing back along the
    /// path, and recurses to prevball. The rear ball resumes the game.
    /// </summary>
    void Adjust()
    {
        GameController3.PauseGame();
        float dif = Vector3.Distance(transform.position, nextball.transform.position);
        transform.position = nextball.position;
        _backindex = targetindex - 1;
        tpoint = GetBackPoint();
        transform.position = tpoint;
        if (dif < radious)
        {
        }

        if (prevball)
        {
            prevball.GetComponent<BallController>().Adjust();
        }
        else
        {
            GameController3.ResumeGame();
        }
    }

    /// <summary>
    /// Halves the remaining distance to tpoint each frame; a gap of 1.2 falls below 0.01 after
    /// seven frames (1.2 / 128 ≈ 0.0094), and then the ball returns to forward mode.
    /// </summary>
    void MoveBack()
    {
        transform.position = Vector3.Lerp(transform.position, tpoint, .5f);

        if (Vector3.Distance(transform.position, tpoint) <= 0.01f)
        {
            _dir = "f";

            if (prevball == null)
            {

            }
        }

    }
    /// <summary>
    /// Finds the point one spacing behind the ball along the path, crossing at most one path point.
    /// Within one spacing of patharray[_backindex] at distance d, the rest (1.2 - d) continues from
    /// that point toward the previous one, and both indices step down. For example, d = 0.5 leaves
    /// 0.7 past the point. Otherwise the result is 1.2 straight toward the point.
    /// </summary>
    Vector3 GetBackPoint()
    {
        Vector3 pos = GameController3.patharray[0];
        // A negative index, or a step back past the first point, returns the first point.
        if (_backindex < 0) return pos;
        if (Vector3.Distance(transform.position, GameController3.patharray[_backindex]) <= radious)
        {
            float remdist = Vector3.Distance(transform.position, GameController3.patharray[_backindex]);
            float requiredist = radious - remdist;
            // At index 0 with the point in reach, the result stays the first path point.
            if (_backindex > 0)
            {
                pos = GameController3.patharray[_backindex] + (GameController3.patharray[_backindex - 1] - GameController3.patharray[_backindex]).normalized * requiredist;
                _backindex = _backindex - 1;
                targetindex--;
            }

        }
        else
        {
            pos = transform.position + (GameController3.patharray[_backindex] - transform.position).normalized * radious;
        }
        return pos;
    }
    /// <summary>
    /// Same calculation as GetBackPoint for a given index, except that only targetindex is lowered.
    /// </summary>
    Vector3 GetBackPoint2(int _backInd)
    {
        Vector3 pos = GameController3.patharray[0];
        if (_backInd < 0) return pos;
        if (Vector3.Distance(transform.position, GameController3.patharray[_backInd]) <= radious)
        {
            float remdist = Vector3.Distance(transform.position, GameController3.patharray[_backInd]);
            float requiredist = radious - remdist;
            if (_backInd > 0)
            {
                pos = GameController3.patharray[_backInd] + (GameController3.patharray[_backInd - 1] - GameController3.patharray[_backInd]).normalized * requiredist;
                _backInd = _backInd - 1;
                targetindex--;
            }

        }
        else
        {
            pos = transform.position + (GameController3.patharray[_backInd] - transform.position).normalized * radious;
        }
        return pos;
    }
    /// <summary>
    /// Forward motion and spawning stop while frozen, paused, after level completion, or while the
    /// fail screen is active; the back modes still run in those states.
    /// </summary>
    void Update()
    {
        if (_dir == "f")
        {
            if (isFreeze)
                return;
            if (GameController3.isGamePause || GameController3.isLevelComplete || LevelFail.obj.isActiveAndEnabled)
            {
                return;
            }
            MoveForward();
            if (!_nextcreated)
                CheckForNext();
        }
        else if (_dir == "b")
        {
            MoveBack();
        }
        else
        {

            MoveBackwards();
        }

    }

    /// <summary>
    /// True when there is no ball behind, or when it is within 1.26 units (1.05 spacings).
    /// </summary>
    bool isPrevballCloseEnough()
    {
        if (prevball && Vector3.Distance(transform.position, prevball.transform.position) > (radious * 1.05f))
        {
            return false;
        }
        return true;
    }


    /// <summary>
    /// False while the ball ahead is more than 1.26 units away. On contact, a match with its colour
    /// starts a combo match check, and the flag is cleared so the check happens once.
    /// </summary>
    bool isNextballCloseEnough()
    {
        if (nextball && Vector3.Distance(transform.position, nextball.transform.position) > (radious * 1.05f))
        {
            return false;
        }

        if (nextball && bcolor == nextball.GetComponent<BallController>().bcolor)
        {
            StartCoroutine(CheckMatch(this, true));
        }
        StartToCheckNextBall = false;
        return true;
    }


    public void SetSkin()
    {
        // A ball created or recoloured while freeze is active gets the freeze overlay at once.
        myRenderer.material = GameController3.obj.ballMats[bcolor];
        if (isFreeze)
            freezeME();
    }

    /// <summary>
    /// Shows the freeze overlay fully opaque white and fades its alpha to 0 over the freeze time;
    /// stopping any running tween first restarts the fade.
    /// </summary>
    public void freezeME()
    {
        float tf = GameController3.freezeTime;
        Color tclr = Color.white;
        tclr.a = 1;
        freezeRender.gameObject.SetActive(true);
        freezeRender.material.color = tclr;
        freezeRender2.material.color = tclr;
        iTween.Stop(freezeRender.gameObject);
        iTween.FadeTo(freezeRender.gameObject, iTween.Hash("a", 0, "time", tf));
    }
    public void UnfreezeMe()
    {
        freezeRender.gameObject.SetActive(false);
    }

}
