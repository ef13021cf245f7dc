/*
 * Spinning hole that speeds up and shrinks over GAME_TIME_LIMIT, and shows the end buttons when
 * the scale matches HOLE_MIN_SCALE.
 */
using UnityEngine;

public class Hole : MonoBehaviour
{
	private float startTime, rotationSpeed, scaleFactor;
	public GameObject endButtons;
	
	void Start ()
	{
		startTime = Time.time;
		rotationSpeed = Constants.HOLE_ROTATION_MIN_SPEED;
        scaleFactor = Constants.HOLE_MAX_SCALE;
	}
	
	void FixedUpdate () 
	{
		rotationSpeed = Mathf.Lerp (Constants.HOLE_ROTATION_MIN_SPEED, Constants.HOLE_ROTATION_MAX_SPEED, (Time.time - startTime) / Constants.GAME_TIME_LIMIT);
        // Halfway, at 24 of 48 s, the scale is 1.2 + (0.29 - 1.2) × 0.5 = 0.745; Lerp clamps, so
        // later steps hold the end value.
        scaleFactor = Mathf.Lerp (Constants.HOLE_MAX_SCALE, Constants.HOLE_MIN_SCALE, (Time.time - startTime) / Constants.GAME_TIME_LIMIT);
		
        if (scaleFactor == Constants.HOLE_MIN_SCALE)
			endButtons.SetActive(true);
		
		transform.eulerAngles = new Vector3 (0, 0, transform.eulerAngles.z + rotationSpeed);
		transform.localScale = new Vector3 (scaleFactor, scaleFactor, scaleFactor);
	}
}
