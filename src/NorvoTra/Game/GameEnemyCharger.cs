/*
 * Defines an enemy that steers toward the player and periodically lunges. Initialize sets up its
 * physics body, stats, trail emitter and two turrets, then hands off to the base class. Update
 * re-aims every frame and applies a steady thrust. When the randomized charge timer fires and
 * canFire is set, it also applies a thrust one hundred times stronger.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using NorvoTra.System;

namespace NorvoTra.Game
{
    class GameEnemyCharger : GameEnemyObject
    {
        int chargeMultiplier = 100;
        /// <summary>
        /// Each charger draws its own interval between 2000 and 3499, so chargers created together
        /// fall out of step.
        /// </summary>
        TimePair chargeInterval = new TimePair(RandomManager.Instance.Random.Next(2000, 3500));
        float distanceToPlayer;

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.content = content;

            box = content.Load<Texture2D>("Enemies/charger");
            CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 5f);
            body.Position = Vector2.Zero;
            body.LinearDragCoefficient = 1f;

            geom.CollisionResponseEnabled = true;
            // Tagging the geometry with this object lets collision handlers tell what they hit.
            geom.Tag = this;
            geom.OnCollision += new FarseerGames.FarseerPhysics.Collisions.Geom.CollisionEventHandler(Collide);
            maxHealth = Health = 500;
            movementSpeed = 500;
            Damage = 20;
            objectValue = 40;

            ParticleManager.Instance.AddParticleEmitter(new ParticleEmitterLine(this, Vector2.Zero, 1, new Color(255, 255, 255, 150), 0));
            GameTurretManager.Instance.AddTurret(new GameTurretEnemyLaser(), this, new Vector2(0, 0));
            GameTurretManager.Instance.AddTurret(new GameTurretEnemyMine(), this, new Vector2(0, 0));
            base.Initialize(physicsSimulator, content);
        }

        public override void Update(GameTime gameTime)
        {
            chargeInterval.Update(gameTime);

            AvoidEnemies();

            rotationRadians = (float)GetRadianBetween2Vectors(body.Position, GamePlayer.Instance.Position);
            // The 15 degree offset makes the charger approach along a slanted heading rather than
            // straight at the player.
            rotationRadians += MathHelper.ToRadians(15);
            body.Rotation = rotationRadians;
            distanceToPlayer = Vector2.Distance(body.Position, GamePlayer.Instance.Position);

            if (chargeInterval.IsTriggered(true) && canFire)
            {
                ApplyForce(GetVectorFromRadian(rotationRadians) * movementSpeed * chargeMultiplier);
            }

            ApplyForce(GetVectorFromRadian(rotationRadians) * movementSpeed);
            base.Update(gameTime);
        }
    }
}
