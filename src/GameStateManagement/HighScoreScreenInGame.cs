/*
 * Shows the in-game high score popup after a level. On construction it saves the current score
 * provisionally to get the player's place, then draws a five-row table with that row highlighted
 * and replaced by a live text input. Update passes keystrokes to the text input each frame.
 * Accepting the text, pressing OK or cancelling all go through OnCancel, which saves the score
 * again under the typed name as final and opens the level complete screen. The background screen
 * is owned and drawn by this popup and is never added to the screen manager.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using NorvoTra.Game;
using NorvoTra.System;
#endregion

namespace GameStateManagement
{
    public class HighScoreScreenInGame : MenuScreen
    {
        string message;
        private Texture2D bgTexture;

        List<HighScore> highScoreList;
        int place;

        string levelDetails;

        MenuEntry backMenuEntry = new MenuEntry("OK");
        MenuInput textInputEntry = new MenuInput();
        /// <summary>
        /// Kept as a field and driven by hand: LoadContent gives it this screen's content and
        /// ScreenManager, and Draw renders it under the table.
        /// </summary>
        BackgroundScreen bg = new BackgroundScreen("Menu/background2",false);

        public override void UnloadContent()
        {
            base.UnloadContent();
        }

        public override void LoadContent()
        {
            base.LoadContent();
            //load content and assign font
            bg.Content = content;
            bg.ScreenManager = ScreenManager;
            bg.LoadContent();

            backMenuEntry.LoadButtonBG(content, "menu/button1");

            bgTexture = content.Load<Texture2D>("Menu/textBox");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public HighScoreScreenInGame(string message, string levelDetails)
            : base("", false)
        {
            this.message = message;
            this.levelDetails = levelDetails;

            IsPopup = true;
            // The non-final save returns the 1-based place that Draw uses to pick the highlighted
            // row; at this point the name is the profile's gamer name, which OnCancel replaces
            // with the typed name.
            place = PlayerProfileManager.Instance.SaveHighScore(levelDetails, PlayerProfileManager.Instance.GamerName, GameScoreManager.Instance.Score, false);

            AudioManager.Instance.PlayWMA("Sound/Music/menu_win", true);

            // Read after the provisional save, so the table is fetched once the current score has
            // been submitted.
            highScoreList = PlayerProfileManager.Instance.GetHighScoreTable(levelDetails);

            // Activated here so the first Update already accepts typing.
            textInputEntry.Active = true;

            backMenuEntry.Selected += new EventHandler<EventArgs>(BackButton);
            MenuEntries.Add(backMenuEntry);
        }

        protected override void OnCancel()
        {
            // Saves again with the final flag set and the text the player typed. OnCancel is the
            // single exit for the OK button, accepted input and cancel, so every path stores the
            // name the same way.
            PlayerProfileManager.Instance.SaveHighScore(levelDetails, textInputEntry.Text, GameScoreManager.Instance.Score, true);
            // Adds the level complete screen for the same level details before handing over to the
            // base cancel handling.
            ScreenManager.AddScreen(new GameLevelCompleteScreen(levelDetails));
            base.OnCancel();
        }

        void BackButton(object sender, EventArgs e)
        {
            OnCancel();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // The input is updated after the base menu update, so typed text and acceptance are
            // checked on every update of the popup.
            textInputEntry.Update(gameTime);

            // Accepting the name field finishes the screen the same way as the OK button.
            if (textInputEntry.Accepted())
            {
                OnCancel();
            }

        }

        /// <summary>
        /// Draws the menu.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            spriteBatch = ScreenManager.SpriteBatch;
            font = ScreenManager.Font;
            bigFont = ScreenManager.BigFont;

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);
            Vector2 centerPosition = viewportSize / 2;

            Vector2 rankPosition = new Vector2(viewport.Width / 2 - 100, 100.0f);
            Vector2 namePosition = rankPosition;

            // The title is centred on ResolutionManager's screen width, while the table uses the
            // viewport width. For a 1280 wide screen and a 400 pixel wide message, X becomes 640 -
            // 200 = 440.
            Vector2 position = new Vector2(ResolutionManager.Instance.ScreenWidth / 2, 50.0f);
            Vector2 messageOrigin = Vector2.Zero;

            Color fontColor = new Color(255, 255, 255, (int)TransitionAlpha);

            messageOrigin.X = bigFont.MeasureString(message).X / 2;

            position.X = position.X - messageOrigin.X;
            // transitionOffset slides the title upward during transitions; at an offset of 0.5 it
            // sits 50 pixels above its resting Y of 50.
            position.Y = position.Y - (transitionOffset * 100);
            // Buttons go on a fixed row at Y 500, starting from the horizontal centre.
            centerPosition.Y = 500f;

            //offset so that the score list is better placed
            namePosition.X = namePosition.X + 30;

            Color colorFlash = new Color(255, 255, 255, (int)TransitionAlpha);

            // our "background"
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);
            // The back buffer is faded to two thirds of the transition alpha first, so the
            // background screen draws over the darkened scene.
            bg.Draw(gameTime, TransitionAlpha);

            
            //draw text
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

                spriteBatch.Draw(bgTexture, new Vector2(350.0f, 90.0f), Color.White);

                DrawText(bigFont, message, position, fontColor);

                // Always draws five rows and reads highScoreList[0] to [4] for every row that is
                // not the player's, so the table needs at least five entries. Rows start at Y 100
                // and are 50 pixels apart: 100, 150 and so on up to 300.
                for (int i = 0; i < 5; i++)
                {
                    //if this entry is the player's entry then we highlight it and show the name being typed instead of the default name
                    if (place - 1 == i)
                    {
                        // place is 1-based, so place 3 highlights row index 2. A place outside 1
                        // to 5 matches no row, and every row then shows the stored table.
                        colorFlash = new Color(10, 10, 255, (int)TransitionAlpha);
                        DrawText(bigFont, (i + 1).ToString() + ".", rankPosition, colorFlash);

                        // The typed name is drawn in place of the stored entry, and no score is
                        // shown on this row.
                        textInputEntry.Draw(spriteBatch, bigFont, namePosition, colorFlash);
                    }
                    else
                    {
                        colorFlash = new Color(255, 255, 255, (int)TransitionAlpha);
                        DrawText(bigFont, (i + 1).ToString() + ".", rankPosition, colorFlash);

                        //our high score list
                        string scoreLine = highScoreList[i].Name + " " + highScoreList[i].Score;

                        DrawText(bigFont, scoreLine, namePosition, colorFlash);
                    }

                    rankPosition.Y = rankPosition.Y + 50;
                    namePosition.Y = namePosition.Y + 50;
                }

                //draw button
                for (int i = 0; i < menuEntries.Count; i++)
                {
                    MenuEntry menuEntry = menuEntries[i];

                    // A button is drawn as selected only while the screen is active.
                    bool isSelected = IsActive && (i == selectedEntry);

                    // Each button sits 200 pixels right of the previous one; with only the OK
                    // entry it stays at the centre X.
                    menuEntry.Draw(this, centerPosition, isSelected, gameTime);

                    centerPosition.X = centerPosition.X + 200;
                }

            spriteBatch.End();

        }
    }
}
