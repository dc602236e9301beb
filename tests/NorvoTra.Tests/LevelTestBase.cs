using System;
using FarseerGames.FarseerPhysics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using NorvoTra.Game;
using NorvoTra.System;
using Xunit;

namespace NorvoTra.Tests
{
  /// <summary>
  /// Level 1 as GameplayScreen.LoadContent starts it: the base warps in at the origin with its
  /// turrets, then launches the ship. The level's enemy waves and gum drops are cleared away.
  /// It is stepped as GameplayScreen.Update steps it.
  /// </summary>
  public abstract class LevelTestBase
  {
    protected const int Frame = 16;

    protected readonly ContentManager content;
    protected readonly PhysicsSimulator physics = new PhysicsSimulator(Vector2.Zero);

    protected LevelTestBase(GameStart game)
    {
      content = game.Content;
      GameTurretManager.Instance.Initialize(physics, content);
      GamePlayer.Instance.Initialize(physics, content);
      GameBase.Instance.Initialize(physics, content);
      GameLevelManager.Instance.Initialize(physics, content, game.GraphicsDevice);
      FontManager.Instance.Initialize(content);
      ParticleManager.Instance.Initialize(physics, content);
      GameEnemyManager.Instance.Initialize(physics, content);
      GameProjectileManager.Instance.Initialize(physics, content);
      GameGumDropManager.Instance.Initialize(physics, content);
      GameLevelManager.Instance.LoadLevel("maps/level1");
      GameHUDManager.Instance.Initialize(content);
      GameEnemyManager.Instance.ClearEnemies();
      GameEnemyManager.Instance.IsAIEnabled = true;
      GameGumDropManager.Instance.ClearGumDrops();
      Run(1600);
    }

    /// <summary>
    /// Puts an enemy into the level and runs until it has warped in.
    /// </summary>
    protected T Spawn<T>(Vector2 position) where T : GameEnemyObject, new()
    {
      T enemy = new T();
      GameEnemyManager.Instance.AddEnemy(enemy, position, 0);
      for (int i = 0; i < 300 && !enemy.IsDeployed; i++)
        Run(Frame);
      Assert.True(enemy.IsDeployed);
      return enemy;
    }

    protected void Run(int milliseconds)
    {
      for (int time = 0; time < milliseconds; time += Frame)
      {
        GameTime gameTime = new GameTime(TimeSpan.FromMilliseconds(time), TimeSpan.FromMilliseconds(Frame));
        GamePlayer.Instance.Update(gameTime);
        GameBase.Instance.Update(gameTime);
        GameProjectileManager.Instance.Update(gameTime);
        GameEnemyManager.Instance.Update(gameTime);
        GameGumDropManager.Instance.Update(gameTime);
        physics.Update(Frame * 0.001f);
        GameLevelManager.Instance.Update(gameTime);
        ParticleManager.Instance.Update(gameTime);
        GameTurretManager.Instance.Update(gameTime);
      }
    }
  }
}
