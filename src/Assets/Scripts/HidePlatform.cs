/*
 * Shows a platform as solid or ghosted. When currentStatus is false its four sprites take
 * alphaColor transparency and its ground collider is off; when true they are opaque and solid. The
 * look is reapplied every frame and while gizmos are drawn, so SetPlatformMode takes effect on the
 * next frame and the editor shows a preview.
 */
using UnityEngine;

public class HidePlatform : MonoBehaviour {

    public SpriteRenderer left;
    public SpriteRenderer mid;
    public SpriteRenderer right;
    public SpriteRenderer flag;
    public BoxCollider2D groundCollider;
    public bool currentStatus;
    [Range(0f, 1f)]
    public float alphaColor;
    Color myColor = new Color(1f,1f,1f);
    
	// Use this for initialization
	void Start ()
    {
    
	}
	
	// Update is called once per frame
	void Update ()
    {
        ChageMode();
    }

    public void ChageMode()
    {
        if(!currentStatus)
        {
            // The tint comes from the left sprite so only alpha changes; the opaque branch reuses
            // the tint copied here last time.
            myColor = left.color;
            myColor.a = (alphaColor);
            left.color = myColor;
            mid.color = myColor;
            right.color = myColor;
            flag.color = myColor;
            groundCollider.enabled = false;
        }
        else
        {
            myColor.a = (1f);
            left.color = myColor;
            mid.color = myColor;
            right.color = myColor;
            flag.color = myColor;
            groundCollider.enabled = true;
        }
    }

    public void SetPlatformMode(bool m)
    { 
       currentStatus = m;
    }

    void OnDrawGizmos()
    {
        ChageMode();
    }

    public bool ReturnMode()
    {
        return currentStatus;
    }
}
