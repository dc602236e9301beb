/*
 * Short-lived spark particle that grows and fades over its lifetime. Either Initialize loads the
 * spark texture, sets a tint and gives it a 450 millisecond lifetime; the tint is white by default
 * or the given colour. Update advances the age and derives the scale, and Draw derives the alpha
 * from the same age and renders the texture centred on its position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Factories;

namespace NorvoTra.System
{
    class ParticleSpark : Particle
    {
        Texture2D box;
        /// <summary>
        /// Position and rotation are only stored here; Update never moves the spark, so callers set
        /// them.
        /// </summary>
        Vector2 position;
        float rotation;
        float scale;

        #region Properties
        public override Vector2 Position
        {
            get
            {
                return position;
            }
            set
            {
                position = value;
            }
        }
        public override float Rotation
        {
            get
            {
                return rotation;
            }
            set
            {
                rotation = value;
            }
        }
        #endregion


        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            textureColor = Color.White;
            box = content.Load<Texture2D>("Particles/spark");

            maxLifeTime = 450;
        }

        public void Initialize(PhysicsSimulator physicsSimulator, ContentManager content, Color color)
        {
            textureColor = color;
            box = content.Load<Texture2D>("Particles/spark");

            maxLifeTime = 450;
        }


        public override void Update(GameTime gameTime)
        {
            currentTime += gameTime.ElapsedGameTime.Milliseconds;

            // Scale rises from 0 toward 1 as the age nears the lifetime; at 225 ms it is 0.5.
            scale = (float)(currentTime) / (float)maxLifeTime;

            // Once the age reaches 450 the particle is marked inactive.
            if (maxLifeTime <= currentTime)
            {
                Active = false;
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Alpha falls from 255 toward 0 over the lifetime; halfway through it is about 128.
            byte alpha = (byte)(255 - 255 * currentTime / maxLifeTime);

            // Placing the origin at half the texture size makes rotation and scaling happen around
            // the texture's centre.
            spriteBatch.Draw(box, position, null, new Color(textureColor.R, textureColor.G, textureColor.B, alpha), rotation, new Vector2(box.Width / 2, box.Height / 2), scale, SpriteEffects.None, 0);
        }

        public override void Destroy()
        {
        }
    }
}
