/*
 * Good thinkie: it turns toward the centre on spawn, explodes when shot unless already exiting,
 * and explodes on reaching the centre; when Dipsy catches it, it hides and queues for the exit.
 */
using UnityEngine;

public class GThinkie : Thinkie
{
	private float angle;
	
	void Start ()
	{	
		type = ThinkieType.GOOD;	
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
		Boom();
	}
	
	public void TeleportToExit()
	{
		MakeInvisible();
		SetArrived(true);
		IdeaQueue q = GameObject.FindGameObjectWithTag("IdeaQueue").GetComponent<IdeaQueue>();
		q.pushToQueue(GetComponent<Thinkie>());	
	}
}
