/*
 * Laser timer display: Activate shows it and its parent, then it shrinks from scale 1 to 0 over
 * LASER_TIME_LIMIT and hides both again.
 */
using UnityEngine;

public class LaserHUD : MonoBehaviour
{
	private bool hudEnabled;
	private float countdown,startTime;
	private float cScale;

	void Awake ()
	{
		transform.parent.renderer.enabled = false;
		renderer.enabled = false;
		hudEnabled = false;
		countdown = 0;
		cScale = 1;
	}
	
	void FixedUpdate()
	{
		if (hudEnabled)
		{
			// At 1.7 of 3.4 s the scale is 0.5; the same constant sets the laser's run time in
			// Dipsy.
			cScale = Mathf.Lerp (1, 0, (Time.time - startTime) / Constants.LASER_TIME_LIMIT);
			transform.localScale = new Vector3 (cScale, cScale, cScale);
			if (countdown < Constants.LASER_TIME_LIMIT)
				countdown += Time.deltaTime;
			
			else
			{
				transform.parent.renderer.enabled = false;
				renderer.enabled = false;
				hudEnabled = false;
				countdown = 0;
				cScale = 1;
			}
		}
	}
	
	public void Activate ()
	{
		hudEnabled = true;
		transform.parent.renderer.enabled = true;
		renderer.enabled = true;
		startTime = Time.time;
	}
}
