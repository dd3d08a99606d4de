/*
 * Each time a Player-tagged collider enters this trigger, the key flips ON and sets the linked
 * platform's HidePlatform mode to match. The editor gizmo pass then reads that mode back into ON,
 * fades the sprite to alphaColor or restores it to full alpha, and draws a red or green line to
 * the platform.
 */
using UnityEngine;

public class StartPlatformKey : MonoBehaviour
{
    public bool ON;
    public Sprite onKey, offKey;
    private SpriteRenderer key;
    public GameObject platform;
    private bool platChek = false;
    private Color myColor;
    [Range(0f, 1f)]
    public float alphaColor = 0.5f;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnTriggerEnter2D(Collider2D target)
    {
        if (target.gameObject.tag == "Player")
        {
            // Two entries in a row return the platform to its starting mode.
            ON = !ON;
            if (ON == true)
            {
                platform.GetComponent<HidePlatform>().SetPlatformMode(true);
            }
            else
            {
                platform.GetComponent<HidePlatform>().SetPlatformMode(false);
            }
        }
    }

    void PlatformStatusChecking()
    {
        if(platform != null){
            platChek = platform.GetComponent<HidePlatform>().ReturnMode();
        }else{
            // With no platform assigned, the key always shows as faded and off.
            platChek = false; 
        }
    }

    void KeyImageMode()
    {
        key = GetComponent<SpriteRenderer>();
        if (platChek == false)
        {
            myColor = key.color;
            myColor.a = alphaColor;
            key.color = myColor;
            
            ON = false;
            if(platform != null){
                Debug.DrawLine(transform.position, platform.transform.position, Color.red);
            }
        }
        else
        {
            myColor = key.color;
            myColor.a = 1;
            key.color = myColor;

            ON = true;
            if(platform != null){
                Debug.DrawLine(transform.position, platform.transform.position, Color.green);
            }
        }
    }

    void OnDrawGizmos()
    {
        PlatformStatusChecking();
        KeyImageMode();
    }
}
