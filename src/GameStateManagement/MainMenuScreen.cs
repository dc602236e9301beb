/*
 * Builds the game's main menu with Play, Credits and Quit entries, in that top-to-bottom order,
 * over the looping menu music. Play and Credits push new screens onto the screen manager. Quit and
 * the cancel input both open a yes/no confirmation. Accepting that confirmation exits the game and
 * saves the player profile.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using NorvoTra.Game;
using NorvoTra.System;

namespace GameStateManagement {
    public class MainMenuScreen : MenuScreen {
        #region Fields

        MenuEntry playGameMenuEntry = new MenuEntry(LocalizationManager.Instance.Text["menuPlayGame"]);
        MenuEntry optionsMenuEntry = new MenuEntry(LocalizationManager.Instance.Text["menuOptions"]);
    	MenuEntry creditsMenuEntry = new MenuEntry("Credits");
        MenuEntry exitMenuEntry = new MenuEntry(LocalizationManager.Instance.Text["menuQuitGame"]);
        #endregion


        #region Initialization
        public MainMenuScreen()
            : base("", true) {
            playGameMenuEntry.Selected += PlayGameMenuEntrySelected;
            optionsMenuEntry.Selected += OptionsMenuEntrySelected;
			creditsMenuEntry.Selected += CreditsMenuEntrySelected;
            exitMenuEntry.Selected += Exit;

            MenuEntries.Add(playGameMenuEntry);
			MenuEntries.Add(creditsMenuEntry);
            MenuEntries.Add(exitMenuEntry);

            // Overrides the base 0.5 second fade-in, so the main menu appears more slowly than
            // other menus.
            TransitionOnTime = TimeSpan.FromSeconds(1.0);
        }

        public override void UnloadContent() {
            base.UnloadContent();
        }

        public override void LoadContent() {
            base.LoadContent();

            // Must follow base.LoadContent, which creates the content manager these loads use.
            playGameMenuEntry.LoadButtonBG(content, "menu/button1");
			optionsMenuEntry.LoadButtonBG(content, "menu/button1");
			creditsMenuEntry.LoadButtonBG(content, "menu/button1");
            exitMenuEntry.LoadButtonBG(content, "menu/button1");
        }
        #endregion


        #region Handle Input
		public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen) {
			// The base Update has already switched the reticule to its menu type. Under keyboard
			// input this call also makes it visible.
			base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

			if (GameInputManager.Instance.InputType == InputType.Keyboard) {
				Reticule.Instance.IsVisible = true;
			}
		}
        void PlayGameMenuEntrySelected(object sender, EventArgs e) {
            ScreenManager.AddScreen(new LevelSelectMenuScreen());
        }

        void OptionsMenuEntrySelected(object sender, EventArgs e) {
            ScreenManager.AddScreen(new OptionsMenuScreen());
        }

		void CreditsMenuEntrySelected(object sender, EventArgs e) {
			ScreenManager.AddScreen(new CreditsMenuScreen());
		}

        /// <summary>
        /// Routes the Quit entry through OnCancel, so choosing Quit and pressing cancel both lead
        /// to the same confirmation.
        /// </summary>
        public void Exit(object sender, EventArgs e) {
            OnCancel();
        }

        /// <summary>
        /// Replaces the base behaviour of closing the screen: cancel here opens a confirmation
        /// instead. The only handler attached is for Yes, so any other answer leaves the menu open.
        /// </summary>
        protected override void OnCancel() {
            const string message = "Exit Operation Gum Drop?";

            ConfirmationScreen confirmExitMessageBox = new ConfirmationScreen(message);

            confirmExitMessageBox.Yes += ConfirmExitMessageBoxAccepted;

            ScreenManager.AddScreen(confirmExitMessageBox);
        }

        /// <summary>
        /// Requests the game exit, then saves the player profile.
        /// </summary>
        void ConfirmExitMessageBoxAccepted(object sender, EventArgs e) {
            ScreenManager.Game.Exit();
            PlayerProfileManager.Instance.Save();
        }
        #endregion
    }
}
