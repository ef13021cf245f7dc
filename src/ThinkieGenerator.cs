/*
 * Spawns a random thinkie prefab at random intervals of 0.24 to 0.96 s, on a circle whose radius
 * shrinks from 9.8 to 2.88 over GAME_TIME_LIMIT.
 */
using UnityEngine;

public class ThinkieGenerator : MonoBehaviour 
{
	public Thinkie[] thinkies;
	
	private float countdown;
	private float frequency;
	private float radius;
	private float startTime;
	
	void Start () 
	{
		countdown = 0;
		frequency = Random.Range (Constants.GENERATOR_MIN_FREQUENCY, Constants.GENERATOR_MAX_FREQUENCY);
		radius = Constants.GENERATOR_RADIUS;
		startTime = Time.time;
	}
	
	void FixedUpdate () 
	{
		if (countdown < frequency)
			countdown += Time.deltaTime;
		else
		{
			Spawn ();
			countdown = 0;
			frequency = Random.Range (Constants.GENERATOR_MIN_FREQUENCY, Constants.GENERATOR_MAX_FREQUENCY);
		}
		
		radius = Mathf.Lerp (Constants.GENERATOR_RADIUS, Constants.GENERATOR_RADIUS_COLLAPSED, (Time.time - startTime) / Constants.GAME_TIME_LIMIT);
	}
	
	private void Spawn()
	{
		float posX = Random.Range(-1 * radius, radius);
		// Picks a point on the circle: with r 9.8 and x 5.88, y = √(96.04 - 34.57) = 7.84; the
		// coin flip below moves it to the lower half.
		float posY = Mathf.Sqrt(radius * radius - posX * posX);
		
		bool isPositiveY = (Random.Range (0, 2) == 1);
		if (!isPositiveY)
			posY = posY * -1;
		
		int i = Random.Range(0, thinkies.Length);
			
		Instantiate (thinkies[i], new Vector3 (posX, posY, transform.position.z), Quaternion.identity);
	}
}
