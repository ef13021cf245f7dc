/*
 * Bullet shot outward from Dipsy: Activate sets its target and timing, then FixedUpdate slides it
 * there and destroys it on arrival or on any collision.
 */
using UnityEngine;

[RequireComponent (typeof(BoxCollider2D))]

public class Bullet : MonoBehaviour 
{
	private bool bactive;
	private Vector3 endPosition;
	private float covered;
	private float distance;
	private float startTime;

	void FixedUpdate ()
	{	
		if (bactive)
		{
			covered = (Time.time - startTime) * Constants.BULLET_SPEED;
			transform.position = Vector3.Lerp(transform.position, endPosition, covered / distance);	
			
			if (transform.position == endPosition)
				Destroy (gameObject);
		}
	}
	
	public void Activate (Transform p)
	{		
		// Scales Dipsy's orbit position out to the outer circle: 18 / 2.51 ≈ 7.17, so a shot from
		// (2.51, 0) ends at about (18, 0).
		float ratio = Constants.OUT_CIRCLE_RADIUS / Constants.ORBIT_RADIUS;
		endPosition = new Vector3 (p.position.x * ratio, p.position.y * ratio, p.position.z);
		
		covered = 0;
		distance = Vector3.Distance(transform.position, endPosition);
		startTime = Time.time;	
		transform.eulerAngles = p.eulerAngles;	
	
		bactive = true;
	}
	
	void OnCollisionEnter2D (Collision2D coll)
	{
		DestroyBullet();
	}
	
	public void DestroyBullet()
	{
		Destroy (gameObject);
	}
}
