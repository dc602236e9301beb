/*
 * Defines an enemy that keeps near the player's base at a set distance. Initialize builds its
 * textured body and geometry, sends collisions to Collide, sets its stats, runs the base
 * initialization and then mounts two deflection turrets. Each Update avoids other enemies, aims at
 * the base, and thrusts toward or away from it depending on the current distance, before running
 * the base update.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using NorvoTra.System;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.FarseerPhysics.Factories;

namespace NorvoTra.Game
{
    class GameEnemyTwinDrive : GameEnemyObject
    {
        float distanceToBase;
        TimePair shotFrequency = new TimePair(4000);
        /// <summary>
        /// Radius of the ring the enemy tries to hold: farther out it thrusts inward, closer in it
        /// thrusts outward.
        /// </summary>
        float distanceToHoldAwayFromBase = 600f;

        #region Methods
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.content = content;
            box = content.Load<Texture2D>("Enemies/twindrive");
            CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 10);
            body.Position = Vector2.Zero;

            body.LinearDragCoefficient = 1f;

            maxHealth = Health = 1000;

            objectValue = 50;
            movementSpeed = 500;

            geom.CollisionResponseEnabled = true;
            geom.Tag = this;
            geom.OnCollision += new Geom.CollisionEventHandler(Collide);

            base.Initialize(physicsSimulator, content);


            // The two turrets are mounted at X offsets of +15 and -15 from the body, one on each
            // side.
            GameTurretManager.Instance.AddTurret(new GameTurretEnemyDeflection(),
                        this,
                        new Vector2(15, 0)
                        );

            GameTurretManager.Instance.AddTurret(new GameTurretEnemyDeflection(),
                        this,
                        new Vector2(-15, 0)
                        );
        }



        public override void Update(GameTime gameTime)
        {

            AvoidEnemies();

            target = GameBase.Instance;

            // The thrust direction comes from this angle, taken straight from the current
            // positions, so the force always lies along the line to the base whatever TurnTo does
            // to the facing.
            rotationRadians = (float)GetRadianBetween2Vectors(body.Position, target.GetPosition());

            TurnTo(target.GetPosition(), 1.0f);
            distanceToBase = Vector2.Distance(body.Position, GameBase.Instance.GetPosition());

            // Example: at 800 units the force is 500 toward the base; at 400 it is 500 away, so
            // the enemy keeps being pushed back toward the 600 ring.
            if (distanceToBase > distanceToHoldAwayFromBase)
            {
                ApplyForce(GetVectorFromRadian(rotationRadians) * movementSpeed);
            }
            else
            {
                ApplyForce(GetVectorFromRadian(rotationRadians) * -movementSpeed);
            }

            base.Update(gameTime);
        }
        #endregion
    }
}
