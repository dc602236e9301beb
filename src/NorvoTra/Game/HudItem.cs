/*
 * Shows one heads-up display image: Initialize loads its texture from a content path, then either
 * Draw overload paints it unscaled at the public Position, untinted or with a caller-given color.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace NorvoTra.Game
{
    class HudItem
    {
        Texture2D texture;

        public Vector2 Position = new Vector2(0, 0);

        /// <summary>
        /// Call this before either Draw, because texture stays null until it is loaded here.
        /// </summary>
        public virtual void Initialize( ContentManager contentManager, string path)
        {
            texture = contentManager.Load<Texture2D>(path);
        }

        public virtual void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, Position, Color.White);
        }

        public virtual void Draw(SpriteBatch spriteBatch, Color color)
        {
            spriteBatch.Draw(texture, Position, color);
        }

        /// <summary>
        /// Empty here, so the item stays static unless a subclass overrides this.
        /// </summary>
        public virtual void Update(GameTime gameTime)
        {
            
        }
    }
}
