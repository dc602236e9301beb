/*
 * A slow, heavy enemy shot (damage 20, speed 150) that carries its own deflection GameField and a
 * crimson electric trail. On each Update the field moves to the projectile's position, and once
 * the shot is reversed the field and trail are recoloured to match it. Draw paints the field over
 * the projectile. FireTowards tells the field to ignore the shot that carries it, and Destroy
 * switches the field off after the base teardown.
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
    class GameProjectileEnemyDeflection : GameProjectileObjectEnemy
    {
        GameField field = new GameField();
        ParticleEmitter particleEmitter;

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);
            LoadBodyGeomAndContent("Projectiles/enemyfire", physicsSimulator, content);

            // The trail is created with a 250 interval and then set to 50 straight away, so sparks
            // come out at the shorter interval.
            particleEmitter = ParticleManager.Instance.AddParticleEmitter(new ParticleEmitterTrail(this, Vector2.Zero, 250, TrailType.Electric, Color.Crimson, 300));
            particleEmitter.SpewInterval = 50;

            Damage = 20;
            speed = 150;

            field.Initialize(physicsSimulator, content, Color.Red, 500, 150, FieldType.Deflection);
            field.Active = true;
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // The field is moved to the body's position every frame, so it travels with the shot.
            field.Update(gameTime, body.Position);

            if (turnCoat)
            {
                // After DoTurnCoat, textureColor is blue, so the field and trail change from red
                // and crimson to blue.
                field.Color = textureColor;
                particleEmitter.Color = textureColor;
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
            field.Draw(spriteBatch);
        }

        public override void FireTowards(Vector2 target)
        {
            base.FireTowards(target);
            // Set after the base launch so that the field does not act on the shot that carries
            // it.
            field.IgnoreObject = this;
        }

        public override void Explode()
        {
            ParticleManager.Instance.AddParticleSpark(body.Position,
                MathHelper.ToRadians(RandomManager.Instance.Random.Next(0, 360)),
                new Color(textureColor.R, textureColor.G, textureColor.B, (byte)150));

            base.Explode();
        }

        public override void Destroy()
        {
            base.Destroy();
            // The field is turned off only after the base Destroy has run.
            field.Active = false;
        }
    }
}
