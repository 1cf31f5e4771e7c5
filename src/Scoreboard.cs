/*
 * Scores the player once every checkTime seconds by comparing input derived from Tapping against
 * the QueueWave goal. Each check adds or subtracts a fixed amount, records the new score and
 * reports it divided by 100 through scoreEvent, so the start score of 100 reports as 1.0. Play
 * ends when the score drops below 1 or the audio clip's length has elapsed. The gameOver flag lets
 * the final averaging, the audio stop and game.Over run once.
 */
using System.Collections.Generic;
using UnityEngine;

public class Scoreboard : MonoBehaviour {

	// Use this for initialization
	void Start () {
        currentScore = startScore;
        scoreEvent.Invoke(currentScore / 100.0f);
        // This replaces the inspector value of gameTimeLength, so the game lasts as long as the
        // assigned clip.
        gameTimeLength = sound.clip.length;
	}

	// Update is called once per frame
	void Update () {

        accumulatedTime += Time.deltaTime;
        playedTime += Time.deltaTime;

        // A shorter tap interval gives a larger input; an interval of 0.4 yields 0.6 times the
        // multiplier.
        playerInput = (1 - inputController.currentInterval) * GetColor.multiplier;

        if (accumulatedTime > checkTime)
        {
            
            // Both bounds are exclusive: with a goal of 0.5 and a buffer of 0.1, the input must
            // lie strictly between 0.4 and 0.6 to score.
            if (queue.playerGoal - buffer < playerInput && playerInput < queue.playerGoal + buffer)
            {
                currentScore += addScore;
                scoreEvent.Invoke(currentScore / 100.0f);
                saturationList.Add(currentScore);
                
            }
            else
            {
                currentScore -= minusScore;
                scoreEvent.Invoke(currentScore / 100.0f);
                saturationList.Add(currentScore);
            }
            accumulatedTime = 0.0f;
        }

        if (currentScore < 1.0f || playedTime > gameTimeLength)
        {
            if (!gameOver)
            {
                gameOver = true;
                foreach(float x in saturationList)
                {
                    finalScore += x;
                }
                Debug.Log("finalScore before averaging: " + finalScore);
                Debug.Log("SaturationList Count: " + saturationList.Count);
                // The final score is the average of the recorded scores times the seconds played;
                // for example, samples of 101, 102 and 101 over 60 seconds give 101.33 × 60, about
                // 6080.
                finalScore = (finalScore / saturationList.Count) * playedTime;

                Debug.Log("Final score: " + finalScore);
                sound.Stop();
                game.Over(finalScore);
            }
            
        }
    }
    public float getCurrentScore()
    {
        return currentScore;
    }
    
    // Public parameters
    public Tapping inputController;
    public QueueWave queue;

    public Game game;

    public ScoreEvent scoreEvent;

    public List<float> saturationList;
    public AudioSource sound;

    public int startScore = 100;
    public float buffer = 0.1f;
    public float checkTime = 1f;
    public float minusScore = 1f;
    public float addScore = 1f;

    public float gameTimeLength = 60.0f;

    public float playedTime = 0;

    private float playerInput;
    private float accumulatedTime;
    private float currentScore;
    private float finalScore;
    private bool gameOver = false;
    
}
