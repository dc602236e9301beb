using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using FarseerGames.FarseerPhysics;
using GameStateManagement;
using Microsoft.Xna.Framework;
using NorvoTra.Game;
using Xunit;

namespace NorvoTra.Tests
{
  /// <summary>
  /// The game as Program.Main starts it (GameStart), run frame by frame until its main menu shows.
  /// One game serves every test class that needs a window (run them under Xvfb). It is never disposed,
  /// since that would shut down the sound system that AudioManager's banks live on.
  /// </summary>
  public class GameFixture
  {
    static readonly Lazy<GameStart> shared = new Lazy<GameStart>(Start);

    public readonly GameStart Game = shared.Value;

    // OpenAL reads the process environment, which Environment.SetEnvironmentVariable leaves alone.
    [DllImport("libc")]
    static extern int setenv(string name, string value, int overwrite);

    public static ScreenManager ScreenManagerOf(GameStart game)
    {
      return game.Components.OfType<ScreenManager>().Single();
    }

    static GameStart Start()
    {
      // No sound card here: OpenAL's null output.
      setenv("ALSOFT_DRIVERS", "null", 0);
      // The profile lies in ApplicationData, which is XDG_CONFIG_HOME here: a test folder.
      Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Directory.CreateTempSubdirectory("norvotra").FullName + "/");
      GameStart game = new GameStart();
      for (int frame = 0; frame < 1000 && !ScreenManagerOf(game).GetScreens().Any(s => s is MainMenuScreen); frame++)
        game.RunOneFrame();
      return game;
    }
  }

  [Collection("Gameplay")]
  public class GameStartTests : IClassFixture<GameFixture>
  {
    readonly GameStart game;

    public GameStartTests(GameFixture fixture)
    {
      game = fixture.Game;
    }

    [Fact]
    public void GameStart_ShowsTheMainMenuOverTheMenuBackground_AfterTheSplash()
    {
      GameScreen[] screens = GameFixture.ScreenManagerOf(game).GetScreens();

      Assert.IsType<BackgroundScreen>(screens[0]);
      Assert.IsType<MainMenuScreen>(screens.Last());
      Assert.All(screens.OfType<SplashScreen>(), splash => Assert.True(splash.IsExiting));
    }

    [Fact]
    public void MenuBackgroundBall_WhoseTimeRunsOut_RestsInThePool()
    {
      // The menu background's falling balls, as its Pachinko steps them.
      PhysicsSimulator physics = new PhysicsSimulator(new Vector2(0, 100));
      PachinkoBallManager balls = PachinkoBallManager.Instance;
      balls.Initialize(physics, game.Content);
      balls.ClearPachinkoBalls();
      balls.AddPachinkoBalls(new Vector2(600, -50), PachinkoBallType.Small, 100);
      PachinkoBall ball = balls.PachinkoBallList.Single();

      GameTime frame = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(20));
      for (int time = 0; time < 1000; time += 20)
      {
        balls.Update(frame);
        physics.Update(0.02f);
      }

      Assert.Empty(balls.PachinkoBallList);
      Vector2 pooledAt = ball.GetPosition();
      physics.Update(0.02f);
      Assert.Equal(pooledAt, ball.GetPosition());
    }
  }
}
