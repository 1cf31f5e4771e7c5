/*
 * Plays the Title Screen scene and checks the opening fade, the alternating hints, the input lock
 * before space loads the game, that repeated presses start only one fade, the quit hint, Escape
 * quitting in either scene and the per-frame viewport print.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class TitleScreenTests {
  [Fact]
  public void FadesOutAlternatesHintsAndSpaceAfterTheLockLoadsTheGame() {
    Play.Load("Title Screen");
    var image = Play.Find<TitleInput>().fade.fadeImage;
    var hints = Play.Find<AlternateActive>().images;
    Play.Run(0.1f);
    // After Load's step and 0.1 s, the opening fade is partway down from opaque.
    Assert.InRange(image.color.a, 0.5f, 0.99f);
    Assert.True(hints[0].activeSelf && !hints[1].activeSelf);
    Play.Run(1);
    Assert.Equal(0, image.color.a);
    Assert.True(!hints[0].activeSelf && hints[1].activeSelf);
    Play.Press(KeyCode.Space);
    Play.Run(1.2f);
    Assert.NotNull(Play.Find<Tapping>());
  }

  [Fact]
  public void SpaceOrClickInsideTheLockDoesNothing() {
    Play.Load("Title Screen");
    // A press about 0.1 s after load falls inside the lock, so neither it nor the click loads the
    // game.
    Play.Press(KeyCode.Space);
    Program.Click();
    Play.Run(2.5f);
    Assert.Equal(0, Play.Find<TitleInput>().fade.fadeImage.color.a);
    Assert.Null(Play.Find<Tapping>());
  }

  [Fact]
  public void APressDuringTheFadeStartsNoSecondFade() {
    Play.Load("Title Screen");
    Play.Run(1.2f);
    var image = Play.Find<TitleInput>().fade.fadeImage;
    Play.Press(KeyCode.Space);
    Play.Run(0.5f);
    Play.Press(KeyCode.Space);
    for (int i = 0; i < 8; i++) {
      float alpha = image.color.a;
      EngineLoop.Step(Play.step);
      Assert.True(image.color.a > alpha);
    }
  }

  [Fact]
  public void QuitHintStaysOnADesktopBuild() {
    Play.Load("Title Screen");
    Play.Run(0.1f);
    Assert.True(Play.Find<EnableOnlyOnStandalone>().gameObject.activeInHierarchy);
  }

  [Theory]
  [InlineData("Title Screen")]
  [InlineData("Game")]
  public void EscapeQuits(string scene) {
    Play.Load(scene);
    // quit is static and may be left set by an earlier test.
    EngineLoop.quit = false;
    Play.Run(0.1f);
    Assert.False(EngineLoop.quit);
    Play.Press(KeyCode.Escape);
    Assert.True(EngineLoop.quit);
  }

  [Fact]
  public void DebugViewportPosPrintsItsPositionEveryFrame() {
    Play.Load("Title Screen");
    string output = Play.Output(() => Play.Run(0.15f));
    // Run(0.15) makes three steps, and each prints the title's viewport point; Load's own step
    // runs no Update, because the scene loads at its end.
    Assert.Equal(3, Regex.Matches(output, @"\(0\.50, 0\.70, 10\.00\)").Count);
  }
}
