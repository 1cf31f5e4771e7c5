/*
 * Runs the end-of-game sequence. Over spawns splats one per interval, each randomly placed,
 * rotated and tinted, then fades in the back overlay and shows the score once that fade ends.
 */
using UnityEngine;
using System.Collections;

public class Game : MonoBehaviour {
  public Fade backFade;
  public ScoreLabel scoreLabel;
  public RectTransform splatParent;
  public Splat[] splatPrefabs;
  public float splatInterval = 0.1f;

  public void Over(float finalScore) {
    StartCoroutine(Splats(finalScore));
  }

  IEnumerator Splats(float finalScore) {
    // One splat per whole point, clamped to 1..100, so a score of 0.5 still gives 1 splat and 250
    // gives 100.
    int max = Mathf.Clamp((int)finalScore, 1, 100);

    for (int i = 0; i < max; i++) {
      Splat splat = Instantiate(splatPrefabs[Random.Range(0, splatPrefabs.Length)]);
      splat.transform.SetParent(splatParent, false);
      // The random offset spans up to half the parent's width and height either way.
      Vector2 pos = new Vector2(Random.Range(-splatParent.rect.width/2, splatParent.rect.width/2), Random.Range(-splatParent.rect.height/2, splatParent.rect.height/2));
      splat.rectT.anchoredPosition = pos;
      splat.rectT.eulerAngles = new Vector3(0, 0, Random.Range(0f, 360f));
      splat.image.color = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f), 1);

      yield return new WaitForSeconds(splatInterval);
    }

    backFade.gameObject.SetActive(true);
    backFade.In(1, () => DisplayScore(finalScore));
  }

  void DisplayScore(float finalScore) {
    scoreLabel.gameObject.SetActive(true);
    scoreLabel.label.text = ((int)finalScore).ToString();
  }
}
