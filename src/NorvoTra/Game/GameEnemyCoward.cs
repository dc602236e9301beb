/*
 * Drives an enemy that closes in on the player, fires along its facing, and flees when a player
 * projectile comes within 200. Initialize loads its sprite, builds its body and sets its stats
 * before handing over to base initialization. Update runs the base logic, then chooses between
 * approaching and dodging from the nearest player projectile.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using FarseerGames.FarseerPhysics;
using NorvoTra.System;

namespace NorvoTra.Game
{
    class GameEnemyCoward : GameEnemyObject
    {
        float distanceFromPlayer;
        int dangerRadius = 200;
        float minimumDistanceFromPlayer = 150;

        TimePair shotFrequency = new TimePair(1500);

        Vector2 targetPosition;
        GameObject projectile;

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.content = content;
            box = content.Load<Texture2D>("Enemies/coward");
            CreateBodyandGeomWith2DTextureGeom(physicsSimulator,5);


            geom.CollisionResponseEnabled = true;
            geom.Tag = this;
            geom.OnCollision += Collide;
            body.LinearDragCoefficient = 1;

            objectValue = 40;
            // Chained assignment sets both health values to 550; base.Initialize runs after all
            // stats are in place.
            maxHealth = Health = 550;
            movementSpeed = 300;
            distanceFromEnemy = 100;
            base.Initialize(physicsSimulator, content);
        }
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            // FindNearestPlayerProjectile writes distance. When no projectile exists, the null
            // check below decides the branch, so that value does not matter.
            projectile = GameProjectileManager.Instance.FindNearestPlayerProjectile(body.Position, out distance);
            distanceFromPlayer = Vector2.Distance(body.Position,GamePlayer.Instance.Position);
            TurnTo(GamePlayer.Instance.Position, 2);

            //First find the nearest Projectile so we know what to do 

            if (distance > dangerRadius|| projectile == null)
            {
                //head to the player
                //do not sit on top of the player
                if (distanceFromPlayer > minimumDistanceFromPlayer)
                {
                    rotationRadians = (float)GetRadianBetween2Vectors(body.Position, GamePlayer.Instance.Position);
                    ApplyForce(GetVectorFromRadian(rotationRadians) * movementSpeed);
                }
                //next check all the enemies.. but don't worry about the player
                AvoidEnemies();


                // The shot timer advances only while the enemy is calm and within firingRange, so
                // time spent dodging or out of range does not count toward the 1500 interval.
                if (canFire && distanceFromPlayer <= firingRange)
                {
                    shotFrequency.Update(gameTime);
                    if (shotFrequency.IsTriggered(true))
                    {
                        // The aim point is the heading vector added to its own position, so the
                        // bullet travels along its facing, which TurnTo keeps toward the player.
                        targetPosition = GetVectorFromRadian(body.Rotation);
                        targetPosition += body.Position;

                        GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileEnemyBullet), body.Position, targetPosition);

                    }
                }
            }
            else
            {
                // Dodges by thrusting 120 degrees off the line toward the player, which is
                // backward and to the side.
                rotationRadians = (float)GetRadianBetween2Vectors(body.Position, GamePlayer.Instance.Position);
                rotationRadians += MathHelper.ToRadians(120);
                ApplyForce(GetVectorFromRadian(rotationRadians) * movementSpeed);

            }

        }

    }
}
