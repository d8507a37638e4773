/*
 * Unity calls its handler whenever another 2D collider enters this object's trigger.
 */
using UnityEngine;

public class changechild : MonoBehaviour {
	public changechild()
	{}

	
	void OnTriggerEnter2D (Collider2D other) 
	{
	}
}
