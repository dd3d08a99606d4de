/*
 * Acts as a switch between two platforms. Each frame it reads each platform's HidePlatform mode,
 * then sets the key's transparency, sprite, direction flags and trigger collider to match. When
 * the Player touches the trigger, LEFT decides which platform SetPlatformMode turns false and
 * which true. OnDrawGizmos runs the same two steps so the editor view and debug lines follow the
 * platform states.
 */
using UnityEngine;

public class NewPlatformKey : MonoBehaviour {

	public bool LEFT;
	public bool RIGHT;
	public Sprite leftKey; 
	public Sprite rightKey; 
	private SpriteRenderer key; 
	private CircleCollider2D trigrPoint;
	public GameObject LeftPlatform;
	public GameObject RightPlatform;
	public bool lftPlat;
	public bool ritPlat;
	private Color myColor;

	[Range (0f, 1f)]
	public float alphaColor = 1f;

	void Awake() { 
		lftPlat = false; 
		ritPlat = false; 
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		PlatformStatusChecking();

		KeyImageMode(); 

		// KeyImageMode has to run first, since it is what assigns trigrPoint; a missing platform
		// keeps the trigger on.
		if(LeftPlatform == null || RightPlatform == null) 
		{ 
			trigrPoint.enabled = true; 
		}
	}

	void PlatformStatusChecking()
	{ 
		if(LeftPlatform != null) { 
			lftPlat = LeftPlatform.GetComponent<HidePlatform>().ReturnMode(); 
		}
		else { 
			lftPlat = false; 
		}

		if(RightPlatform != null) { 
			ritPlat = RightPlatform.GetComponent<HidePlatform>().ReturnMode(); 
		}
		else { 
			ritPlat = false; 
		}
	}

	void KeyImageMode() 
	{
		// The components are fetched on every call, which also gives them values when this is
		// reached from OnDrawGizmos.
		key = GetComponent<SpriteRenderer>(); 
		trigrPoint = GetComponent<CircleCollider2D>(); 

		// Neither platform true: the key fades to alphaColor, keeps its sprite, and the trigger is
		// off unless a platform reference is missing.
		if(!lftPlat && !ritPlat) 
		{ 
			myColor = key.color; 
			myColor.a = alphaColor; 
			key.color = myColor; 
			if(LeftPlatform != null) { 
				Debug.DrawLine(this.transform.position, LeftPlatform.transform.position, Color.red); 
			}
			if(RightPlatform != null) { 
				Debug.DrawLine(this.transform.position, RightPlatform.transform.position, Color.red); 
			}
			LEFT = RIGHT = false;
			trigrPoint.enabled = false; 
			if(LeftPlatform == null || RightPlatform == null) 
			{ 
				trigrPoint.enabled = true; 
			}
		}
		else if(lftPlat && !ritPlat) 
		{
			myColor = key.color; 
			myColor.a = 1f; 
			key.color = myColor; 
			// Only the left platform is true: the key is opaque, shows rightKey and sets LEFT, so
			// the next touch turns left false and right true.
			key.sprite = rightKey; 
			RIGHT = false;
			LEFT = true;
			if(LeftPlatform != null) { 
				Debug.DrawLine(this.transform.position, LeftPlatform.transform.position, Color.green); 
			}
			if(RightPlatform != null) { 
				Debug.DrawLine(this.transform.position, RightPlatform.transform.position, Color.red); 
			}
			trigrPoint.enabled = true; 
		}
		else if(!lftPlat && ritPlat) 
		{
			myColor = key.color; 
			myColor.a = 1f; 
			key.color = myColor; 
			key.sprite = leftKey; 
			RIGHT = true;
			LEFT = false;
			if(LeftPlatform != null) { 
				Debug.DrawLine(this.transform.position, LeftPlatform.transform.position, Color.red); 
			}
			if(RightPlatform != null) { 
				Debug.DrawLine(this.transform.position, RightPlatform.transform.position, Color.green); 
			}
			trigrPoint.enabled = true; 
		}
		else 
		{ 
			myColor = key.color; 
			myColor.a = alphaColor; 
			key.color = myColor; 
			if(LeftPlatform != null) { 
				Debug.DrawLine(this.transform.position, LeftPlatform.transform.position, Color.green); 
			}
			if(RightPlatform != null) { 
				Debug.DrawLine(this.transform.position, RightPlatform.transform.position, Color.green); 
			}
			// Both platforms true: both flags are set and the trigger is off, as in the neither
			// case.
			LEFT = RIGHT = true;
			trigrPoint.enabled = false; 
			if(LeftPlatform == null || RightPlatform == null) 
			{ 
				trigrPoint.enabled = true; 
			}
		}
	}

	void OnTriggerEnter2D(Collider2D target)
	{
		if(target.gameObject.tag == "Player") 
		{ 
			// When LEFT is false, including when neither flag is set, the right platform is
			// switched false and the left true.
			if(LEFT) 
			{ 
				if(LeftPlatform != null) { 
					LeftPlatform.GetComponent<HidePlatform>().SetPlatformMode(false); 
				}
				if(RightPlatform != null) { 
					RightPlatform.GetComponent<HidePlatform>().SetPlatformMode(true); 
				}
			}
			else { 
				if(RightPlatform != null) { 
					RightPlatform.GetComponent<HidePlatform>().SetPlatformMode(false); 
				}
				if(LeftPlatform != null) { 
					LeftPlatform.GetComponent<HidePlatform>().SetPlatformMode(true); 
				}
			}
		}
	}

	void OnDrawGizmos() {
		PlatformStatusChecking(); 

		KeyImageMode(); 
	}
}
