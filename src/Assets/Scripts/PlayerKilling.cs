/*
 * Hazard that applies KillRate damage through PlayerHealth when a Player-tagged collider enters or
 * stays in its trigger.
 */
using UnityEngine;

public class PlayerKilling : MonoBehaviour {

    public float KillRate;	
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    void OnTriggerEnter2D(Collider2D target)
    {
        if(target.gameObject.tag == "Player")
        {
            if(PlayerHealth.instance != null)
            {
                PlayerHealth.instance.DamageLife(KillRate);
            }
        }
    }

    /// <summary>
    /// This keeps firing while the player overlaps, so damage builds up over contact time on top of
    /// the hit on entry.
    /// </summary>
    void OnTriggerStay2D(Collider2D target)
    {
        if (target.gameObject.tag == "Player")
        {
            if (PlayerHealth.instance != null)
            {
                PlayerHealth.instance.DamageLife(KillRate);
            }
        }
    }
}
