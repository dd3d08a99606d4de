/*
 * Holds the player's life and takes damage from triggers tagged EnemySaw and from DamageLife
 * calls. When life reaches zero it spawns a blood effect and deactivates the player, which is how
 * GameManager and HelthBar detect death.
 */
using UnityEngine;

public class PlayerHealth : MonoBehaviour {

    /// <summary>
    /// Set in Start by the first PlayerHealth; others leave it unchanged.
    /// </summary>
    public static PlayerHealth instance;

    public float Life;
    public float currentLife;

    public Animator anim;

    public float HmanEnemyDamage = 10f;
    public GameObject BloodEfx;
    AudioSource mySound;
    public AudioClip hitSound;

    // Use this for initialization
    void Start ()
    {
        if (instance == null)
        {
            instance = this;
        }
        mySound = GetComponent<AudioSource>();
        currentLife = Life;
	}
	
	// Update is called once per frame
	void Update ()
    {
	    if(currentLife <= 0)
        {
            if(BloodEfx != null)
            {
                Instantiate(BloodEfx, this.gameObject.transform.position, Quaternion.identity);
            }
            // Deactivating stops this Update, so the blood effect spawns only once.
            this.gameObject.SetActive(false);
        }
	}
    public void DamageLife(float damage)
    {
        currentLife = currentLife - damage;

        if (hitSound != null && !mySound.isPlaying)
        {
            mySound.PlayOneShot(hitSound);
        }

        anim.SetTrigger("Hurt");
    }

    public float GetPlayerHealth()
    {
        return currentLife;
    }

    public void GetLifePack(float lif)
    {
        currentLife = currentLife + lif;
        // The cap is 100, not Life, which matches the 100 the health bar divides by; 30 plus a 100
        // pack gives 100.
        if (currentLife > 100)
        {
            currentLife = 100;
        }
    }

    void OnTriggerEnter2D(Collider2D target)
    {
        if (target.gameObject.tag == "EnemySaw")
        {
            DamageLife(HmanEnemyDamage);
        }
    }
}
