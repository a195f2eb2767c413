/*
 * Handles the shooter. After the cooldown, each mouse click casts a ray from the cannon toward the
 * cursor, flattened to y = 0. A hit on a chain ball reads its list index from its name, and
 * GameManagerType2 inserts a ball of colour newBallSkin there. A pooled dummy ball is launched for
 * show and returned to the pool after timeToAdd seconds. The static newBallSkin and
 * nextNewBallSkin hold the current and queued colours, and PrepareNextBall shifts the queue after
 * each shot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class CanonType2 : MonoBehaviour
{



  private Vector3 direction;

  public int addAtIndex;


  public GameManagerType2 myManager;

  public static int newBallSkin = 0;
  public static int nextNewBallSkin;
  public Renderer dummyballRenderer;
  public Renderer dummyBallRendNext;


  public PoolingSystem poolSystem;

  public enum ballType
  {
    normal,
    color,
    blast
  }

  public GameObject dummyBallRef;
  /// <summary>
  /// Static; GameManagerType2.addNewBallAtIndex reads it and resets it to normal after a colour
  /// shot.
  /// </summary>
  public static ballType currentBallType;

  RaycastHit hit = new RaycastHit();

  /// <summary>
  /// Counts down 0.1 per frame, so a new shot is accepted about ten frames after the last one,
  /// whatever the frame rate.
  /// </summary>
  float shootDelay = 1f;

  float timeToAdd = .25f;

  void Awake()
  {

  }

  void Start()
  {
    newBallSkin = myManager.GetColor();
    dummyballRenderer.material = myManager.ballMats[newBallSkin];
    nextNewBallSkin = myManager.GetColor();
    dummyBallRendNext.material = myManager.ballMats[nextNewBallSkin];
    poolSystem = PoolingSystem.Instance;

  }




  void Update()
  {
    shootDelay -= .1f;
    Mathf.Clamp(shootDelay, 0, 1f);
    if (Input.GetMouseButtonDown(0) && shootDelay <= 0)
    {
      direction = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
      direction.y = 0f;

      if (Physics.Raycast(transform.position, direction, out hit))
      {
        // Substring(4) drops the "ball" prefix the manager gives each ball, so "ball7" gives 7; a
        // hit object whose name has no number after four characters makes int.Parse throw.
        addAtIndex = int.Parse(hit.transform.name.Substring(4));
        Debug.Log("BallShootAt= " + addAtIndex);
        ThrowBallTo(GameManagerType2.ballPoses[myManager.ballsArray[addAtIndex].myPathIndex]);
        myManager.stopAllBalls();
        myManager.addNewBallAtIndex(addAtIndex);
        // Runs after the insert and reads nextNewBallSkin, which PrepareNextBall moves into
        // newBallSkin, so it sets the type of the next shot.
        getBallType();
      }
      else
      {
        addAtIndex = -10;
        // ThrowBallTo pushes along the field direction, so doubling it doubles the launch force on
        // a miss.
        direction += direction;
        ThrowBallTo(direction);
      }
      // Invoke finds the method by its string name, so renaming PrepareNextBall stops the colour
      // queue without a compile error.
      Invoke("PrepareNextBall", timeToAdd);
      shootDelay = 1f;

    }
  }

  private void prepareBall()
  {
  }

  private void ThrowBallTo(Vector3 targPos)
  {
    GameObject tempBall;

    tempBall = poolSystem.InstantiateAPS("DummyBall", dummyBallRef.transform.position, dummyBallRef.transform.rotation);

    tempBall.GetComponent<Rigidbody>().velocity = Vector3.zero;


    tempBall.GetComponent<Renderer>().material = myManager.ballMats[newBallSkin];
    // Force is direction times 200, so the dummy ball's speed grows with the cursor's distance
    // from the cannon.
    tempBall.GetComponent<Rigidbody>().AddForce(direction * 200);


    StartCoroutine(DelayDestroy(tempBall));
  }

  IEnumerator DelayDestroy(GameObject dummyBall)
  {
    yield return new WaitForSeconds(timeToAdd);
    dummyBall.DestroyAPS();

  }


  IEnumerator AddBallWhenShoot()
  {
    myManager.stopAllBalls();
    yield return new WaitForSeconds(timeToAdd * 1.2f);

    myManager.addNewBallAtIndex(addAtIndex);
  }

  private void PrepareNextBall()
  {
    newBallSkin = nextNewBallSkin;
    dummyballRenderer.material = myManager.ballMats[newBallSkin];
    nextNewBallSkin = myManager.GetColor();
    dummyBallRendNext.material = myManager.ballMats[nextNewBallSkin];
  }

  private void getBallType()
  {
    if (nextNewBallSkin == 4)
    {
      currentBallType = ballType.color;
    }
    else
    {
      currentBallType = ballType.normal;
    }

  }



}
