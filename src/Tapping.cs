/*
 * Turns Space presses or clicks into a smoothed tap interval. Each tap sets the target to the time
 * since the previous tap, clamped to 0–1. Update eases currentInterval toward that target, which
 * Scoreboard reads. After a second without taps, the target returns to 1.
 */
using UnityEngine;

public class Tapping : MonoBehaviour {

    public const float minInterval = 0f;
    public const float maxInterval = 1f;

    public float smoothing = 1.0f; // This makes the movement slow and smooth.

    public float currentInterval = 0f;

    float _targetInterval = maxInterval;
    float[] tapTimes = new float[2];
    bool firstTap = true;
    bool firstInterval = true;
    float timer = 0f;

    float smoothFactor
    {
        get
        {
            // A smoothing of 0 or less gives a factor of 0, which freezes the easing.
            return smoothing > 0 ? 1f / smoothing : 0f;
        }
    }

    float targetInterval
    {
        get
        {
            return Mathf.Clamp(_targetInterval, minInterval, maxInterval);
        }
    }

    void Update()
    {
        timer += Time.deltaTime;
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Tapped(Time.time);
            timer = 0f;
        }
        // With smoothing 1 and a 0.016 s frame, currentInterval closes 1.6% of its gap to the
        // target each frame.
        currentInterval = Mathf.Lerp(currentInterval, targetInterval, Time.deltaTime * smoothFactor);
        if (timer > 1f)
        {
            _targetInterval = maxInterval;
            // Any later tap at a time above 2 seconds then measures an interval above 1, which the
            // clamp holds at 1.
            tapTimes[0] = 1f;
        }
    }


    void Tapped(float tapTime)
    {
        
        if (firstTap)
        {
            tapTimes[0] = tapTime;
            firstTap = false;
        }
        else
        {
            tapTimes[1] = tapTimes[0];
            tapTimes[0] = tapTime;
            // For example, taps at 10.0 and 10.4 give a target of 0.4.
            _targetInterval = tapTimes[0] - tapTimes[1];
            // On the first measured interval, currentInterval snaps to the target instead of
            // easing toward it.
            if (firstInterval)
            {
                currentInterval = targetInterval;
                firstInterval = false;
            }
        }
    }

    public void Clicked()
    {
        Tapped(Time.time);
        timer = 0f;
    }
}
