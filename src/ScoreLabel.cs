/*
 * Animates a score label as it appears. Three coroutines start together: one grows the label from
 * 0.1 to full scale, one fades its CanvasGroup alpha from 0 to 1 at the same fadeSpeed rate, and
 * one cycles the text colour while the component is enabled. Clicked shows the fade object and
 * hands Fade.In a callback that loads the scene named by titleScreenName.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class ScoreLabel : MonoBehaviour
{
    public Text label;

    public CanvasGroup opacity;

    public Fade fade;

    public string titleScreenName = "Title Screen";

    public float fadeSpeed = 1f;
    public float rainbowSpeed = 0.1f;

	// Use this for initialization
	void Start ()
    {

        StartCoroutine(ScaleIn());
        StartCoroutine(FadeIn());
        StartCoroutine(Rainbow());
	}

    IEnumerator ScaleIn()
    {

        float t = 0;

        // Mathf.Lerp clamps t to 1, so the scale lands on exactly 1 after about 1/fadeSpeed
        // seconds and the loop ends.
        while (transform.localScale.x < 1)
        {
            float currentScale = Mathf.Lerp(0.1f, 1, t);
            transform.localScale = new Vector3(currentScale, currentScale, currentScale);
            t += Time.deltaTime * fadeSpeed;

            yield return null;
        }

    }

    IEnumerator FadeIn()
    {
        float t = 0;

        while (opacity.alpha != 1)
        {

            opacity.alpha = Mathf.Lerp(0f, 1f, t);
            t += Time.deltaTime * fadeSpeed;

            yield return null;
        }
    }

    IEnumerator Rainbow()
    {
        float h = 0;
        while (this.enabled)
        {
            label.color = GetColor.getColorFromHSV(h);
            // The modulo keeps h within [0, 1), so the colour cycle wraps instead of growing
            // without bound.
            h = (h + Time.deltaTime * rainbowSpeed) % 1f;
            yield return null;
        }
    }


    public void Clicked()
    {

        fade.gameObject.SetActive(true);

        // Fade to title screen
        fade.In(fadeSpeed, delegate { SceneManager.LoadScene(titleScreenName); } );

    }
}
