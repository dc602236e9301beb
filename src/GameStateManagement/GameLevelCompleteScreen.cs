/*
 * A popup results screen for a won level. The constructor saves the player profile, wires two menu
 * entries placed side by side, starts the win music and fixes the total play time as an mm:ss
 * string. LoadContent prepares the screen's own background, the button textures and the win
 * banner, and has the score manager compute grades before the first draw. Draw layers a dimmed
 * back buffer, the background, the base menu, then the banner and three centred lines of score,
 * time and defense percentage. Continue loads the next map's briefing or the main menu; quit and
 * cancel both ask for confirmation first.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using NorvoTra.System;
using NorvoTra.Game;

namespace GameStateManagement
{
    class GameLevelCompleteScreen : MenuScreen
    {
        // Variables
        MenuEntry continueGameMenuEntry = new MenuEntry(LocalizationManager.Instance.Text["menuContinue"]);
        MenuEntry quitGameMenuEntry = new MenuEntry(LocalizationManager.Instance.Text["menuQuitGame"]);
        Texture2D win;
        /// <summary>
        /// The background belongs to this screen and is never added to ScreenManager, so
        /// LoadContent gives it its content and manager by hand and Draw draws it each frame.
        /// </summary>
        BackgroundScreen bg = new BackgroundScreen("Menu/background2", false);
        /// <summary>
        /// Built once in the constructor, so the time shown stays fixed while the screen is open.
        /// </summary>
        string timeComplete;

        /// <summary>
        /// Constructor.
        /// </summary>
        public GameLevelCompleteScreen(string levelName)
            : base("", false)
        {
            IsPopup = true;
            // The profile is saved as soon as the screen is built, before the player picks
            // continue or quit.
            PlayerProfileManager.Instance.Save();
            
            continueGameMenuEntry.Selected += ContinueGameMenuEntrySelected;
            quitGameMenuEntry.Selected += QuitGameMenuEntrySelected;

            // Both entries use the explicit positions set below: 100 pixels left and right of
            // centre at 60% of the screen height. On a 1280x720 screen they sit at (540, 432) and
            // (740, 432).
            continueGameMenuEntry.ManualPosition = true;
            quitGameMenuEntry.ManualPosition = true;

            continueGameMenuEntry.Position = new Vector2(ResolutionManager.Instance.ScreenWidth / 2 - 100, ResolutionManager.Instance.ScreenHeight * 0.6f);
            quitGameMenuEntry.Position = new Vector2(ResolutionManager.Instance.ScreenWidth / 2 + 100, ResolutionManager.Instance.ScreenHeight * 0.6f);

            MenuEntries.Add(continueGameMenuEntry);
            MenuEntries.Add(quitGameMenuEntry);
            AudioManager.Instance.PlayWMA("Sound/Music/menu_win", true);

            // Minutes come from TotalMinutes truncated to int, so hours are not split out. 7 min 5
            // s gives "07:05" and 75 min 30 s gives "75:30".
            if (GamePlayer.Instance.TotalTimePlayed.TotalMinutes < 10)
                timeComplete = "0" + (int)GamePlayer.Instance.TotalTimePlayed.TotalMinutes + ":";
            else
                timeComplete = (int)GamePlayer.Instance.TotalTimePlayed.TotalMinutes + ":";

            // Seconds is the 0 to 59 component, so padding values below 10 always yields two
            // digits.
            if (GamePlayer.Instance.TotalTimePlayed.Seconds < 10)
                timeComplete += "0" + GamePlayer.Instance.TotalTimePlayed.Seconds;
            else
                timeComplete += GamePlayer.Instance.TotalTimePlayed.Seconds;
        }

        /// <summary>
        /// Loads the content.
        /// </summary>
        public override void LoadContent()
        {
            base.LoadContent();

            // The owned background is not managed by ScreenManager, so it needs the content
            // manager and screen manager before its own LoadContent can run.
            bg.Content = content;
            bg.ScreenManager = this.ScreenManager;
            bg.LoadContent();

            continueGameMenuEntry.LoadButtonBG(content, "menu/button1");
            quitGameMenuEntry.LoadButtonBG(content, "menu/button1");

            win = content.Load<Texture2D>("menu/win");

            // Grades are computed once, at load, before Draw reads Score and DefensePercentage.
            GameScoreManager.Instance.CalculateGrades();
        }

        /// <summary>
        /// Continue the game (story mode)
        /// </summary>
        void ContinueGameMenuEntrySelected(object sender, EventArgs e)
        {
            string nextLevel = PlayerProfileManager.Instance.NextMap;
            // An empty NextMap means there is no further level, so the player returns to the main
            // menu. Otherwise the player goes to the briefing for that map. Both paths go through
            // LoadingScreen with a fresh background.
            if (nextLevel == "")
            {
                LoadingScreen.Load(ScreenManager, true, false,
                   new BackgroundScreen("Menu/background", true),
                   new MainMenuScreen());
            }
            else
            {
                LoadingScreen.Load(ScreenManager, true, false,
                    new BackgroundScreen("Menu/background", true),
                    new BriefingMenuScreen(nextLevel));
            }
        }

        /// <summary>
        /// Exit the menu
        /// </summary>
        void QuitGameMenuEntrySelected(object sender, EventArgs e)
        {
            // Only Yes is wired, so any other answer closes the box and leaves this screen in
            // place.
            ConfirmationScreen confirmQuitMessageBox = new ConfirmationScreen("Are you sure you want to quit this game?");
            confirmQuitMessageBox.Yes += ConfirmQuitMessageBoxAccepted;

            ScreenManager.AddScreen(confirmQuitMessageBox);
        }

        /// <summary>
        /// Returns to the main menu once quitting is confirmed
        /// </summary>
        void ConfirmQuitMessageBoxAccepted(object sender, EventArgs e)
        {
            // The reticule is hidden before leaving for the main menu.
            Reticule.Instance.IsVisible = false;
            LoadingScreen.Load(ScreenManager, true, false,
                new BackgroundScreen("Menu/background", true),
                new MainMenuScreen());
        }

        /// <summary>
        /// Returns
        /// </summary>
        protected override void OnCancel()
        {
            // Cancel reuses the quit path, so backing out also asks for confirmation.
            QuitGameMenuEntrySelected(null, null);
        }

        public override void HandleInput(InputState input)
        {
            base.HandleInput(input);

            // Left and right step through the side-by-side entries and wrap at both ends. With two
            // entries, left from 0 goes to 1 and right from 1 goes to 0. This runs after
            // base.HandleInput, so the base input handling still applies first.
            if (input.MenuLeft)
            {
                selectedEntry--;

                if (selectedEntry < 0)
                    selectedEntry = menuEntries.Count - 1;
            }

            if(input.MenuRight)
            {
                selectedEntry++;

                if (selectedEntry >= menuEntries.Count)
                    selectedEntry = 0;
            }
        }

        /// <summary>
        /// Draws the menu.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // The screens beneath are dimmed to two thirds of the current transition alpha before
            // anything else is drawn.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);
            bg.Draw(gameTime,TransitionAlpha);
            base.Draw(gameTime);
            string score = "Score: " + GameScoreManager.Instance.Score;
            Vector2 stringSize = bigFont.MeasureString(score);
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

            // The banner is centred horizontally, with its top 50 pixels down.
            spriteBatch.Draw(win, new Vector2(ResolutionManager.Instance.ScreenWidth / 2 - win.Width / 2, 50), Color.White);

            // The base class's title fields are reused as a cursor for the three lines. Y starts
            // at 150 and moves up by transitionOffset*100 while the screen transitions.
            titlePosition = new Vector2(ResolutionManager.Instance.ScreenWidth/2, 150);
            titleOrigin = Vector2.Zero;
            titleColor = new Color(255, 255, 255, (int)TransitionAlpha);
            titlePosition.Y -= transitionOffset * 100;

            // Setting origin X to half the measured width centres each line on the screen middle.
            // Each string is measured again because the widths differ.
            titleOrigin.X = stringSize.X / 2;
            DrawText(bigFont, score, titlePosition, titleColor, 0, titleOrigin, titleScale);

            score = "Time Played: " + timeComplete;
            stringSize = bigFont.MeasureString(score);

            titleOrigin.X = stringSize.X / 2;
            // Each following line sits 50 pixels below the previous one.
            titlePosition.Y += 50;

            DrawText(bigFont, score, titlePosition, titleColor, 0, titleOrigin, titleScale);

            // The fraction is scaled and truncated: 0.876 is shown as "87%".
            score = "Defense Percentage: " + (int)(GameScoreManager.Instance.DefensePercentage * 100) + "%";
            stringSize = bigFont.MeasureString(score);

            titleOrigin.X = stringSize.X / 2;
            titlePosition.Y += 50;

            DrawText(bigFont, score, titlePosition, titleColor, 0, titleOrigin, titleScale);
            spriteBatch.End();
        }
    }
}
