/*
 * Lets the player drag the Slider object sideways with the mouse, with inertia and soft end
 * limits. While the button is held, the slider follows the pointer's horizontal movement. After
 * release, the last step decays each frame, and overshooting maxRight or maxLeft eases it back
 * toward the limit. Input is ignored while LevelSelection reports an open panel or isReady is
 * false. Disabling puts Slider at the local position this object had in Awake.
 */
using UnityEngine;

public class SliderControllerNew : MonoBehaviour {
	public GameObject Slider;
	float xdiff;
	float initx;
	float offset;
	float Maxlimit;
	float Minlimit;
	public bool onpress;
	public bool isMoving;
	public int maxRight;
	public float maxLeft;
	private Vector3 orignalPos;

	public static bool isReady;

	public static SliderControllerNew Mee = null;

	void Awake()
	{
		Mee = this;
		orignalPos = transform.localPosition;
		isReady = true;
	}

	void Update ()
	{
		if (LevelSelection.instance.isAnyOpen () || isReady == false)
			return;

		if (Input.GetMouseButtonDown (0))
		{
			onpress = true;
			initx = Input.mousePosition.x;

		}

		if (Input.GetMouseButtonUp (0))
			onpress = false;


		if (onpress)
		{
			xdiff = Input.mousePosition.x - initx;

			initx = Input.mousePosition.x;

			// Example: a 50 pixel drag in one frame gives an offset of 5 units; after release that
			// step shrinks to 4.75, then about 4.51, and so on.
			offset = xdiff*0.1f;
		}
		else {
			offset = offset * 0.95f;
		}
		Slider.transform.position = new Vector3 (offset+Slider.transform.position.x, Slider.transform.position.y, Slider.transform.position.z);


	
		if (Slider.transform.position.x >= maxRight) {
		



			// The clamp is soft: Lerp by 10 * deltaTime closes only part of the overshoot each
			// frame, about 17% at 60 fps.
			Slider.transform.position = Vector3.Lerp (Slider.transform.position, new Vector3 (maxRight, Slider.transform.position.y, Slider.transform.position.z), 10 * Time.deltaTime);
	
		}

		if (Slider.transform.position.x <= maxLeft) {

			Slider.transform.position = Vector3.Lerp (Slider.transform.position, new Vector3 (maxLeft, Slider.transform.position.y, Slider.transform.position.z), 10 * Time.deltaTime);
		}
	}

	void OnDisable ()
	{
		if (Slider)
			Slider.transform.localPosition = orignalPos;

		isMoving = false;
		onpress = false;
	}


}
