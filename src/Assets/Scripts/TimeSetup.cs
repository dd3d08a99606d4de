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
    float timer, tempTime, tim;
    public bool timePause;
    bool temp;

    public State TimeState;
    Text timeDisplayText;

    void Awake()
    {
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
            if (temp == true)
            {
                temp = false;
                tim = Mathf.Floor(Time.timeSinceLevelLoad);
            }

            timer = Mathf.Floor(Time.timeSinceLevelLoad) - tim + tempTime;

            if (TimeState == State.Seconds)
            {
                timeDisplayText.text = string.Empty + timer + " Sec";
            }
            else
            {
                timeDisplayText.text = string.Empty + Mathf.Floor(timer / 60) + " m : " + timer % 60 + " s";
            }
        }

        if (timePause == true)
        {
            temp = true;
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
