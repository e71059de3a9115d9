/*
 * Counts TimeLimit down each frame after StartTimer and clamps it at zero. Because Update does not
 * run while the app is paused, the real time spent paused is subtracted on resume.
 */
using UnityEngine;

public class TimeLimitController : MonoBehaviour
{
    public float TimeLimit { get; set; }
    private float              PausedTime;
    private bool               IsTimerOn;

    public void StartTimer()
    {
        IsTimerOn = true;
    }

    void Start()
    {
        PausedTime = 0f;
    }

    void Update()
    {
        if (!IsTimerOn) { return; }
        TimeLimit -= Time.deltaTime;

        if (TimeLimit < 0.0f)
        {
            TimeLimit = 0.0f;
        }
    }

    void OnApplicationPause(bool isPause)
    {
        if (isPause == true)
        {
            PausedTime = Time.realtimeSinceStartup;
        }
        else
        {
            //Resume
            if (IsTimerOn && PausedTime > 0f)
            {
                TimeLimit -= (Time.realtimeSinceStartup - PausedTime);
            }

            // Reset so that a resume without a recorded pause subtracts nothing.
            PausedTime = 0f;
        }
    }
}
