/// <summary>
/// Each frame it adds a wave point, using the queue's drifting goal as the interval.
/// </summary>
public class QueueWave : LineWave {
  public Queue queue;

  public float playerGoal {
    get {
      return (intervals.Count > 0) ? intervals[intervals.Count - 1] : 1;
    }
  }

  void Update() {
    AddPointToLine(queue.currentGoal);
  }
}
