using UnityEngine;

public class GoToHome : MonoBehaviour {

	public string levelName;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void GoToMain()
	{
		Application.LoadLevel(levelName);
	}
}
