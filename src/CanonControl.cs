/*
 * Holds the colour and material tables that balls pick their skins from. On each left click it
 * casts a ray from the cannon toward the clicked world point, flattened to the horizontal plane,
 * and when something is hit it starts GameManager's shot at that object's index.
 */
using System;

using UnityEngine;

public class CanonControl : MonoBehaviour {
	public static CanonControl instance;
	public Color[] colors;
	public Material[] materials;
	public GameManager GManager;
	public int addAtIndex;
	Vector3 direction;
	RaycastHit hit = new RaycastHit();

	void Awake () {
		instance = this;
	}

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown (0)){
			Debug.Log (Input.mousePosition);
			direction = Camera.main.ScreenToWorldPoint (Input.mousePosition) - transform.position;
			direction.y = 0;
			if (Physics.Raycast (transform.position, direction, out hit) ) {
				Debug.Log (hit.transform.name + "=========" + hit.transform.name.Substring (4));
				// Balls are named "ball" plus their index, so skipping four characters leaves the
				// number; for example, "ball12" gives 12. Parse throws on any other name.
				addAtIndex = Int32.Parse (hit.transform.name.Substring (4));
				Debug.DrawRay (transform.position, direction, Color.red);
				Debug.Log ("addAtIndex"+addAtIndex);
				StartCoroutine (GManager.ShootAt (addAtIndex, 0.2f));
			}
		}
	}
}
