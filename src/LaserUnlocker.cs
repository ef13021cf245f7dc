/*
 * One-time laser unlock message: after Activate it shakes by up to ±0.12 around (0, -3.6) and
 * destroys itself after LASER_TEXT_TIME (1.44 s).
 */
using UnityEngine;

public class LaserUnlocker : MonoBehaviour
{
	private bool hudEnabled;
	private float countdown;
	private float offsetX, offsetY;
	
	void Awake()
	{
		renderer.enabled = false;
		hudEnabled = false;
		countdown = 0;
		offsetX = 0;
		offsetY = 0;
	}
	
	void FixedUpdate()
	{
		if (hudEnabled)
		{
			offsetX = Random.Range (-1 * Constants.TEXT_SHAKE_MAGNITUDE, Constants.TEXT_SHAKE_MAGNITUDE);
			offsetY = Random.Range (-1 * Constants.TEXT_SHAKE_MAGNITUDE, Constants.TEXT_SHAKE_MAGNITUDE);
			transform.position = new Vector3(offsetX, -3.6f + offsetY, transform.position.z);
			
			if (countdown < Constants.LASER_TEXT_TIME)
				countdown += Time.deltaTime;
			
			else
				Destroy (gameObject);
		}
	}
	
	public void Activate ()
	{
		// Dipsy calls this only on the first laser use.
		hudEnabled = true;
		renderer.enabled = true;
	}
}
