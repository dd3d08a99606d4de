/*
 * Tells the GameManager instance, if one exists, when the Player enters this trigger.
 */
using UnityEngine;

public class Finisher : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D target)
	{
		if(target.gameObject.tag == "Player" && GameManager.instance != null) 
		{ 
			GameManager.instance.Finisher(); 
		}
	}
}
