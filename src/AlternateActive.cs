/*
 * Shows one image of the array at a time and moves to the next every interval.
 */
using System.Collections;
using UnityEngine;

public class AlternateActive : MonoBehaviour {
  public GameObject[] images;
  public float alternationInterval = 1f;
  int activeIndex = 0;

  IEnumerator Start() {
    while (enabled) {
      for (int i = 0; i < images.Length; i++) {
        images[i].gameObject.SetActive(false);
      }
      images[activeIndex].gameObject.SetActive(true);
      // Modulo wraps back to the start, so three images go 0, 1, 2, 0.
      activeIndex = (activeIndex + 1) % images.Length;
      yield return new WaitForSeconds(alternationInterval);
    }
  }
}
