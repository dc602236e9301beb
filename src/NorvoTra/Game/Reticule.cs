/*
 * A single shared cursor sprite. Initialize stores the content manager and selects the menu
 * reticule; SwitchReticule loads one of two textures through that manager. Update moves the cursor
 * to the mouse or to the controller cursor, and Draw renders it centred on that point in its own
 * sprite batch. A content manager must be set before any SwitchReticule call.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace NorvoTra.Game
{
    public class Reticule
    {
        #region Singleton
        
        static Reticule instance = new Reticule();
        public static Reticule Instance { get { return instance; } }
        #endregion

        #region Internal Variables
        // Reticules
        bool isVisible = true;
        /// <summary>
        /// Stays at zero in this class; Draw only passes it through.
        /// </summary>
        float rotation = MathHelper.ToRadians(0);
        #endregion

        #region Internal Objects
        ContentManager contentManager;
        Texture2D box;
        Vector2 position;
        #endregion

        #region Initialize
        public void Initialize(ContentManager content)
        {
            contentManager = content;

            SwitchReticule(ReticuleType.Menu);
        }

        public void SwitchReticule(ReticuleType reticule)
        {
            switch (reticule)
            {
                case ReticuleType.Menu:
                    // Called every time the reticule is switched; ContentManager caches each asset
                    // by name, so a repeated switch does not reload the file.
                    box = contentManager.Load<Texture2D>("HUD/reticule2");
                    position = Vector2.Zero;
                    break;

                case ReticuleType.Targetting:
                    box = contentManager.Load<Texture2D>("HUD/reticule");
                    position = Vector2.Zero;
                    break;
            }
        }
        #endregion

        #region Properties
        public ContentManager ContentManager
        {
            get { return contentManager; }
            set { contentManager = value; }
        }

        public bool IsVisible
        {
            get { return isVisible; }
            set { isVisible = value; }
        }

        #endregion
        #region Draw

        public void Draw(SpriteBatch spriteBatch)
        {
            // Draw opens its own Begin/End pair, so it must be called outside any other active
            // batch.
            if (!isVisible) return;

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
            // The origin is half the texture size, so the reticule is centred on the cursor point.
            spriteBatch.Draw(box, position, null, Color.White, rotation, new Vector2(box.Width / 2, box.Height / 2), 1, SpriteEffects.None, 0);
            spriteBatch.End();
        }

        #endregion

        #region Update
        public void Update(GameTime gameTime)
        {
            // Resetting first keeps the reticule at (0,0) when the input type is neither mouse nor
            // controller.
            position = Vector2.Zero;

            if (GameInputManager.Instance.InputType == InputType.Mouse)
            {
                position.X = GameInputManager.Instance.Input.CurrentMouseState.X;
                position.Y = GameInputManager.Instance.Input.CurrentMouseState.Y;
            }
            else if (GameInputManager.Instance.InputType == InputType.Controller)
            {
                position = GameInputManager.Instance.ContollerCursorPosition;
            }
        }

        #endregion
    }
}
