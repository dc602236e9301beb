/*
 * A single explosion sprite that expands and fades. The five-argument Initialize picks a texture
 * by ExplosionType and sets the lifetime and tint. Update grows scale from 0 toward 1 with elapsed
 * time and deactivates the particle once its lifetime is reached. Draw centres the texture on
 * position and fades alpha from 255 toward 0 over the same lifetime.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions.Shapes;
using FarseerGames.FarseerPhysics.Collisions.Algorithms;

namespace NorvoTra.System
{
    class ParticleExplosion : Particle
    {
        private Texture2D box;
        /// <summary>
        /// Position is stored in this field, not in a physics body; the Position property reads and
        /// writes it directly.
        /// </summary>
        Vector2 position;
        float scale;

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

        /// <summary>
        /// This overload always uses the Enemy explosion texture and a 600 ms lifetime, and leaves
        /// the tint unchanged.
        /// </summary>
        public override void Initialize(FarseerGames.FarseerPhysics.PhysicsSimulator physicsSimulator, ContentManager content)
        {
            box = content.Load<Texture2D>("Particles/explosion");
            maxLifeTime = 600;
        }

        public void Initialize(PhysicsSimulator physicsSimulator, ContentManager content, ExplosionType explosionType, int maxLife, Color color)
        {
            textureColor = color;
            // A type missing from this switch leaves box as it was, which is null for a fresh
            // particle.
            switch (explosionType)
            {
                case ExplosionType.Enemy:
                    box = content.Load<Texture2D>("Particles/explosion");
                    break;
                case ExplosionType.Missile:
                    box = content.Load<Texture2D>("Particles/explosion2");
                    break;
                case ExplosionType.Big:
                    box = content.Load<Texture2D>("Particles/explosion3");
                    break;
                case ExplosionType.Warp:
                    box = content.Load<Texture2D>("Particles/explosion4");
                    break;
                case ExplosionType.Sphere:
                    box = content.Load<Texture2D>("Particles/explosion5");
                    break;
                case ExplosionType.Crescent:
                    box = content.Load<Texture2D>("Particles/Crescent");
                    break;
                case ExplosionType.CrescentSmall:
                    box = content.Load<Texture2D>("Particles/Crescent2");
                    break;
                case ExplosionType.Spark:
                    box = content.Load<Texture2D>("Particles/spark");
                    break;
                case ExplosionType.SuperExplosion:
                    box = content.Load<Texture2D>("Particles/explosion6");
                    break;
                case ExplosionType.GodRay:
                    box = content.Load<Texture2D>("Particles/godRay");
                    break;
                case ExplosionType.Ring:
                    box = content.Load<Texture2D>("Particles/ring");
                    break;
                case ExplosionType.Dust:
                    box = content.Load<Texture2D>("Particles/dust");
                    break;
            }
            // maxLife must be non-zero, because Update and Draw both divide by it.
            maxLifeTime = maxLife;
        }

        public override void Update(GameTime gameTime)
        {
            // Scale is the elapsed fraction of life. At 300 ms of a 600 ms life it is 0.5. It can
            // slightly exceed 1 on the frame that ends the particle.
            currentTime += gameTime.ElapsedGameTime.Milliseconds;
            scale = ((float)currentTime / (float)maxLifeTime);
            if (maxLifeTime <= currentTime)
            {
                Active = false;
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Alpha falls linearly with elapsed time. At 300 of 600 ms it is about 255 - 127 =
            // 128.
            byte newAlpha = (byte)(255 - ((255 * currentTime) / maxLifeTime));
            // The origin at the texture centre makes the sprite grow outward from position as
            // scale rises.
            spriteBatch.Draw(box, position, null, new Color(textureColor.R, textureColor.G, textureColor.B, newAlpha),
                0, new Vector2(box.Width / 2, box.Height / 2),
                scale, SpriteEffects.None, 0);
        }

        public override void Destroy()
        {
            
        }
    }
}
