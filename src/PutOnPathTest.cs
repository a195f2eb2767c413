/*
 * Places this object at the end of the path named MyPath, since percent 1.0 is the path's end,
 * then logs that point.
 */
using UnityEngine;

public class PutOnPathTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	    iTween.PutOnPath(gameObject, iTweenPath.GetPath("MyPath"), 1.0f);
		
		Debug.Log (iTween.PointOnPath(iTweenPath.GetPath("MyPath"),1.0f));
	}

}
