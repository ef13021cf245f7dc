/*
 * Menu button that swaps sprites on hover and, on click, quits, loads the set level, or both if
 * both flags are on; Escape quits from any button.
 */
using UnityEngine;

public class Button : MonoBehaviour 
{
	public Sprite normal;
	public Sprite hover;
	public bool isQuit;
	public bool isPlay;
	public int gameLevelIndex;
	
	
	void OnMouseEnter ()
	{
		GetComponent<SpriteRenderer>().sprite = hover;
	}
	
	void OnMouseExit()
	{
		GetComponent<SpriteRenderer>().sprite = normal;
	}
	
	void Update()
	{
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			Application.Quit();
		}
	}
	
	void OnMouseUp()
	{
		if (isQuit)
		{
			Application.Quit();
		}
		if (isPlay)
		{
			Application.LoadLevel(gameLevelIndex);
		}
	}
}
