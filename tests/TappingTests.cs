using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's loop is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TappingTests {
  [Fact]
  public void IntervalFollowsTapsThenEasesBackToOne() {
    Tapping tapping = null;
    EngineLoop.scenes["Tapping"] = () => tapping = new GameObject("Input").AddComponent<Tapping>();
    SceneManager.LoadScene("Tapping");
    EngineLoop.Step(0.02f);
    for (int i = 0; i < 200; i++) {
      if (i % 25 == 0) EngineLoop.PressKey(KeyCode.Space);
      EngineLoop.Step(0.02f);
    }
    Assert.InRange(tapping.currentInterval, 0.45f, 0.55f);
    for (int i = 0; i < 250; i++) EngineLoop.Step(0.02f);
    Assert.True(tapping.currentInterval > 0.9f);
  }
}
