/*
 * Counts down from targetTime by scaled frame time unless PauseTimer has been called. ResumeTimer
 * continues the count, and GetCurrentTime returns the remaining time, which can go below zero.
 */
using UnityEngine;

public class SimpleTimer : MonoBehaviour
{
    bool pause = false;
    float currentTime;

    [SerializeField]
    float targetTime = 60.0f;
    void Start()
    {
        currentTime = targetTime;
    }

    void Update()
    {
        if (!pause)
        {
            currentTime -= 1 * Time.deltaTime;
        }

    }

    public void PauseTimer()
    {
        pause = true;
    }

    public void ResumeTimer()
    {
        pause = false;
    }
    public float GetCurrentTime()
    {
        return currentTime;
    }

    public float GetTargetTime()
    {
        return targetTime;
    }
}
