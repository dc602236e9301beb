using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using NorvoTra.System;

namespace GameStateManagement
{
    
    // A popup message box that asks the user a Yes or No question.
    // The calling screen subscribes to the Yes or No events to
    // see which button was selected.
    public class ConfirmationScreen : MenuScreen
    {
        string message;

        MenuEntry yesMenuEntry = new MenuEntry(LocalizationManager.Instance.Text["menuYes"]);
        MenuEntry noMenuEntry = new MenuEntry(LocalizationManager.Instance.Text["menuNo"]);

        Texture2D gradientTexture;

        public ConfirmationScreen()
            : base("", false)
        {
            // Hook up menu event handlers.
            yesMenuEntry.Selected += YesButton;
            noMenuEntry.Selected += NoButton;

            // Add entries to the menu.
            MenuEntries.Add(yesMenuEntry);
            MenuEntries.Add(noMenuEntry);
        }

        public ConfirmationScreen(string message)
            : base("", false)
        {
            // Hook up menu event handlers.
            yesMenuEntry.Selected += YesButton;
            noMenuEntry.Selected += NoButton;

            // Add entries to the menu.
            MenuEntries.Add(yesMenuEntry);
            MenuEntries.Add(noMenuEntry);

            this.message = message;
        }

        public event EventHandler<EventArgs> Yes;
        public event EventHandler<EventArgs> No;
        
        public override void UnloadContent()
        {
            base.UnloadContent();
        }

        public override void LoadContent()
        {
            base.LoadContent();

            yesMenuEntry.LoadButtonBG(content, "menu/button1");
            noMenuEntry.LoadButtonBG(content, "menu/button1");

            gradientTexture = content.Load<Texture2D>("Menu/gradient");
        }

        public override void HandleInput(InputState input)
        {
            base.HandleInput(input);

            if (input.MenuLeft)
            {
                selectedEntry--;

                if (selectedEntry < 0)
                    selectedEntry = menuEntries.Count - 1;
            }

            if (input.MenuRight)
            {
                selectedEntry++;

                if (selectedEntry >= menuEntries.Count)
                    selectedEntry = 0;
            }
        }

        /// <summary>
        /// Event handler for when the Yes menu entry is selected.
        /// </summary>
        void YesButton(object sender, EventArgs e)
        {
            if (Yes != null)
                Yes(this, EventArgs.Empty);

            ExitScreen();
        }

        /// <summary>
        /// Event handler for when the No menu entry is selected.
        /// </summary>
        void NoButton(object sender, EventArgs e)
        {
            if (No != null)
                No(this, EventArgs.Empty);

            ExitScreen();
        }

        public override void Draw(GameTime gameTime)
        {
            // Darken down any other screens that were drawn beneath the popup.
            spriteBatch = ScreenManager.SpriteBatch;
            font = ScreenManager.Font;

            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);
            Vector2 textSize = font.MeasureString(message);
            Vector2 textPosition = (viewportSize - textSize) / 2;
            Vector2 position = viewportSize / 2;

            Rectangle textRect = new Rectangle((int)textPosition.X-32, (int)textPosition.Y-16, (int)textSize.X+64, (int)textSize.Y+32);

            Color color = new Color((byte)255, (byte)255, (byte)255, TransitionAlpha);

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
                spriteBatch.Draw(gradientTexture, textRect, color);
                DrawText(font, message, textPosition, color, 0, Vector2.Zero, 1);
                position.Y += 100;
                position.X -= (menuEntries[0].Dimensions.X)/2;
                for (int i = 0; i < menuEntries.Count; i++)
                {
                    MenuEntry menuEntry = menuEntries[i];

                    bool isSelected = IsActive && (i == selectedEntry);

                    menuEntry.Draw(this, position, isSelected, gameTime);
                    position.X += 200;
                }
            spriteBatch.End();
        }
    }
}
