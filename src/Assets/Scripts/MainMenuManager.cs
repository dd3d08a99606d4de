/*
 * Main menu that enables level buttons from saved PlayerPrefs flags, shows or hides the level
 * select panel, loads fixed scene names, and opens a share page with twitterMessage.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuManager : MonoBehaviour {

	public GameObject levelSelectPanal; 
	public string twitterMessage;
	public Button[] levelButtons; 

	// Use this for initialization
	void Start () 
	{
		ButtonStatus();
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	public void ButtonStatus() 
	{
		string keyPrefix = "abclevel"; 
		string levelKey;
		for(int i = 0; i < levelButtons.Length; i++) { 
			// Button i reads the key for level i+2, so button 0 depends on the level 2 flag. Only
			// a stored value of 1 enables it; a missing key or any other value disables it.
			levelKey = keyPrefix+(i+2); 
			Debug.Log(levelKey+" "+PlayerPrefs.HasKey(levelKey)); 
			if (PlayerPrefs.HasKey(levelKey)) { 
				if(PlayerPrefs.GetInt(levelKey) == 1) {
					levelButtons[i].interactable = true; 
				}
				else {
					levelButtons[i].interactable = false; 
				} 
			}
			else { 
				levelButtons[i].interactable = false; 
			}
		}
	}

	public void SelectLevelPanal(bool show) 
	{ 
		levelSelectPanal.SetActive(show); 
	}
	
	public void StartLevelA()
	{
		// The scene names must match scenes in the build settings.
		Application.LoadLevel("Green Level 1"); 
	}

	public void StartLevelB()
	{
		Application.LoadLevel("Green Level 2"); 
	}

	public void StartLevelC()
	{
		Application.LoadLevel("Green Level 3"); 
	}

	public void StartLevelD()
	{
		Application.LoadLevel("Green Level 4"); 
	}

	public void StartLevelE()
	{
		Application.LoadLevel("Green Level 5"); 
	}

	public void StartLevelF()
	{
		Application.LoadLevel("Green Level 6"); 
	}

	public void StartLevelG()
	{
		Application.LoadLevel("Green Level 7"); 
	}

	public void StartLevelH()
	{
		Application.LoadLevel("Green Level 8"); 
	}
	public void StartLevelI()
	{
		Application.LoadLevel("Green Level 9"); 
	}

	public void Twitter()
	{
		// twitterMessage is appended as it stands as the text parameter.
		Application.OpenURL("https://twitter.com/intent/tweet?text="+twitterMessage+"&amp;lang=eng");
	}
}
