/*
 * When a collider tagged Player leaves this object's trigger, the switch shows the onSwitch
 * sprite, sets SwitchOn and passes speed to the linked MovingPlatform's SetSpeed. The sound plays
 * only on an exit while SwitchOn is still false, so it plays once.
 */
using UnityEngine;

public class PushSwitch : MonoBehaviour
{
    private SpriteRenderer myImage;
    public Sprite onSwitch,offSwitch;

    public bool SwitchOn;
    public float speed;

    public MovingPlatform movPlat;
    private AudioSource mySound;

    // Start is called before the first frame update
    void Start()
    {
        // Both components must be on this GameObject, because the exit handler uses them without
        // null checks.
        myImage = GetComponent<SpriteRenderer>();
        mySound = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerExit2D(Collider2D target){
        Debug.Log("JO" + target.name);
        if(target.gameObject.tag == "Player"){
            Debug.Log(SwitchOn);
            if(SwitchOn){
                myImage.sprite = onSwitch;
                SwitchOn = true;
                movPlat.SetSpeed(speed);
            }else{
                myImage.sprite = onSwitch;
                SwitchOn = true;
                movPlat.SetSpeed(speed);
                mySound.Play();
            }
        }
    }
}
