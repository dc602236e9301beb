using System;
using GameStateManagement;
using Microsoft.Xna.Framework;

namespace NorvoTra.Tests
{
  /// <summary>
  /// A ScreenManager on the started game (GameFixture), updated and drawn frame by frame as the
  /// game loop does.
  /// </summary>
  public abstract class ScreenTestBase
  {
    protected readonly double Frame;

    readonly Microsoft.Xna.Framework.Game game;
    TimeSpan total;

    protected ScreenTestBase(GameFixture fixture, double frame)
    {
      game = fixture.Game;
      Frame = frame;
    }

    protected ScreenManager NewScreenManager(params GameScreen[] screens)
    {
      ScreenManager manager = new ScreenManager(game);
      manager.Initialize();
      foreach (GameScreen screen in screens)
        manager.AddScreen(screen);
      return manager;
    }

    /// <summary>
    /// Updates and draws the screens as the game loop does, for the given time.
    /// </summary>
    protected void Run(ScreenManager manager, double seconds)
    {
      for (double time = 0; time < seconds - 0.001; time += Frame)
      {
        GameTime gameTime = new GameTime(total, TimeSpan.FromSeconds(Frame));
        manager.Update(gameTime);
        manager.Draw(gameTime);
        total += TimeSpan.FromSeconds(Frame);
      }
    }
  }
}
