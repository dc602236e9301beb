/*
 * Lets the player pick a map from the profile's map list, showing one level button per map and
 * then a button back to the main menu. The constructor stores each map name in its entry's Data.
 * LoadContent loads that map's details to set the caption and the selection handler. HandleInput
 * moves the selection with wrap-around or by mouse hover. Draw adds the numbered name of the
 * highlighted map. Picking a level exits this screen and opens a briefing screen for that map
 * name.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using NorvoTra.System;
using NorvoTra.Game;

namespace GameStateManagement
{
    class LevelSelectMenuScreen : MenuScreen
    {
        private MenuEntry backMenuEntry = 
            new MenuEntry(LocalizationManager.Instance.Text["menuMainMenu"]);

        /// <summary>
        /// Constructor.
        /// </summary>
        public LevelSelectMenuScreen() : base ("", true)
        {
            if (GameInputManager.Instance.InputType == GameInputType.MouseKeyboard)
            {
                // The reticule is turned on only for mouse and keyboard input.
                Reticule.Instance.IsVisible = true;
            }

            backMenuEntry.Selected += MainMenu;
            MenuEntry entry;

            foreach (string map in PlayerProfileManager.Instance.MapList)
            {
                // The caption starts empty; LoadContent later sets Text from the map details
                // loaded with the name held in Data.
                entry = new MenuEntryLevel("");
                entry.Data = map;
                entry.DisplayText = false;
                MenuEntries.Add(entry);
            }

            MenuEntries.Add(backMenuEntry);
        }

        public override void LoadContent()
        {
            base.LoadContent();

            GameLoader.MapDetailLoader mapDetailLoader;
            MenuEntry menuEntry;

            for (int i = 0; i < MenuEntries.Count; i++)
            {
                menuEntry = MenuEntries[i];

                // Exact type comparison, so only the entries created as MenuEntryLevel get map
                // details and the LoadGame handler; the back entry is skipped.
                if (menuEntry.GetType () == typeof (MenuEntryLevel))
                {
                    mapDetailLoader = content.Load<GameLoader.MapDetailLoader>(menuEntry.Data);
                    menuEntry.Text = mapDetailLoader.Name;
                    menuEntry.Selected += LoadGame;
                    menuEntry.LoadButtonBG(content, "menu/button2");
                    menuEntry.ManualPosition = true;

                    // Only the first ten entries are placed, 60 pixels apart at y=250, starting at
                    // 60 + centre - 320. On a 1280-wide screen entry 0 sits at x=380 and entry 9
                    // at x=920.
                    if (i < 10)
                    {
                        menuEntry.Position = new Vector2(60 + i * 60 + ResolutionManager.Instance.ScreenWidth / 2 - 320, 250);
                    }
                }   
            }

            backMenuEntry.LoadButtonBG(content, "menu/button1");
            backMenuEntry.ManualPosition = true;
            // Centres the back button horizontally by subtracting half its width, at y=500.
            backMenuEntry.Position = new Vector2(ResolutionManager.Instance.ScreenWidth / 2 - backMenuEntry.Dimensions.X / 2, 500);
        }

        public override void HandleInput(InputState input)
        {
            // Hovering the mouse over an entry selects it; if several entries overlap the pointer,
            // the last one wins.
            for (int i = 0; i < menuEntries.Count; i++)
            {
                if (isMenuCollision(i))
                {
                    selectedEntry = i;
                }
            }

            if (input.MenuLeft)
            {
                selectedEntry--;

                // Moving left from the first entry wraps to the last entry, the back button;
                // moving right from the last wraps to index 0.
                if (selectedEntry < 0)
                {
                    selectedEntry = menuEntries.Count - 1;
                }
            }

            if (input.MenuRight)
            {
                selectedEntry++;

                if (selectedEntry >= menuEntries.Count)
                {
                    selectedEntry = 0;
                }
            }

            if (input.MenuSelect)
            {
                OnSelectEntry(selectedEntry);
            }
            else if (input.MenuSelectMouse)
            {
                // A mouse click selects only while the pointer is over the currently selected
                // entry.
                if (isMenuCollision(selectedEntry))
                {
                    OnSelectEntry(selectedEntry);
                }
            }
            else if (input.MenuCancel)
            {
                OnCancel();
            }
        }

        protected override void OnCancel()
        {
            // Cancel opens the main menu, as the back button does.
            ScreenManager.AddScreen(new MainMenuScreen());
        }

        private void LoadGame(object sender, EventArgs e)
        {
            ExitScreen();
            // The sender is the chosen level entry, whose Data holds the map name stored in the
            // constructor.
            ScreenManager.AddScreen(new BriefingMenuScreen(((MenuEntry)sender).Data));
        }

        private void MainMenu(object sender, EventArgs e)
        {
            ScreenManager.AddScreen(new MainMenuScreen());
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

            public override void Draw(GameTime gameTime)
            {
                base.Draw(gameTime);

                // The heading appears only for level entries. It shows selectedEntry + 1 and the
                // map name, e.g. "3. " plus the name for the third map, and slides up by
                // transitionOffset * 100.
                if (selectedEntry >= 0 && MenuEntries[selectedEntry].GetType () == typeof (MenuEntryLevel))
                {
                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

                    titlePosition = new Vector2(400, 150);
                    titleOrigin = Vector2.Zero;
                    titleColor = new Color(255, 255, 255, (int)TransitionAlpha);
                    titlePosition.Y -= transitionOffset * 100;

                    DrawText(bigFont, (selectedEntry + 1).ToString () + ". " + menuEntries[selectedEntry].Text, titlePosition, titleColor, 0, titleOrigin, titleScale);

                    spriteBatch.End();
                }
            }
        }
    }
