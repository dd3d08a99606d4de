/*
 * Updates the player health image each frame: while a Player exists it fills by health out of 100,
 * otherwise it empties. It also finishes a respawn refill by consuming the xbar flag in
 * GameManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HelthBar : MonoBehaviour {

    private PlayerHealth playerHealth;
    public Image bar;
    	// Use this for initialization
	void Start ()
    {

		
	}
	
	// Update is called once per frame
	void Update ()
    {
	    if( GameObject.FindGameObjectWithTag("Player"))
        {
            if(GameManager.instance != null)
            {
                if(GameManager.instance.GetXBar())
                {
                    if(PlayerHealth.instance != null)
                    {
                        PlayerHealth.instance.GetLifePack(100);
                    }
                    GameManager.instance.SetXBar();
                }
            }
            playerHealth = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerHealth>();

            // Float division maps health to 0..1, so 50 becomes 0.5; the value comes from the
            // static PlayerHealth instance.
            bar.fillAmount = PlayerHealth.instance.GetPlayerHealth() / 100;
        }
        else
        {
            bar.fillAmount = 0;
        }
	}
}
