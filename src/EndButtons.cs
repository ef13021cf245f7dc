using UnityEngine;

public class EndButtons : MonoBehaviour
{
	/// <summary>
	/// Empty; sits on the end buttons' object, which Hole turns on.
	/// </summary>
	void Start ()
	{
		
	}
	
	
	void Update ()
	{		
	}
}
