/*
 * Door whose sprite and collider size follow doorSate, and BoxColliderSetup reapplies them every
 * frame. OpenTheDoor changes that state. While the Player is inside an open door's trigger, the
 * open sprite shows, the locker object is active, and the open sound plays if it isn't already
 * playing.
 */
using UnityEngine;

public class DoorScript : MonoBehaviour {

	public BoxCollider2D myCollider; 
	public Vector2 BeforeWidth;
	public Vector2 AfterWidth; 
	private SpriteRenderer mySprit; 
	public Sprite doorLocked; 
	public Sprite doorUnlock; 
	public Sprite doorOpen; 
	public bool doorSate; 
	private bool hited;
	public GameObject locker; 
	private AudioSource mySound; 
	public AudioClip doorOpenSoun;

	// Use this for initialization
	void Start () {
		mySprit = GetComponent<SpriteRenderer>(); 
		mySound = GetComponent<AudioSource>(); 
		locker.SetActive(false);
		BoxColliderSetup(); 
	}
	void BoxColliderSetup() 
	{ 
		if(doorSate) { 
			// hited keeps the open sprite from being replaced while the player is inside.
			if(!hited) { 
				mySprit.sprite = doorUnlock; 
			}
			myCollider.size = AfterWidth; 
		}
		else { 
			mySprit.sprite = doorLocked; 
			myCollider.size = BeforeWidth; 
		}
	}
	// Update is called once per frame
	void Update () {

		// Because this runs every frame, an OpenTheDoor change shows on the next Update, and the
		// AfterWidth size comes back even after a trigger enter has set BeforeWidth.
		BoxColliderSetup(); 
	}

	void OnTriggerEnter2D(Collider2D other)
	{ 
		if(other.gameObject.tag == "Player" && doorSate) {

			hited = true; 
			mySprit.sprite = doorOpen; 
			myCollider.size = BeforeWidth; 
			locker.SetActive(true);
			if(doorOpenSoun != null && !mySound.isPlaying) { 
				mySound.PlayOneShot(doorOpenSoun); 
			}
		}
	}

	void OnTriggerExit2D(Collider2D other)
	{ 
		if(other.gameObject.tag == "Player") {
			hited = false; 
			locker.SetActive(false);
		}
	}

	public void OpenTheDoor(bool open) { 
		doorSate = open; 
	}
}
