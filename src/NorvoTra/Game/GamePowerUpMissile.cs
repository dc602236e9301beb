/*
 * Spawns missile projectiles from the power-up's own position, one each time its tick timer
 * triggers, and counts down objectValue by one for each missile. Initialize loads the green
 * power-up texture, builds a physics body and shape from it and hooks up the shared collision
 * handler. PowerUpOverTime has to be called repeatedly for the timer to keep releasing missiles.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using NorvoTra.System;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using NorvoTra.Game;

namespace NorvoTra.Game
{
    class GamePowerUpMissile : GamePowerUp
    {
        public override void PowerUpOverTime()
        {
            if (powerUpTicks.IsTriggered(true))
            {
                // The missile starts at the power-up's current body position with a zero vector.
                GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileMissile), body.Position, Vector2.Zero);
                objectValue--;
            }
        }
        public override void Initialize(FarseerGames.FarseerPhysics.PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);
            box = content.Load<Texture2D>("level/powerUpGreen");
            CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 0.5f);
            powerUpMessage = "Missile";

            Health = 100;
            // Sets the period of the tick timer that PowerUpOverTime checks before each launch.
            powerUpTicks.MaxTime = 500;

            body.RotationalDragCoefficient = 1.0f;

            geom.CollisionResponseEnabled = true;

            geom.Tag = this;
            geom.OnCollision += new FarseerGames.FarseerPhysics.Collisions.Geom.CollisionEventHandler(Collide);
        }
    }
}
