/*
 * The basic enemy bullet: it uses the enemyfire texture, deals damage 8 and moves at speed 250,
 * and throws one spark in a random direction before the base explosion runs. The spark takes
 * textureColor at alpha 150, so a reversed bullet sparks blue and translucent.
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
    class GameProjectileEnemyBullet : GameProjectileObjectEnemy
    {
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            // The base Initialize runs first, which resets the reversed state and colour before
            // the texture and physics shape are loaded.
            base.Initialize(physicsSimulator, content);
            LoadBodyGeomAndContent("Projectiles/enemyfire", physicsSimulator, content);

            Damage = 8;
            speed = 250;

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
