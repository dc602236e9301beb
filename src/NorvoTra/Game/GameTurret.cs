/*
 * Mounts a turret on a host object. Each frame, Update recomputes the turret's position from the
 * host's position and rotation. It turns the turret toward the target by at most turretTurnSpeed
 * degrees, with a random aiming error. When the fire timer triggers and the target is in range, it
 * shoots along the turret's current facing. Subclasses choose the target in SetTarget, the
 * projectile in FireTowards, and may react to timer ticks in FireEvent. If the host is missing or
 * inactive, the turret deactivates itself.
 */
using System;

using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using NorvoTra.System;

namespace NorvoTra.Game {
	class GameTurret : GameObject {
		#region Fields
		protected Vector2 position;
		protected float rotation;
		protected GameObject targetGameObject;
		protected ContentManager content;
		protected Vector2 turretOffSet;
		protected GameObject host;
		protected float distanceFromTarget;
		protected float rotationRadians;
		protected float deltaRotation;
		protected Vector2 targetPosition;
		/// <summary>
		/// Full spread of the random aim error in degrees; TurnTo adds a whole-degree offset drawn
		/// from -targetingError/2 up to just below targetingError/2.
		/// </summary>
		protected int targetingError;
		protected GameProjectileManager gameProjectileManager = GameProjectileManager.Instance;
		/// <summary>
		/// Fire timer driven by Update; its IsTriggered results decide when FireEvent runs and when
		/// a shot is taken.
		/// </summary>
		protected TimePair rateOfFire = new TimePair(2000);
		protected bool canFire = true;
		/// <summary>
		/// Maximum turn per Update call, in degrees.
		/// </summary>
		protected float turretTurnSpeed = 0.5f;
		/// <summary>
		/// Upper distance limit checked before a shot.
		/// </summary>
		protected float firingRange = 1500f;
		/// <summary>
		/// Tighter distance limit checked in addition to firingRange, so the smaller of the two
		/// decides whether the turret shoots.
		/// </summary>
		protected float range = 300f;
		protected Color turretColor = Color.White;
		protected float scale = 1f;
		protected bool canRotate = true;
		protected bool visible = true;
		#endregion

		#region Public Properties
		//Visible
		public bool Visible {
			get { return visible; }
			set { visible = value; }
		}

		//CanRotate
		public bool CanRotate {
			get { return canRotate; }
			set { canRotate = value; }
		}

		public float Scale {
			get { return scale; }
			set { scale = value; }
		}

		public Color TurretColor {
			get { return turretColor; }
			set { turretColor = value; }
		}

		public TimePair RateOfFire {
			get { return rateOfFire; }
			set { rateOfFire = value; }
		}

		//CanFire
		public bool CanFire {
			get { return canFire; }
			set { canFire = value; }
		}

		//Host
		public GameObject Host {
			get { return host; }
			set { host = value; }
		}

		public override float GetRotation() {
			return rotation;
		}

		public Vector2 TurretOffSet {
			get { return turretOffSet; }
			set { turretOffSet = value; }
		}

		public GameObject TargetGameObject {
			get { return targetGameObject; }
			set { targetGameObject = value; }
		}

		#endregion

		#region Turn Turret

		/// <summary>
		/// WrapAngle keeps the difference in -π..π so the turret turns the short way. For example,
		/// rotation 3 with a target angle of -3 gives a raw difference of -6, which wraps to about
		/// 0.28, so it turns positive. The error is drawn from the targetingError field. The step
		/// is then clamped to ±turnSpeed degrees; 0.5 limits each call to about 0.0087 radians.
		/// </summary>
		public virtual void TurnTo(Vector2 target, float turnSpeed, int error) {
			rotationRadians = (float)GetRadianBetween2Vectors(position, target);

			deltaRotation =  MathHelper.WrapAngle(rotationRadians - rotation) + 
				MathHelper.ToRadians(RandomManager.Instance.Random.Next(-targetingError / 2, targetingError / 2));

			rotation += MathHelper.Clamp(deltaRotation, -MathHelper.ToRadians(turnSpeed), MathHelper.ToRadians(turnSpeed));
		}
		#endregion

		#region Initialization

		public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content) {
			this.content = content;
			box = content.Load<Texture2D>("turret/turret");
			
			Health = 10;

			// Restarts the fire timer, so the first shot waits for a full interval after
			// initialisation.
			rateOfFire.Reset();
		}

		public virtual void FireTowards(Vector2 target) {
			GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileBaseBullet), position, target);
		}

		public virtual void FireEvent() {
		}

		#endregion

		#region Public Draw/Update

		public virtual void DrawAdditive(SpriteBatch spriteBatch) {
		}

		public override void Draw(SpriteBatch spriteBatch) {
			if (!host.IsDeployed || !visible) return;

			// Rotates and scales around the texture centre, so the turret spins in place over its
			// mount point.
			spriteBatch.Draw(box, position, null, turretColor, rotation,
					new Vector2(box.Width / 2, box.Height / 2), scale, SpriteEffects.None, 0);
		}

		public override void Update(GameTime gameTime) {
			// Once the host is gone or inactive, the turret marks itself inactive and skips all
			// further work.
			if (host == null || !host.Active) {
				Active = false;
				return;
			}


			if (!host.IsDeployed) {
				return;
			}

			SetTarget();

			//Update Position
			float turretOffSetMagnitude = Vector2.Distance(Vector2.Zero, turretOffSet);
			Vector2 direction = RotateVectorByRadian(turretOffSet, host.GetRotation());
			if (direction != Vector2.Zero) direction.Normalize();
			position = host.GetPosition() + direction * turretOffSetMagnitude;
			if (targetGameObject != null) {
				distanceFromTarget = Vector2.Distance(position, targetGameObject.GetPosition());
			} else {
				// Without a target the distance is set just beyond firingRange, so the firing
				// check below fails.
				distanceFromTarget = firingRange + 1;
			}

			if (targetGameObject != null && targetGameObject.Active && canRotate) {
				PointTowards(targetGameObject.GetPosition());
			}
			rateOfFire.Update(gameTime);
			//Fire Event
			if (rateOfFire.IsTriggered(false)) {
				FireEvent();
			}
			//Fire Projectile
			if (rateOfFire.IsTriggered(true) && canFire) {
				if (distanceFromTarget <= firingRange && targetGameObject != null && targetGameObject.Active) {
					if (Vector2.Distance(targetGameObject.GetPosition(), position) < range) {
						// Aims at a point one unit ahead along the current rotation rather than at
						// the target itself. Shots therefore follow where the turret has turned so
						// far, aim error included.
						targetPosition = GetVectorFromRadian(rotation);
						targetPosition += position;
						FireTowards(targetPosition);
					}
				}
			}
		}
		#endregion

		#region Private Members

		public virtual void SetTarget() {
		}

		public virtual void PointTowards(Vector2 target) {
			TurnTo(target, turretTurnSpeed, targetingError);
		}

		public override void Destroy() {
			Active = false;
		}

		public override void SetPosition(Vector2 position) {
			this.position = position;
		}

		/// <summary>
		/// Stores the offset with its X and Y swapped.
		/// </summary>
		public virtual void SetHost(GameObject host, Vector2 offset) {
			this.host = host;
			turretOffSet.X = offset.Y;
			turretOffSet.Y = offset.X;
		}

		//Sets the linear velocity of the GameObject.
		public override void SetLinearVelocity(Vector2 velocity) {
		}

		//Returns the position of the GameObject.
		public override Vector2 GetPosition() {
			return position;
		}

		public override void CollisionGroup(int collisionGroup) {
		}

		public override void ApplyForce(Vector2 force) {
		}

		public override bool Collide(Geom geometry1, Geom geometry2, ContactList contactList) {
			return true;
		}
		#endregion
	}
}
