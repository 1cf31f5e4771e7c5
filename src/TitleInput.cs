using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Controls the title screen, for start input
/// </summary>
public class TitleInput : MonoBehaviour {

	// Update is called once per frame
	void Update () {

        timer += Time.deltaTime;

        // Taps are ignored for lockInputDuration seconds after the scene starts.
        if(timer < lockInputDuration)
            return;

        // Key to start the game
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Clicked();
        }

	}

    public void Clicked()
    {

        // While a fade is running, repeated clicks or key presses cannot start a second fade or a
        // second scene load.
        if (fading || timer < lockInputDuration)
            return;

        fading = true;

        // Fade and load game scene
        fade.In(1f, delegate { SceneManager.LoadScene(sceneToLoad); });

        // Unlock input
        StartCoroutine(Unlock());

    }

    /// <summary>
    /// "Unlocks" input after a time
    /// </summary>
    IEnumerator Unlock()
    {

        // Input is accepted again after 1 s, matching the fade speed passed above.
        yield return new WaitForSeconds(1f);
        fading = false;

    }



    public string sceneToLoad;
    public Fade fade;
    public float lockInputDuration = 1f;

    private bool fading = false;
    private float timer = 0;
}
