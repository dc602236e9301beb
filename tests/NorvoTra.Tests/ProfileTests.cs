using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NorvoTra.Game;
using Xunit;

namespace NorvoTra.Tests
{
  /// <summary>
  /// The saved profile (high score tables) through PlayerProfileManager and the
  /// console-services stand-in. The profile file lies in ApplicationData, which on
  /// this system is XDG_CONFIG_HOME: each test points it at a fresh test folder.
  /// Each new PlayerProfileManager stands for a fresh start of the game.
  /// In the Gameplay collection, so that no other test reads the profile folder meanwhile.
  /// </summary>
  [Collection("Gameplay")]
  public class ProfileTests : IDisposable
  {
    const string Level = "maps/level3";

    readonly string folder = Path.Combine(Path.GetTempPath(), "profiletests-" + Guid.NewGuid().ToString("N"));
    readonly string oldConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

    public ProfileTests()
    {
      Directory.CreateDirectory(folder);
      // The game appends the file name to the folder without a separator.
      Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder + "/");
    }

    public void Dispose()
    {
      Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfigHome);
      Directory.Delete(folder, true);
    }

    static PlayerProfileManager StartGame()
    {
      PlayerProfileManager manager = new PlayerProfileManager();
      manager.Inititialize();
      return manager;
    }

    static string[] Rows(PlayerProfileManager manager)
    {
      return manager.GetHighScoreTable(Level).Select(hs => hs.Name + ":" + hs.Score).ToArray();
    }

    [Fact]
    public void FirstStartWithoutProfile_ShowsDefaultRowsForEveryLevel()
    {
      PlayerProfileManager manager = StartGame();

      Assert.Equal(10, manager.MapList.Count);
      foreach (string level in manager.MapList)
      {
        List<HighScore> table = manager.GetHighScoreTable(level);
        Assert.Equal(5, table.Count);
        Assert.All(table, hs => Assert.Equal(("player", 0), (hs.Name, hs.Score)));
      }
    }

    [Fact]
    public void ScoreThatEntersTable_IsInItsPlaceAfterRestart_AndTableKeepsFiveRows()
    {
      PlayerProfileManager manager = StartGame();
      Assert.Equal(1, manager.SaveHighScore(Level, "ann", 500, true));
      Assert.Equal(2, manager.SaveHighScore(Level, "bob", 300, true));

      Assert.Equal(new[] { "ann:500", "bob:300", "player:0", "player:0", "player:0" }, Rows(StartGame()));
    }

    [Fact]
    public void LevelLastPlayed_IsTheCurrentLevelAfterRestart()
    {
      PlayerProfileManager manager = StartGame();
      manager.SetMatchingMapIndex(Level);
      manager.Save();

      Assert.Equal(Level, StartGame().CurrentMap);
    }

    [Theory]
    [InlineData(0, true, 0)]     // too low to enter
    [InlineData(500, false, 1)]  // only asked for its place (level complete), not entered
    public void ScoreNotEntered_LeavesTableAsItWas(int score, bool doSave, int place)
    {
      PlayerProfileManager manager = StartGame();
      string[] before = Rows(manager);

      Assert.Equal(place, manager.SaveHighScore(Level, "low", score, doSave));

      Assert.Equal(before, Rows(manager));
      Assert.Equal(before, Rows(StartGame()));
    }
  }
}
