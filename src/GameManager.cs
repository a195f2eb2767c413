/*
 * Runs a tween-based chain. The waypoints are taken from the points transforms. InitBalls spawns
 * totalToCreate BaseElement balls at the first waypoint, tweens each along the path over duration
 * seconds, and spaces them duration * timeGap seconds apart. myBalls keeps the balls in chain
 * order, with myIndex equal to list position and names "ball" plus index. An insert pauses every
 * tween and places the new ball at the time of the ball it displaces. It then moves each later
 * ball to the time of the one after it and resumes.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class GameManager : MonoBehaviour
{

	public BaseElement baseBall;
	public Transform[] points;
	/// <summary>
	/// Start replaces these defaults with the positions of points.
	/// </summary>
	public Vector3[] waypoints = new Vector3[] {
 															new Vector3(4f,2f,0f), 
															new Vector3(8f,6f,0f), 
 															new Vector3(4f,6f,0f), 
															new Vector3(0f, 6f, 0f), 
															new Vector3(-3f, 0f, 0f)
															};

	public static GameManager _instance;

	public List<BaseElement> myBalls = new List<BaseElement>();
	public List<float> timings = new List<float>();
	public static int duration = 20;

	

	private int ballsCreated;
	private int totalToCreate = 10;
	/// <summary>
	/// With duration 20 this gives 0.24 seconds between consecutive balls, the gap
	/// AdjustBallsArrayFrom shifts by.
	/// </summary>
	private float timeGap = 0.012f;


	void Start()
	{

		CreateWayPoints();

		StartCoroutine(InitBalls());
	}


	void Awake()
	{
		_instance = this;
	}



	IEnumerator InitBalls()
	{
		yield return new WaitForSeconds(1f);
		while (ballsCreated < totalToCreate)
		{
			BaseElement gob = Instantiate(baseBall);
			gob.myIndex = ballsCreated;

			gob.findNeighbours();

			gob.transform.position = waypoints[0];

			gob.AddTween(waypoints, duration);
			gob.transform.name = "ball" + ballsCreated;
			ballsCreated++;

			myBalls.Add(gob);

			yield return new WaitForSeconds(duration * timeGap);
		}


	}

	private void CreateWayPoints()
	{
		waypoints = new Vector3[points.Length];
		for (int a = 0; a < points.Length; a++)
		{
			waypoints[a] = points[a].position;
		}
	}



	/// <summary>
	/// Moves a temporary ball to the target over _delay seconds, destroys it, then performs the
	/// real insert.
	/// </summary>
	public IEnumerator ShootAt(int index, float _delay = .2f)
	{
		BaseElement gob = Instantiate(baseBall);
		gob.transform.DOMove(myBalls[index].transform.position, _delay);
		yield return new WaitForSeconds(_delay);
		Destroy(gob.gameObject);
		AddNewBallAt(index);
	}


	public void AddNewBallAt(int index)
	{
		StopAllBalls();
		int savedBallsCreated = ballsCreated;
		// The field ballsCreated is overwritten for the duration of the insert and restored at the
		// end; the insert itself never reads it.
		ballsCreated = duration;

		BaseElement gob = Instantiate(baseBall);
		gob.myIndex = index;
		gob.isPaused = true;
		gob.transform.position = waypoints[0];
		gob.AddTween(waypoints, duration);
		// Taking the displaced ball's initTime and tween time puts the new ball exactly in its
		// spot before the rest shift.
		gob.initTime = myBalls[index].initTime;
		gob.transform.DOGoto(myBalls[index].thisTime);
		gob.transform.name = "ball" + index;


		myBalls.Insert(index, gob);

		AdjustBallsArrayFrom(index);

		ContinueBalls();
		gob.isPaused = false;
		gob.FindNeighboursMatch();

		ballsCreated = savedBallsCreated;
	}


	public void AdjustBallsArrayFrom(int index)
	{
		for (int a = index + 1; a < myBalls.Count; a++)
		{
			// The last ball has no successor to copy, so it is sent back one gap, 0.24 seconds
			// with the defaults, and its initTime raised by the same.
			if (a == myBalls.Count - 1)
			{
				myBalls[a].transform.DOGoto(myBalls[a].thisTime - timeGap * duration);
				myBalls[a].initTime = myBalls[a].initTime + duration * timeGap;
				myBalls[a].myIndex = a;
				myBalls[a].name = "ball" + a;
			}
			else
			{
				myBalls[a].transform.DOGoto(myBalls[a + 1].thisTime);
				myBalls[a].initTime = myBalls[a + 1].initTime;
				myBalls[a].myIndex = a;
				myBalls[a].name = "ball" + a;
			}
		}


		// Neighbours are recomputed after the indexes change, for every ball but the last.
		for (int a = 0; a < myBalls.Count - 1; a++)
		{
			myBalls[a].findNeighbours();
		}
	}

	public void StopAllBalls()
	{
		for (int a = 0; a < myBalls.Count; a++)
		{
			myBalls[a].transform.DOPause();
			myBalls[a].isPaused = true;
		}
		// Reads myBalls[0], so the list must not be empty.
		Debug.Log(Vector3.Distance(myBalls[0].transform.position, waypoints[0]));
	}

	public void ContinueBalls()
	{
		for (int a = 0; a < myBalls.Count; a++)
		{
			myBalls[a].transform.DOPlay();
			myBalls[a].isPaused = false;
		}
	}


	public void CheckNeighboursMatch(int _index, int[] _indexes)
	{
		// Expects _indexes as a lower and upper neighbour pair; each neighbour with the same
		// skinIndex destroys both itself and the ball at _index.
		if (_indexes[0] < 0 || _indexes[1] >= myBalls.Count)
		{
			Debug.LogError(" -- index exceeded");
		}
		else
		{
			for (int a = 0; a < _indexes.Length; a++)
			{
				if (myBalls[_indexes[a]].skinIndex == myBalls[_index].skinIndex)
				{
					myBalls[_index].Destroy();
					myBalls[_indexes[a]].Destroy();
				}
			}
		}
	}

	public void SelectTheBall(Vector3 pos)
	{
		// Flattens the point onto z = 0 and logs any ball within 0.3 units.
		pos.z = 0;
		foreach (BaseElement b in myBalls)
		{
			if (Vector3.Distance(pos, b.transform.position) < 0.3f)
			{
				Debug.Log("--  may be selected name " + b.name);
			}
		}

	}
}
