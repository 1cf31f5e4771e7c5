/*
 * Plays the Game scene through Play at a fixed 0.05 s step and checks tapping, the random goal,
 * the waves' scrolling and trimming, the background colours, scoring, the end of a round, the
 * track and the pitch. Many tests use Play.Hold, which disables Queue and Tapping and fixes the
 * goal and the interval, so score and pitch can be predicted from them. Enter is imitated with
 * Program.Click followed by a step, since the click acts at once rather than through Input.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class GameTests {
  [Fact]
  public void TapsSetTheIntervalAndASecondWithoutOneEasesItBackToOne() {
    Play.Load("Game");
    var tapping = Play.Find<Tapping>();
    // Each pass takes 0.5 s: one step from the press or the click, then 0.45 s. Eight taps,
    // alternating space and Enter, thus set the interval near 0.5.
    for (int i = 0; i < 8; i++) {
      // Space, or Enter as a click.
      if (i % 2 == 0) {
        Play.Press(KeyCode.Space);
      } else {
        Program.Click();
        EngineLoop.Step(Play.step);
      }
      Play.Run(0.45f);
    }
    Assert.InRange(tapping.currentInterval, 0.45f, 0.55f);
    Play.Run(5);
    Assert.True(tapping.currentInterval > 0.9f);
  }

  [Fact]
  public void QueueEasesTowardARandomGoalAndItsWaveEndsOnIt() {
    Play.Load("Game");
    var queue = Play.Find<Queue>();
    var wave = Play.Find<QueueWave>();
    var goals = new List<float>();
    for (int i = 0; i < 100; i++) {
      // 100 steps of 0.05 s cover 5 s, recording the goal after each frame.
      EngineLoop.Step(Play.step);
      goals.Add(queue.currentGoal);
    }
    Assert.NotEqual(1, queue.currentGoal);
    Assert.InRange(queue.currentGoal, queue.minGoal, queue.maxGoal);
    // The wave's goal lags the queue's by as many frames as the wave has points.
    Assert.Equal(goals[goals.Count - wave.pts.Count], wave.playerGoal);
  }

  [Fact]
  public void WavesScrollFromTheirEdgesAndTrimWhatLeavesTheScreen() {
    Play.Load("Game");
    var waves = new LineWave[] { Play.Find<QueueWave>(), Play.Find<PlayerWave>() };
    Play.Run(2);
    Assert.All(waves, w => Assert.False(w.particles.gameObject.activeSelf));
    Play.Run(3);
    // Saturations are read before the step, so the colour check compares with the value the frame
    // started from.
    var saturations = new float[] { waves[0].saturation, waves[1].saturation };
    EngineLoop.Step(Play.step);
    for (int i = 0; i < 2; i++) {
      var w = waves[i];
      var edge = Camera.main.WorldToViewportPoint(w.transform.position);
      // Viewport x is 1 for the right-edge wave and 0 for the left one, and y is the placement
      // height, 0.3 or 0.7.
      Assert.Equal(w.reverse ? 1 : 0, edge.x);
      Assert.Equal(w.reverse ? 0.3f : 0.7f, edge.y, 3);
      Assert.Equal(w.reverse ? -0.25f : 0.25f, w.pts[1].x, 3);
      Assert.InRange(w.pts.Count, 2, 99);
      Assert.InRange(Camera.main.WorldToViewportPoint(w.transform.position + w.pts[w.pts.Count - 1]).x, 0, 1);
      Assert.Equal(w.reverse ? 0 : 1, Camera.main.WorldToViewportPoint(w.particles.transform.position).x, 1);
      // Both meshes hold two vertices per point.
      Assert.Equal(w.pts.Count * 2, w.filter.mesh.vertices.Length);
      Assert.Equal(w.pts.Count * 2, w.outlineFilter.mesh.vertices.Length);
      Assert.Equal(GetColor.getColorFromHSV(1 - w.intervals[0], saturations[i]), w.filter.mesh.colors[0]);
    }
  }

  [Fact]
  public void AWaveJustPastTheScreensEdgeKeepsItsNewestPoint() {
    Play.Load("Game");
    // Find returns the first LinePlacement in creation order, which is the queue wave's, so only
    // that wave stays where it is put.
    Play.Find<LinePlacement>().enabled = false;
    var wave = Play.Find<QueueWave>();
    wave.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(-0.001f, 0.7f, 0));
    Play.Run(1);
    Assert.InRange(wave.pts.Count, 2, 99);
    Assert.Equal(wave.pts.Count * 2, wave.filter.mesh.vertices.Length);
  }

  [Fact]
  public void BackgroundShowsTheGoalOnTopAndThePaceBelowAtTheScoresSaturation() {
    Play.Load("Game");
    Play.Run(2.2f);
    float saturation = Play.Find<Scoreboard>().getCurrentScore() / 100;
    var keys = Play.Find<BackgroundLineRenderer>().lineRendererBackground.colorGradient.colorKeys;
    Assert.Equal(GetColor.getColorFromHSV(1 - Play.Find<QueueWave>().playerGoal, saturation), keys[0].color);
    Assert.Equal(GetColor.getColorFromHSV(1 - Play.Find<Tapping>().currentInterval, saturation), keys[4].color);
  }

  [Theory]
  [InlineData(0.5f, 1)]
  [InlineData(0.8f, -1)]
  public void EachCheckMovesTheScoreOneStepAndHandsItOn(float interval, int change) {
    var scoreboard = Play.Hold(0.5f, interval);
    Play.Run(3.5f);
    // 3.5 s holds three score changes, so a pace matching the goal gives 103 and a pace of 0.8
    // gives 97.
    Assert.Equal(100 + 3 * change, scoreboard.getCurrentScore());
    Assert.Equal(scoreboard.getCurrentScore() / 100, Play.Find<QueueWave>().saturation);
    Assert.Equal(scoreboard.getCurrentScore() / 100, Play.Find<PlayerWave>().saturation);
    Assert.Equal(scoreboard.getCurrentScore() / 100, Play.Find<BackgroundLineRenderer>().saturation);
  }

  [Fact]
  public void RoundEndsBelowOneThenSplatsCoverTheScreenAndTheScoreShows() {
    var scoreboard = Play.Hold(0.5f, 0.8f);
    // This is set after Load but before the first Start, which runs in the next frame.
    scoreboard.startScore = 3;
    string log = Play.Output(() => Play.Run(3.5f));
    // Scores 2, 1 and 0 over about 3 s: a mean of 1 times the seconds played.
    Assert.Contains("SaturationList Count: 3", log);
    float finalScore = float.Parse(Regex.Match(log, @"Final score: (\S+)").Groups[1].Value);
    Assert.Equal(3, finalScore, 0);
    Assert.False(Play.Find<AudioSource>().isPlaying);
    var game = Play.Find<Game>();
    // There is one splat per whole point of the final score.
    Assert.Equal((int)finalScore, game.splatParent.childCount);
    Assert.True(game.splatParent.GetChild(0).localScale.x > 1);
    Play.Run(1.5f);
    Assert.Equal(1, game.backFade.fadeImage.color.a);
    Assert.Equal(((int)finalScore).ToString(), game.scoreLabel.label.text);
    Play.Run(1.2f);
    // By now the label has grown from its 0.1 scale to 1 and faded fully in.
    Assert.Equal(1, game.scoreLabel.transform.localScale.x);
    Assert.Equal(1, game.scoreLabel.opacity.alpha);
    var color = game.scoreLabel.label.color;
    EngineLoop.Step(Play.step);
    Assert.NotEqual(color, game.scoreLabel.label.color);
  }

  [Fact]
  public void RoundEndsWhenTheTrackHasPlayed() {
    Play.Hold(0.5f, 0.5f);
    var music = Play.Find<AudioSource>();
    // At about 59.5 s the 60 s clip is still playing; a second later it has run out.
    Play.Run(59.5f);
    Assert.True(music.isPlaying);
    Play.Run(1);
    Assert.False(music.isPlaying);
  }

  [Fact]
  public void ClickingTheShownScoreReturnsToTheTitle() {
    Play.Hold(0.5f, 0.8f).startScore = 1;
    Play.Run(3.5f);
    // The shown score label is active now, so Click goes to it before Tapping.
    Program.Click();
    Play.Run(1.2f);
    Assert.NotNull(Play.Find<TitleInput>());
  }

  [Fact]
  public void ARandomTrackPlaysFromTheStart() {
    Play.Load("Game");
    var pitch = Play.Find<SoundPitch>();
    Assert.Contains(pitch.audio.clip, pitch.audioTracks);
    Assert.True(pitch.audio.isPlaying);
  }

  [Theory]
  [InlineData(0.5f, 0.55f, 1)]
  [InlineData(0.5f, 0.9f, 0.4f)]
  [InlineData(0.2f, 0.9f, 1.7f)]
  [InlineData(0.3f, 0.05f, 0.75f)]
  public void PitchFollowsHowFarThePaceIsFromTheGoal(float goal, float interval, float pitch) {
    Play.Hold(goal, interval);
    // Zeroing the pitch shows that the asserted value was set during the 1.1 s run. Each row gives
    // the held goal, the held interval and the expected pitch to three decimals.
    Play.Find<AudioSource>().pitch = 0;
    Play.Run(1.1f);
    Assert.Equal(pitch, Play.Find<AudioSource>().pitch, 3);
  }
}
