/*
 * Plays one randomly picked clip from audioTracks, then every checkTime seconds sets its pitch
 * from the gap between the tapping interval on inputController and the goal on queue. The pitch
 * returns to 1 while that gap stays under buffer.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundPitch : MonoBehaviour
{
    public AudioSource audio;
    public QueueWave queue;
    public Tapping inputController;
    public List<AudioClip> audioTracks;
    public float checkTime = 1;
    public float buffer = .1f;

    private float accumulatedTime = 0;
    /// <summary>
    /// Created in Awake and used only there to pick the starting clip.
    /// </summary>
    private System.Random rnd;

    void Awake()
    {
        rnd = new System.Random();
        audio.clip = audioTracks[rnd.Next(audioTracks.Count)];
        audio.Play();
    }

    // Update is called once per frame
    void Update()
    {
        accumulatedTime += Time.deltaTime;

        if (accumulatedTime > checkTime)
        {
            // Reduces to |currentInterval - playerGoal| < buffer. With goal .5 and interval .55, .05
            // < .1, so pitch stays 1.
            if (Mathf.Abs(1 - (queue.playerGoal) - (1 - inputController.currentInterval)) < buffer)
            {
                audio.pitch = 1;
            }
            else
            {
                if (queue.playerGoal > .4)
                {
                    // Simplifies to playerGoal + currentInterval - 1; goal .5 and interval .8 give
                    // pitch .3.
                    audio.pitch = 1 - (1 - (queue.playerGoal)) - (1 - inputController.currentInterval);
                }
                else
                {
                    // Simplifies to 1 - playerGoal + currentInterval; goal .3 and interval .6 give
                    // pitch 1.3.
                    audio.pitch = 1 + (1 - (queue.playerGoal)) - (1 - inputController.currentInterval);
                }
            }

            // Resetting to zero rather than subtracting checkTime drops any overshoot, so checks
            // run slightly less often than every checkTime seconds.
            accumulatedTime = 0;
        }

    }
}
