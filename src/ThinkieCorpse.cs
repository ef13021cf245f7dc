/*
 * Corpse left by an explosion: it stays opaque for THINKIE_CORPSE (1 s), then fades its alpha over
 * 2.4 s and is destroyed below 0.1, about 2.16 s into the fade.
 */
using UnityEngine;

public class ThinkieCorpse : MonoBehaviour
{
	private float countdown;
	private bool isFading;
	private float startTime;
	private float alpha;
	
	void Start ()
	{
		countdown = 0;
		isFading = false;
	}
	
	void FixedUpdate ()
	{
		if (countdown < Constants.THINKIE_CORPSE)
			countdown += Time.deltaTime;
		
		else
		{
			if (!isFading)
				startTime = Time.time;
			isFading = true;
		}
		
		if (isFading)
		{
			alpha = Mathf.Lerp(1, 0, (Time.time - startTime) / 2.4f);
			GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
			
			if (alpha < 0.1f)
				Destroy (gameObject);
		}
	}
}
