/*
 * A switch that flips two groups of platforms between solid and ghosted when the Player enters its
 * trigger. Each group holds every object tagged platformATag or platformBTag, and the groups are
 * rebuilt every frame, so platforms added at runtime join and the inspector arrays are
 * overwritten. KeyModeSetup applies keyModA to each HidePlatform, which then draws its own mode,
 * and swaps the key sprite.
 */
using UnityEngine;

public class PlatformKey : MonoBehaviour
{

    public Sprite KeyA;
    public Sprite KeyB;
    SpriteRenderer key;

    public string platformATag;
    public string platformBTag;

    public HidePlatform[] platformForA;
    public HidePlatform[] platformForB;
    public bool keyModA;
    public bool collectDebug;

    // Use this for initialization
    void Start()
    {

        key = GetComponent<SpriteRenderer>();
        CollectAllPlatform();
        KeyModeSetup();
    }

    // Update is called once per frame
    void Update()
    {
        
        CollectAllPlatform();

    }

    public void KeyModeSetup()
    {
        // keyModA true makes group A solid, makes B ghosted and shows KeyB; false does the reverse
        // and shows KeyA.
        if(keyModA)
        {
            foreach(HidePlatform t in platformForA)
            {
                t.SetPlatformMode(true);
            }

            foreach (HidePlatform t in platformForB)
            {
                t.SetPlatformMode(false);
            }

            key.sprite = KeyB;
        }
        else
        {
            foreach (HidePlatform t in platformForA)
            {
                t.SetPlatformMode(false);
            }

            foreach (HidePlatform t in platformForB)
            {
                t.SetPlatformMode(true);
            }

            key.sprite = KeyA;
        }
    }

    void OnTriggerEnter2D(Collider2D target)
    {
        if(target.gameObject.tag == "Player")
        {
            // Each Player entry toggles the mode once, so entering twice restores the starting
            // layout.
            keyModA = !keyModA;
            KeyModeSetup();
        }
    }

    void CheckStatus()
    {

    }
    void CollectAllPlatform()
    {
        GameObject[] objA = GameObject.FindGameObjectsWithTag(platformATag);

        platformForA = new HidePlatform[objA.Length];
        for (int x = 0; x < objA.Length; x++)
        {
            platformForA[x] = objA[x].GetComponent<HidePlatform>();
        }

        GameObject[] objB = GameObject.FindGameObjectsWithTag(platformBTag);
        platformForB = new HidePlatform[objB.Length];
        for (int x = 0; x < objB.Length; x++)
        {
            platformForB[x] = objB[x].GetComponent<HidePlatform>();
        }
    }

    void OnDrawGizmos()
    {
        // Editor preview: picks the sprite from keyModA and collects the groups only when
        // collectDebug is set.
        key = GetComponent<SpriteRenderer>();
        if(keyModA)
        {
            key.sprite = KeyB;
        }
        else
        {
            key.sprite = KeyA;
        }
        if( collectDebug)
        {
            CollectAllPlatform();
        }
    }
}
