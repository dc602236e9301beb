/*
 * A short-lived trail sprite that fades, shrinks slightly and spins until its lifetime runs out.
 * The typed Initialize picks one of three textures by TrailType, applies a tint, and sets a
 * lifetime of 500; the override loads the circular texture with a lifetime of 1000. Update
 * advances the age and clears Active at the end, and Draw derives alpha from the same age.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using NorvoTra.Game;
using FarseerGames.FarseerPhysics;
#endregion
namespace NorvoTra.System
{
    class ParticleTrail : Particle
    {
        Texture2D box;
        Vector2 position;
        float scale;
        float rotation;

        public override Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        public override void Initialize(PhysicsSimulator physicsSimulator,
            ContentManager content)
        {
            box = content.Load<Texture2D>("Particles/trail");
            maxLifeTime = 1000;
        }

        public void Initialize(PhysicsSimulator physicsSimulator,
            ContentManager content, TrailType trailType, Color trailColor)
        {
            switch (trailType)
            {
                case TrailType.Circular:
                    box = content.Load<Texture2D>("Particles/trail");
                    break;
                case TrailType.Electric:
                    box = content.Load<Texture2D>("Particles/trail2");
                    break;
                case TrailType.Smoke:
                    box = content.Load<Texture2D>("Particles/trail3");
                    break;
            }
            maxLifeTime = 500;
            textureColor = trailColor;
        }

        public override void Update(GameTime gameTime)
        {
            currentTime += gameTime.ElapsedGameTime.Milliseconds;
            // Scale only drops to 0.75 at the end of life: at 250 of 500 it is 1 - 0.5/4 = 0.875.
            scale = 1f - ((float)currentTime / (float)maxLifeTime / 4.0f);
            // Spins a tenth of a degree per update, regardless of frame time.
            rotation += MathHelper.ToRadians(.1f);
            if (maxLifeTime <= currentTime)
            {
                Active = false;
            }

        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Alpha falls from 255 toward 0 with age; at 250 of 500 it is about 128.
            byte a = (byte)(255 - 255 * currentTime / maxLifeTime);
            spriteBatch.Draw(box, position, null, 
                new Color(textureColor.R, textureColor.G, textureColor.B, a),
                rotation, new Vector2(box.Width / 2, box.Height / 2), scale, SpriteEffects.None, 0);
        }

        public override void Destroy()
        {

        }
    }
}
