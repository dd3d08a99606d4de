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
		myCollider = GetComponent<BoxCollider2D>();
		myCollider.size = new Vector2(currentSize.x, currentSize.y); 
		myCollider.offset = new Vector2(currentOffset.x, currentOffset.y); 
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(target.DetectCollider()) 
		{ 
			myCollider.size = new Vector2(colSize.x, colSize.y); 
			myCollider.offset = new Vector2(colOffset.x, colOffset.y); 
		}
		else {
			myCollider.size = new Vector2(currentSize.x, currentSize.y); 
			myCollider.offset = new Vector2(currentOffset.x, currentOffset.y); 
		}
	}
}
