/*
 * An enemy whose health drops by DamageRate each time a trigger tagged PlayerSaw enters it.
 * FixedUpdate keeps its slider at the percentage of health left. Once health is at or below zero,
 * it spawns a blood effect once and destroys Parent after one second. The hit flag, HitEnter and
 * EnemySawSetup let other code read the hit state and switch the enemy's saw object.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(BoxCollider2D))]
[RequireComponent(typeof(Rigidbody2D))]
public class HumanEnemy : MonoBehaviour {
    private Rigidbody2D myBody;
    private Animator anim;
    
    public float Health = 50f;
    public float DamageRate = 25f;
    public float currentHealth ;
    public GameObject BooldEffect;
    public GameObject Parent;
    public GameObject enemySaw;
    bool bloodSpawned;
    /// <summary>
    /// Health left as a percentage of Health; 25 of 50 gives 50.
    /// </summary>
    float healthBarval ;
    public bool hit = false;
    public Slider bar;

    // Use this for initialization
    void Start ()
    {
        myBody = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();

        currentHealth = Health;
    }
	
	// Update is called once per frame
	void FixedUpdate ()
    {
        HealthBar();
        bar.value = healthBarval;
        if (currentHealth <= 0 )
        {
            if(!bloodSpawned)
            {
                if(BooldEffect != null)
                {
                    Instantiate(BooldEffect, this.transform.position, Quaternion.identity);
                }
                bloodSpawned = true;
            }
            if( Parent != null)
            {
                // This repeats every step while the enemy is dead, and each call schedules
                // destruction one second later.
                Destroy(Parent,1);
            }
        }
    }

    void OnTriggerEnter2D(Collider2D target)
    {
        Debug.Log(target.transform.IsChildOf(this.transform) + this.transform.name + target.transform.name);
        if(target.transform.IsChildOf(this.transform))
        {
            Debug.Log("Childer");
        }
        if (target.gameObject.tag == "PlayerSaw")
        {
            // With the default 50 health and 25 damage, two saw hits bring health to 0.
            BodyDamager( DamageRate);
            hit = true;
        }
           
    }

    public void BodyDamager(float damage)
    {
        currentHealth -= damage;
        anim.SetInteger("EnemyState", 4);
    }

    public void HitEnter(int hitState)
    {
        // Only state 0 clears the hit flag; any other value leaves it as it is.
        if(hitState == 0) {
            hit = false;

        }
    }

    public bool HitReturn()
    {
        return hit;
    }

    void HealthBar()
    {
        healthBarval = (currentHealth * 100) / Health;
    }

    public void EnemySawSetup(int sawState)
    {
        // 1 shows the saw; every other value hides it.
        if(sawState==1)
        {
            enemySaw.SetActive(true);
        }
        else
        {
            enemySaw.SetActive(false);
        }
    }
    
}
