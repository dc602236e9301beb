/*
 * Drives the game's real screens through a fresh ScreenManager per test, stepping time in 0.05 s
 * frames with the base class Run and then checking screen states, transition alpha or the stack of
 * screen type names. The tests share singletons (PlayerProfileManager, GameInputManager,
 * ResolutionManager), so some tests set them before building screens and put the input type and
 * resolution mode back afterwards. Menu choices are made by calling OnSelectEntry on entries by
 * index. Input comes either from an InputState handed to HandleInput or from setting the shared
 * input's keyboard states directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameStateManagement;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using NorvoTra.Game;
using NorvoTra.System;
using Xunit;

namespace NorvoTra.Tests
{
  /// <summary>
  /// The screen system as the game drives it: a ScreenManager on the started game (GameFixture),
  /// stepped frame by frame with the real screens, GameInputManager and ResolutionManager.
  /// </summary>
  [Collection("Gameplay")]
  public class ScreenTests : ScreenTestBase, IClassFixture<GameFixture>
  {
    /// <summary>
    /// With 0.05 s frames, Run(manager, 0.25) steps exactly five frames, because its loop stops at
    /// seconds - 0.001.
    /// </summary>
    public ScreenTests(GameFixture fixture) : base(fixture, 0.05)
    {
    }

    /// <summary>
    /// Joins the screens' type names in manager order, for example
    /// "BackgroundScreen,BriefingMenuScreen", so a whole stack compares as one string.
    /// </summary>
    static string Names(ScreenManager manager)
    {
      return string.Join(",", manager.GetScreens().Select(s => s.GetType().Name));
    }

    [Fact]
    public void ExitedScreen_FadesOffAndThenLeavesTheManager()
    {
      ControlsScreen controls = new ControlsScreen();
      ScreenManager manager = NewScreenManager(controls);

      // Half of the 0.5 s fade, then a frame past its end.
      Run(manager, 0.25);
      // The int cast truncates the alpha before it is compared with 127.
      Assert.Equal((ScreenState.TransitionOn, 127), (controls.ScreenState, (int)controls.TransitionAlpha));
      Run(manager, 0.3);
      Assert.Equal((ScreenState.Active, 255), (controls.ScreenState, (int)controls.TransitionAlpha));

      controls.ExitScreen();
      Run(manager, 0.25);
      Assert.Equal((ScreenState.TransitionOff, 127), (controls.ScreenState, (int)controls.TransitionAlpha));
      // While it fades off, the exited screen is still in the manager; it is removed only after
      // its transition ends.
      Assert.Same(controls, manager.GetScreens().Single());
      Run(manager, 0.3);
      Assert.Empty(manager.GetScreens());
    }

    [Fact]
    public void ScreenOnTop_HidesTheScreenBelow_UnlessItIsAPopup()
    {
      ControlsScreen below = new ControlsScreen();
      ScreenManager manager = NewScreenManager(below);
      Run(manager, 0.6);

      GameScreen popup = new LaunchScreen();
      manager.AddScreen(popup);
      Run(manager, 0.6);
      // The LaunchScreen on top is a popup, so the screen below stays Active but loses input
      // focus.
      Assert.Equal((ScreenState.Active, false), (below.ScreenState, below.IsActive));

      popup.ExitScreen();
      manager.AddScreen(new ControlsScreen());
      Run(manager, 0.6);
      // The ControlsScreen added on top is not a popup, so the first screen goes to Hidden.
      Assert.Equal(ScreenState.Hidden, below.ScreenState);
    }

    [Fact]
    public void AcceptedMission_ShowsLoadingThenTheLevelWaitingUnderTheLaunchScreen()
    {
      PlayerProfileManager.Instance.MapList = new List<string> { "maps/level1" };
      BriefingMenuScreen briefing = new BriefingMenuScreen("maps/level1");
      ScreenManager manager = NewScreenManager(new BackgroundScreen("Menu/background", false), briefing);
      Run(manager, 0.5);

      briefing.MenuEntries[0].OnSelectEntry(); // Accept
      Run(manager, 0.6);
      // Background and briefing have gone, and only the loading screen remains; after a further
      // 2.1 s the level has loaded under its launch screen.
      Assert.Equal("LoadingScreen", Names(manager));
      Run(manager, 2.1);
      Assert.Equal("GameplayScreen,LaunchScreen", Names(manager));

      GameScreen level = manager.GetScreens()[0];
      GameScreen launch = manager.GetScreens()[1];
      Run(manager, 0.5);
      Assert.False(level.IsActive);
      // Under the popup the level is not Hidden, it only lacks focus.
      Assert.NotEqual(ScreenState.Hidden, level.ScreenState);

      // Escape is handed straight to the launch screen's HandleInput, bypassing the manager's own
      // input.
      launch.HandleInput(new InputState { CurrentKeyboardState = new KeyboardState(Keys.Escape) });
      Run(manager, 0.6);
      Assert.Equal("GameplayScreen", Names(manager));
      Assert.True(level.IsActive);
    }

    [Fact]
    public void DeclinedBriefing_LeavesOneLevelSelect_HoweverOftenTheLevelIsOpened()
    {
      PlayerProfileManager.Instance.MapList = new List<string> { "maps/level1" };
      ScreenManager manager = NewScreenManager(new BackgroundScreen("Menu/background", false), new LevelSelectMenuScreen());
      Run(manager, 0.6);

      // Two rounds show that reopening and declining again leaves one LevelSelectMenuScreen, not
      // one per round.
      for (int round = 0; round < 2; round++)
      {
        ((MenuScreen)manager.GetScreens().Last()).MenuEntries[0].OnSelectEntry(); // level 1
        Run(manager, 0.6);
        Assert.Equal("BackgroundScreen,BriefingMenuScreen", Names(manager));

        ((MenuScreen)manager.GetScreens().Last()).MenuEntries[4].OnSelectEntry(); // Decline
        Run(manager, 0.6);
        Assert.Equal("BackgroundScreen,LevelSelectMenuScreen", Names(manager));
      }
    }

    [Fact]
    public void GamepadSelect_WhileNoEntryIsHighlighted_ChoosesNothing()
    {
      MainMenuScreen menu = new MainMenuScreen();
      ScreenManager manager = NewScreenManager(menu);
      Run(manager, 0.6);
      menu.Update(new GameTime(), false, false); // in keyboard mode each update clears the highlight

      // Controller mode is on only around the HandleInput call; finally restores Keyboard for the
      // shared singleton even if the call throws.
      GameInputManager.Instance.InputType = InputType.Controller;
      try
      {
        menu.HandleInput(new InputState { CurrentGamePadState = new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, Buttons.A) });
      }
      finally
      {
        GameInputManager.Instance.InputType = InputType.Keyboard;
      }
      // The menu is still the only screen, so pressing A chose no entry.
      Assert.Same(menu, manager.GetScreens().Single());
    }

    [Fact]
    public void TypedCharacters_ReachTheNameEntry_AndControlKeysEditIt()
    {
      MenuInput nameEntry = new MenuInput { Active = true };
      InputState input = GameInputManager.Instance.Input;
      GameTime gameTime = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(Frame));

      // Each pass moves the current keys into LastKeyboardState first, so only newly pressed keys
      // type: pass one types "J" with Shift held, and pass two sees J still down and types only
      // "7".
      foreach (Keys[] keys in new[] { new[] { Keys.LeftShift, Keys.J }, new[] { Keys.J, Keys.D7 } })
      {
        input.LastKeyboardState = input.CurrentKeyboardState;
        input.CurrentKeyboardState = new KeyboardState(keys);
        nameEntry.Update(gameTime);
      }
      Assert.Equal("playerJ7", nameEntry.Text);

      // A held key types once; Back deletes and Enter accepts without typing.
      input.LastKeyboardState = input.CurrentKeyboardState;
      // D7 is still held from the last pass, so it adds nothing.
      input.CurrentKeyboardState = new KeyboardState(Keys.D7, Keys.Back, Keys.Enter);
      nameEntry.Update(gameTime);
      Assert.Equal("playerJ", nameEntry.Text);
      Assert.True(nameEntry.Accepted());
    }

    [Fact]
    public void ResolutionChosenInOptions_ResizesTheScreenOnApply()
    {
      OptionsMenuScreen options = new OptionsMenuScreen();
      ScreenManager manager = NewScreenManager(options);
      Run(manager, 0.5);

      options.MenuEntries[0].OnSelectEntry(); // resolution: tv720p wraps round to SVGA
      Assert.EndsWith("800x600", options.MenuEntries[0].Text);
      // Choosing a mode only changes the pending setting; the width stays 1280 until Apply.
      Assert.Equal(1280, ResolutionManager.Instance.ScreenWidth);

      options.MenuEntries[2].OnSelectEntry(); // apply
      Assert.Equal((800, 600), (ResolutionManager.Instance.ScreenWidth, ResolutionManager.Instance.ScreenHeight));
      Assert.Equal(800, ResolutionManager.Instance.GraphicsDevice.PresentationParameters.BackBufferWidth);

      // Puts the shared ResolutionManager back to tv720p and applies it.
      ResolutionManager.Instance.Mode = ScreenMode.tv720p;
      ResolutionManager.Instance.SetResolution();
    }
  }
}
