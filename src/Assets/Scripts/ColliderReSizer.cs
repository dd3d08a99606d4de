/*
 * Every frame this switches the box collider between two size and offset pairs: the col pair while
 * target.DetectCollider() is true, and otherwise the current pair that Start applies.
 */
using UnityEngine;

public class ColliderReSizer : MonoBehaviour {

	public Vector2 currentSize; 
	public Vector2 currentOffset; 
	public Vector2 colSize; 
	public Vector2 colOffset; 
	public ColliderDetecter target; 
	private BoxCollider2D myCollider; 
	// Use this for initialization
	void Start () {
		// Requires a BoxCollider2D on the same object.
		myCollider = GetComponent<BoxCollider2D>();
		myCollider.size = currentSize; 
		myCollider.offset = currentOffset; 
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(target.DetectCollider()) 
		{ 
			myCollider.size = colSize; 
			myCollider.offset = colOffset; 
		}
		else {
			myCollider.size = currentSize; 
			myCollider.offset = currentOffset; 
		}
	}
}
