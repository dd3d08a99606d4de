using UnityEngine;

public class PauseButton : MonoBehaviour {

    public GameObject PauseMenu;

    public TimeSetup time;

	// Use this for initialization
	void Start ()
    {
        Time.timeScale = 1;
        this.PauseMenu.SetActive(false);
        time.PauseMode(false);
    }
	
	// Update is called once per frame
	void Update () {
        // The timer's pause follows the menu's visibility every frame, so closing the menu
        // anywhere resumes it.
        time.PauseMode(PauseMenu.activeSelf);
	}

    public void PressPauseMenu()
    {
        time.PauseMode(true);
        this.PauseMenu.SetActive(true);
        // With timeScale at 0, physics and scaled time stop until PlayButton or RestartGame sets
        // it back to 1.
        Time.timeScale = 0;
    }
}
