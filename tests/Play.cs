using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's loop is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the example's scenes with a fixed frame step.</summary>
static class Play {
  public const float step = 0.05f;

  /// <summary>The scene is built and awake; its scripts start in the next frame.</summary>
  public static void Load(string scene) {
    Program.Register();
    SceneManager.LoadScene(scene);
    EngineLoop.Step(step);
  }

  public static void Run(float seconds) {
    for (float t = 0; t < seconds - 0.001f; t += step) EngineLoop.Step(step);
  }

  public static void Press(KeyCode key) {
    EngineLoop.PressKey(key);
    EngineLoop.Step(step);
  }

  public static T Find<T>() where T : UnityEngine.Object {
    return UnityEngine.Object.FindObjectOfType<T>(true);
  }

  /// <summary>The Game scene with the goal and the player's interval held still.</summary>
  public static Scoreboard Hold(float goal, float interval) {
    Load("Game");
    Find<Queue>().enabled = false;
    Find<Queue>().currentGoal = goal;
    Find<Tapping>().enabled = false;
    Find<Tapping>().currentInterval = interval;
    return Find<Scoreboard>();
  }

  public static string Output(Action action) {
    var console = Console.Out;
    var output = new StringWriter();
    Console.SetOut(output);
    try {
      action();
    } finally {
      Console.SetOut(console);
    }
    return output.ToString();
  }
}
