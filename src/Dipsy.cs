/*
 * Player ship held on the ORBIT_RADIUS circle in the mouse's direction. Update reads input each
 * frame: the held left button fires bullets at BASIC_WEAPON_FREQUENCY, Left Control cycles the
 * weapon id, a right-button release starts a laser run, and R loads level 0. Touching a good
 * thinkie plays a catch sound, flashes a light and sends the thinkie to the idea queue. The light
 * and the laser each time out on their own countdown.
 */
using UnityEngine;

public class Dipsy : MonoBehaviour 
{
	public GameObject[] bullets;
	public Transform weaponTip;
	public int currentWeaponId;
	public LaserBeam laser;
	public GameObject catchLight;
	public AudioSource[] sfxCatch;
	public AudioSource sfxBullet;
	public AudioSource sfxLaser;
	public AudioSource[] sfxShoot;
	
	/// <summary>
	/// Sized by the bullet prefab count, but only entry 0 is set and read.
	/// </summary>
	private float[] weaponFrequency;
	private float posX, posY, countdown, angle;
	private bool laserUnlocked, laserFiring;
	private float laserCountdown, laserLimit;
	private int laserUsed;
	private float lightCountdown;
	

	void Start ()
	{
		currentWeaponId = 0;
		weaponFrequency = new float[bullets.Length];
		weaponFrequency[0] = Constants.BASIC_WEAPON_FREQUENCY;
		laserUnlocked = false;
		laserFiring = false;
		laserCountdown = 0;
		laserUsed = 0;
		laserLimit = Constants.LASER_TIME_LIMIT;
		
		catchLight.renderer.enabled = false;
		lightCountdown = 0;
	}

	void Update () 
	{
		// With the mouse at world (5, 0) the direction is (1, 0), so Dipsy sits at (2.51, 0); z is
		// kept.
		transform.position = arrangePosition (convert3to2(Camera.main.ScreenToWorldPoint(Input.mousePosition)).normalized, Constants.ORBIT_RADIUS);
		
		angle = Mathf.Atan(transform.position.y / transform.position.x) * Mathf.Rad2Deg;
		transform.eulerAngles = new Vector3(0, 0, angle);
		
		// Atan only spans -90° to 90°, so the left half is drawn by mirroring x instead of
		// rotating.
		if (transform.position.x < 0)	
			transform.localScale = new Vector3 (-1, transform.localScale.y, transform.localScale.z);
		else
			transform.localScale = new Vector3 (1, transform.localScale.y, transform.localScale.z);
		
		// Time since the last shot; it keeps growing while the button is up, so a click after a
		// pause fires at once.
		countdown += Time.deltaTime;
		
		if (Input.GetMouseButton(0))
		{
			Fire();
		}
			
		if (Input.GetKeyDown (KeyCode.LeftControl))
		{
			changeWeapon();	
		}
		
		// Two runs at most; a release during a run does not restart it.
		if (Input.GetMouseButtonUp(1) && laserUsed < Constants.LASER_USAGE_LIMIT && !laserFiring)
		{
			activateLaser();
		}
		
		if (Input.GetKeyDown(KeyCode.R))
		{
			Application.LoadLevel(0);
		}
		
		if (catchLight.renderer.enabled)
		{
			// The light stays on for CATCH_TIME_LIMIT (0.48 s) after the latest catch, since each
			// catch resets the count.
			if (lightCountdown < Constants.CATCH_TIME_LIMIT)
				lightCountdown += Time.deltaTime;
			
				else
				{
				catchLight.renderer.enabled = false;
				lightCountdown = 0;
				}
		}
		
		if (laserFiring)
		{
			laser.Fire(transform);
			if (!sfxLaser.isPlaying)
				sfxLaser.Play();
			
			if (laserCountdown < laserLimit)
				laserCountdown += Time.deltaTime;
			
				else
				{
				laser.StopFire();
				laserCountdown = 0;
				laserFiring = false;
				// After LASER_TIME_LIMIT (3.4 s) the weapon returns to bullets.
				currentWeaponId = 0;
				}
		}
	}
	
	
	void OnTriggerEnter2D (Collider2D other) 
	{
		if (other.tag == "Thinkie")
			if (other.GetComponent<Thinkie>().type == Thinkie.ThinkieType.GOOD)
		{
			int i = Random.Range(0, sfxCatch.Length);
			sfxCatch[i].Play ();
			catchLight.renderer.enabled = true;
			lightCountdown = 0;
			other.GetComponent<GThinkie>().TeleportToExit();
		}
	}
	
	public void Fire()
	{
		// Only weapon 0 shoots bullets; weapon 1 is the laser, driven from Update.
		if (currentWeaponId == 0 && countdown >= weaponFrequency[0])
		{
			countdown = 0;
			GameObject g = Instantiate (bullets[currentWeaponId], weaponTip.position, Quaternion.identity) as GameObject;
			Bullet bullet = g.GetComponent<Bullet>();
			bullet.Activate(transform);
			sfxBullet.Play();
			if (transform.position.x < 0)
				bullet.transform.localScale = new Vector3 (transform.localScale.x, transform.localScale.y * -1, transform.localScale.z);
		}
	}
	
	public void activateLaser ()
	{
		currentWeaponId = 1;
		
		if (!laserUnlocked)
			GameObject.FindGameObjectWithTag("LaserUnlocker").GetComponent<LaserUnlocker>().Activate();
			
		GameObject.FindGameObjectWithTag("LaserHUD").GetComponent<LaserHUD>().Activate();
			
		laserUnlocked = true;
		laserFiring = true;
		laserUsed++;
	}
	
	public void changeWeapon()
	{
		currentWeaponId++;
		if (currentWeaponId >= bullets.Length)
			currentWeaponId = 0;
	}
	
	private Vector2 convert3to2 (Vector3 v)
	{
		return new Vector2 (v.x, v.y);
	}
	
	private Vector3 arrangePosition (Vector2 v, float f)
	{
		return new Vector3 (v.x * f, v.y * f, transform.position.z);
	}
}
