/*
 * A short-range enemy pellet. It sheds a spark on each ticker trigger and explodes by itself when
 * its life timer triggers, even if it has hit nothing. Initialize resets both timers, so every
 * pellet starts counting from zero. The timers only advance in Update, which must run every frame
 * for the pellet to expire.
 */
using System;
using NorvoTra.System;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace NorvoTra.Game
{
    class GameProjectileEnemyShotgun : GameProjectileObjectEnemy
    {
        /// <summary>
        /// timer holds the pellet's lifetime before it explodes by itself, and ticker holds the
        /// spacing between trail sparks.
        /// </summary>
        TimePair timer =  new TimePair(700);
        TimePair ticker = new TimePair(100);

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);
            LoadBodyGeomAndContent("Projectiles/enemyantiplayer", physicsSimulator, content);

            Damage = 5;
            speed = 450;
            timer.Reset();
            ticker.Reset();
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            timer.Update(gameTime);
            ticker.Update(gameTime);

            if (ticker.IsTriggered(true))
            {
                // The spark colour follows textureColor at alpha 150, so it turns blue once the
                // pellet is reversed.
                ParticleManager.Instance.AddParticleSpark(body.Position,
                    MathHelper.ToRadians(RandomManager.Instance.Random.Next(0, 360)),
                    new Color(textureColor.R, textureColor.G, textureColor.B, (byte)150));
            }

            if (timer.IsTriggered(true))
            {
                // Explode adds a final spark of its own before the base explosion.
                Explode();
            }
        }

        public override void Explode()
        {
            ParticleManager.Instance.AddParticleSpark(body.Position,
                MathHelper.ToRadians(RandomManager.Instance.Random.Next(0, 360)),
                new Color(textureColor.R, textureColor.G, textureColor.B, (byte)150));

            base.Explode();
        }
    }
}
