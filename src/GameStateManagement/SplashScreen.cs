/*
 * Shows a full-screen splash image that fades in over one second. Once its display timer fires, it
 * exits and opens the main menu.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using NorvoTra.System;
using NorvoTra.Game;

namespace GameStateManagement
{
    public class SplashScreen : MenuScreen
    {
        Texture2D backgroundTexture;
        /// <summary>
        /// Advanced in every Update; when it triggers, the splash hands over to the main menu.
        /// </summary>
        TimePair displayTime = new TimePair(2000);

        public override void UnloadContent()
        {
            base.UnloadContent();
        }

        public override void LoadContent()
        {
            base.LoadContent();

            backgroundTexture = content.Load<Texture2D>("Menu/splash");
        }

        public SplashScreen()
            : base("", false)
        {
            // Sets how long the splash image takes to fade in, through the alpha used in Draw.
            TransitionOnTime = TimeSpan.FromSeconds(1.0);
        }
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            displayTime.Update(gameTime);
            if (displayTime.IsTriggered(true))
            {
                // Exits this screen and adds the main menu in its place, so the main menu is
                // opened only once.
                ExitScreen();
                ScreenManager.AddScreen(new MainMenuScreen());
            }
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
            // White tint with TransitionAlpha as alpha, so only the image's opacity changes during
            // the transition.
            Color color = new Color(255, 255, 255, (int)TransitionAlpha);
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
            // Drawn at the top-left corner at the texture's own size, with no scaling to the
            // screen.
            spriteBatch.Draw(backgroundTexture, Vector2.Zero, color);
            spriteBatch.End();
        }
    }
}
