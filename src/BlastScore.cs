/*
 * Score popup that, each time it is enabled, returns to local (0, 0, -1) at full opacity, then
 * moves 2 up and -30 along local z over 1.3 s while fading out over 1.2 s.
 */
using UnityEngine;

public class BlastScore : MonoBehaviour 
{

	Color orgClr;
	Renderer myRend;
	void Awake()
	{
		orgClr= transform.GetComponentInChildren<Renderer>().material.color;
		// Alpha is forced to 1 so every reuse starts fully visible.
		orgClr.a=1;
		myRend=transform.GetComponentInChildren<Renderer>();
	}
	
	void OnEnable()
	{
		
		transform.localPosition=new Vector3(0,0,-1);
		myRend.material.color=orgClr;
		iTween.MoveBy(gameObject,iTween.Hash("y",2,"z",-30,"time",1.3f,"islocal",true,"easeType",iTween.EaseType.linear));
		iTween.FadeTo(gameObject,iTween.Hash("a",0,"time",1.2f));
	}
	
	
	
}
