// The host's part: builds the two scenes in code, as their scene files would, and runs the frame loop
// in real time with keys from the terminal, or from standard input when it is a pipe.
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Wires the Title Screen and Game scenes in code and runs a real-time frame loop. A background
/// thread queues characters from the console, or from standard input when it is a pipe. About every
/// 16 ms the main thread steps the engine with the measured elapsed time, then turns queued space,
/// Escape and line ends into key presses or a click. Register has to run before LoadScene, which
/// looks scenes up by name, and the tests reuse Register and Click. The builders run while the
/// engine is loading, so no Awake runs until the whole scene is wired; objects meant to start
/// hidden are set inactive.
/// </summary>
public static class Program {
  public static void Main() {
    Register();
    SceneManager.LoadScene("Title Screen");
    var keys = new ConcurrentQueue<int>();
    // Reading on a background thread keeps the frame loop from blocking on input. ReadKey(true)
    // does not echo, and on a pipe Read returns -1 at the end of input, which ends this loop.
    // IsBackground lets the process exit on quit while a read is still waiting.
    new Thread(() => {
      int key;
      while ((key = System.Console.IsInputRedirected ? System.Console.In.Read() : System.Console.ReadKey(true).KeyChar) >= 0)
        keys.Enqueue(key);
    }) { IsBackground = true }.Start();
    var clock = Stopwatch.StartNew();
    while (!EngineLoop.quit) {
      Thread.Sleep(16);
      // The clock restarts right after Step, so each delta covers the key handling and the sleep,
      // about 0.016 s, but not the time Step itself took.
      EngineLoop.Step((float)clock.Elapsed.TotalSeconds);
      clock.Restart();
      // Keys are drained after Step, so Input.GetKeyDown sees a press in the next frame;
      // characters other than space, Escape (27) and line ends are dropped.
      while (keys.TryDequeue(out int key)) {
        if (key == ' ') EngineLoop.PressKey(KeyCode.Space);
        else if (key == 27) EngineLoop.PressKey(KeyCode.Escape);
        else if (key == '\r' || key == '\n') Click();
      }
    }
  }

  /// <summary>
  /// Assigning by key replaces earlier entries, so calling this again is harmless, as the tests do
  /// before each load.
  /// </summary>
  public static void Register() {
    EngineLoop.scenes["Title Screen"] = BuildTitleScreen;
    EngineLoop.scenes["Game"] = BuildGame;
  }

  /// <summary>Enter: a click on the button that the screen shows.</summary>
  public static void Click() {
    // FindObjectOfType skips inactive objects, so the score label is chosen only after its object
    // is turned on; until then a click goes to Tapping in the game or to TitleInput on the title.
    var scoreLabel = Object.FindObjectOfType<ScoreLabel>();
    var tapping = Object.FindObjectOfType<Tapping>();
    if (scoreLabel) scoreLabel.Clicked();
    else if (tapping) tapping.Clicked();
    else Object.FindObjectOfType<TitleInput>().Clicked();
  }

  static T Add<T>(string name, Transform parent = null) where T : Component, new() {
    var gameObject = new GameObject(name);
    // Parenting with false keeps the local position at zero, so the child sits on its parent.
    if (parent) gameObject.transform.SetParent(parent, false);
    return gameObject.AddComponent<T>();
  }

  static Fade AddFade(string name, Transform parent, float alpha) {
    var fade = Add<Fade>(name, parent);
    fade.fadeImage = fade.gameObject.AddComponent<Image>();
    fade.fadeImage.color = new Color(0, 0, 0, alpha);
    return fade;
  }

  static void AddCamera() {
    Add<Camera>("Main Camera").transform.position = new Vector3(0, 0, -10);
  }

  static void BuildTitleScreen() {
    AddCamera();
    var hints = Add<AlternateActive>("Hints");
    hints.images = new[] { Add<Image>("Tap Hint", hints.transform).gameObject, Add<Image>("Click Hint", hints.transform).gameObject };
    Add<EnableOnlyOnStandalone>("Quit Hint").gameObject.AddComponent<Image>();
    var input = Add<TitleInput>("Title");
    // With the camera at z -10 and the stub's view of size 5 at 16:9, (0, 2, 0) maps to viewport
    // (0.5, 0.7, 10), since 2 / 10 + 0.5 = 0.7; DebugViewportPos on this object reports that
    // point.
    input.transform.position = new Vector3(0, 2, 0);
    input.gameObject.AddComponent<ExitGame>();
    input.gameObject.AddComponent<DebugViewportPos>();
    input.sceneToLoad = "Game";
    // Alpha 1 means the scene opens under opaque black.
    input.fade = AddFade("Fade", null, 1);
    input.fade.fadeOnStart = true;
  }

  static T AddWave<T>(string name, LinePlacement.LinePlace place, float height) where T : LineWave, new() {
    var wave = Add<T>(name);
    wave.filter = Add<MeshFilter>("Line", wave.transform);
    wave.outlineFilter = Add<MeshFilter>("Outline", wave.transform);
    wave.particles = Add<ParticleSystem>("Particles", wave.transform);
    wave.particles.gameObject.SetActive(false);
    // A wave at the right edge scrolls left.
    wave.reverse = place == LinePlacement.LinePlace.Right;
    var placement = wave.gameObject.AddComponent<LinePlacement>();
    placement.linePlace = place;
    placement.normalizedScreenHeight = height;
    return wave;
  }

  static void BuildGame() {
    AddCamera();
    var tapping = Add<Tapping>("Input");
    var queue = Add<Queue>("Queue");
    var queueWave = AddWave<QueueWave>("Queue Wave", LinePlacement.LinePlace.Left, 0.7f);
    queueWave.queue = queue;
    var playerWave = AddWave<PlayerWave>("Player Wave", LinePlacement.LinePlace.Right, 0.3f);
    playerWave.inputController = tapping;
    var background = Add<BackgroundLineRenderer>("Background");
    background.lineRendererBackground = background.gameObject.AddComponent<LineRenderer>();
    background.queue = queueWave;
    background.inputController = tapping;

    var game = Add<Game>("Game");
    game.gameObject.AddComponent<ExitGame>();
    game.backFade = AddFade("Back", game.transform, 0);
    game.backFade.gameObject.SetActive(false);
    var label = Add<ScoreLabel>("Score Label", game.transform);
    label.label = label.gameObject.AddComponent<Text>();
    label.opacity = label.gameObject.AddComponent<CanvasGroup>();
    label.opacity.alpha = 0;
    label.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
    label.fade = AddFade("Label Fade", game.transform, 0);
    label.fade.gameObject.SetActive(false);
    label.gameObject.SetActive(false);
    game.scoreLabel = label;
    game.splatParent = new GameObject("Splats").AddComponent<RectTransform>();
    game.splatParent.SetParent(game.transform, false);
    game.splatParent.sizeDelta = new Vector2(1920, 1080);
    // The prefabs wait under an inactive holder, so only their copies run.
    var prefabs = new GameObject("Splat Prefabs").transform;
    prefabs.SetParent(game.transform, false);
    prefabs.gameObject.SetActive(false);
    game.splatPrefabs = new Splat[2];
    for (int i = 0; i < 2; i++) {
      // The RectTransform replaces the object's Transform, so it must be added before SetParent,
      // or the discarded Transform would be the one linked under the parent.
      var rect = new GameObject("Splat " + (i + 1)).AddComponent<RectTransform>();
      rect.SetParent(prefabs, false);
      game.splatPrefabs[i] = rect.gameObject.AddComponent<Splat>();
      game.splatPrefabs[i].rectT = rect;
      game.splatPrefabs[i].image = rect.gameObject.AddComponent<Image>();
    }

    var music = Add<AudioSource>("Music");
    var pitch = music.gameObject.AddComponent<SoundPitch>();
    pitch.audio = music;
    pitch.queue = queueWave;
    pitch.inputController = tapping;
    pitch.audioTracks = new List<AudioClip> {
      AudioClip.Create("Track 1", 60 * 44100, 1, 44100, false), AudioClip.Create("Track 2", 60 * 44100, 1, 44100, false) };
    var scoreboard = Add<Scoreboard>("Scoreboard");
    scoreboard.inputController = tapping;
    scoreboard.queue = queueWave;
    scoreboard.game = game;
    scoreboard.sound = music;
    scoreboard.saturationList = new List<float>();
    scoreboard.scoreEvent = new ScoreEvent();
    // Listeners run in the order added: queue wave, player wave, then background.
    scoreboard.scoreEvent.AddListener(queueWave.scoreChange);
    scoreboard.scoreEvent.AddListener(playerWave.scoreChange);
    scoreboard.scoreEvent.AddListener(background.scoreChange);
  }
}
