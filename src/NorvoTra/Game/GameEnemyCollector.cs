/*
 * Defines an enemy that hunts gum drops. Initialize loads its texture, builds a physics body and
 * geometry, sends collisions to Collide, sets its stats and mounts two turrets through the turret
 * manager, then runs the base initialization. Each Update first steers away from other enemies,
 * then pushes toward the harvestable gum drop nearest to it, and finally runs the base update.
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
    class GameEnemyCollector : GameEnemyObject
    {
        TimePair shotFrequency = new TimePair(1500);

        #region Methods
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.content = content;
            box = content.Load<Texture2D>("Enemies/collector");
            CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 15);
            body.Position = Vector2.Zero;

            // A drag coefficient of 1 lets velocity decay, so speed is lost on frames when no
            // steering force is applied.
            body.LinearDragCoefficient = 1f;

            geom.CollisionResponseEnabled = true;
            geom.Tag = this;
            geom.OnCollision += new Geom.CollisionEventHandler(Collide);

            objectValue = 100;
            maxHealth = Health = 1000;
            movementSpeed = 100;

            // Both turrets use a zero offset, so they sit at the body's own position.
            GameTurretManager.Instance.AddTurret(new GameTurretCollectorDebrisBeam(),
                        this,
                        new Vector2(0, 0)
                        );


            GameTurretManager.Instance.AddTurret(new GameTurretEnemyFlowerBullet(),
                        this,
                        new Vector2(0, 0)
                        );

            base.Initialize(physicsSimulator, content);
        }



        public override void Update(GameTime gameTime)
        {

            AvoidEnemies();

            GameObject target = GameGumDropManager.Instance.FindNearestHarvestableGumDrop(body.Position);

            // When no harvestable gum drop is found, no steering force is added this frame; only
            // enemy avoidance and drag act on the body.
            if (target != null)
            {
                // The same angle sets both the facing and the direction of the push, so the enemy
                // always thrusts straight at the drop with a force scaled by movementSpeed of 100.
                rotationRadians = (float)GetRadianBetween2Vectors(body.Position, target.GetPosition());
                ApplyForce(GetVectorFromRadian(rotationRadians) * movementSpeed);
            }

            base.Update(gameTime);
        }
        #endregion
    }
}
