using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace NorvoTra.System
{
    /// <summary>
    /// Draws a textured line from a start point to an end point. The loaded texture is stretched
    /// to the length of the line and to Thickness pixels across it, turned to face the end point
    /// and tinted with Color. Callers draw inside their own open sprite batch.
    /// </summary>
    public class LineBrush
    {
        #region Fields

        Texture2D texture;
        Color color = Color.White;
        int thickness;

        #endregion

        #region Properties

        public Color Color
        {
            get { return color; }
            set { color = value; }
        }

        /// <summary>
        /// Width of the line across its length, in pixels.
        /// </summary>
        public int Thickness
        {
            get { return thickness; }
            set { thickness = value; }
        }

        #endregion

        #region Initialize

        /// <summary>
        /// A brush drawn at the height of its own texture.
        /// </summary>
        public LineBrush()
        {
        }

        public LineBrush(int thickness, Color color)
        {
            this.thickness = thickness;
            this.color = color;
        }

        /// <summary>
        /// Loads the plain line texture.
        /// </summary>
        public void Load(ContentManager content)
        {
            Load(content, "Particles/line");
        }

        public void Load(ContentManager content, string texturePath)
        {
            texture = content.Load<Texture2D>(texturePath);

            // the parameterless brush takes its thickness from the texture
            if (thickness == 0)
                thickness = texture.Height;
        }

        #endregion

        #region Draw

        public void Draw(SpriteBatch spriteBatch, Vector2 start, Vector2 end)
        {
            Draw(spriteBatch, start, end, color);
        }

        /// <summary>
        /// Draws the line with its alpha replaced by value (used to pulse HUD bars).
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, Vector2 start, Vector2 end, byte value)
        {
            Draw(spriteBatch, start, end, new Color(color.R, color.G, color.B, value));
        }

        void Draw(SpriteBatch spriteBatch, Vector2 start, Vector2 end, Color tint)
        {
            float length = Vector2.Distance(start, end);
            float angle = (float)Math.Atan2(end.Y - start.Y, end.X - start.X);

            spriteBatch.Draw(texture, start, null, tint, angle,
                new Vector2(0, texture.Height / 2f),
                new Vector2(length / texture.Width, (float)thickness / texture.Height),
                SpriteEffects.None, 0);
        }

        #endregion
    }
}
