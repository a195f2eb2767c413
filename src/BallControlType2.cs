/*
 * Moves one ball of a chain along the slot positions in GameManagerType2.ballPoses. Each frame
 * while canUpdate is set, it steps from its current slot myPathIndex toward the next one. Only the
 * ball whose ballIndex equals the shared mainBallIndex reports back to the manager. When it
 * reaches the next slot, it advances and shifts the balls behind it. At the last usable slot, it
 * asks to be removed. When it touches the ball ahead, it pauses the chain and starts a match
 * check.
 */
using UnityEngine;

public class BallControlType2 : MonoBehaviour
{
  public int colorIndex;
  public int ballIndex;
  public GameManagerType2 manager;
  public bool canUpdate;
  public int myPathIndex;
  /// <summary>
  /// Static, so every ball compares itself against the one value set by
  /// GameManagerType2.updateMainBallIndex.
  /// </summary>
  public static int mainBallIndex = 0;
  public float speed = 10f;
  public float speedT1 = 1f;
  public bool isForward = true;


  Vector3 dirr;
  Quaternion rot;



  void Awake()
  {
    // Replaces the inspector value; updateT2 uses speed as a distance per frame, not scaled by
    // Time.deltaTime.
    speed = .1f;
    manager = GameManagerType2.Instance;
  }


  void Update()
  {
    if (!canUpdate) { return; }
    updateT2(); // type 2
  }



  void updateT1()
  {

    transform.position = Vector3.MoveTowards(transform.position, GameManagerType2.ballPoses[myPathIndex], 2f);
    speedT1 -= .1f;
    speedT1 = Mathf.Clamp(speedT1, 0, 1f);
    if (myPathIndex < GameManagerType2.ballPoses.Length - 1 && speedT1 <= 0)
    {
      myPathIndex++;
      speedT1 = 1f;
    }

  }

  void updateT2()
  {
    if (!canUpdate)
    {
      Debug.Log("stopUpdating");
      return;
    }
    // Reads slot myPathIndex + 1, so myPathIndex must stay below ballPoses.Length - 1; the check
    // before advancing keeps it under Length - 2.
    dirr = GameManagerType2.ballPoses[myPathIndex + 1] - transform.position;
    dirr.Normalize();
    rot = GameManagerType2.ballRotations[myPathIndex + 1];

    if (isForward)
    {
      transform.position += dirr * speed;
      transform.rotation = Quaternion.Lerp(transform.rotation, rot, Time.deltaTime * 4f);
    }
    else
    {
      transform.position -= dirr * speed;
    }



    if (ballIndex == mainBallIndex)
    {
      // Contact means the next slot is flagged filled and this ball is within 1.4 units of the
      // ball at ballIndex - 1; ball 0 has no ball ahead and skips this.
      if (ballIndex > 0 && manager.ballsFilledArray[myPathIndex + 1] == 1 && Vector3.Distance(transform.position, manager.ballsArray[ballIndex - 1].transform.position) <= 1.4f)
      {
        Debug.Log("MyPathIndex " + myPathIndex);
        manager.stopAllBalls();
        manager.CheckMatchAndAdjust(ballIndex);
        manager.updateMainBallIndex();
      }
      if (Vector3.Distance(transform.position, GameManagerType2.ballPoses[myPathIndex + 1]) <= 0.1f && isForward)
      {
        if (myPathIndex < GameManagerType2.ballPoses.Length - 2)
        {
          myPathIndex++;
          // ReplaceFillVal flags the new slot and clears the lowest flagged slot, and the balls
          // behind are then moved up one slot to follow.
          manager.ReplaceFillVal(myPathIndex, 1);
          manager.IncreaseBallIndexesFrom(mainBallIndex + 1);
        }
        else
        {
          manager.removeAndResetAt(ballIndex);
        }

      }
    }


  }



  public void SetSkin()
  {
    // Needs manager, set in Awake, and a colorIndex within ballMats.
    Renderer ren = GetComponentInChildren<Renderer>();
    ren.material = manager.ballMats[colorIndex];
  }


}
