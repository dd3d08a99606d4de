/*
 * Tracks an enemy's life. DamageLife lowers it and plays the hit sound and animation, while Update
 * copies it into the slider and, at zero or below, spawns the blood effect and destroys the
 * object.
 */
using UnityEngine;

public class EnemyHealth : MonoBehaviour {

	public float Life; 
	public float currentLife; 
	public Animator anim;
	public UnityEngine.UI.Slider healthBar; 
	public bool AnimYes = true;
	public GameObject BloodEFX;
	private AudioSource mySound; 
	public AudioClip hitSound; 

	// Use this for initialization
	void Start () {
		mySound = GetComponent<AudioSource>(); 
		currentLife = Life; 
	}
	
	// Update is called once per frame
	void Update () {
		if (healthBar != null) { 
			healthBar.value = currentLife; 
		}
		if(currentLife <= 0) { 
			if(BloodEFX != null) { 
				Instantiate(BloodEFX, transform.position, Quaternion.identity); 
			}
			Destroy(gameObject); 
		}
	}

	public void DamageLife(float damage) 
	{
		// Example: Life 10 and three hits of 4 give 6, 2, then -2, and the next Update treats -2
		// as dead.
		currentLife = currentLife - damage; 
		if (hitSound != null && !mySound.isPlaying) {
			mySound.PlayOneShot(hitSound);
		}
		if(AnimYes) { 
			anim.SetInteger ("EnemyState", 4);
		}
	}
}
