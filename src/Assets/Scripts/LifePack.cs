/*
 * Health pickup that, when a Player-tagged collider enters its trigger, spawns a particle, passes
 * lifeAmount to PlayerHealth.GetLifePack and destroys itself.
 */
using UnityEngine;

public class LifePack : MonoBehaviour
{
    public GameObject lifeParticle;
    public float lifeAmount;

    void OnTriggerEnter2D(Collider2D target)
    {
        if (target.gameObject.tag == "Player")
        {
            // It is only consumed when a PlayerHealth instance exists.
            if(PlayerHealth.instance != null)
            {
                Instantiate(lifeParticle, this.transform.position, Quaternion.identity);
                PlayerHealth.instance.GetLifePack(lifeAmount);
                Destroy(this.gameObject);
            }
        }
    }
}
