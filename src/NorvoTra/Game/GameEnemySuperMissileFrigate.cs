using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Controllers;
using FarseerGames.FarseerPhysics.Dynamics;
using NorvoTra.System;
using FarseerGames.FarseerPhysics.Factories;

namespace NorvoTra.Game
{
	/// <summary>
	/// This is the the just a super coo 'el ship that deploys towards the base.
	/// Escorted by two disk tureets.
	/// </summary>
	class GameEnemySuperMissileFrigate : GameEnemyObject
	{
		List<GameEnemySuperPart> parts = new List<GameEnemySuperPart>();
		List<GameTurret> turrets = new List<GameTurret>();
		private float distanceToBase;
		private int distanceFromBase = 300;

		public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
		{
			//-- setup elements
			this.content = content;
			this.box = content.Load<Texture2D>(@"Enemies/supermissilefrigate");
			this.CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 20);

			this.body.Position = Vector2.Zero;
			this.body.LinearDragCoefficient = 1f;

			geom.CollisionResponseEnabled = true;
			geom.Tag = this;
			geom.OnCollision += new Geom.CollisionEventHandler(Collide);

			//-- Value and remappping
			this.objectValue = 200;

			//-- Health
			maxHealth = Health = 10000;

			//-- Fast Ship
			movementSpeed = 400;

			// Create parts
			this.CreateParts();

			//-- Turrents
			GameTurretManager.Instance.AddTurret(new GameTurretEnemyDisk(), this, new Vector2(-10, -80));
			GameTurretManager.Instance.AddTurret(new GameTurretEnemyDeflection(), this, new Vector2(-10, -40));
			GameTurretManager.Instance.AddTurret(new GameTurretEnemyMissile(1000), this, new Vector2(-10, 40));

			GameTurretManager.Instance.AddTurret(new GameTurretEnemyDisk(), this, new Vector2(10, -80));
			GameTurretManager.Instance.AddTurret(new GameTurretEnemyDeflection(), this, new Vector2(10, -40));
			GameTurretManager.Instance.AddTurret(new GameTurretEnemyMissile(1000), this, new Vector2(10, 40));

			base.Initialize(physicsSimulator, content);
		}


		/// <summary>
		/// Setup a rod between two bodies.
		/// No need to try to make geometry collidable.
		/// </summary>
		/// <param name="body1"></param>
		/// <param name="body2"></param>
		private void CreateRod(Body body1, Body body2)
		{
			JointFactory.Instance.CreateRevoluteJoint(physicsSimulator, body1, body2, body2.Position);
			JointFactory.Instance.CreateAngleLimitJoint(physicsSimulator, body1, body2, 0,0);
		}

		/// <summary>
		/// Create a giant ship with 6 parts.
		/// </summary>
		protected void CreateParts()
		{
			//-- Add new parts to an array

			// Top Part
			GameEnemySuperPart superPart = new GameEnemySuperPart();
			superPart.SetPartTexture(@"Enemies/squid");
			GameEnemyManager.Instance.AddEnemy(superPart, Vector2.Zero, this.DeployTime);
			GameTurretManager.Instance.AddTurret(new GameTurretEnemySwarmMissile(), superPart, new Vector2(0, 0));
			parts.Add(superPart);

			// Middle Part
			superPart = new GameEnemySuperPart();
			superPart.SetPartTexture(@"Enemies/squid");
			GameEnemyManager.Instance.AddEnemy(superPart, Vector2.Zero, this.DeployTime);
			GameTurretManager.Instance.AddTurret(new GameTurretEnemySwarmMissile(), superPart, new Vector2(0, 0));
			parts.Add(superPart);

			// Bottom Part
			superPart = new GameEnemySuperPart();
			superPart.SetPartTexture(@"Enemies/squid");
			GameEnemyManager.Instance.AddEnemy(superPart, Vector2.Zero, this.DeployTime);
			GameTurretManager.Instance.AddTurret(new GameTurretEnemySwarmMissile(), superPart, new Vector2(0, 0));
			parts.Add(superPart);

			//-- Add new parts to an array

			// Top Part
			superPart = new GameEnemySuperPart();
			superPart.SetPartTexture(@"Enemies/squid");
			GameEnemyManager.Instance.AddEnemy(superPart, Vector2.Zero, this.DeployTime);
			GameTurretManager.Instance.AddTurret(new GameTurretEnemySwarmMissile(), superPart, new Vector2(0, 0));
			parts.Add(superPart);

			// Middle Part
			superPart = new GameEnemySuperPart();
			superPart.SetPartTexture(@"Enemies/squid");
			GameEnemyManager.Instance.AddEnemy(superPart, Vector2.Zero, this.DeployTime);
			GameTurretManager.Instance.AddTurret(new GameTurretEnemySwarmMissile(), superPart, new Vector2(0, 0));
			parts.Add(superPart);

			// Bottom Part
			superPart = new GameEnemySuperPart();
			superPart.SetPartTexture(@"Enemies/squid");
			GameEnemyManager.Instance.AddEnemy(superPart, Vector2.Zero, this.DeployTime);
			GameTurretManager.Instance.AddTurret(new GameTurretEnemySwarmMissile(), superPart, new Vector2(0, 0));
			parts.Add(superPart);
		}

		/// <summary>
		/// Once Initialize and Deploy have been called, we can create
		/// joints to combine the sections together.
		/// </summary>
		protected void CreateJoints()
		{
			// Top Half
			parts[0].SetPosition(new Vector2(body.Position.X - 70, body.Position.Y + 55));
			this.CreateRod(body, parts[0].Body);
			parts[1].SetPosition(new Vector2(body.Position.X, body.Position.Y + 55));
			this.CreateRod(body, parts[1].Body);
			parts[2].SetPosition(new Vector2(body.Position.X + 70, body.Position.Y + 55));
			this.CreateRod(body, parts[2].Body);

			// Bottom Half
			parts[3].SetPosition(new Vector2(body.Position.X - 70, body.Position.Y - 55));
			this.CreateRod(body, parts[3].Body);
			parts[4].SetPosition(new Vector2(body.Position.X, body.Position.Y - 55));
			this.CreateRod(body, parts[4].Body);
			parts[5].SetPosition(new Vector2(body.Position.X + 70, body.Position.Y - 55));
			this.CreateRod(body, parts[5].Body);
		}

		//-- Destroy
		public override void Destroy()
		{
			base.Destroy();

			//-- Giant blast
			Vector2 newExplosion;

			for (int i = 0; i < 20; ++i)
			{
				newExplosion = body.Position;
				newExplosion.X += RandomManager.Instance.Random.Next(-box.Width / 2, box.Width / 2);
				newExplosion.Y += RandomManager.Instance.Random.Next(-box.Height / 2, box.Height / 2);

				ParticleManager.Instance.AddParticleExplosion(newExplosion, ExplosionType.Enemy, 600, Color.White);
				ParticleManager.Instance.AddParticleExplosion(newExplosion, ExplosionType.SuperExplosion, 1000, Color.White);
			}

			//-- Explode in the middle
			ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.SuperExplosion, 1000, Color.White);
			ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.GodRay, 700, Color.White);

			//-- Destroy Parts
			foreach (GameEnemySuperPart p in parts)
			{
				p.Destroy();
			}
		}

		//-- Deploy
		public override void Deploy()
		{
			//--- Only create joints once!
			if (!isDeploying)
			{
				this.CreateJoints();
			}

			base.Deploy();

			// Clear Gun drops within the bounds of this ship
			float radius = Math.Max(box.Width, box.Height);
			GameGumDropManager.Instance.ClearGumDropsWithinRadiusOf(body.Position, radius);
		}

		//-- Update
		public override void Update(GameTime gameTime)
		{
			// Turn towards the base
			TurnTo(GameBase.Instance.GetPosition(), 1.0f);

			// Keep distance between base so we don't get so close we
			// get stuck on particles
			distanceToBase = Vector2.Distance(body.Position, GameBase.Instance.GetPosition());
			if (distanceToBase > distanceFromBase)
			{
				// move
				ApplyForce(GetVectorFromRadian(rotationRadians) * movementSpeed);
			}
			else
			{
				// Back up?  If we don't, we can get stuck
				ApplyForce(GetVectorFromRadian(rotationRadians) * -movementSpeed);
			}

			base.Update(gameTime);
		}
	}
}
