/*
 * Defines a heavy enemy frigate that steers toward the player and fires from swarm missile turrets
 * it attaches to itself. Initialize loads the sprite, builds the physics body and geom, sets
 * value, speed and health, attaches six turrets through GameTurretManager, and only then calls the
 * base. Update runs every frame: it avoids other enemies, turns toward the player and thrusts
 * along its heading. Destroy scatters explosions over the sprite's area and drops a random
 * power-up before handing over to the base.
 */
#region Using Directives

using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;

using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Mathematics;

using NorvoTra.System;
using NorvoTra.Game;

using GameStateManagement;

using Microsoft.Xna.Framework.Input;

#endregion

namespace NorvoTra.Game
{
    /// <summary>
    /// Enemy frigate armed with swarm missile turrets.
    /// </summary>
    class GameEnemySwarmMissileFrigate : GameEnemyObject
    {
        /// <summary>
        /// Manages delay of attack patterns.
        /// </summary>
        private TimePair shotFrequency = new TimePair(2500);

        /// <summary>
        /// Creates a swarm missile frigate, loads all resources to use this object.
        /// </summary>
        /// <param name="physicsSimulator">Physics simulator being used by this object.</param>
        /// <param name="content">Content being used.</param>
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.content = content;

            // The texture is kept in box, and Destroy later reads its width and height to spread
            // the explosions.
            box = content.Load<Texture2D>("Enemies/swarmmissileFrigate");
            CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 15.0f);

            body.Position = Vector2.Zero;
            body.LinearDragCoefficient = 1.0f;
            geom.CollisionResponseEnabled = true;
            // The geom's Tag points back to this frigate, and Collide is hooked to its collision
            // event.
            geom.Tag = this;
            geom.OnCollision += new Geom.CollisionEventHandler(Collide);

            objectValue = 200;
            movementSpeed = 100;
            // The chained assignment starts the frigate at full health, 1500 of 1500.
            maxHealth = Health = 1500;
            // The six turrets form two columns at x = -10 and x = 10 and three rows at y = -40, 0
            // and 40, relative to this host.
            GameTurretManager.Instance.AddTurret(new GameTurretEnemySwarmMissile(), this, new Vector2(-10.0f, -40.0f));
            GameTurretManager.Instance.AddTurret(new GameTurretEnemySwarmMissile(), this, new Vector2(-10.0f, 0.0f));
            GameTurretManager.Instance.AddTurret(new GameTurretEnemySwarmMissile(), this, new Vector2(-10.0f, 40.0f));
            GameTurretManager.Instance.AddTurret(new GameTurretEnemySwarmMissile(), this, new Vector2(10.0f, -40.0f));
            GameTurretManager.Instance.AddTurret(new GameTurretEnemySwarmMissile(), this, new Vector2(10.0f, 0.0f));
            GameTurretManager.Instance.AddTurret(new GameTurretEnemySwarmMissile(), this, new Vector2(10.0f, 40.0f));

            // The base is initialized last, after stats and turrets are set.
            base.Initialize(physicsSimulator, content);
        }

        /// <summary>
        /// Called when the enemy is a goner.
        /// </summary>
        public override void Destroy()
        {
            // Ten explosions land at random offsets inside the sprite; for a width of 80,
            // Next(-40, 40) gives -40 to 39, since the upper bound is exclusive.
            for (int i = 0; i < 10; i++)
            {
                Vector2 position;

                position = body.Position;
                position.X += RandomManager.Instance.Random.Next(-box.Width / 2, box.Width / 2);
                position.Y += RandomManager.Instance.Random.Next(-box.Height / 2, box.Height / 2);
                ParticleManager.Instance.AddParticleExplosion(position, ExplosionType.Enemy, 600, Color.White);
            }
            // Two larger effects follow at the centre.
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.SuperExplosion, 1000, Color.White);
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.GodRay, 700, Color.White);

            GameGumDropManager.Instance.AddRandomPowerUp(body.Position);

            // All effects and the power-up are created before the base Destroy runs.
            base.Destroy();
        }

        /// <summary>
        /// Updates turret rotation and logic.
        /// </summary>
        /// <param name="gameTime">Ingame time.</param>
        public override void Update(GameTime gameTime)
        {
            AvoidEnemies();
            TurnTo(GamePlayer.Instance.GetPosition(), 0.1f);
            // Thrust points along the current facing, scaled by movementSpeed (100), so the
            // frigate moves forward while it turns at rate 0.1 toward the player.
            ApplyForce(GetVectorFromRadian(body.Rotation) * movementSpeed);

            base.Update(gameTime);
        }
    }
}
