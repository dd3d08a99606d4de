/*
 * Shows an elapsed-time counter in the Text component on the same object, either in whole seconds
 * or as minutes and seconds, and other code can pause it through the static instance. While
 * paused, Update saves the last count in tempTime. On resume it restarts counting from the current
 * floored level time, so paused seconds are left out.
 */
using UnityEngine;
using UnityEngine.UI;

public enum State
{
    Seconds, SecondsAndMinutes
}

public class TimeSetup : MonoBehaviour
{
    // setup var
    public static TimeSetup instance;

    // accepted var
    float timer, tempTime, resumeTime;
    public bool timePause;
    bool wasPaused;

    public State TimeState;
    Text timeDisplayText;

    void Awake()
    {
        // Only the first TimeSetup to wake registers itself; later ones leave instance unchanged.
        if (instance == null)
        {
            instance = this;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        timeDisplayText = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        if (timePause == false)
        {
            if (wasPaused == true)
            {
                wasPaused = false;
                // For example, pausing at 10 and resuming at level time 30 gives 30 - 30 + 10 =
                // 10.
                resumeTime = Mathf.Floor(Time.timeSinceLevelLoad);
            }

            timer = Mathf.Floor(Time.timeSinceLevelLoad) - resumeTime + tempTime;

            if (TimeState == State.Seconds)
            {
                timeDisplayText.text = string.Empty + timer + " Sec";
            }
            else
            {
                // For example, a timer of 125 shows "2 m : 5 s".
                timeDisplayText.text = string.Empty + Mathf.Floor(timer / 60) + " m : " + timer % 60 + " s";
            }
        }

        if (timePause == true)
        {
            wasPaused = true;
            tempTime = timer;
        }
    }

    public void PauseMode(bool p)
    {
        timePause = p;
    }

    public float GetTime()
    {
        return timer;
    }
}
