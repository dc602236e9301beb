/*
 * An enemy that circles the player. Each Update turns the body to face the player, and while it is
 * farther than distanceFromPlayer, it pushes sideways at a right angle to that line. Whether it
 * pushes to the left or the right is fixed at random when it is created. It carries two missile
 * turrets and two bullet turrets at diagonal offsets, all drawn semi-transparent.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Dynamics;

using NorvoTra.System;

namespace NorvoTra.Game
{
    class GameEnemyStealthFighter : GameEnemyObject
    {
        int distanceFromPlayer = 50;
        float distanceToPlayer;
        bool lefty = true;

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.content = content;
            box = content.Load<Texture2D>("Enemies/stealthFighter");

            CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 10.0f);
            body.Position = Vector2.Zero;
            body.LinearDragCoefficient = 1.0f;
            geom.CollisionResponseEnabled = true;
            geom.Tag = this;
            geom.OnCollision += new Geom.CollisionEventHandler(Collide);

            maxHealth = Health = 300;
            Damage = 20;
            objectValue = 50;

            movementSpeed = 500;

            // Next(0, 2) returns 0 or 1, so each fighter has an even chance of circling either
            // way.
            if (RandomManager.Instance.Random.Next(0, 2) == 1)
                lefty = false;

            base.Initialize(physicsSimulator, content);

            // The four turrets sit at the corners (±10, ±10) around the body, with alpha 100 of
            // 255.
            GameTurret turret = GameTurretManager.Instance.AddTurret(new GameTurretEnemyMissile(0), this, new Vector2(10, 10));
            turret.TurretColor = new Color(255, 255, 255, 100);
            turret = GameTurretManager.Instance.AddTurret(new GameTurretEnemyMissile(0), this, new Vector2(-10, -10));
            turret.TurretColor = new Color(255, 255, 255, 100);

            // Top Right
            turret = GameTurretManager.Instance.AddTurret(new GameTurretEnemyBullet(), this, new Vector2(10, -10));
            turret.TurretColor = new Color(255, 255, 255, 100);
            // Bottom Left
            turret = GameTurretManager.Instance.AddTurret(new GameTurretEnemyBullet(), this, new Vector2(-10, 10));
            turret.TurretColor = new Color(255, 255, 255, 100);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
        }

        public override void Update(GameTime gameTime)
        {
            AvoidEnemies();

            // The body is turned to face the player before the angle is reused below for the
            // sideways push.
            rotationRadians = (float)GetRadianBetween2Vectors(body.Position, GamePlayer.Instance.Position);

            body.Rotation = rotationRadians;

            distanceToPlayer = Vector2.Distance(body.Position, GamePlayer.Instance.Position);

            // Within 50 units no force is applied, and the linear drag set in Initialize slows the
            // fighter down.
            if (distanceToPlayer > distanceFromPlayer)
            {
                if (lefty)
                    rotationRadians += MathHelper.ToRadians(90);
                else
                    rotationRadians -= MathHelper.ToRadians(90);
                // Adding or subtracting 90 degrees turns the facing angle into a sideways
                // direction, and the push is 500 times that unit vector.
                ApplyForce(GetVectorFromRadian(rotationRadians) * movementSpeed);
            }

            // This is reassigned on every update, before the base Update runs.
            visibilityAlpha = 50;

            base.Update(gameTime);
        }

    }
}
