using UnityEngine;

public class EndButtons : MonoBehaviour
{
	/// <summary>
	/// Empty; holds the EndButtons tag that Hole looks up.
	/// </summary>
	void Start ()
	{
		
	}
	
	
	void Update ()
	{		
	}
}
