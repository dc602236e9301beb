/*
 * Shows the mission briefing for one level and lets the player change difficulty, open the
 * controls or score screens, decline, or accept. The constructor builds the five menu entries and
 * stores the level name. LoadContent uses that name to load the level's map details, which Draw,
 * the score screen and Accept all read. Draw lays out the menu, a word-wrapped description box,
 * the objective and the level name. Accepting sets enemy and projectile strength from the chosen
 * difficulty, hides the mouse reticule and loads gameplay for the profile's current map. Declining
 * or cancelling swaps this screen for the level select screen.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using NorvoTra.System;
using NorvoTra.Game;
using GameLoader;

namespace GameStateManagement
{
    class BriefingMenuScreen : MenuScreen
    {
        private MenuEntry acceptMenuEntry;
        private MenuEntry backMenuEntry;
        private MenuEntry controlsMenuEntry;
        private MenuEntry scoreMenuEntry;
        private MenuEntry difficultyMenuEntry;
        private MapDetailLoader mapDetails;
        /// <summary>
        /// Starts at Normal to match the "Normal" label given to difficultyMenuEntry;
        /// changeDifficulty keeps the value and the label in step.
        /// </summary>
        Difficulty difficulty = Difficulty.Normal;
        string level;
        Texture2D textBox;
        /// <summary>
        /// Set once the mission is accepted, so Update stops turning the reticule back on after
        /// acceptMenuEntrySelected has hidden it.
        /// </summary>
        bool playerAcceptedMission = false;

        public override void LoadContent()
        {
            base.LoadContent();

            acceptMenuEntry.LoadButtonBG(content, "menu/button1");
            backMenuEntry.LoadButtonBG(content, "menu/button1");
            controlsMenuEntry.LoadButtonBG(content, "menu/button1");
            scoreMenuEntry.LoadButtonBG(content, "menu/button1");
            difficultyMenuEntry.LoadButtonBG(content, "menu/button1");
            // The level string passed to the constructor is used directly as the content asset
            // name for the map details.
            mapDetails = content.Load<MapDetailLoader>(level);
            textBox = content.Load<Texture2D>("menu/textbox");
        }


        public BriefingMenuScreen(string level): base("Briefing", true)
        {
            this.level = level;

            // The reticule is shown only when input comes from the mouse.
            if (GameInputManager.Instance.InputType == InputType.Mouse)
            {
                Reticule.Instance.IsVisible = true;
            }

            acceptMenuEntry = new MenuEntry("Accept", "Accept the Mission");
            backMenuEntry = new MenuEntry("Decline", "Decline the Mission");
            controlsMenuEntry = new MenuEntry("Controls", "View Game Controls");
            scoreMenuEntry = new MenuEntry("Scores", "View High Scores");
            difficultyMenuEntry = new MenuEntry("Normal", "Change Level Difficulty");

            // Hook up menu event handlers.
            acceptMenuEntry.Selected += acceptMenuEntrySelected;
            backMenuEntry.Selected += goBackToLevelSelectMenu;
            controlsMenuEntry.Selected += openControls;
            scoreMenuEntry.Selected += openScoreScreen;
            difficultyMenuEntry.Selected += changeDifficulty;

			// Add entries to the menu.
            MenuEntries.Add(acceptMenuEntry);
            // Together with the Accept entry above, this order sets the top-to-bottom draw order
            // in Draw and the index that selectedEntry refers to: Accept 0, difficulty 1, controls
            // 2, scores 3, Decline 4.
            MenuEntries.Add(difficultyMenuEntry);
            MenuEntries.Add(controlsMenuEntry);
            MenuEntries.Add(scoreMenuEntry);
            MenuEntries.Add(backMenuEntry);


        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            // Reapplied every frame rather than only in the constructor, so the reticule stays
            // visible while this screen updates, until the player accepts.
            if (GameInputManager.Instance.InputType == InputType.Mouse &&
                !playerAcceptedMission)
            {
                Reticule.Instance.IsVisible = true;
            }
        }

        /// <summary>
        /// Draws the text box at textPos, then the level text inside it, inset 10 pixels from the
        /// box's corner and wrapped to the box width minus 5. It draws in the current titleColor,
        /// so Draw sets that colour before calling it. Example: a box at (450, 160) puts the first
        /// line at (460, 170) and the second at (460, 190).
        /// </summary>
        public void DrawLevelDescription(SpriteBatch spriteBatch, Vector2 textPos)
        {
            spriteBatch.Draw(textBox, textPos, titleColor);
            textPos.X += 10;
            textPos.Y += 10;
            List<string> wrappedList = FontManager.Instance.WordWrapText(mapDetails.LevelText, textBox.Width-5, font);
            foreach (string line in wrappedList)
            {
                DrawText(line, textPos, titleColor, 0, Vector2.Zero, 1);
                // Lines step down by a fixed 20 pixels, whatever the font's height.
                textPos.Y += 20;
            }
        }

        public override void Draw(GameTime gameTime)
        {
            spriteBatch = ScreenManager.SpriteBatch;
            font = ScreenManager.Font;
            bigFont = ScreenManager.BigFont;
            // The menu starts 350 pixels from the left and a quarter of the way down; at a height
            // of 720 that is (350, 180), and the description box goes 100 right and 20 up, at
            // (450, 160).
            position = new Vector2(350, ResolutionManager.Instance.ScreenHeight / 4);

            // draw descriptions
            Vector2 descriptionPos = position;
            descriptionPos.X += 100;
            descriptionPos.Y -= 20;
            
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

            // Draw each menu entry in turn.
            for (int i = 0; i < menuEntries.Count; i++)
            {
                MenuEntry menuEntry = menuEntries[i];

                // An entry is highlighted only while this screen is active and the entry is the
                // selected one.
                bool isSelected = IsActive && (i == selectedEntry);

                menuEntry.Draw(this, position, isSelected, gameTime);
                // Each entry sits below the previous one by that entry's height plus a 10 pixel
                // gap.
                position.Y += menuEntry.GetHeight(this) + 10;
            }

            titlePosition = new Vector2(descriptionPos.X, 50);
            // The alpha follows TransitionAlpha, so the description fades with the screen's
            // transition; it must be set before DrawLevelDescription, which reads titleColor.
            titleColor = new Color(255, 255, 255, (int)TransitionAlpha);
            titlePosition.Y -= transitionOffset * 100;
            DrawLevelDescription(spriteBatch, descriptionPos);

            // Brief description
            String text = "Objective: ";
            titlePosition = new Vector2(descriptionPos.X, 100);
            titleOrigin = Vector2.Zero;
            titleColor = new Color(255, 255, 255, (int)TransitionAlpha);
            // During a transition, the text is raised by transitionOffset times 100 pixels.
            titlePosition.Y -= transitionOffset * 100;
            DrawText(text + mapDetails.WinCondition, titlePosition, titleColor, 0, titleOrigin, titleScale);

            // Shows the selected entry's help text at a fixed spot, and only while some entry is
            // selected.
            if (selectedEntry > -1)
                DrawText(menuEntries[selectedEntry].AdditionalText, new Vector2(100, 100), titleColor, 0, Vector2.Zero, 1.0f);

            // The level name's x position uses a third of the default adapter's current display
            // mode width, not ResolutionManager's width.
            titlePosition = new Vector2(GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Width /3, 50);
            titleOrigin = Vector2.Zero;
            titleColor = new Color(255, 255, 255, (int)TransitionAlpha);
            titlePosition.Y -= transitionOffset * 100;
            DrawText(bigFont, mapDetails.Name, titlePosition, titleColor, 0, titleOrigin, titleScale);

            spriteBatch.End();
        }

        protected override void OnCancel()
        {
            // Cancel behaves exactly like choosing Decline.
            goBackToLevelSelectMenu(null, null);
        }

        /// <summary>
        /// Cycles Easy, Normal, Hardcore, Insane, then back to Easy, and shows the enum name as the
        /// entry's label.
        /// </summary>
        void changeDifficulty(object sender, EventArgs e)
        {
            switch (difficulty)
            {
                case Difficulty.Easy: difficulty = Difficulty.Normal; break;
                case Difficulty.Normal: difficulty = Difficulty.Hardcore; break;
                case Difficulty.Hardcore: difficulty = Difficulty.Insane; break;
                case Difficulty.Insane: difficulty = Difficulty.Easy; break;
            }

            difficultyMenuEntry.Text = difficulty.ToString();
        }

        void openScoreScreen(object sender, EventArgs e)
        {
            // Pushed on top of this screen, which stays open underneath. It gets both the display
            // name and the level asset name.
            ScreenManager.AddScreen(new HighScoreScreen(mapDetails.Name, level));
        }
        void goBackToLevelSelectMenu(object sender, EventArgs e)
        {
            // Closes the briefing and opens a new level select screen in its place.
            ExitScreen();
            ScreenManager.AddScreen(new LevelSelectMenuScreen());
        }

        void openControls(object sender, EventArgs e)
        {
            ScreenManager.AddScreen(new ControlsScreen());
        }

        void acceptMenuEntrySelected(object sender, EventArgs e)
        {
            // Must run before CurrentMap is read at the end of this method, so the profile's
            // current map matches the briefed level.
            PlayerProfileManager.Instance.SetMatchingMapIndex(level);

            // Both singleton managers get the same multiplier: 0.8 for Easy, 1 for Normal, 2 for
            // Hardcore, 3 for Insane. They keep that value after this screen is gone.
            switch (difficulty)
            {
                case Difficulty.Easy:
                    GameProjectileManager.Instance.EnemyMultiplier = 0.8f;
                    GameEnemyManager.Instance.EnemyMultiplier = 0.8f;

                    break;
                case Difficulty.Normal:
                    GameProjectileManager.Instance.EnemyMultiplier = 1f;
                    GameEnemyManager.Instance.EnemyMultiplier = 1f;


                    break;
                case Difficulty.Hardcore:
                    GameProjectileManager.Instance.EnemyMultiplier = 2;
                    GameEnemyManager.Instance.EnemyMultiplier = 2;


                    break;
                case Difficulty.Insane:
                    GameProjectileManager.Instance.EnemyMultiplier = 3f;
                    GameEnemyManager.Instance.EnemyMultiplier = 3f;

                    break;
            }
            Reticule.Instance.IsVisible = false;
            // Stops Update from showing the reticule again while this screen is still updating
            // during the load.
            playerAcceptedMission = true;
            LoadingScreen.Load(ScreenManager, true, true, new GameplayScreen(PlayerProfileManager.Instance.CurrentMap));
        }
    }
}
