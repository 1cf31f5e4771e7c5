/*
 * Fades an Image's alpha to 0 with Out or to 1 with In in a coroutine, then runs an optional
 * callback. With fadeOnStart set, it fades out at Start.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Fade : MonoBehaviour {
  public Image fadeImage;
  public bool fadeOnStart = false;

  void Start() {
    if (fadeOnStart) {
      Out(1f);
    }
  }

  public void Out(float speed = 1f, System.Action callback = null) {
    StartCoroutine(FadeTo(0f, speed, callback));
  }

  public void In(float speed = 1f, System.Action callback = null) {
    StartCoroutine(FadeTo(1f, speed, callback));
  }

  IEnumerator FadeTo(float target, float speed, System.Action callback) {
    Color start = fadeImage.color;
    float t = 0;

    // The loop exits only when alpha equals the target exactly; Lerp clamps t at 1, so alpha lands
    // on the target.
    while (fadeImage.color.a != target) {
      Color c = fadeImage.color;
      c.a = Mathf.Lerp(start.a, target, t);
      fadeImage.color = c;
      // At speed 1 a fade takes about one second, and at speed 2 about half that.
      t += Time.deltaTime * speed;
      yield return null;
    }

    if (callback != null) callback();
  }
}
