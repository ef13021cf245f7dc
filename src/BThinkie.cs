/*
 * Bad thinkie: it faces the centre, explodes when shot unless already exiting, and at the centre
 * hides and queues for the exit.
 */
using UnityEngine;

public class BThinkie : Thinkie
{
	private float angle;
	
	void Start ()
	{	
		type = ThinkieType.BAD;	
		// From (3, 3), Atan gives 45°, so the angle is -135°, which points at the origin; negative
		// x is mirrored below instead.
		angle = Mathf.Atan(transform.position.y / transform.position.x) * Mathf.Rad2Deg - 180;
		
		if (transform.position.x < 0)
			transform.localScale = new Vector3 (-1, 1, 1);
		
		transform.eulerAngles = new Vector3 (transform.eulerAngles.x, transform.eulerAngles.y, angle);
	}
	
	override public void BulletHit() 
	{
		if (!isGoingToExit())
			Boom();
	}

	override public void IdeaQueueReaction ()
	{
		MakeInvisible();
		SetArrived(true);
		IdeaQueue q = GameObject.FindGameObjectWithTag("IdeaQueue").GetComponent<IdeaQueue>();
		q.pushToQueue(GetComponent<Thinkie>());	
	}
}
