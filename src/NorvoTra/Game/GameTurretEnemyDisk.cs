using NorvoTra.System;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace NorvoTra.Game {
	class GameTurretEnemyDisk : GameTurret {
		#region Initialization
		/// <summary>
		/// Replaces the base setup with its own texture. It sets a longer range of 1000 and a
		/// faster turn of 0.8 degrees per update.
		/// </summary>
		public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content) {
			this.content = content;
			box = content.Load<Texture2D>("turret/antiBaseTurret");
			Health = 10;
			range = 1000;
			turretTurnSpeed = .8f;
		}
		#endregion

		/// <summary>
		/// Fires GameProjectileEnemyDisk projectiles instead of the base bullet.
		/// </summary>
		public override void FireTowards(Vector2 target) {
			GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileEnemyDisk), position, target);
		}

		/// <summary>
		/// Called at the start of each deployed Update, so the target is always reset to the
		/// GameBase singleton.
		/// </summary>
		public override void SetTarget() {
			targetGameObject = GameBase.Instance;
		}
	}
}
