using UnityEngine;

public class PlayerWave : LineWave
{
    public Tapping inputController;

    // Update is called once per frame
    void Update()
    {
        // Adds one point per frame, so the wave's spacing follows the frame rate.
        AddPointToLine(inputController.currentInterval);
    }
}
