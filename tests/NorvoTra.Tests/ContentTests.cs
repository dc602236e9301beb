/*
 * Checks the built Content folder against what the game asks of it. Each test makes its own
 * ContentManager and loads language data, level files, unit lists and chatter through the game's
 * loader types, then asserts the values the game later parses. One test plays the listed cues and
 * songs through the shared AudioManager. The last test only checks that a file exists on disk for
 * each name in the two static arrays, so those arrays must keep pace with the names the code
 * loads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GameLoader;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;
using NorvoTra.Game;
using NorvoTra.System;
using Xunit;

namespace NorvoTra.Tests
{
  // PlayerProfileManager reads the profile folder that ProfileTests points elsewhere,
  // and AudioManager/MediaPlayer are process-wide: these tests run on their own.
  [CollectionDefinition("Content", DisableParallelization = true)]
  public class ContentCollection { }

  /// <summary>
  /// The built Content folder (src/NorvoTra/Content) as the game reads it from its output folder:
  /// data through LocalizationManager and a ContentManager rooted at "Content", the XACT files and
  /// songs through AudioManager, and every asset name the code loads.
  /// AudioManager needs OpenAL: without a sound card run the tests with ALSOFT_DRIVERS=null.
  /// </summary>
  [Collection("Content")]
  public class ContentTests
  {
    /// <summary>
    /// A new manager with an empty service container for each test, so no test reuses assets
    /// another test has already loaded.
    /// </summary>
    static ContentManager NewContent()
    {
      return new ContentManager(new GameServiceContainer(), "Content");
    }

    [Fact]
    public void LanguageData_HasEveryKeyAndChatterTheCodeAsksFor()
    {
      ContentManager content = NewContent();
      // Fills the shared LocalizationManager.Instance.Text table that the key checks below read;
      // the asset name is the path under Content without its .xnb extension.
      LocalizationManager.Instance.Load("Language/English", content);

      // OptionsMenuScreen builds "menuInputType" + InputType.ToString().
      IEnumerable<string> inputKeys = Enum.GetNames(typeof(InputType))
        .Concat(Enum.GetValues(typeof(InputType)).Cast<InputType>().Select(v => v.ToString()))
        .Select(name => "menuInputType" + name);
      // Menu and HUD keys looked up by fixed name; these and the input-type keys must each give
      // non-empty text.
      string[] keys = { "menuPlayGame", "menuOptions", "menuQuitGame", "menuMainMenu", "menuContinue",
        "menuResumeGame", "menuRestartLevel", "menuYes", "menuNo", "menuResolution", "menuApply",
        "hudBase", "hudShip", "hudScore" };
      // Each key is also the failure message, so a failing run names the key it could not find
      // text for.
      foreach (string key in keys.Concat(inputKeys))
        Assert.False(string.IsNullOrEmpty(LocalizationManager.Instance.Text[key]), key);

      // GameChatterManager.AddRandomChatter picks one of the matching entries.
      List<ChatterLoader> chatter = content.Load<List<ChatterLoader>>("Language/Chatter");
      // Only entries whose Id is "Skye" count, and a matching entry with an empty Message does not
      // pass.
      foreach (string chatType in new[] { "PowerUpDeployed", "ObjectiveComplete" })
        Assert.Contains(chatter, c => c.Id == "Skye" && c.ChatType == chatType && !string.IsNullOrEmpty(c.Message));
    }

    [Fact]
    public void EveryLevel_LoadsWithAnObjectiveAndListsTheLevelCodeCanUse()
    {
      ContentManager content = NewContent();
      // The map list is read only after Inititialize, which is called as spelled.
      PlayerProfileManager profile = new PlayerProfileManager();
      profile.Inititialize();
      // Gathers the first word of each win condition, so the last assertion can require each
      // objective form to appear in some level.
      HashSet<string> objectives = new HashSet<string>();

      // The level count is pinned at 10, so adding or removing a level means changing this number.
      Assert.Equal(10, profile.MapList.Count);
      foreach (string level in profile.MapList)
      {
        // Each map list entry is itself an asset name, loaded directly as a MapDetailLoader.
        MapDetailLoader map = content.Load<MapDetailLoader>(level);
        Assert.False(string.IsNullOrEmpty(map.Name), level);
        Assert.False(string.IsNullOrEmpty(map.LevelText), level);

        // The objective forms GameHUDManager parses: "Collect N ...", "Survive N ...", "Destroy All ...".
        string[] split = map.WinCondition.Split(' ');
        // For a condition such as "Collect 40 gum drops", split is ["Collect", "40", ...]:
        // split[0] is the objective word and split[1] its count.
        objectives.Add(split[0]);
        // With "Collect 40", the level needs a GumDropValue of at least 41, because the comparison
        // is strict.
        if (split[0] == "Collect")
          Assert.True(map.GumDropValue > int.Parse(split[1]), level + ": fewer gum drops than the objective");
        else if (split[0] == "Survive")
          Assert.True(int.Parse(split[1]) > 0, level);
        else
          Assert.StartsWith("Destroy All", map.WinCondition);

        // GameEnemyLoaderProcedural spawns within LevelSize/2 - 100 of the centre.
        Assert.True(map.LevelSize.X > 200 && map.LevelSize.Y > 200, level);

        // Each level names its own chatter file, which must load as a chatter list; only non-null
        // is checked, so an empty list passes.
        Assert.NotNull(content.Load<List<ChatterLoader>>(map.ChatterXml));

        // Each wave spends its value down to the cheapest unit, made from its class name.
        List<GameEnemyProceduralLoader> units = content.Load<List<GameEnemyProceduralLoader>>(map.AllowedUnitsXml);
        // A level with no allowed units would give its waves nothing to spend their value on.
        Assert.NotEmpty(units);
        foreach (GameEnemyProceduralLoader unit in units)
        {
          // EnemyType is resolved by reflection in the assembly of GameEnemyObject, under
          // NorvoTra.Game, with the name used as written.
          Type type = typeof(GameEnemyObject).Assembly.GetType("NorvoTra.Game." + unit.EnemyType);
          // A misspelled name, or a class without a public parameterless constructor, fails here
          // with the unit name as the message.
          Assert.True(type != null && type.IsSubclassOf(typeof(GameEnemyObject)) && type.GetConstructor(Type.EmptyTypes) != null, unit.EnemyType);
          // A unit worth less than 1 could not bring down the value a wave has left to spend.
          Assert.True(unit.EnemyValue >= 1, level + ": " + unit.EnemyType);
        }
      }
      // Sorted so level order does not matter; the three words must all occur, and no other word
      // may.
      Assert.Equal(new[] { "Collect", "Destroy", "Survive" }, objectives.OrderBy(o => o));
    }

    [Fact]
    public void AudioManager_OpensTheSoundBanksPlaysEveryCueAndEverySong()
    {
      // The static constructor opens Content/Sound/Sounds.xgs, Sound Bank.xsb and Wave Bank.xwb.
      AudioManager audio = AudioManager.Instance;
      // Each cue name must resolve in the sound bank, and Play must return a non-null result for
      // it.
      foreach (string cue in new[] { "menu_select", "GD_Explosion3", "GD_Explosion4", "GD_Smash",
        "GD_SmashBig", "GD_CollectGumDrop", "GD_Energy_Whip", "GD_Hit" })
        Assert.NotNull(audio.Play(cue));

      // Songs are played only after Initialize gives AudioManager a ContentManager; the cues above
      // play before that, with none.
      audio.Initialize(NewContent());
      foreach (string song in Songs)
      {
        // The same true argument is passed for every song, and each call must leave MediaPlayer in
        // the Playing state at once.
        audio.PlayWMA(song, true);
        Assert.Equal(MediaState.Playing, MediaPlayer.State);
      }
      // Stops the music so the process-wide MediaPlayer is not left playing into later tests.
      audio.StopWMA();
    }

    // Songs: the menus', and the level music GameLevelManager hands to GameMusicStateManager.SetMusic.
    static readonly string[] Songs = { "Sound/Music/menu_theme", "Sound/Music/menu_win", "Sound/Music/menu_loss",
      "Sound/Music/level_calm", "Sound/Music/level_action", "Sound/Music/level_hectic" };

    // Every other asset name the code loads, spelled as the code spells it (the file system is case-sensitive).
    static readonly string[] Assets = {
      "Language/English", "Language/Chatter", "Maps/Level1", "Menu/mainFont", "Menu/bigFont", "Menu/Debug",
      "Menu/background", "Menu/background2", "Menu/background3", "Menu/splash", "Menu/blank", "Menu/gradient",
      "Menu/textBox", "menu/textbox", "Menu/KeyboardControls", "Menu/ControllerControls", "menu/button1",
      "menu/button2", "menu/win", "menu/lose", "menu/paused", "menu/pachinko", "menu/pachinkogear",
      "menu/pachinkogearsmall",
      "HUD/reticule2", "HUD/reticule", "HUD/arrowToBase", "HUD/hudBG", "HUD/baseLife", "HUD/shipLife",
      "HUD/baseGenericBar", "hud/enemyHealth", "hud/enemyHealthBG", "HUD/ChatterBorder", "HUD/chatterHighLight",
      "Player/player", "Player/Base", "player/grinder", "player/smash", "player/forwardthrust",
      "level/debrisSmall", "level/debrisMedium", "level/debrisLarge", "level/gumDropField", "level/powerUpRed",
      "level/powerUpHealth", "level/powerUpBeam", "level/powerUpTeal", "level/powerUpGreen", "level/powerUpPurple",
      "level/background", "level/planet", "level/nebula",
      "Enemies/charger", "Enemies/coward", "Enemies/collector", "Enemies/twindrive", "Enemies/stealthFighter",
      "Enemies/manta", "Enemies/magnet", "Enemies/magnet2", "Enemies/magnetField", "Enemies/GumDropEnemy1",
      "Enemies/GumDropEnemy2", "Enemies/GumDropEnemy3", "Enemies/GumDropEnemy4", "Enemies/GumDropEnemy5",
      "Enemies/carveshotFrigate", "Enemies/missileFrigate", "Enemies/flakfrigate", "Enemies/swarmmissileFrigate",
      "Enemies/superlaserfrigate", "Enemies/laserPod", "Enemies/supermissilefrigate", "Enemies/squid",
      "Enemies/superderelictfrigate", "Enemies/derelictpart", "Enemies/soldier",
      "turret/turret", "turret/laserturret", "turret/antiBaseTurret", "turret/turretBullet", "turret/repulsarturret",
      "turret/basedebristurret", "turret/flowerturret", "turret/magnetturret", "turret/turretlight",
      "Projectiles/playerbullet", "Projectiles/clawbullet", "Projectiles/Missile", "Projectiles/missile",
      "Projectiles/enemyDisk", "Projectiles/playerMine", "Projectiles/basebullet", "Projectiles/enemyfire",
      "Projectiles/bazooka", "Projectiles/enemyantiplayer", "Projectiles/enemymine", "Projectiles/enemyorb",
      "Projectiles/enemyorb2", "Projectiles/saber", "Projectiles/saberEnemy", "Projectiles/debrisbeamBase",
      "Projectiles/debrisbeamPlayer",
      "Particles/explosion", "Particles/explosion2", "Particles/explosion3", "Particles/explosion4",
      "Particles/explosion5", "Particles/explosion6", "Particles/Crescent", "Particles/Crescent2", "Particles/spark",
      "Particles/godRay", "Particles/ring", "Particles/dust", "Particles/trail", "Particles/trail2",
      "Particles/trail3", "Particles/line", "Particles/line3", "particles/line2" };

    [Fact]
    public void EveryAssetNameTheCodeLoads_IsInTheBuiltContent()
    {
      // Reads files on disk under the test output folder rather than loading assets, so the
      // spelling and case of each name must match the file exactly.
      string root = Path.Combine(AppContext.BaseDirectory, "Content");
      // Collects every name that has no .xnb file, so a single failure lists all of them instead
      // of stopping at the first.
      string[] missing = Assets.Concat(Songs).Where(name => !File.Exists(Path.Combine(root, name + ".xnb"))).ToArray();
      Assert.Empty(missing);
    }
  }
}
