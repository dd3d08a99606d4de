/*
 * Applies DamageRate to any collider tagged Enemy that enters this trigger and has an EnemyHealth
 * component; colliders with other tags, or without that component, are only logged.
 */
using UnityEngine;

public class EnemyDamager : MonoBehaviour {
    public float DamageRate;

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
        Debug.Log(target.name);
        if(target.gameObject.tag == "Enemy")
        {
            Debug.Log("Kill Him");
            if(target.gameObject.GetComponent<EnemyHealth>())
            {
                Debug.Log("Kill Him2" + DamageRate);
                target.gameObject.GetComponent<EnemyHealth>().DamageLife(DamageRate);
            }
        }
    }
}
