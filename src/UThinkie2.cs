/*
 * Stationary ugly thinkie that explodes when shot or at the centre.
 */
using UnityEngine;

public class UThinkie2 : Thinkie
{	
	void Start () 
	{
		type = ThinkieType.UGLY;
	}
	
	public override void BulletHit() 
	{
		Boom();
	}
	
	public override void IdeaQueueReaction ()
	{
		Boom();
	}
}
