/*
 * Popup shown when a level is lost. It darkens the screen below, draws its own translucent menu
 * background and the lose banner, and offers two entries. Restart reloads the profile's current
 * map through the loading screen. Quit first asks for confirmation and, on Yes, loads the main
 * menu over a pachinko background. Cancel input is swallowed, so the player must pick one of the
 * two entries.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using NorvoTra.Game;
using NorvoTra.System;
#endregion

namespace GameStateManagement
{
    /// <summary>
    /// The game over screen.
    /// </summary>
    internal class GameOverScreen : MenuScreen
    {
        #region Methods

        /// <summary>
        /// Load graphics content for the game.
        /// </summary>
        public override void LoadContent()
        {
            base.LoadContent();

            // The embedded background is never handed to the screen manager, so it receives this
            // screen's content and screen manager by hand. Because content is already set, its
            // LoadContent skips creating a ContentManager of its own.
            this.bg.Content = this.content;
            this.bg.ScreenManager = this.ScreenManager;
            this.bg.LoadContent();

            this.restartGameMenuEntry.LoadButtonBG(this.content,"menu/button1");
            this.quitGameMenuEntry.LoadButtonBG(this.content,"menu/button1");

            // lose screen
            this.lose = this.content.Load<Texture2D>("menu/lose");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public GameOverScreen()
            : base("", false)
        {
            // Marked as a popup, and Draw darkens rather than replaces whatever lies behind it.
            this.IsPopup = true;

            // Create our menu entries.
            this.quitGameMenuEntry.Selected += this.QuitGameMenuEntrySelected;
            // The entries already exist at this point because field initializers run before the
            // constructor body.
            this.restartGameMenuEntry.Selected += this.RestartGameMenuEntrySelected;

            // Adding order sets the menu order: restart first, quit second.
            this.MenuEntries.Add(this.restartGameMenuEntry);
            this.MenuEntries.Add(this.quitGameMenuEntry);

            // play game over music
            AudioManager.Instance.PlayWMA("Sound/Music/menu_loss", true);
        }

        /// <summary>
        /// Cancelling does nothing on the game over screen.
        /// </summary>
        protected override void OnCancel()
        {
        }//end of OnCancel() method

        #region Handle Input

        /// <summary>
        /// Event handler for when the restart game menu entry is selected.
        /// </summary>
        private void RestartGameMenuEntrySelected(object sender, EventArgs e)
        {
            // A new GameplayScreen is built for the map stored as current in the player profile,
            // so the retry begins that level with a fresh screen.
            LoadingScreen.Load(
                                ScreenManager,
                                true,
                                false,
                                new GameplayScreen(PlayerProfileManager.Instance.CurrentMap)
                              );
            
        }//end of RestartGameMenuEntrySelected() event

        /// <summary>
        /// Event handler for when the quit game menu entry is selected.
        /// </summary>
        private void QuitGameMenuEntrySelected(object sender, EventArgs e)
        {
            // Quitting goes through a confirmation, and only its Yes event leads to
            // ConfirmQuitMessageBoxAccepted.
            ConfirmationScreen confirmationScreen = new ConfirmationScreen("Are you sure you want to quit this game?");
            confirmationScreen.Yes += this.ConfirmQuitMessageBoxAccepted;
            this.ScreenManager.AddScreen(confirmationScreen);

        }//end of QuitGameMenuEntrySelected() event

        /// <summary>
        /// Event handler for when the user selects ok on the "are you sure
        /// you want to quit" message box. This uses the loading screen to
        /// transition from the game back to the main menu screen.
        /// </summary>
        private void ConfirmQuitMessageBoxAccepted(object sender, EventArgs e)
        {
            //Deactivate the reticule
            Reticule.Instance.IsVisible = false;

            // The main menu is loaded over a BackgroundScreen with pachinko turned on, unlike the
            // plain background this popup uses.
            LoadingScreen.Load(
                                ScreenManager,
                                true,
                                false,
                                new BackgroundScreen("Menu/background",true),
                                new MainMenuScreen()
                              );
        }//end of ConfirmQuitMessageBoxAccepted() event

        #endregion

        #endregion

        #region Draw

        /// <summary>
        /// Draws the game over screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Darkens what lies behind by two thirds of the transition alpha. Fully on, 255 * 2 /
            // 3 gives 170.
            this.ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            // Uses the alpha overload so the background blends over the darkened game, instead of
            // the opaque, tinted draw of the standard overload.
            this.bg.Draw(gameTime,TransitionAlpha);

            base.Draw(gameTime);

            this.spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

            // Centres the banner horizontally, 50 pixels from the top. On a 1280-wide screen, a
            // 400-wide texture starts at x = 640 - 200 = 440.
            spriteBatch.Draw(lose, new Vector2(ResolutionManager.Instance.ScreenWidth/2 - lose.Width/2, 50), Color.White);

            this.spriteBatch.End();


        }//end fo Draw() method

        #endregion

        #region Fields

        /// <summary>
        /// Labels are looked up in the localization table when the screen is constructed.
        /// </summary>
        private MenuEntry restartGameMenuEntry = new MenuEntry(LocalizationManager.Instance.Text["menuRestartLevel"]);
        private MenuEntry quitGameMenuEntry = new MenuEntry(LocalizationManager.Instance.Text["menuQuitGame"]);
        
        //the background for the menu
        private BackgroundScreen bg = new BackgroundScreen("Menu/background2",false) ;

        //lose screen texture
        private Texture2D lose;

        #endregion
    }
}
