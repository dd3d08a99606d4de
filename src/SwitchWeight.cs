using UnityEngine;

public class SwitchWeight : MonoBehaviour
{
    public SpriteRenderer sprit;
    public Sprite onMode,offMode;
    public bool SwitchOn;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerStay2D(Collider2D target){
        sprit.sprite = onMode;
        SwitchOn = true;
    }

    void OnTriggerExit2D(Collider2D target){
        SwitchOn = false;
        sprit.sprite = offMode;
    }
}
