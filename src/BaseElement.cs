/*
 * Each ball in a chain. On wake it picks a random skin from 0 to 4, and Start uses it to choose a
 * material from CanonControl's array. It also records its start time, so Update can keep an
 * elapsed time that stops advancing while it is paused. AddTween loops it forever along a local
 * waypoint path. The ball's position in GameManager's myBalls list sets its index, its name and
 * its neighbours, and destroying a ball removes it from that list and renumbers the rest.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using DG.Tweening;


public class BaseElement : MonoBehaviour {
	public static BaseElement instance;
	public float thisTime;
	public float initTime = 0;
	public int skinIndex;
	public int	myIndex;
	public int[] neighbours = new int[2];
	public Tween thisTween;
	public PathType pathType = PathType.CatmullRom;
	public bool isPaused;
	
	void Awake () {
		instance = this;
		thisTime = 0;
		skinIndex = UnityEngine.Random.Range (0, 5);
		initTime = Time.timeSinceLevelLoad;
	}

	void Start () {
		GetComponent <Renderer>().material = CanonControl.instance.materials [skinIndex];
	}

	public void AddTween (Vector3 [] waypoints, int _duration) {
		thisTween = transform.DOLocalPath(waypoints, _duration, this.pathType, PathMode.Full3D, 10).SetOptions(false ,AxisConstraint.None , AxisConstraint.None).SetLookAt(0.001f).SetEase (Ease.Linear).SetLoops(-1);

	}


	public void findNeighbours (){
		neighbours = new int[2];
		// For the first or last ball these are -1 or one past the end, and they are passed on
		// unchecked to CheckNeighboursMatch.
		neighbours [0] = myIndex - 1;
		neighbours [1] = myIndex + 1;
	}
	public void FindNeighboursMatch () {
		GameManager._instance.CheckNeighboursMatch (myIndex, neighbours);
	}


	void Update () {
		if(isPaused)return;
		thisTime = GetThisTime ();
	}

	public float GetThisTime () {
		return Time.timeSinceLevelLoad - initTime;
	}

	public void Destroy () {
		// Goes at the end of the frame; OnDestroy then takes it out of the chain, so the indexes
		// CheckNeighboursMatch is still reading stay valid.
		Destroy (gameObject);
	}

	void OnDestroy () {
		List<BaseElement> balls = GameManager._instance.myBalls;
		// If this ball is not in the list, nothing is renumbered.
		if (!balls.Remove (this)) return;
		for (int a = 0; a < balls.Count; a++) {
			balls [a].myIndex = a;
			balls [a].name = "ball" + a;
			balls [a].findNeighbours ();
		}
	}

	public void MatchValidation () {

	}

}
