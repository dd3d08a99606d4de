/*
 * Keeps the game frozen while this menu object is active by forcing time scale 0 and hiding the
 * top and control menus every frame. PlayButton undoes this and deactivates the menu, which ends
 * the per-frame freeze.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour {

    public GameObject TopMenu;
    public GameObject ControllMenu;
    public string MainMenuName = "Main";


    // Use this for initialization
    void Start ()
    {
        if (this.gameObject.active)
        {
            Time.timeScale = 0;
            TopMenu.SetActive(false);
            ControllMenu.SetActive(false);
        }

    }

    // Update is called once per frame
    void Update ()
    {
        if(this.gameObject.active)
        {
            Time.timeScale = 0;
            TopMenu.SetActive(false);
            ControllMenu.SetActive(false);
        }
	}

    public void PlayButton()
    {
        TopMenu.SetActive(true);
        ControllMenu.SetActive(true);
        Time.timeScale = 1;
        this.gameObject.SetActive(false);
    }

    public void MainMenu()
    {
        Application.LoadLevel(MainMenuName);
    }

    public void RestartGame()
    {
        // Time scale is global, so it must be reset before the reload or the new scene would stay
        // frozen.
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevelName);
    }
}
