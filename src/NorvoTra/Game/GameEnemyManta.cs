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

namespace NorvoTra.Game
{
	/// <summary>
	/// This is the the base gunship that the player's craft has to destroy
	/// </summary>
	class GameEnemyManta : GameEnemyObject
	{
		private float 
			distanceToTarget,
			distanceToHoldAwayFromTarget = 200;

		public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
		{
			//-- setup elements
			this.content = content;
			this.box = content.Load<Texture2D>(@"Enemies/manta");
			this.CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 15);

			this.body.Position = Vector2.Zero;
			this.body.LinearDragCoefficient = 1f;

			geom.CollisionResponseEnabled = true;
			geom.Tag = this;
			geom.OnCollision += new Geom.CollisionEventHandler(Collide);

			//-- Value and remappping
			this.objectValue = 50;

			//-- Health
			maxHealth = Health = 550;

			//-- Add weapons
			GameTurretManager.Instance.AddTurret(new GameTurretEnemyDisk(), this, new Vector2(0, 0));

			base.Initialize(physicsSimulator, content);
		}

		public override void Update(GameTime gameTime)
		{
			// Try to avoid game enemies
			AvoidEnemies();

			// Turn towards the base
			TurnTo(GameBase.Instance.GetPosition(), 0.5f);

			// KEep distance between base so we don't get so close we
			// get stuck on particles
			distanceToTarget = Vector2.Distance(body.Position, GameBase.Instance.GetPosition());
			if (distanceToTarget > distanceToHoldAwayFromTarget)
			{
				ApplyForce(GetVectorFromRadian(rotationRadians) * movementSpeed);
			}
			
			base.Update(gameTime);
		}
	}
}
