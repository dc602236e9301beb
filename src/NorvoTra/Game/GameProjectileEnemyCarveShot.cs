/*
 * An enemy missile that leaves at an angle to its target and later straightens onto the direct
 * line. FireTowards stores the target, turns the heading 45 degrees to one side according to
 * direction, and arms turnTimer. When the timer triggers in Update, the offset is taken off once,
 * so the missile flies on along the bearing it had to the target at firing time. A line particle
 * emitter trails the missile and is switched off in Destroy.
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
    class GameProjectileEnemyCarveShot : GameProjectileObjectEnemy
    {
        ParticleEmitter particleEmitter;
        public override void Initialize(FarseerGames.FarseerPhysics.PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);
            LoadBodyGeomAndContent("Projectiles/missile",physicsSimulator,content);
            // The emitter is kept so Update can recolour it and Destroy can deactivate it.
            particleEmitter = ParticleManager.Instance.AddParticleEmitter(new ParticleEmitterLine(this, Vector2.Zero, 1, new Color(255, 5, 5, 150), 500));
            particleEmitter.SpewInterval = 10;
            damage = 5;
            speed = 200;
        }

        /// <summary>
        /// If direction is neither Left nor Right, turnRadian keeps its current value, which is 0
        /// on a new shot, so the missile flies straight.
        /// </summary>
        float turnRadian;
        float rotationradians;
        Vector2 target;
        CarveDirection direction;
        /// <summary>
        /// The timer starts with 500 as its limit; setDirection replaces that with timeOffset.
        /// </summary>
        TimePair turnTimer = new TimePair(500);

        /// <summary>
        /// This sets the side and the delay before the turn. It also re-aims from the stored target
        /// with the new offset, but does not arm or reset the timer.
        /// </summary>
        public void setDirection(CarveDirection direction,int timeOffset)
        {
            this.direction = direction;
            turnTimer.MaxTime = timeOffset;

            // 315 degrees is the same heading as -45 degrees, so Left and Right lie 45 degrees
            // either side of the line to the target.
            if (direction == CarveDirection.Left)
                turnRadian = MathHelper.ToRadians(315);
            else if (direction == CarveDirection.Right)
                turnRadian = MathHelper.ToRadians(45);

            rotationradians = (float)GetRadianBetween2Vectors(body.Position, target);
            rotationradians += turnRadian;
            body.Rotation = rotationradians;
            body.LinearVelocity = GetVectorFromRadian(rotationradians) * speed;
        }

        public override void Explode()
        {
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Missile, 600, new Color(textureColor.R, textureColor.G, textureColor.B, (byte)150));
            Destroy();
        }

        public override void Destroy()
        {
            particleEmitter.Active = false;
            base.Destroy();
        }

        public override void FireTowards(Vector2 target)
        {
            this.target = target;

            if (direction == CarveDirection.Left)
                turnRadian = MathHelper.ToRadians(315);
            else if (direction == CarveDirection.Right)
                turnRadian = MathHelper.ToRadians(45);

            rotationradians = (float)GetRadianBetween2Vectors(body.Position, target);
            rotationradians += turnRadian;
            body.Rotation = rotationradians;
            // Velocity is set directly along the offset heading at full speed; the missile does
            // not speed up gradually.
            body.LinearVelocity = GetVectorFromRadian(rotationradians) * speed;
            turnTimer.Active = true;
            turnTimer.Reset();
        }
        public override void Update(GameTime gameTime)
        {
            turnTimer.Update(gameTime);

            // turnCoat makes the trail take the texture colour.
            if (turnCoat)
                particleEmitter.Color = textureColor;

            // The timer is disabled right after it fires, so the offset is removed only once. For
            // example, with a bearing of 0 and Right, the missile flies at 45 degrees for
            // timeOffset ms and then at 0.
            if (turnTimer.IsTriggered(true))
            {
                turnTimer.Active = false;
                rotationradians -= turnRadian;
                body.Rotation = rotationradians;
                body.LinearVelocity = GetVectorFromRadian(rotationradians) * speed;
            }
        }
    }
}
