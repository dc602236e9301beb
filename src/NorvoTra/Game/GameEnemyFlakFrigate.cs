/*
 * Defines a heavy enemy that turns toward the base, holds roughly 800 units from it and carries
 * three spray-bullet turrets. Initialize loads the texture and builds the physics shape from its
 * pixels. It sets stats before calling the base, which disables the body until warp-in and records
 * the starting health as the maximum. Each Update first steers away from nearby enemies, then
 * turns and thrusts, and finally runs the base update, which calls Destroy once health reaches
 * zero. Destroy scatters explosions over the hull and drops a power-up before the base awards
 * score and frees the physics objects.
 */
using System;

using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Interfaces;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.FarseerPhysics.Factories;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;

using NorvoTra.Framework;
using NorvoTra.System;

namespace NorvoTra.Game
{
    class GameEnemyFlakFrigate : GameEnemyObject
    {

        //timed pair for shot frequency
        TimePair shotFrequency = new TimePair(5000);
        /// <summary>
        /// Range to hold from the base: closer than this the frigate backs off, at or beyond it the
        /// frigate advances.
        /// </summary>
        int distanceFromBase = 800;
        float distanceToBase;

        /// <summary>
        /// Overloaded flakfrigate initialize method including turret set and multiple modules
        /// </summary>
        /// <param name="physicsSimulator">Physics simulator</param>
        /// <param name="content">Content manager</param>
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.content = content;

            //set body geometry
            box = content.Load<Texture2D>("Enemies/flakfrigate");
            // The box texture must already be loaded, because the polygon is traced from its pixel
            // data; 25 is the body mass.
            CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 25);

            //used for body
            body.Position = Vector2.Zero;
            body.LinearDragCoefficient = 5f;

            //geometry
            geom.CollisionResponseEnabled = true;
            geom.Tag = this;

            //projectiles impact
            geom.OnCollision += Collide;

            // The base Destroy awards objectValue * 10 points, so 1000 points, or 1200 when
            // linked.
            objectValue = 100;

            // This must come before base.Initialize, which copies Health into maxEnemyHealth.
            maxHealth = Health = 1500;
            movementSpeed = 200;

            base.Initialize(physicsSimulator, content);

            GameTurretManager gameTurretManager = GameTurretManager.Instance;

            gameTurretManager.AddTurret(new GameTurretEnemySprayBullet(150), this, new Vector2(-10, 40));
            gameTurretManager.AddTurret(new GameTurretEnemySprayBullet(50), this, new Vector2(0, 0));
            gameTurretManager.AddTurret(new GameTurretEnemySprayBullet(150), this, new Vector2(10, 40));

        }

		public override void Destroy()
		{
			//random effect
			for(int i=0;i<20;i++)
			{
				Vector2 locationEffect=body.Position;
				// Random.Next excludes its upper bound, so a texture 100 wide gives offsets from
				// -50 to 49.
				locationEffect.X=locationEffect.X+ RandomManager.Instance.Random.Next(-box.Width/2,box.Width/2);
				locationEffect.Y=locationEffect.Y+ RandomManager.Instance.Random.Next(-box.Height/2,box.Height/2);
				
				ParticleManager.Instance.AddParticleExplosion(locationEffect, ExplosionType.Enemy, 600,Color.White);
			}
			ParticleManager.Instance.AddParticleExplosion(body.Position,ExplosionType.SuperExplosion,1000,Color.White);
			ParticleManager.Instance.AddParticleExplosion(body.Position,ExplosionType.GodRay,700,Color.White);
			GameGumDropManager.Instance.AddRandomPowerUp(body.Position);
			base.Destroy();
		}

        public override void Update(GameTime gameTime)
        {

            AvoidEnemies();

            // turnSpeed is in degrees and is clamped per update, so the frigate turns at most 0.1
            // degrees each frame.
            TurnTo(GameBase.Instance.GetPosition(),.1f);


            distanceToBase = Vector2.Distance(body.Position, GameBase.Instance.GetPosition());
            // The force runs along the current facing. At a distance of 600 it is -200, pushing
            // away from the base, and at 1000 it is +200, pushing toward it. ApplyForce does
            // nothing while canMove is false.
            if (distanceToBase < distanceFromBase)
                ApplyForce(GetVectorFromRadian(body.Rotation) * -movementSpeed);
            else
                ApplyForce(GetVectorFromRadian(body.Rotation) * movementSpeed);

            //call base update
            base.Update(gameTime);
        }

    }
}
