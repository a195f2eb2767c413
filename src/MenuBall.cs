using UnityEngine;

/// <summary>
/// Empty behaviour. It only marks the object it is attached to.
/// </summary>
public class MenuBall : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
}
