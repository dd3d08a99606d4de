using UnityEngine;

public class Enemy : MonoBehaviour {

	public enum Status{ A, B, C }; // A, B and C Equal to 0, 1 ,2
	public Status state;
	public int valForAB; 
	public int valForA; 
	public int valForC; 
	public bool controllable; 

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
