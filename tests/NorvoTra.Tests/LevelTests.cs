using System;
using System.Collections.Generic;
using System.Linq;
using GameStateManagement;
using Microsoft.Xna.Framework;
using NorvoTra.Game;
using NorvoTra.System;
using Xunit;

namespace NorvoTra.Tests
{
  /// <summary>
  /// A level as the game plays it: a GameplayScreen on a ScreenManager (shared test window,
  /// GameFixture), loaded through GameLevelManager and stepped frame by frame.
  /// </summary>
  [Collection("Gameplay")]
  public class LevelTests : ScreenTestBase, IClassFixture<GameFixture>
  {
    public LevelTests(GameFixture fixture) : base(fixture, 0.02)
    {
    }

    ScreenManager StartLevel(string level)
    {
      return NewScreenManager(new GameplayScreen(level));
    }

    [Fact]
    public void LevelStart_WarpsInTheBase_LaunchesTheShip_AndDeploysTheFirstWaveOnTime()
    {
      GameScoreManager.Instance.Score = 500; // left from the level before
      ScreenManager manager = StartLevel("maps/level1");
      Assert.Equal(0, GameScoreManager.Instance.Score);
      List<GameEnemyObject> enemies = GameEnemyManager.Instance.EnemyList.ToList();

      // Wave 0 is due 2.5 to 3 s into the level, wave 1 WaveSpawnRate (30 s) later.
      Run(manager, 2.4);
      Assert.True(GameBase.Instance.IsDeployed);
      Assert.DoesNotContain(enemies, e => e.IsDeploying);

      Run(manager, 0.7);
      List<GameEnemyObject> firstWave = enemies.Where(e => e.DeployTime < 30000).ToList();
      Assert.NotEmpty(firstWave);
      Assert.All(firstWave, e => Assert.True(e.IsDeploying));
      Assert.All(enemies.Except(firstWave), e => Assert.False(e.IsDeploying));
      Assert.Equal(BaseOrders.Harvest, GameBase.Instance.BaseOrders); // set when the ship launches
    }

    [Fact]
    public void EachWinConditionForm_IsWonWhenItsGoalIsReached()
    {
      // "Collect 100 Gum Drops": the grinders hand gum drops over, counted in one a frame.
      WinsWhen("maps/level1", manager =>
      {
        GamePlayer.Instance.AddDebrisCount(100);
        Run(manager, 100 * Frame);
      });
      // "Survive 90 seconds"
      WinsWhen("maps/level3", manager =>
        GamePlayer.Instance.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(90))));
      // "Destroy All Enemies"
      WinsWhen("maps/level2", manager =>
      {
        foreach (GameEnemyObject enemy in GameEnemyManager.Instance.EnemyList)
          enemy.CleanDestroy();
      });
    }

    [Fact]
    public void WinConditionWithoutItsCount_IsShownAndNeverMet()
    {
      ScreenManager manager = StartLevel("maps/level1");
      GameLevelManager.Instance.MapDetails.WinCondition = "Collect";
      GamePlayer.Instance.AddDebrisCount(100);

      Run(manager, 0.1);
      Assert.False(GameLevelManager.Instance.PlayerWon);
    }

    void WinsWhen(string level, Action<ScreenManager> reachGoal)
    {
      ScreenManager manager = StartLevel(level);
      Run(manager, 0.1);
      Assert.False(GameLevelManager.Instance.PlayerWon);

      reachGoal(manager);
      Run(manager, 0.1);
      Assert.True(GameLevelManager.Instance.PlayerWon, level);
    }

    [Theory]
    [InlineData("base")]
    [InlineData("ship")]
    public void LosingTheBaseOrTheShip_LosesTheLevel_WithTheGameOverScreen(string lost)
    {
      ScreenManager manager = StartLevel("maps/level1");
      Run(manager, 1.6); // the base has warped in
      Assert.False(GameLevelManager.Instance.PlayerLost);

      if (lost == "base")
        GameBase.Instance.Health = 0;
      else
        GamePlayer.Instance.Health = 0;
      Run(manager, 0.1);

      Assert.True(GameLevelManager.Instance.PlayerLost);
      Assert.Contains(manager.GetScreens(), s => s is GameOverScreen);
    }

    [Fact]
    public void Grades_GiveTheShareOfBaseAndShipHealthKept_AsDefencePercentage()
    {
      StartLevel("maps/level1");

      // 400 base + 150 ship health; 110 of it lost.
      GameBase.Instance.Health -= 100;
      GamePlayer.Instance.Health -= 10;
      GameScoreManager.Instance.CalculateGrades();
      Assert.Equal(0.8f, GameScoreManager.Instance.DefensePercentage, 3);

      // Healed and hit again: more damage than there is health keeps nothing, not less.
      GameBase.Instance.Health = GameBase.Instance.MaxHealth;
      GameBase.Instance.Health -= 400;
      GameBase.Instance.Health = GameBase.Instance.MaxHealth;
      GameBase.Instance.Health -= 400;
      GameScoreManager.Instance.CalculateGrades();
      Assert.Equal(0f, GameScoreManager.Instance.DefensePercentage);
    }
  }
}
