/*
 * Keeps the camera at a fixed offset from the Player-tagged object, measured once at Start and
 * reapplied in LateUpdate after that frame's movement.
 */
using UnityEngine;

public class CamaraController : MonoBehaviour {

	public GameObject player; 
	private Vector3 offset;
	// Use this for initialization
	void Start () 
	{
		if(player == null) 
		{ 
			player = GameObject.FindGameObjectWithTag ("Player");
		}
		if(player != null) 
		{ 
			offset = transform.position - player.transform.position;
		}
	}
	
	// Update is called once per frame
	void LateUpdate () 
	{
		if(player != null) 
		{ 
			transform.position = player.transform.position + offset;
		}
		// Finding the tag again each frame lets the camera follow a newly spawned player object.
		if (GameObject.FindGameObjectWithTag ("Player")) {
			player = GameObject.FindGameObjectWithTag ("Player");
			transform.position = player.transform.position + offset;
		}
	}
}
