/*
 * Grows a splat from its current scale up to a random size, at a random rate chosen once in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class Splat : MonoBehaviour {

    public RectTransform rectT;
    public Image image;

    public float maxSize = 2f;
    public float minSpeed = 0.1f;
    public float maxSpeed = 0.5f;

	// Use this for initialization
	IEnumerator Start () {

        // Random size
        float maxSize = Random.Range(1, this.maxSize);

        // Random fade in speed
        float speed = Random.Range(minSpeed, maxSpeed);

        // Scale up
        float t = 0;
        while (transform.localScale.x != maxSize)
        {
            // The lerp restarts from the current scale each frame while t grows; once t reaches 1,
            // it lands exactly on maxSize and the loop ends.
            float currentScale = Mathf.Lerp(transform.localScale.x, maxSize, t);
            transform.localScale = new Vector3(currentScale, currentScale, currentScale);
            t += Time.deltaTime * speed;

            yield return null;
            
        }

    }

}
