using UnityEngine; 

public class CheckPoint : MonoBehaviour { 

	private GameObject playerPos; 

	void OnTriggerEnter2D( Collider2D other ) 
	{
		if( other.gameObject.tag == "Player" && GameManager.instance != null ) 
		{ 
			playerPos = GameObject.FindGameObjectWithTag( "Player" ); 
			GameManager.instance.SetCheckPoint( playerPos.transform); 
			Destroy(this.gameObject); 
		}
	} 
}
