/*
 * Laser beam and camera shake: Fire, called each frame by Dipsy, shows the beam, its collider and
 * the object tagged Kilcal; StopFire hides them and records where the camera was.
 */
using UnityEngine;

public class LaserBeam : MonoBehaviour 
{
	private bool laserEnabled;
	private float offsetX, offsetY;
	private float startTime;
   	private float posX, posY;

	void Start ()
	{
		laserEnabled = false;
		collider2D.enabled = false;
		renderer.enabled = false;
		startTime = Time.time;
		offsetX = 0;
		offsetY = 0;
		posY = 0;
		posX = 0;
	}

	/// <summary>
	/// Sets the camera's x and y on every step. While firing it applies random offsets of up to
	/// ±0.048; otherwise it eases them back to zero.
	/// </summary>
	void FixedUpdate ()
	{
		if (laserEnabled)
		{
			offsetX = Random.Range (-1 * Constants.CAM_SHAKE_MAGNITUDE, Constants.CAM_SHAKE_MAGNITUDE);
			offsetY = Random.Range (-1 * Constants.CAM_SHAKE_MAGNITUDE, Constants.CAM_SHAKE_MAGNITUDE);
		}
		
		else
		{
			// Eases from the camera position saved by StopFire to 0 over 0.96 s; before any firing
			// both are 0, so the camera stays centred.
			offsetX = Mathf.Lerp (posX, 0, (Time.time - startTime) / Constants.CAM_POSITION_RESET_TIME);
			offsetY = Mathf.Lerp (posY, 0, (Time.time - startTime) / Constants.CAM_POSITION_RESET_TIME);
		}
		
		Camera.main.transform.position = new Vector3 (offsetX, offsetY, Camera.main.transform.position.z);
	}
	
	/// <summary>
	/// Called every frame while the laser is active; the transform argument is not used.
	/// </summary>
	public void Fire(Transform t)
	{
		laserEnabled = true;
		GameObject.FindGameObjectWithTag("Kilcal").renderer.enabled = true;
		collider2D.enabled = true;
		renderer.enabled = true;
	}
	
	public void StopFire()
	{
		laserEnabled = false;
		GameObject.FindGameObjectWithTag("Kilcal").renderer.enabled = false;
		collider2D.enabled = false;
		renderer.enabled = false;
		startTime = Time.time;
		posX = Camera.main.transform.position.x;
		posY = Camera.main.transform.position.y;
		Camera.main.transform.position = new Vector3 (0, 0, -10);
		
	}
}
