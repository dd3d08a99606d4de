using UnityEngine;

public class DestroyMe : MonoBehaviour {

	public float desTime;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Destroy(gameObject, desTime); 
	}
}
