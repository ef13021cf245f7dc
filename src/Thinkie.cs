/*
 * Base class for the floating thinkies. Non-ugly ones drift toward the origin until something
 * marks them arrived. From there the idea queue can call GoToExit to send them down the exit
 * tunnel. Trigger contacts route bullets, the centre and the laser to per-type reactions,
 * explosions or burning; each of these stops movement and later destroys the object.
 */
using UnityEngine;
using System.Collections;

public abstract class Thinkie : MonoBehaviour 
{
	public enum ThinkieType {GOOD, BAD, UGLY};	
		
	public ThinkieType type;
	public GameObject corpse;
	
	private float speed, distance, startTime;
	private bool isArrived, goingToExit;
	
	public bool burned;

	void Awake () 
	{
		// Units of progress per second of elapsed time; covered / distance becomes the Lerp
		// fraction.
		speed = Random.Range (Constants.THINKIE_MIN_SPEED, Constants.THINKIE_MAX_SPEED);
		startTime = Time.time;
		distance = transform.position.magnitude;
		
		isArrived = false;
		goingToExit = false;
		burned = false;
	}
	
	void FixedUpdate ()
	{
		// Ugly types get no movement here; subclasses move themselves or stay put.
		if (type == ThinkieType.UGLY)
		{
		}
		else if (!isArrived)
		{
			float covered = (Time.time - startTime) * speed;
			// Lerping from the current position eases in: each step moves a growing share of what
			// remains, reaching the origin once covered equals distance.
			transform.position = Vector3.Lerp(transform.position, Vector3.zero, covered / distance);	
		}
		
		else if (goingToExit)
		{
			float covered = (Time.time - startTime) * speed;
			// Fixed path of 4.8 units: at speed 0.096 the trip takes 50 s.
			transform.position = Vector3.Lerp(Constants.EXIT_TUNNEL_START, Constants.EXIT_TUNNEL_END, covered / distance);	
		}
	}
	
	public void MakeInvisible()
	{
		collider2D.enabled = false;
		renderer.enabled = false;
	}
	
	public void SetArrived (bool b)
	{
		isArrived = b;
	}
	
	public void GoToExit()
	{
		GetComponent<SpriteRenderer>().sortingOrder = 5;
		transform.eulerAngles = new Vector3 (0, 0, -90);
		transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
		startTime = Time.time;
		distance = Vector3.Distance(Constants.EXIT_TUNNEL_START, Constants.EXIT_TUNNEL_END);
		goingToExit = true;
		MakeVisible();
		// The collider goes back off after MakeVisible, so an exiting thinkie is drawn but gets no
		// trigger contacts.
		collider2D.enabled = false;
	}
	
	public void LaserHit()
	{
		isArrived = true;
		StartCoroutine ("Burn");
	}
	
	IEnumerator Burn()
	{
		burned = true;
		GetComponent<Animator>().SetBool("isLazer", true);
		yield return new WaitForSeconds(0.25f);
		Destroy (gameObject);
	}
	
	abstract public void BulletHit ();
	
	abstract public void IdeaQueueReaction ();
	
	public void Boom()
	{ 
		Instantiate (corpse, transform.position, Quaternion.identity);
		// The first child holds the explosion effect.
		transform.GetChild(0).gameObject.SetActive(true);
		GetComponent<SpriteRenderer>().enabled = false;
		collider2D.enabled = false;
		// Stops FixedUpdate movement while the explosion plays; the object is destroyed 3 s later.
		isArrived = true;
		StartCoroutine  ("DestroyThinkie");
	}
    private IEnumerator DestroyThinkie()
    {
        yield return new WaitForSeconds(3);
        Destroy(gameObject);       
    }
	
	public bool isGoingToExit()
	{
		return goingToExit;	
	}
	
	public void MakeVisible()
	{
		collider2D.enabled = true;
		renderer.enabled = true;
	}
	
	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.tag == "Bullet")
		{
			Bullet b = other.GetComponent<Bullet>();
			BulletHit();
			int i = Random.Range(0, GameObject.FindGameObjectWithTag("Dipsy").GetComponent<Dipsy>().sfxShoot.Length);
			GameObject.FindGameObjectWithTag("Dipsy").GetComponent<Dipsy>().sfxShoot[i].Play();
			b.DestroyBullet();
		}
		
		else if (other.tag == "IdeaQueue")
		{
			IdeaQueueReaction();
		}
		
		else if (other.tag == "LaserBeam")
		{
			LaserHit();
		}
	}
}
