/*
 * Shows a results screen for one level: a title message, the top five entries of that level's high
 * score table with their rank numbers, and one OK button that calls OnCancel. The constructor
 * fetches the table and registers the button. LoadContent hands this screen's content and screen
 * manager to a separate background screen before loading textures. Draw lays out the text and
 * buttons each frame, with the text faded by the transition alpha.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using NorvoTra.System;
using NorvoTra.Game;

namespace GameStateManagement
{
    public class HighScoreScreen : MenuScreen
    {
        MenuEntry backMenuEntry = new MenuEntry("OK");

        /// <summary>
        /// The message to display on the high score screen
        /// </summary>
        private string message;

        BackgroundScreen bg = new BackgroundScreen("Menu/background2", false);

        private Texture2D bgTexture;

        private List<HighScore> highScoreList;

        private string levelDetails;

        public override void UnloadContent()
        {
            base.UnloadContent();
        }

        public override void LoadContent()
        {
            base.LoadContent();

            // The background screen must get Content and ScreenManager before its own LoadContent
            // runs, since it loads through them.
            bg.Content = content;
            bg.ScreenManager = ScreenManager;
            bg.LoadContent();

            backMenuEntry.LoadButtonBG(content, "menu/button1");

            bgTexture = content.Load<Texture2D>("Menu/textBox");
        }

        public HighScoreScreen(string message, string levelDetails) : base("", false)
        {
            this.message = message;
            this.levelDetails = levelDetails;
            // Draw reads entries 0 to 4 of this list, so the table returned here must hold at
            // least five entries.
            highScoreList = PlayerProfileManager.Instance.GetHighScoreTable(levelDetails);

            backMenuEntry.Selected += BackButton;
            MenuEntries.Add(backMenuEntry);
        }

        private void BackButton(object sender, EventArgs e)
        {
            OnCancel();
        }

        public override void Draw(GameTime gameTime)
        {
            spriteBatch = ScreenManager.SpriteBatch;
            font = ScreenManager.Font;
            bigFont = ScreenManager.BigFont;

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);
            Vector2 menuPosition = viewportSize / 2;

            // Rank numbers sit in a column 100 pixels left of the viewport centre, starting at
            // y=100. The name and score column is the same point shifted 30 pixels right, and both
            // columns step down 50 pixels per row.
            Vector2 rankPosition = new Vector2(((viewport.Width / 2) - 100), 100);
            Vector2 namePosition = rankPosition;

            Vector2 titlePosition = new Vector2(ResolutionManager.Instance.ScreenWidth / 2, 50);
            Vector2 titleOrigin = Vector2.Zero;
            Color titleColor = new Color(255, 255, 255, (int)TransitionAlpha);

            // Centres the title by subtracting half the message's measured width from the screen
            // centre; e.g. a 400-pixel message on a 1280-wide screen starts at x=440.
            titleOrigin.X = bigFont.MeasureString(message).X / 2;
            titlePosition.X = titlePosition.X - titleOrigin.X;

            // Slides the title upward during a transition, by up to 100 pixels as transitionOffset
            // grows.
            titlePosition.Y -= transitionOffset * 100;

            // Buttons start at the viewport's horizontal centre with y fixed at 500, and each
            // further entry moves 200 pixels right.
            menuPosition.Y = 500;

            Color color = new Color(255, 255, 255, (int)TransitionAlpha);

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

            spriteBatch.Draw(bgTexture, new Vector2(350, 90), Color.White);

            DrawText(bigFont, message, titlePosition, titleColor, 0, Vector2.Zero, 1f);

            namePosition.X = namePosition.X + 30;

            color = new Color(255, 255, 255, (int)TransitionAlpha);
            string scoreLine;

            for (int i = 0; i < 5; i++)
            {
                scoreLine = highScoreList[i].Name + " " + highScoreList[i].Score;
                DrawText(bigFont, scoreLine, namePosition, color, 0, Vector2.Zero, 1f);
                DrawText(bigFont, (i + 1).ToString () + ".", rankPosition, color, 0, Vector2.Zero, 1f);
                rankPosition.Y = rankPosition.Y + 50;
                namePosition.Y = namePosition.Y + 50;
            }

            for (int i = 0; i < menuEntries.Count; i++)
            {
                MenuEntry menuEntry = menuEntries[i];

                // An entry is highlighted only while this screen has focus and the entry is the
                // current selection.
                bool isSelected = IsActive && (i == selectedEntry);

                menuEntry.Draw(this, menuPosition, isSelected, gameTime);

                menuPosition.X += 200;

            }

            spriteBatch.End();
        }
    }
}
