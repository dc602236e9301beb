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
    /// <summary>
    /// Projectile game object that works for player and enemy projectiles
    /// </summary>
	class GameProjectileObject:GameObject
    {
        protected ContentManager content;

		protected GameEnemyManager gameEnemyManager = GameEnemyManager.Instance;
		protected Vector2 constantforce;
		protected int radius=9;
		protected int edge=6;
		protected int speed=100;
		protected Geom geom;
		protected int collisionGroup;
		protected bool deployed;
        protected Color textureColor = Color.White;
		
        //used for checking link
		protected GameLink link=new GameLink();

        /// <summary>
        /// Destroys the link between this object and its parent
        /// </summary>
        public void Unlink()
        {
            link.Unlink();
        }

        /// <summary>
        /// Sees if object is linked to its parent
        /// </summary>
        public bool IsLinked
        {
            get { return link.Active; }
        }

        /// <summary>
        /// Chanages the mass of the projectile
        /// </summary>
        public float Mass
        {
            get { return body.Mass; }
            set { body.Mass = value; }
        }

        /// <summary>
        /// Used to boost projectile damage by some multiplier
        /// </summary>
        /// <param name="multiplier">Multiplier of damage</param>
        public void SetProjectileMultiplier(float multiplier)
        {
            //create a boost for ach projectile
            damage = (int)(damage * multiplier);
        }

        /// <summary>
        /// Default overloaded initialize method for projectiles
        /// </summary>
        /// <param name="physicsSimulator">Physics Simulator</param>
        /// <param name="content">Content Manager</param>
        public override void Initialize(PhysicsSimulator physicsSimulator,ContentManager content)
        {
            //call link object
            link.Initialize(physicsSimulator, content);
        }

		//default collide method for projectile
		public override bool Collide(Geom geometry1,Geom geometry2,ContactList contactList)
		{
			return false;	
		}

        /// <summary>
        /// Default loader for body characteristics
        /// </summary>
        /// <param name="texturePath">Texture path for object</param>
        /// <param name="physicsSimulator">Physics simulator</param>
        /// <param name="content">Content manager</param>
        protected virtual void LoadBodyGeomAndContent(string texturePath, PhysicsSimulator physicsSimulator, ContentManager content)
        {
            if (deployed)
            {
                Active = true;
                body.Enabled = true;
                geom.CollisionEnabled = true;
                return;
            }
            else
            {
                deployed = true;
            }

            this.content = content;

            //associated box with bullet
            body = BodyFactory.Instance.CreateCircleBody(physicsSimulator, radius, .1f);
            body.IgnoreGravity = true;
            geom = GeomFactory.Instance.CreateCircleGeom(physicsSimulator, body,radius,edge);
            geom.CollisionResponseEnabled = true;
            geom.Tag = this;
            geom.CollisionGroup = collisionGroup;

            //add collision point
            geom.OnCollision += Collide;
            box = content.Load<Texture2D>(texturePath);
        }

        /// <summary>
        /// Fire player projectile towards the target
        /// </summary>
        /// <param name="target">target to fire towards</param>
        public virtual void FireTowards(Vector2 target)
		{
			float radians;
			radians=(float)GetRadianBetween2Vectors(body.Position,target);
			
			//set rotation
			body.Rotation=radians;
			constantforce=GetVectorFromRadian(radians)*speed;
			
			body.Position+=GetVectorFromRadian(radians);
			body.LinearVelocity=constantforce;
		}

        /// <summary>
        /// Explode projectile
        /// </summary>
        public virtual void Explode()
        {
            Destroy();
        }
		
        /// <summary>
        /// Updates Object
        /// </summary>
        /// <param name="gameTime">Game time</param>
        public override void Update(GameTime gameTime)
        {
            link.Update(gameTime);
        }

        /// <summary>
        /// Draws object
        /// </summary>
        /// <param name="spriteBatch">SpriteBatch</param>
        public override void Draw(SpriteBatch spriteBatch)
        {
            if (Active)
            {
                spriteBatch.Draw(box, body.Position, null, textureColor, body.Rotation, new Vector2(box.Width / 2, box.Height / 2), 1.0f, SpriteEffects.None, 0f);
                link.Draw(spriteBatch);
            }
        }

        /// <summary>
        /// Gets the rotation of the object
        /// </summary>
        /// <returns></returns>
        public override float GetRotation()
        {
            return body.Rotation;
        }
		
        /// <summary>
        /// Sets collision group for object
        /// </summary>
        /// <param name="collisionGroup">Set collision group</param>
        public override void CollisionGroup(int collisionGroup)
        {
            this.collisionGroup = collisionGroup;
        }

        /// <summary>
        /// Destroy object
        /// </summary>
		public override void Destroy()
		{
			Active=false;
			
			//move projectiles off screen
			body.Position=new Vector2(-20000,-20000);
			body.ResetDynamics();
			body.Enabled=false;
			geom.CollisionEnabled=false;
			link.Unlink();
		}
		
        /// <summary>
        /// Set position
        /// </summary>
        /// <param name="position">Vector2 - position</param>
        public override void SetPosition(Vector2 position)
        {
            body.Position = position;
        }

        /// <summary>
        /// Get position
        /// </summary>
        /// <returns>Vector2 - position</returns>
        public override Vector2 GetPosition()
        {
            return body.Position;
        }

        /// <summary>
        /// Sets linear velocity
        /// </summary>
        /// <param name="velocity">Vector2 - velocity</param>
        public override void SetLinearVelocity(Vector2 velocity)
        {
            body.LinearVelocity = velocity;
        }

        /// <summary>
        /// Applies force to game object
        /// </summary>
        /// <param name="force">Vector2 - force</param>
        public override void ApplyForce(Vector2 force)
        {
            body.ApplyForce(force);
        }		
    }
}
