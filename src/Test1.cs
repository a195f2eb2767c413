/*
 * Clones its own GameObject once per run and places the copy behind it along forward, at 1.2 times
 * its x scale.
 */
using UnityEngine;

public class Test1 : MonoBehaviour {



	// Use this for initialization

	private static bool once = false ;



	void Start () {

		// The static flag stops the clone's own Start from cloning again.
		if (once)
						return;

		once = true ;

		GameObject newTile = Instantiate (gameObject );
		
		newTile.transform.position = Vector3.one * 100f;	
		newTile.transform.position = transform.position ;
		// With localScale.x 2, the clone sits 2.4 units behind.
		newTile.transform.position -=  transform.forward * (transform.localScale.x * 1.2f) ;
		
	}
}
