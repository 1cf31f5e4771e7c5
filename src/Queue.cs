/*
 * A coroutine picks a random target and speed, waits a random time and repeats. Meanwhile Update
 * eases currentGoal toward that target.
 */
using UnityEngine;
using System.Collections;

public class Queue : MonoBehaviour {
  private const float speedScale = 0.1f;
  private float goalT = 0, interpSpeed = 0;

  public float minChangeGoalRate = 1, maxChangeGoalRate = 10, minChangeGoalSpeed = 0.1f, maxChangeGoalSpeed = 2;
  public float minGoal = 0.1f, maxGoal = 1;
  private float changeGoalRate = 5;
  public float currentGoal = 1;
  private float targetGoal = 1;

  void Start() {
    StartCoroutine(ChangeGoals());
  }

  IEnumerator ChangeGoals() {
    while (enabled) {
      ChangeGoal(Random.Range(minGoal , maxGoal), Random.Range(minChangeGoalSpeed, maxChangeGoalSpeed));
      yield return new WaitForSeconds(changeGoalRate);
      // The first wait uses the initial rate of 5 seconds, and later waits are random.
      changeGoalRate = Random.Range(minChangeGoalRate, maxChangeGoalRate);
    }
  }

  public void ChangeGoal(float newGoal, float speed) {
    targetGoal = newGoal;
    interpSpeed = speed * speedScale;
    goalT = 0;
  }

  void Update() {
    if (currentGoal != targetGoal) {
      goalT = Mathf.Clamp(goalT + (Time.deltaTime * interpSpeed), 0, 1);
      // Lerping from the current value with a growing goalT eases out and reaches the target once
      // goalT hits 1.
      currentGoal = Mathf.Lerp(currentGoal, targetGoal, goalT);
    }
  }
}
