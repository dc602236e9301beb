/*
 * Shows a credits background with one centred button back to the main menu. Opening the screen
 * starts the win music, and leaving it, by the button or by cancel, brings back the menu theme.
 */
using System;
using Microsoft.Xna.Framework;
using NorvoTra.System;
namespace GameStateManagement
{
    class CreditsMenuScreen : MenuScreen
    {
        /// <summary>
        /// This background is owned and drawn by this screen rather than added to the screen
        /// manager, so LoadContent hands it the shared content manager and ScreenManager before
        /// loading it.
        /// </summary>
        BackgroundScreen bg = new BackgroundScreen("Menu/background3", false);
        MenuEntry backMenuEntry;

        public override void LoadContent()
        {
            base.LoadContent();
            bg.Content = content;
            bg.ScreenManager = ScreenManager;
            bg.LoadContent();
            backMenuEntry.LoadButtonBG(content, "menu/button1");
        }

        public CreditsMenuScreen() : base("", false)
        {
            backMenuEntry = new MenuEntry(LocalizationManager.Instance.Text["menuMainMenu"]);
            backMenuEntry.ManualPosition = true;
            // Centred horizontally using the button's own width, and placed 65% of the way down
            // the screen.
            backMenuEntry.Position = new Vector2(ResolutionManager.Instance.ScreenWidth / 2 - backMenuEntry.Dimensions.X / 2, ResolutionManager.Instance.ScreenHeight * 0.65f);
            backMenuEntry.Selected += Exit;
            MenuEntries.Add(backMenuEntry);
            AudioManager.Instance.PlayWMA("Sound/Music/menu_win", true);
        }

        public void Exit(object sender, EventArgs e)
        {
            // The button goes through OnCancel, so the music swap lives in one place for both ways
            // out.
            OnCancel();
        }

        protected override void OnCancel()
        {
            base.OnCancel();

            AudioManager.Instance.PlayWMA("Sound/Music/menu_theme", true);
        }


        public override void Draw(GameTime gameTime)
        {
            // The background is drawn first, with this screen's TransitionAlpha, so it fades in
            // and out with the menu drawn over it.
            bg.Draw(gameTime, TransitionAlpha);
            base.Draw(gameTime);
        }
    }
}
