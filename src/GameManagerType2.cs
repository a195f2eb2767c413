/*
 * Runs the slot-based chain. At start it samples the path through the wayPointsContainer children
 * at totalPoints even steps into the static ballPoses and ballRotations. ballsFilledArray holds a
 * parallel 0/1 flag per slot marking occupied slots. ballsArray holds the balls in chain order
 * with ballIndex equal to list position, and myPathIndex falls along the list, so ball 0 is
 * furthest along. Shots from CanonType2 and contacts reported by the main ball pause all balls,
 * edit the list and flags, and remove runs of three or more same-coloured neighbours. They then
 * pick a new main ball and resume.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
public class GameManagerType2 : MonoBehaviour
{

  public PoolingSystem poolSystem;

  public Transform point;
  public BallControlType2 blc;

  public static GameManagerType2 Instance;

  Vector3[] waypoints;
  Transform[] points;

  /// <summary>
  /// Static so BallControlType2 and CanonType2 read it directly; it is filled in Start, so balls
  /// must not update before then.
  /// </summary>
  public static Vector3[] ballPoses;
  public static Quaternion[] ballRotations;

  public GameObject wayPointsContainer;
  public GameObject ballsPointsContainer;

  public Material[] ballMats;

  BallControlType2 bll;
  public List<GameObject> ballPoints = new List<GameObject>();
  public List<BallControlType2> ballsArray = new List<BallControlType2>();
  /// <summary>
  /// One flag per slot, indexed by slot: 1 occupied, 0 empty.
  /// </summary>
  public List<int> ballsFilledArray = new List<int>();

  int totalPoints = 100;
  float duration = 1f;
  int totalColors = 4;

  Tween thisTween;

  public PathType pathType = PathType.CatmullRom;

  void Awake()
  {
    Instance = this;
  }

  void Start()
  {
    poolSystem = PoolingSystem.Instance;
    CreateWayPoints();
    CreateBallPoints();

    StartCoroutine(createBalls(20, .2f));
  }

  private void CreateBallPoints()
  {
    float createPercentile = 0f;
    int pointIndex = 0;
    ballPoses = new Vector3[totalPoints + 1];
    ballRotations = new Quaternion[totalPoints + 1];

    while (createPercentile < duration)
    {
      Transform ballPoint = Instantiate(point);  //createPoint at interval
      // Each point gets its own linear path tween, jumped with DOGoto to the sampled fraction;
      // SetLookAt turns it along the path so its rotation can be copied.
      thisTween = ballPoint.DOLocalPath(waypoints, duration, pathType, PathMode.Full3D, 10).SetOptions(false).SetLookAt(.001f);
      thisTween.SetEase(Ease.Linear);
      // The step of duration / totalPoints (0.01 with the defaults) is added before sampling, so
      // the first slot sits at 1% of the path rather than its start.
      createPercentile += duration / totalPoints;
      ballPoint.DOGoto(createPercentile);
      ballPoses[pointIndex] = ballPoint.position;
      ballPoints.Add(ballPoint.gameObject);
      ballRotations[pointIndex] = ballPoint.rotation;

      ballPoint.parent = ballsPointsContainer.transform;

      ballPoint.name = "ballPoint" + pointIndex;
      pointIndex++;

      ballsFilledArray.Add(0);
    }


  }

  IEnumerator createBalls(int total, float delay)
  {
    yield return new WaitForSeconds(delay);
    int i = total;
    while (i > 0)
    {
      GameObject bObj = poolSystem.InstantiateAPS("Ball");
      BallControlType2 bll = bObj.GetComponent<BallControlType2>();
      // Ball i - 1 goes on slot i - 1, so with total 20 the list runs from slot 19 at the front
      // down to slot 0 at the tail.
      bll.transform.position = ballPoses[i - 1];
      bll.gameObject.SetActive(true);
      bll.myPathIndex = i - 1;
      bll.transform.name = "ball" + (total - i);
      ballsArray.Add(bll);
      bll.canUpdate = true;
      bll.colorIndex = GetColor();
      bll.SetSkin();
      ballsFilledArray[i - 1] = 1;



      i--;
    }
    ballsFilledArray[0] = 1;
    yield return new WaitForSeconds(.01f);
    AssignIndexesInOrder();
  }




  public void removeAndResetAt(int val)
  {

    stopAllBalls();
    ballsArray[val].gameObject.DestroyAPS();
    ballsArray.RemoveAt(val);
    AssignIndexesInOrder();
    playAllBalls();
  }

  public void AssignIndexesInOrder()
  {
    for (int a = 0; a < ballsArray.Count; a++)
    {
      ballsArray[a].ballIndex = a;
      ballsArray[a].name = "ball" + a;
    }
  }


  /// <summary>
  /// Moves the ball at list index i and every ball behind it one slot forward; only myPathIndex
  /// changes, and updateT2 moves the transforms.
  /// </summary>
  public void IncreaseBallIndexesFrom(int i)
  {
    for (int a = i; a < ballsArray.Count; a++)
    {
      ballsArray[a].myPathIndex++;
    }
  }

  public void DecreaseBallIndexesFrom(int i)
  {
    for (int a = i; a < ballsArray.Count; a++)
    {
      ballsArray[a].myPathIndex--;
    }
  }

  private void CreateWayPoints()
  {
    points = new Transform[wayPointsContainer.transform.childCount];
    for (int a = 0; a < wayPointsContainer.transform.childCount; a++)
    {
      points[a] = wayPointsContainer.transform.GetChild(a);
    }
    waypoints = new Vector3[points.Length];
    for (int a = 0; a < points.Length; a++)
    {
      waypoints[a] = points[a].position;
    }
  }



  public void addNewBallAtIndex(int i)
  {
    stopAllBalls();
    if (CanonType2.currentBallType == CanonType2.ballType.color)
    {
      CanonType2.currentBallType = CanonType2.ballType.normal;
      PerformColorPower(i);
      AssignIndexesInOrder();
      resetIndexesAndNames();
      updateMainBallIndex();
      playAllBalls();
      return;
    }
    // With the tail on slot 0 there is no slot behind it, so the chain first moves forward one slot.
    if (ballsArray[ballsArray.Count - 1].myPathIndex == 0)
    {
      IncreaseBallIndexesFrom(0);
      ballsFilledArray[ballsArray[0].myPathIndex] = 1;
    }
    GameObject ball = poolSystem.InstantiateAPS("Ball");
    bll = ball.GetComponent<BallControlType2>();
    // The new ball takes the slot of the ball at i; Insert pushes that ball to i + 1, and
    // AdjustBallsArrayFrom moves it and all later balls back one slot. Example: balls at i and i +
    // 1 on slots 10 and 9 end up on 9 and 8, with the new ball on 10.
    bll.myPathIndex = ballsArray[i].myPathIndex;
    bll.transform.position = ballPoses[ballsArray[i].myPathIndex];
    bll.name = ballsArray[i].name;
    bll.colorIndex = CanonType2.newBallSkin;
    bll.SetSkin();
    ballsArray.Insert(i, bll);
    ballsFilledArray[ballsArray[i].myPathIndex] = 1;

    AdjustBallsArrayFrom(i);
    // Balls ahead keep their slots but are snapped onto them.
    AdjustBallsArrayTo(i);
    AssignIndexesInOrder();

    CheckMatchAndAdjust(i);
  }

  public void CheckMatchAndAdjust(int index)
  {
    CheckMatch(index);
    updateMainBallIndex();
    playAllBalls();
  }

  List<BallControlType2> ballsMatched;

  /// <summary>
  /// Walks left from val while neighbours share a colour, then walks right from where it stopped,
  /// collecting the run. Colours [1,2,2,2,3] with val 2: left adds balls 2 and 1, right adds 2 and
  /// 3, giving three matches.
  /// </summary>
  private void CheckMatch(int val)
  {
    bool leftChecked = false;
    bool rightChecked = false;
    ballsMatched = new List<BallControlType2>();
    while (!leftChecked)
    {
      if (val != 0 && ballsArray[val].colorIndex == ballsArray[val - 1].colorIndex)
      {
        AddToRemovableBalls(val);
        AddToRemovableBalls(val - 1);
        val -= 1;

      }
      else
      {
        leftChecked = true; break;
      }
    }
    while (!rightChecked)
    {
      if (val != ballsArray.Count - 1 && ballsArray[val].colorIndex == ballsArray[val + 1].colorIndex)
      {
        AddToRemovableBalls(val);
        AddToRemovableBalls(val + 1);
        val += 1;
      }
      else
      {
        rightChecked = true; break;
      }
    }
    countAndRemove();
  }

  private void AddToRemovableBalls(int i)
  {
    if (!ballsMatched.Contains(ballsArray[i]))
    {
      ballsMatched.Add(ballsArray[i]);
    }
  }

  private void countAndRemove()
  {
    // Runs shorter than three are dropped and only the tail ball's slot is re-flagged.
    if (ballsMatched.Count < 3)
    {
      ballsFilledArray[ballsArray[ballsArray.Count - 1].myPathIndex] = 1;

      ballsMatched.Clear();
      return;
    }


    Debug.Log("Last matched ball = " + ballsMatched[ballsMatched.Count - 1].name);
    // From the ballIndex of the last entry in ballsMatched to the tail, each ball's slot is
    // flagged and the ball moved one slot forward.
    for (int a = ballsMatched[ballsMatched.Count - 1].ballIndex; a < ballsArray.Count; a++)
    {
      ballsFilledArray[ballsArray[a].myPathIndex] = 1;
      ballsArray[a].myPathIndex += 1;
    }

    foreach (BallControlType2 ball in ballsMatched)
    {
      GameObject blast = poolSystem.InstantiateAPS("SmallBlast", ball.transform.position, ball.transform.rotation);
      ball.gameObject.DestroyAPS();
      // need is false, so only this slot is cleared.
      ReplaceFillVal(ball.myPathIndex, 0, false);
      ballsArray.Remove(ball);
      StartCoroutine(DelayDestroy(blast));
    }
    AssignIndexesInOrder();
    ballsMatched.Clear();
    // Also zeroes every speed; updateMainBallIndex later restores 0.1 for the main ball and those
    // behind it.
    resetIndexesAndNames();
  }

  IEnumerator DelayDestroy(GameObject gob)
  {
    yield return new WaitForSeconds(2f);
    gob.DestroyAPS();
  }

  private void resetIndexesAndNames()
  {
    for (int a = 0; a < ballsArray.Count; a++)
    {
      ballsArray[a].name = "ball" + a;
      ballsArray[a].ballIndex = a;
      ballsArray[a].speed = 0f;

    }
  }

  public void ReplaceFillVal(int indVal, int replaceVal, bool need = true)
  {
    // An index past the end writes the last flag instead. With need set, the lowest flag equal to
    // 1 is then cleared.
    if (indVal >= ballsFilledArray.Count) { ballsFilledArray[ballsFilledArray.Count - 1] = replaceVal; }
    else { ballsFilledArray[indVal] = replaceVal; }

    if (need)
    {
      for (int a = 0; a < ballsFilledArray.Count; a++)
      {
        if (ballsFilledArray[a] == 1)
        {

          ballsFilledArray[a] = 0;
          break;
        }
      }
    }
  }


  /// <summary>
  /// Scans forward from the tail ball's slot to the first empty flag; the slot before it ends the
  /// filled run, and the ball on it becomes main. Flags 1 on slots 0 to 5 with slot 6 empty make
  /// the ball on slot 5 main. If no ball sits there, mainBallIndex stays 0.
  /// </summary>
  public void updateMainBallIndex(int myIndex = -100)
  {
    if (ballsArray.Count == 0) { return; }
    int lastFilledPos = ballsFilledArray.Count - 1;
    BallControlType2.mainBallIndex = 0;
    int startCheckFrom = ballsArray[ballsArray.Count - 1].myPathIndex;
    Debug.Log(" startCheckFrom " + startCheckFrom + " " + ballsArray[ballsArray.Count - 1].name + " val" + ballsFilledArray[startCheckFrom]);
    if (ballsFilledArray[startCheckFrom] == 0)
    {
      Debug.Break();
    }
    for (int a = startCheckFrom; a < ballsFilledArray.Count; a++)
    {
      if (ballsFilledArray[a] == 0)
      {
        // If no empty slot is found, lastFilledPos stays on the last slot.
        lastFilledPos = a - 1;
        break;
      }
    }
    for (int a = ballsArray.Count - 1; a >= 0; a--)
    {
      Debug.Log("my Idex in the path= " + ballsArray[a].myPathIndex + " name=" + ballsArray[a].name + " targ " + lastFilledPos);
      if (ballsArray[a].myPathIndex == lastFilledPos)
      {
        BallControlType2.mainBallIndex = ballsArray[a].ballIndex;
        Debug.Log(" ---- now main ball is= " + BallControlType2.mainBallIndex + " name= " + ballsArray[a].name);
        break;
      }
    }
    Debug.Log("Main ball is " + ballsArray[BallControlType2.mainBallIndex].name);
    Debug.Break();
    for (int a = BallControlType2.mainBallIndex; a < ballsArray.Count; a++)
    {
      ballsArray[a].speed = .1f;
    }

  }


  public bool checkBackBallsReached(int val)
  {
    Debug.Log("chekReached " + ballsArray[val].name + " " + ballsArray[val].myPathIndex + " " + ballsArray[val - 1].name + " " + ballsArray[val - 1].myPathIndex);
    // True only when ball val sits exactly one slot behind ball val - 1.
    if (ballsArray[val].myPathIndex == ballsArray[val - 1].myPathIndex - 1)
    {
      resetIndexesAndNames();
      return true;
    }
    return false;
  }

  private int FindLeastIndex(List<int> list)
  {
    // Returns the first element, or 0 for an empty list.
    if (list.Count < 1) { return 0; }
    return list[0];
  }



  public void AdjustBallsArrayFrom(int index)
  {
    for (int a = index + 1; a < ballsArray.Count; a++)
    {
      ballsArray[a].myPathIndex -= 1;
      ballsArray[a].transform.position = ballPoses[ballsArray[a].myPathIndex];
    }
  }


  public void AdjustBallsArrayTo(int index)
  {
    for (int a = 0; a < index; a++)
    {
      ballsArray[a].transform.position = ballPoses[ballsArray[a].myPathIndex];
    }
  }

  private void ResetAllSpeedToZero()
  {
    for (int a = 0; a < ballsArray.Count; a++)
    {
      ballsArray[a].speed = 0f;
    }
  }

  /// <summary>
  /// Clearing canUpdate makes each ball's Update return at once; playAllBalls sets it back.
  /// </summary>
  public void stopAllBalls()
  {
    for (int a = 0; a < ballsArray.Count; a++)
    {
      ballsArray[a].canUpdate = false;
    }
  }

  private void playAllBalls()
  {
    for (int a = 0; a < ballsArray.Count; a++)
    {
      ballsArray[a].canUpdate = true;
    }
  }

  private void PerformColorPower(int i)
  {
    // Uses the colour of the ball that was hit; the shot ball is not added on this path.
    int colorToDestroy = ballsArray[i].colorIndex;
    Debug.Log(" remove all with color index " + colorToDestroy);
    for (int a = 0; a < ballsArray.Count; a++)
    {
      // The balls go back to the pool, out of ballsArray, and their slots are emptied.
      if (ballsArray[a].colorIndex == colorToDestroy)
      {
        ballsArray[a].gameObject.DestroyAPS();
        ReplaceFillVal(ballsArray[a].myPathIndex, 0, false);
        // Stepping a back keeps the ball that slides into position a from being skipped.
        ballsArray.RemoveAt(a--);
      }
    }
  }



  public int GetColor()
  {

    // The int overload excludes the maximum, so colours run from 0 to totalColors - 1, here 0 to
    // 3.
    return Random.Range(0, totalColors);
  }

  void Update()
  {

  }





}
