/*
 * Pickup that, when a Player-tagged collider enters its trigger, spawns a particle effect, reports
 * the collection to GameManager and removes itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GoldCollect : MonoBehaviour {
    public GameObject goldParicl;
	
	void OnTriggerEnter2D(Collider2D target)
    {
      if(target.gameObject.tag == "Player")
        {
            // Without a GameManager instance the pickup stays in place and spawns nothing.
            if(GameManager.instance != null)
            {
                Instantiate(goldParicl, this.transform.position, Quaternion.identity);
                GameManager.instance.GoldCollection();
                Destroy(this.gameObject);
            }
        }
    }
}
