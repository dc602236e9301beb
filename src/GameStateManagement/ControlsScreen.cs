/*
 * Shows a full-screen picture of the control layout for the current input device, with a single
 * Back entry in front of it. LoadContent picks the picture from GameInputManager's input type.
 * Draw fades whatever screen lies below, then draws the picture and the menu entries. Selecting
 * Back exits the screen, so the one beneath becomes active again.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using NorvoTra.Game;
using Microsoft.Xna.Framework.Media;
using NorvoTra.System;
#endregion

namespace GameStateManagement
{
    /// <summary>
    /// The controls screen shows the keyboard or controller layout,
    /// with a button to go back to the previous screen.
    /// </summary>
    public class ControlsScreen : MenuScreen
    {

        
        #region Initialization

        /// <summary>
        /// Created with the field so the constructor can hook its Selected event before LoadContent
        /// gives it a button background.
        /// </summary>
        MenuEntry backMenuEntry = new MenuEntry("Back");
        /// <summary>
        /// Constructor.
        /// </summary>
        public ControlsScreen()
            : base("", false)
        {
            backMenuEntry.Selected += BackButton;
            this.MenuEntries.Add(backMenuEntry);

        }

        Texture2D backgroundTexture;

        /// <summary>
        /// Responds to user pressing the back button.
        /// </summary>
        void BackButton(object sender, EventArgs e)
        {
            ExitScreen();
        }

     
        #endregion

        public override void UnloadContent()
        {
            base.UnloadContent();
        }
        public override void LoadContent()
        {
            base.LoadContent();
            backMenuEntry.LoadButtonBG(content, "menu/button1");
            // The picture is chosen once, at load time, so switching input device while this
            // screen is open does not change it.
            if (GameInputManager.Instance.InputType == InputType.Keyboard)
            {
                backgroundTexture = content.Load<Texture2D>("Menu/KeyboardControls");
            }
            else if (GameInputManager.Instance.InputType == InputType.Controller)
            {
                backgroundTexture = content.Load<Texture2D>("Menu/ControllerControls");
            }
        }

  
        #region Draw


        /// <summary>
        /// Draws the controls screen.
        /// </summary>
       public override void Draw(GameTime gameTime)
        {
            spriteBatch = ScreenManager.SpriteBatch;
            font = ScreenManager.Font;

            // Fade the screen behind the controls image.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            // Start drawing the UI.
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);
            Vector2 position = viewportSize / 2;

            // Entries start at the horizontal centre of the viewport, on a fixed row 600 pixels
            // down.
            position.Y = 600;

            // Tinting with TransitionAlpha makes the picture fade in and out with the screen's
            // transition.
            Color backColor = new Color(255, 255, 255, (int)TransitionAlpha);

            // Draw the background
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
            spriteBatch.Draw(backgroundTexture, Vector2.Zero, backColor);

            // Draw the menu entries in this screen.
            for (int i = 0; i < menuEntries.Count; i++)
            {
                MenuEntry menuEntry = menuEntries[i];

                // The entry is selected only if the screen is the active screen.
                bool isSelected = IsActive && (i == selectedEntry);

                menuEntry.Draw(this, position, isSelected, gameTime);
                // Entries are laid out in a row, 200 pixels apart, going right from the centre.
                position.X += 200;
            }
            spriteBatch.End();

        }


        #endregion
    }
}
