// Stand-in for Unity: the player loop, time, input, scenes and the console. EngineLoop is the host's
// side, which Unity runs itself: the example and the tests register scenes, feed keys and step frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
  public static class EngineLoop {
    /// <summary>Scene builders by name; each creates the scene's objects as its scene file would.</summary>
    public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
    public static bool quit;
    internal static List<GameObject> objects = new List<GameObject>();
    internal static List<Coroutine> coroutines = new List<Coroutine>();
    internal static string sceneToLoad;
    internal static bool loading;
    internal static int frame;
    static readonly HashSet<KeyCode> fed = new HashSet<KeyCode>();

    /// <summary>The key reads as down in the next frame.</summary>
    public static void PressKey(KeyCode key) { fed.Add(key); }

    public static void Step(float deltaTime) {
      frame++;
      Time.deltaTime = deltaTime;
      Time.time += deltaTime;
      Input.down = new HashSet<KeyCode>(fed);
      fed.Clear();
      foreach (var m in Scripts())
        if (!m.started) {
          m.started = true;
          if (m.Call("Start") is IEnumerator routine) m.StartCoroutine(routine);
        }
      foreach (var m in Scripts())
        if (m.started) m.Call("Update");
      foreach (var c in coroutines.ToArray())
        if (frame >= c.frame && Time.time >= c.time && !c.Next()) coroutines.Remove(c);
      if (sceneToLoad != null) Load();
    }

    // Enabled scripts of objects active in the hierarchy.
    static List<MonoBehaviour> Scripts() {
      return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(m => m.enabled).ToList();
    }

    static void Load() {
      foreach (var o in objects) {
        o.destroyed = true;
        o.components.ForEach(c => c.destroyed = true);
      }
      objects.Clear();
      coroutines.Clear();
      Console.WriteLine("Scene: " + sceneToLoad);
      loading = true;
      scenes[sceneToLoad]();
      loading = false;
      sceneToLoad = null;
      foreach (var o in objects.ToArray())
        if (o.activeInHierarchy) o.Wake();
    }
  }

  public static class Time {
    public static float time { get; internal set; }
    public static float deltaTime { get; internal set; }
  }

  public enum KeyCode { Escape = 27, Space = 32 }

  public static class Input {
    internal static HashSet<KeyCode> down = new HashSet<KeyCode>();

    public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
  }

  public static class Application {
    public static void Quit() { EngineLoop.quit = true; }
  }

  public static class Debug {
    public static void Log(object message) { Console.WriteLine(message); }
  }
}

namespace UnityEngine.SceneManagement {
  public static class SceneManager {
    /// <summary>Loads at the end of the frame.</summary>
    public static void LoadScene(string sceneName) {
      if (!EngineLoop.scenes.ContainsKey(sceneName))
        Console.Error.WriteLine("Scene '" + sceneName + "' is not registered and cannot be loaded.");
      else
        EngineLoop.sceneToLoad = sceneName;
    }
  }
}
