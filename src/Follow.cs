/*
 * Moves this object toward a target over two seconds, and restarts the same kept tween with a new
 * end point whenever the target moves.
 */
using UnityEngine;
using DG.Tweening;

public class Follow : MonoBehaviour {

	public Transform target;

	Vector3 targetLastPos;
	Tweener tween;

	void Start(){
		tween = transform.DOMove (target.position, 2).SetAutoKill (false); 
		targetLastPos = target.position;
	}

	void Update(){
		if( targetLastPos == target.position ) return;
		tween.ChangeEndValue(target.position, true).Restart();
		targetLastPos = target.position;
	}
}
