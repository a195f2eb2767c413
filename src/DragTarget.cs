using UnityEngine;

public class DragTarget : MonoBehaviour {
	Transform t;
	Camera mainCam;
	Vector3 offset;

	void Start () {
		t = transform;
		mainCam = Camera.main;
	}

	void OnMouseDown() {
		Vector2 screenMousePos = Input.mousePosition;
		// Keeps the object at its current camera depth so the drag stays in that plane.
		float depth = mainCam.WorldToScreenPoint(t.position).z;
		Vector3 worldMousePos = mainCam.ScreenToWorldPoint(new Vector3(screenMousePos.x,screenMousePos.y,depth));
		// Keeps the grab point under the cursor instead of snapping the object's centre to it.
		offset = t.position - worldMousePos;
	}

	//Function called every frame while the mouse button is depressed
	//If the mouse is over a different GUI element to the one that was initially clicked this function won't be called
	void OnMouseDrag() {
		Vector2 screenMousePos = Input.mousePosition;
		float depth = mainCam.WorldToScreenPoint(t.position).z;
		t.position = mainCam.ScreenToWorldPoint(new Vector3(screenMousePos.x,screenMousePos.y,depth)) + offset;
	}
}
