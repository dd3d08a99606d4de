/*
 * Trigger zone that tells its EnemyHumanAI whether the Player is inside: on each physics step the
 * Player stays, it passes true with the player object, and on exit it passes false. DetectPlayer
 * also sets the colour of the selected-object gizmo.
 */
using UnityEngine;

public class CollisitionDetection : MonoBehaviour {

	public bool DetectPlayer; 

	[SerializeField] EnemyHumanAI enemyScript; 

	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTriggerExit2D(Collider2D target)
	{
		if(target.gameObject.tag == "Player") 
		{ 
			DetectPlayer = false; 
			enemyScript.EnemyTargetPlayer(DetectPlayer, target.gameObject ); 
		}
	}

	void OnTriggerStay2D(Collider2D target)
	{
		if(target.gameObject.tag == "Player") 
		{ 
			Debug.Log("Hello"); 
			DetectPlayer = true; 
			enemyScript.EnemyTargetPlayer(DetectPlayer, target.gameObject ); 
			Debug.Log("Hello--" + DetectPlayer); 
		}
	}

	void OnDrawGizmosSelected() {
		Gizmos.color = DetectPlayer ? Color.cyan : Color.green; 
		// Needs a BoxCollider2D on this object to size the gizmo.
		Gizmos.DrawWireCube(gameObject.transform.position, gameObject.GetComponent<BoxCollider2D>().bounds.size); 
	}
}
