/*
 * Damages the player by DamageRate through PlayerHealth.instance when a Player-tagged collider
 * enters the trigger. Objects tagged Water hide their mesh at start and spawn Efx at the player's
 * position.
 */
using UnityEngine;

public class PlayerDamager : MonoBehaviour {

	public float DamageRate;
	public GameObject Efx;

	// Use this for initialization
	void Start () {
		if(gameObject.tag == "Water") { 
			gameObject.GetComponent<MeshRenderer>().enabled = false; 
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D target) 
	{ 
		if(target.gameObject.tag == "Player" && PlayerHealth.instance != null) { 
			if(gameObject.tag == "Water" && Efx != null) { 
				Instantiate(Efx, target.transform.position, Quaternion.identity);
			}
			PlayerHealth.instance.DamageLife(DamageRate); 
		}
	}
}
