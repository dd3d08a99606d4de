/*
 * When the Player-tagged object enters this trigger, its transform goes to GameManager as the
 * checkpoint, and the checkpoint then destroys itself so it fires only once.
 */
using UnityEngine; 

public class CheckPoint : MonoBehaviour { 

	private GameObject player; 

	void OnTriggerEnter2D( Collider2D other ) 
	{
		if( other.gameObject.tag == "Player" && GameManager.instance != null ) 
		{ 
			player = GameObject.FindGameObjectWithTag( "Player" ); 
			GameManager.instance.SetCheckPoint( player.transform); 
			Destroy(this.gameObject); 
		}
	} 
}
