/*
 * Runs one level's session: it tracks gold, lives and the checkpoint, and switches the end panel
 * between game over and level complete. Each frame Update looks for an object tagged Player. When
 * none is found it calls PlayerDead, which either shows the game-over panel or waits waitTime,
 * respawns the PlayerSpone object at the last checkpoint and spends a life. Finisher raises a flag
 * that makes Update call FinishGame on every later frame, so the panel fades in step by step while
 * stars and the unlock key are settled once. The xbar flag passes a health refill from a respawn
 * to the health bar, which clears it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class GameManager : MonoBehaviour
{

    /// <summary>
    /// Set by the first GameManager to wake; later ones leave it unchanged.
    /// </summary>
    public static GameManager instance;
    [Header("Game Objects")]
    public GameObject TopMenu;
    public GameObject ControlButton;
    public GameObject OverMenu;
    public Image ribon;
    public Sprite gameOver;
    public Sprite levelEnd;
    [Header("UI Text")]
    public TimeSetup times;
    public float fadeOutTime;

    public Text topMenuTimeText;
    public Text GameOverTimeText;
    public Text GameOverGoldText;
    public Text TopMenuGoldText;

    public int totalGold = 0;
    [Header("Scene Text")]
    public string MainMenuName;
    public string nextScene;
    public string levelCode;

    [Header("Button")]
    public Button nextLevel;

    [Header("Points")]
    public GameObject Star1;
    [Header("Points")]
    public GameObject Star2;
    [Header("Points")]
    public GameObject Star3;
    public float bestTime;
    public int myRank = 0;
    /// <summary>
    /// Every object tagged Gold when Start ran; their count is the gold total needed for the
    /// all-gold rank point.
    /// </summary>
    GameObject[] bestGold;
    bool finish;
    bool pointsCounted;
    [Header("Check Point Loads")]
    public Vector3 playerPos;
    [Header("Check Point Loads")]
    public Vector3 playerRot;
    /// <summary>
    /// Set true by a respawn and cleared once Update finds the Player again. With the Player check
    /// in ReloadAtCheckPoint, it keeps the extra reload coroutines (one starts on each frame the
    /// player is missing) from spending more lives.
    /// </summary>
    public bool checkPointSet;
    public GameObject PlayerPrefab;
    public GameObject Life1;
    public GameObject Life2;
    public GameObject Life3;
    /// <summary>
    /// Lives at level start; the icons in Update only cover up to three.
    /// </summary>
    public int TotalLifePck = 3;
    public int currntLifePack;
    public float waitTime = 2.5f;
    Transform tepPos;
    public bool xbar = false;
    public Transform obj;
    public GameObject obj2;
    void Awake()
    {

        if (instance == null)
        {
            instance = this;
        }
    }

    // Use this for initialization
    void Start()
    {
        PlayerPrefab = GameObject.FindGameObjectWithTag("PlayerSpone");
        CanvasGroup overgroup = OverMenu.GetComponent<CanvasGroup>();
        // The end panel starts fully transparent; GameOverMenu and FinishGame raise its alpha by
        // fadeOutTime on each call.
        overgroup.alpha = 0f;
        finish = false;
        pointsCounted = false;
        bestGold = GameObject.FindGameObjectsWithTag("Gold");
        currntLifePack = TotalLifePck;
        checkPointSet = false;
        xbar = false;
    }

    // Update is called once per frame
    void Update()
    {
        // FindGameObjectWithTag returns only active objects, so a player that PlayerHealth
        // deactivated at zero life counts as dead here.
        if (!GameObject.FindGameObjectWithTag("Player"))
        {
            Debug.Log("Player Dead");
            PlayerDead();
        }
        // Once Finisher has run this repeats every frame; the panel fade in FinishGame depends on
        // that.
        if (finish)
        {
            times.PauseMode(true);
            FinishGame();
        }

        TopMenuGoldText.text = "" + totalGold;
        // Shows one icon per remaining life: 3 shows all, 2 hides Life3, 1 leaves only Life1, and
        // any other value hides all three.
        if (currntLifePack == 3)
        {
            Life1.SetActive(true);
            Life2.SetActive(true);
            Life3.SetActive(true);
        }
        else if (currntLifePack == 2)
        {
            Life1.SetActive(true);
            Life2.SetActive(true);
            Life3.SetActive(false);
        }
        else if (currntLifePack == 1)
        {
            Life1.SetActive(true);
            Life2.SetActive(false);
            Life3.SetActive(false);
        }
        else
        {
            Life1.SetActive(false);
            Life2.SetActive(false);
            Life3.SetActive(false);
        }

        // Clearing the flag once the player is back lets the next death respawn again.
        if (GameObject.FindGameObjectWithTag("Player"))
        {
            checkPointSet = false;
        }
    }

    public void PlayerDead()
    {
        // With one life or fewer left the level ends. For example, starting at 3, the first two
        // deaths respawn (3 to 2, then 2 to 1) and the third shows game over.
        if (currntLifePack <= 1)
        {
            GameOverMenu();
        }
        else if (!GameObject.FindGameObjectWithTag("Player"))
        {
            Debug.Log("Wait i will load");
            StartCoroutine(ReloadGameLevel());
        }

    }

    public void GameOverMenu()
    {
        // Copies the HUD texts rather than the counters, so the panel shows exactly what the top
        // bar last displayed.
        GameOverGoldText.text = "Gold :" + TopMenuGoldText.text;
        times.PauseMode(true);
        GameOverTimeText.text = "Time :" + topMenuTimeText.text;
        OverMenu.SetActive(true);
        CanvasGroup overgroup = OverMenu.GetComponent<CanvasGroup>();
        // This runs on every frame the player is missing, so alpha climbs by fadeOutTime per
        // frame; with 0.05 it is fully opaque after 20 frames.
        overgroup.alpha += fadeOutTime;
        TopMenu.SetActive(false);
        ControlButton.SetActive(false);
        ribon.sprite = gameOver;
        nextLevel.interactable = false;
    }

    IEnumerator ReloadGameLevel()
    {
        yield return new WaitForSeconds(waitTime);
        ReloadAtCheckPoint();
    }

    public void FinishGame()
    {
        // Stops input on the object tagged PlayerSpone found in Start, so that object must have a
        // PlayerController.
        PlayerController pc = PlayerPrefab.GetComponent<PlayerController>();
        pc.enabled = false;
        GameOverGoldText.text = "Gold :" + TopMenuGoldText.text;
        times.PauseMode(true);
        GameOverTimeText.text = "Time :" + topMenuTimeText.text;
        OverMenu.SetActive(true);
        CanvasGroup overgroup = OverMenu.GetComponent<CanvasGroup>();
        overgroup.alpha += fadeOutTime;
        TopMenu.SetActive(false);
        ControlButton.SetActive(false);
        ribon.sprite = levelEnd;
        // Star1 is always shown; myRank 1 adds Star2, and myRank 2 adds both Star2 and Star3.
        Star1.SetActive(true);
        PointDesider();
        if (myRank == 1)
        {
            Star2.SetActive(true);
        }
        else if (myRank == 2)
        {
            Star2.SetActive(true);
            Star3.SetActive(true);
        }

        // Marks the level as reached by storing 1 under levelCode, but only when that key does not
        // exist yet.
        if (levelCode != null)
        {
            if (!PlayerPrefs.HasKey(levelCode))
            {
                PlayerPrefs.SetInt(levelCode, 1);
                Debug.Log(levelCode + " - " + PlayerPrefs.GetInt(levelCode));
            }
        }
    }

    void PointDesider()
    {
        // FinishGame runs every frame after the finish, so this flag stops myRank from growing on
        // each call.
        if (!pointsCounted)
        {
            pointsCounted = true;
            // One point when every Gold object counted at Start was collected (for example 5 of
            // 5), and another when the finish time is at or under bestTime.
            if (bestGold.Length == totalGold)
            {
                myRank++;
            }
            if (TimeSetup.instance.GetTime() <= bestTime)
            {
                myRank++;
            }
        }
    }

    public void GoldCollection()
    {
        totalGold += 1;
    }

    public void MainMenu()
    {
        Application.LoadLevel(MainMenuName);
    }

    public void RestartGame()
    {
        // Time scale is global and survives scene loads, so without this reset a paused game would
        // stay frozen after the reload.
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevelName);
    }

    public void Finisher()
    {
        finish = true;
    }

    public void NextSceneIs()
    {
        Application.LoadLevel(nextScene);
    }

    public void ReloadAtCheckPoint()
    {
        // Acts only on the first reload after a death and only while no Player is active;
        // coroutines still waiting after that do nothing.
        if (checkPointSet == false && !GameObject.FindGameObjectWithTag("Player"))
        {
            // Each respawn spends one life, and PlayerDead checks the count before the next
            // respawn.
            currntLifePack -= 1;
            PlayerPrefab.SetActive(true);
            PlayerPrefab.transform.position = playerPos;
            checkPointSet = true;
            if (obj != null && obj2 !=null)
            {
                obj2.transform.position = obj.position;
                
            }

            if (PlayerHealth.instance != null)
            {
                // Refills health now and raises xbar, so HelthBar refills again once it finds the
                // player and then clears the flag.
                PlayerHealth.instance.GetLifePack(100);
                xbar = true;
            }
        }
        
    }

    public void SetCheckPoint(Transform pos)
    {
        // Only the position is recorded, and the respawn in ReloadAtCheckPoint restores only the
        // position.
        playerPos = pos.position;
    }

    public bool GetXBar()
    {
        return xbar;
    }

    public void SetXBar()
    {
        xbar = false;
    }
}
