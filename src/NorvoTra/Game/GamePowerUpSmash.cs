/*
 * A heavy, bouncy power-up that flies toward a target while free and swings around the player on a
 * soft spring once linked. MoveSmash picks the behaviour from isLinked. When free, it pushes
 * toward the linked enemy or the given position; when linked, it pushes along its own velocity.
 * Update switches three particle trails on and off by speed and lowers drag to zero while linked,
 * so the swing keeps its energy.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Dynamics.Springs;
using NorvoTra.System;

namespace NorvoTra.Game
{
    class GamePowerUpSmash : GamePowerUp
    {
        float rotationRadians;
        ParticleEmitter smokeParticleEmitter;
        ParticleEmitter sparkleParticleEmitter;
        ParticleEmitter superParticleEmitter;
        GameEnemyObject enemyTarget;

        private void MoveCloser(Vector2 position)
        {
            // The angle from the body to the target is turned back into a direction and scaled to
            // a force of 300 on each call.
            rotationRadians = (float)GetRadianBetween2Vectors(body.Position, position);
            ApplyForce(GetVectorFromRadian(rotationRadians) * 300.0f);
        }

        private void MoveAroundPlayer(Vector2 position)
        {
            // The push follows the current velocity, so the power-up keeps speeding up along its
            // path while the spring holds it to the player.
            Vector2 movingDirection = body.LinearVelocity;
            // Both axes must be non-zero, which also keeps Normalize from dividing by zero; a body
            // moving exactly horizontally or vertically gets no push.
            if (movingDirection.X != 0.0f && movingDirection.Y != 0.0f)
            {
                movingDirection.Normalize();
                body.ApplyForce(movingDirection * 75);
            }
        }

        /// <summary>
        /// Connect GamePowerUp to Player. 
        /// </summary>
        public override void ConnectToPlayer()
        {
            // Softens the spring created by the base link, setting both stiffness and damping to
            // 5; this relies on the link's connection being a Spring.
            base.ConnectToPlayer();
            ((Spring)link.Connection).SpringConstant = 5;
            ((Spring)link.Connection).DampingConstant = 5;
        }


        public void MoveSmash(Vector2 position)
        {
            if (!isLinked)
            {
                // A linked enemy takes priority over the given position as the target.
                enemyTarget = GameEnemyManager.Instance.GetLinkedEnemy();
                if (enemyTarget == null)
                {
                    MoveCloser(position);
                }
                else
                {
                    MoveCloser(enemyTarget.GetPosition());
                }
            }
            else
            {
                MoveAroundPlayer(position);
            }
        }

        #region Initialization
        /// <summary>
        /// Initialize this GamePowerUpSmash.
        /// </summary>
        /// <param name="physicsSimulator">Physics simulator to which this "physical" object will be added.</param>
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);
            box = content.Load<Texture2D>("player/smash");
            CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 0.15f);
            powerUpMessage = "S.M.A.S.H";
            Health = 10000;
            body.RotationalDragCoefficient = 0.30f;
            // From the first update on, this is replaced by the 0.0 or 0.1 set in Update.
            body.LinearDragCoefficient = 0.001f;
            geom.CollisionResponseEnabled = true;
            geom.Tag = this;
            geom.RestitutionCoefficient = 0.35f;
            geom.OnCollision += Collide;
            smokeParticleEmitter = ParticleManager.Instance.AddParticleEmitter(new ParticleEmitterTrail(this, Vector2.Zero, 10, TrailType.Smoke, Color.CornflowerBlue, 1500));
            smokeParticleEmitter.IsSpewing = false;

            sparkleParticleEmitter = ParticleManager.Instance.AddParticleEmitter(new ParticleEmitterExplosion(this, Vector2.Zero, 50, ExplosionType.Crescent, 1000));
            sparkleParticleEmitter.IsSpewing = false;

            superParticleEmitter = ParticleManager.Instance.AddParticleEmitter(new ParticleEmitterExplosion(this, Vector2.Zero, 5, ExplosionType.Spark, 1500));
            superParticleEmitter.IsSpewing = false;
            powerUpTicks.MaxTime = 1000;
        }
        #endregion

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            // Speed is tested per axis, not as a vector length. Example: velocity (900, -200)
            // turns on smoke and sparkle but not the super emitter, while (300, 300) turns none on
            // even though its speed is about 424.
            if (Math.Abs(body.LinearVelocity.X) > 400 || Math.Abs(body.LinearVelocity.Y) > 400)
            {
                smokeParticleEmitter.IsSpewing = true;
            }
            else
            {
                smokeParticleEmitter.IsSpewing = false;
            }

            if (Math.Abs(body.LinearVelocity.X) > 800 || Math.Abs(body.LinearVelocity.Y) > 800)
            {
                sparkleParticleEmitter.IsSpewing = true;
            }
            else
            {
                sparkleParticleEmitter.IsSpewing = false;
            }

            if (Math.Abs(body.LinearVelocity.X) > 1300 || Math.Abs(body.LinearVelocity.Y) > 1300)
            {
                superParticleEmitter.IsSpewing = true;
            }
            else
            {
                superParticleEmitter.IsSpewing = false;
            }

            // No drag while linked lets the spring and the push from MoveAroundPlayer keep it
            // moving; when free, a drag of 0.1 slows it down.
            if (isLinked)
            {
                body.LinearDragCoefficient = 0.0f;
            }
            else
            {
                body.LinearDragCoefficient = 0.1f;
            }
        }


        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
        }
    }
}
