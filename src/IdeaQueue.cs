/*
 * Holds thinkies that reached the centre and sends the oldest to the exit every QUEUE_FREQUENCY
 * (2.4) seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IdeaQueue : MonoBehaviour
{
	private Queue<Thinkie> q;
	private float frequency;
	private float countdown;

	void Start ()
	{
		q = new Queue<Thinkie>();
		countdown = 0;
		frequency = Constants.QUEUE_FREQUENCY;
	}
	
	void FixedUpdate ()
	{
		if (q.Count != 0)
		{
			// The count only runs while something waits, and it resets after each release.
			if (countdown < frequency)
				countdown += Time.deltaTime;
			else
			{
				countdown = 0;
				Thinkie t = q.Dequeue();
				t.GoToExit();
			}			
		}
	}
	
	public void pushToQueue (Thinkie t)
	{
		q.Enqueue(t);
	}
}
