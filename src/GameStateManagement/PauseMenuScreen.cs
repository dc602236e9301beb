using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using NorvoTra.System;
using NorvoTra.Game;

namespace GameStateManagement
{
    /// <summary>
    /// The pause menu comes up over the top of the game,
    /// giving the player options to resume or quit.
    /// </summary>
    class PauseMenuScreen : MenuScreen
    {
        #region Internal Objects
        MenuEntry resumeGameMenuEntry = new MenuEntry(LocalizationManager.Instance.Text["menuResumeGame"]);
        MenuEntry restartGameMenuEntry = new MenuEntry(LocalizationManager.Instance.Text["menuRestartLevel"]);
        MenuEntry controlsGameMenuEntry = new MenuEntry("Controls");
        MenuEntry quitGameMenuEntry = new MenuEntry(LocalizationManager.Instance.Text["menuQuitGame"]);

        BackgroundScreen bg = new BackgroundScreen("Menu/background2",false);

        private Texture2D paused;
        #endregion

        #region Initialize

        /// <summary>
        /// Constructor.
        /// </summary>
        public PauseMenuScreen()
            : base("", false)
        {
            IsPopup = true;

            resumeGameMenuEntry.Selected += Exit;
            quitGameMenuEntry.Selected += QuitGameMenuEntrySelected;
            controlsGameMenuEntry.Selected += ControlsMenuEntrySelected;
            restartGameMenuEntry.Selected += RestartGameMenuEntrySelected;
            MenuEntries.Add(resumeGameMenuEntry);
            MenuEntries.Add(restartGameMenuEntry);
            MenuEntries.Add(controlsGameMenuEntry);
            MenuEntries.Add(quitGameMenuEntry);
        }

        public override void LoadContent()
        {
            base.LoadContent();

            bg.Content = content;
            bg.ScreenManager = base.ScreenManager;
            bg.LoadContent();

            resumeGameMenuEntry.LoadButtonBG(content, "menu/button1");
            restartGameMenuEntry.LoadButtonBG(content, "menu/button1");
            controlsGameMenuEntry.LoadButtonBG(content, "menu/button1");
            quitGameMenuEntry.LoadButtonBG(content, "menu/button1");

            paused = content.Load<Texture2D>("menu/paused");

        }


        /// <summary>
        /// Event handler for when the Resume Game menu entry is selected.
        /// </summary>
        void Exit(object sender, EventArgs e)
        {
            OnCancel();
        }

        void ControlsMenuEntrySelected(object sender, EventArgs e)
        {
            ScreenManager.AddScreen(new ControlsScreen());
        }


        /// <summary>
        /// Event handler for when the Restart Level menu entry is selected.
        /// </summary>
        void RestartGameMenuEntrySelected(object sender, EventArgs e)
        {
            LoadingScreen.Load(ScreenManager, true, false,
                               new GameplayScreen(PlayerProfileManager.Instance.CurrentMap));

        }

        /// <summary>
        /// Event handler for when the Quit Game menu entry is selected.
        /// </summary>
        void QuitGameMenuEntrySelected(object sender, EventArgs e)
        {
            ConfirmationScreen confirmationMessageBox = new ConfirmationScreen("Are you sure you want to quit this game?");
            confirmationMessageBox.Yes += ConfirmQuitMessageBoxAccepted;
            ScreenManager.AddScreen(confirmationMessageBox);
        }


        /// <summary>
        /// Event handler for when the user selects ok on the "are you sure
        /// you want to quit" message box. This uses the loading screen to
        /// transition from the game back to the main menu screen.
        /// </summary>
        void ConfirmQuitMessageBoxAccepted(object sender, EventArgs e)
        {
            Reticule.Instance.IsVisible = false;

            LoadingScreen.Load(ScreenManager, true, false,
                               new BackgroundScreen("Menu/background", true),
                               new MainMenuScreen());
        }

        #endregion

        #region Draw
        /// <summary>
        /// Draws the pause menu screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);
            bg.Draw(gameTime, TransitionAlpha);

            base.Draw(gameTime);
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

            spriteBatch.Draw(paused, new Vector2(ResolutionManager.Instance.ScreenWidth / 2 - paused.Width / 2, 50), Color.White);
            // Paused has a 50 px spacing which is enough for all other screens

            spriteBatch.End();
        }

        #endregion
    }
}
