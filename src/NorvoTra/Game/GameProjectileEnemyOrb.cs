/*
 * An enemy orb projectile drawn as its base sprite with a second texture spinning on top. It sets
 * damage 5 and speed 250 after the base setup. Before the base explosion, it adds a sphere burst
 * tinted with its colour at alpha 150.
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
using NorvoTra.System;

namespace NorvoTra.Game
{
    class GameProjectileEnemyOrb : GameProjectileObjectEnemy
    {
        public override void Initialize(FarseerGames.FarseerPhysics.PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator,content);
            LoadBodyGeomAndContent("Projectiles/enemyorb", physicsSimulator, content);
            spinningorb = content.Load<Texture2D>("Projectiles/enemyorb2");
            Damage = 5;
            speed = 250;
        }

        /// <summary>
        /// The spin grows 0.02 rad per Update rather than per unit of time, so spin speed follows
        /// the update rate. At 60 updates per second it is about 1.2 rad/s.
        /// </summary>
        float rotation = 0;
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            rotation += 0.02f;
        }

        Texture2D spinningorb;
        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
            // The overlay is drawn only while Active. It is centred on its texture so it spins
            // around the body position.
            if (Active)
            {
                spriteBatch.Draw(spinningorb, body.Position, null, textureColor, rotation,
                 new Vector2(spinningorb.Width / 2, spinningorb.Height / 2),
                 1, SpriteEffects.None, 0f);
            }
        }

        public override void Explode()
        {
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Sphere, 300, new Color(textureColor.R,textureColor.G,textureColor.B,(byte)150));
            base.Explode();
        }
    }
}
