/*
 * Flags whether a collider tagged tagName overlaps this object's 2D trigger; DetectCollider
 * returns that flag so other scripts can poll it.
 */
using UnityEngine;

public class ColliderDetecter : MonoBehaviour {

	public string tagName; 
	public bool Trigr;

	// Use this for initialization
	void Start() { 
		Trigr = false; 
	}

	void OnTriggerEnter2D(Collider2D target) 
	{ 
		if(target.transform.IsChildOf(this.transform)) {
			Debug.Log("Childer");
		}
		if(target.gameObject.tag == tagName) { 
			Trigr = true; 
		}
	}

	void OnTriggerStay2D(Collider2D target) 
	{ 
		if(target.gameObject.tag == tagName) { 
			Trigr = true; 
		}
	}

	void OnTriggerExit2D(Collider2D target) 
	{ 
		// One tagged collider leaving clears the flag even if another tagged collider is still
		// inside; Stay sets it again.
		if(target.gameObject.tag == tagName) { 
			Trigr = false; 
		}
	}

	public bool DetectCollider() { 
		return Trigr; 
	}
}
