/*
 * Starting two seconds in, every 0.1 s this steps the object up to 0.5 units toward the current
 * point in CreatePath's shared list. It moves on to the next point once within 0.1 units, and
 * stays on the last point.
 */
using UnityEngine;


public class FollowMyPoints : MonoBehaviour {

	public int pointToReach =0;

	// Use this for initialization
	void Start () {
		InvokeRepeating ("Move", 2f,0.1f);
	}
	
	void Move(){
		transform.position = Vector3.MoveTowards (transform.position, CreatePath.createdPointsPoses [pointToReach],0.5f);
		if (pointToReach < CreatePath.createdPointsPoses.Count - 1) {
			if (isReachedPoint (CreatePath.createdPointsPoses [pointToReach]))
               {
				pointToReach++;
               }
		}
		
	}

	bool isReachedPoint(Vector3 targPos){
		bool isReached = false;

		if (Vector3.Distance (transform.position, targPos) < 0.1f) {
			isReached = true;
		}


		return isReached;
	}


}
