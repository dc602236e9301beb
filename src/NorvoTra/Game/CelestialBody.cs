/*
 * Holds a texture, a position and a type string. Initialize loads the texture through the content
 * manager, Draw draws it untinted at the stored top-left position, and Update does nothing.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace NorvoTra.Game {
    public class CelestialBody {
        private Texture2D texture;
        private Vector2 position;
        private string type;

        /// <summary>
        /// Must run before Draw, because Draw passes the texture loaded here.
        /// </summary>
        public void Initialize(ContentManager content, String texturePath, Vector2 position, String type) {
            this.texture = content.Load<Texture2D>(texturePath);
            this.position = position;
            this.type = type;
        }

        public void Update(GameTime gameTime) {
        }

        public void Draw(SpriteBatch spriteBatch) {
            spriteBatch.Draw(texture, position, Color.White);
        }
    }
}
