/*
 * Ugly wanderer: it moves straight toward random points within radius at speedU per frame, and
 * picks a new point on arrival or while touching the centre. Any good thinkie it overlaps is
 * replaced by a bad one with a puff effect. Shooting it explodes it and stops it.
 */
using UnityEngine;

public class UThinkie : Thinkie
{
	private Vector3 target;  
	public Transform bad; 
	public Transform puf; 
	public float radius = 8f;
	public float speedU = 0.05f; 
	private bool canMove = true;
	
	void Start () 
	{
		type = ThinkieType.UGLY;
		target = transform.position; 
	}

	public override void BulletHit() 
	{
		Boom ();
		canMove = false;
	}
	
	public override void IdeaQueueReaction ()
	{
	}
	
	void Update ()
	{
		PositionChange();
	}
	
	void PositionChange()
	{
		// Only x and y are compared; insideUnitSphere also sets a z, which MoveTowards follows
		// too.
		if (transform.position.x == target.x && transform.position.y == target.y){
			target = Random.insideUnitSphere * radius;   
		}
		if (canMove){
			transform.position = Vector3.MoveTowards(transform.position, target, speedU);          
		}
	}
	
	void OnTriggerStay2D (Collider2D col)
	{
		if (col.tag == "Thinkie")			
			if (col.GetComponent<Thinkie>().type == ThinkieType.GOOD)
		{
			Vector3 pos = col.transform.position;
			Quaternion rot = col.transform.rotation;
			Object p;
			Destroy (col.gameObject);
			Instantiate (bad, pos, rot);
			p = Instantiate (puf, pos, rot);
			((Transform)p).GetComponent<ParticleRenderer>().sortingOrder = 50;
		}
	}
	
	void OnCollisionStay2D (Collision2D col)
	{
		if (col.gameObject.tag == "IdeaQueue")			
		{
			target = Random.insideUnitSphere * radius;
		}
	}
}
