using System;
using System.Collections.Generic;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Factories;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using NorvoTra.Framework;
using NorvoTra.System;

namespace NorvoTra.Game
{
    public abstract class GameEnemyObject : GameObject
    {
        protected Color textureColor = Color.White;
        protected ContentManager content;

        protected GameEnemyManager gameEnemyManager = GameEnemyManager.Instance;

        private TimePair warpInTime = new TimePair(1000);

        protected bool canFire = true;
        protected bool canMove = true;

        protected FarseerGames.FarseerPhysics.Collisions.Geom geom;


        protected int maxHealth;

        //used for warping, deploy time is how long it takes a turret to deploy
        protected bool isSmoking = false;
        int deployTime = 0;
        protected bool isDeploying = false;

        protected GameObject target;

        //used for warp in effect
        protected byte visibilityAlpha;
        protected float scale;

        protected float firingRange = 1500;
        protected int movementSpeed = 100;
        protected int distanceFromEnemy = 100;

        protected int maxEnemyHealth;

        //various values used for attempting to turn already created turrets
        protected float rotationRadians;
        protected float deltaRotation;
        protected float distance;

        protected FarseerGames.FarseerPhysics.PhysicsSimulator physicsSimulator;

        //variables to show link
		GameLink link=new GameLink();
        protected bool isLinked;

        //used for clash time pair
        private TimePair hitTime = new TimePair(100);
        private TimePair smashTime = new TimePair(1000);
        private GameObject enemy;
        private bool enemyHit;

        /// <summary>
        /// See if  object is linked
        /// </summary>
        public bool IsLinked
        {
            get { return link.Active; }
        }

        #region Properties

        /// <summary>
        /// Property used to get and set the max health
        /// </summary>
        public int MaxEnemyHealth
        {
            get { return maxEnemyHealth; }
            set { maxEnemyHealth = value; }
        }

        public GameObject Target
        {
            get { return target; }
            set { target = value; }
        }

        public bool CanMove
        {
            get { return canMove;}
            set { canMove=value;}
        }

        public bool CanFire
        {
            get { return canFire;}
            set { canFire=value;}
        }

        /// <summary>
        /// Property used to determine if deploying
        /// </summary>
        public bool IsDeploying
        {
            get { return isDeploying; }
            set { isDeploying = value; }
        }

        /// <summary>
        /// Sets or gets deployment time
        /// </summary>
        public int DeployTime
        {
            get { return deployTime; }
            set { deployTime = value; }
        }
        #endregion

        #region Overloaded methods
        /// <summary>
        /// Gets rotation for object
        /// </summary>
        /// <returns>Rotation of object</returns>
        public override float GetRotation()
        {
            return body.Rotation;
        }

        /// <summary>
        /// Set position of object
        /// </summary>
        /// <param name="position">Vector2 - position</param>
        public override void SetPosition(Vector2 position)
        {
            body.Position = position;
        }

        /// <summary>
        /// Set linear velocity of object
        /// </summary>
        /// <param name="velocity">Vector2 - velocity</param>
        public override void SetLinearVelocity(Vector2 velocity)
        {
            body.LinearVelocity = velocity;
        }

        /// <summary>
        /// Get position of object
        /// </summary>
        /// <returns>Vector2 -position</returns>
        public override Vector2 GetPosition()
        {
            return body.Position;
        }

        /// <summary>
        /// Used to move turret faster then it is moving physically
        /// Note: Most enemies dont call this beyond the base logic check
        /// </summary>
        /// <param name="force">Vector2 - Force</param>
        public override void ApplyForce(Vector2 force)
        {
            //only apply force if can move
            if(canMove == true)
                body.ApplyForce(force);
            
        }

        /// <summary>
        /// Gets or sets health
        /// </summary>
        public override int Health
        {
            get
            {
                return health;
            }
            set
            {
                if (health > value)
                    EnemyHit();

                health = value;
            }
        }

        /// <summary>
        /// Method used to set collision group
        /// </summary>
        /// <param name="collisionGroup">int - collisionGroup</param>
        public override void CollisionGroup(int collisionGroup)
        {
            geom.CollisionGroup = collisionGroup;
        }

        #endregion

        /// <summary>
        /// Initialize method for enemy object
        /// </summary>
        /// <param name="physicsSimulator"></param>
        /// <param name="content"></param>
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            //hold so warp in can be used
            this.physicsSimulator = physicsSimulator;

            if(body != null)
                body.Enabled = false;

            if (geom != null)
                geom.CollisionEnabled = false;

            maxEnemyHealth = Health;

            link.Initialize(physicsSimulator, content);
        }

        /// <summary>
        /// Dynamically set enemies health
        /// </summary>
        /// <param name="multiplier">Multiplier to use</param>
        public virtual void SetEnemyHealthMultiplier(float multiplier)
        {
            health = (int)(health * multiplier);
            maxHealth = (int)(maxHealth * multiplier);
        }
        /// <summary>
        /// Method to avoid enemies
        /// </summary>
        protected virtual void AvoidEnemies()
        {
            enemy = gameEnemyManager.FindNearestEnemy(body.Position, this, out distance);

            if (enemy != null)
            {
                if (distance < distanceFromEnemy)
                {
                    rotationRadians = (float)GetRadianBetween2Vectors(body.Position, enemy.GetPosition());
                    ApplyForce(GetVectorFromRadian(rotationRadians) * -movementSpeed);
                }
            }
        }

        protected void Enable()
        {
            body.Enabled = true;
            geom.CollisionEnabled = true;
            isDeployed = true;
            visibilityAlpha = 255;
            scale = 1.0f;
        }

        /// <summary>
        /// Method to update the warp in effect
        /// </summary>
        /// <param name="deltaTime">Current game time</param>
        public virtual void WarpInUpdate(GameTime gameTime)
        {
            if (isDeploying == true && IsDeployed == false)
            {
                //update time
                warpInTime.Update(gameTime);

                scale = (float)Math.Sin(gameTime.TotalGameTime.TotalSeconds * 6);
                visibilityAlpha += 2;

                //see if deployed
                if (warpInTime.IsTriggered(true))
                {
                    //create body
                    if (body != null)
                    {
                        Enable();
                    }
                    ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Warp, 500, Color.White);
                }
            }
        }

        //used to create the body and geom for an enemy object
        public virtual void CreateBodyandGeomWith2DTextureGeom(PhysicsSimulator physicsSimulator, float mass)
        {
            //get texture data
            uint[] data = new uint[box.Width * box.Height];
            box.GetData(data);

            //set vertices of geom to data
            Vertices objectVertices = Vertices.CreatePolygon(data, box.Width, box.Height);

            //associated box with bullet
            body = BodyFactory.Instance.CreatePolygonBody(physicsSimulator, objectVertices, mass);

            //set geom
            geom = GeomFactory.Instance.CreatePolygonGeom(physicsSimulator, body, objectVertices, 0);
        }

        /// <summary>
        /// Method used to turn to object to face an object
        /// </summary>
        public virtual void TurnTo(Vector2 target,float turnSpeed)
        {
                        //find where target is
            rotationRadians = (float)GetRadianBetween2Vectors(body.Position, target);

            //get net delta radiance
            deltaRotation = MathHelper.WrapAngle(rotationRadians - body.Rotation);
            
            //turn towards target- compliant with FarseerPhysics
            body.Rotation += MathHelper.Clamp(deltaRotation, -MathHelper.ToRadians(turnSpeed), MathHelper.ToRadians(turnSpeed));
        }   

        //used to deploy turret in warp effect
        public virtual void Deploy()
        {
            if (isDeploying == false)
            {
                isDeploying = true;
                ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Warp, 1000, Color.White);
            }
        }

        /// <summary>
        /// Draws enemy object
        /// </summary>
        /// <param name="spriteBatch"></param>
        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(box, body.Position, null, textureColor, body.Rotation, new Vector2(box.Width / 2, box.Height / 2), scale, SpriteEffects.None, 0f);

            //draw link
            if (isLinked)
                link.Draw(spriteBatch);


        }
        
        /// <summary>
        /// Method called by external objects to add hit time
        /// </summary>
        protected void EnemyHit()
        {
            enemyHit = true;
        }

        /// <summary>
        /// Method that processed all collisions using hit time logic
        /// </summary>
        /// <param name="gameTime">Game time</param>
        protected void ProcessGettingHit(GameTime gameTime)
        {
            //process smash time
            smashTime.Update(gameTime);

            //see if enemy is hit, if so process timer to slow down kills
            if (enemyHit)
            {
                hitTime.Update(gameTime);
                textureColor = Color.CornflowerBlue;
                
                if (hitTime.IsTriggered(true))
                {
                    textureColor = Color.White;
                    enemyHit = false;
                }
            }
        } 


        /// <summary>
        /// Updates enemy object
        /// </summary>
        /// <param name="gameTime">GameTime</param>
		public override void Update(GameTime gameTime)
		{
			//see if dead and destroy
			if(Health<=0)
			{
				Destroy();
				return;
			}
			
            //update link
			link.Update(gameTime);

            ProcessGettingHit(gameTime);

            textureColor = new Color(textureColor.R, textureColor.G, textureColor.B, visibilityAlpha);

			
			if(GamePlayer.Instance.Active==false || GamePlayer.Instance.IsDeployed==false && isLinked==true)
				Unlink();
		}

        public virtual void DestroyEffects()
        {
            AudioManager.Instance.Play("GD_Explosion4");
            //cool effects
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Enemy, 600, Color.White);
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.SuperExplosion, 400, Color.White);
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Sphere, 800, Color.White);
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Dust, 1500, Color.White);
            Camera.Instance.Shake(500, 4);
            GameGumDropManager.Instance.AddGumDropExplosion(body.Position, objectValue);
        }
		
        /// <summary>
        /// Destroy method called when object is hit often by outside objects
        /// </summary>
		public override void Destroy()
		{
            //calculate value with link bonus
            string message = "";
            int points = 0;
            //develop score popup
            if (isLinked)
            {
                points = (int)(objectValue * 10 * 1.2f);
                message = points.ToString() + "(20% bonus)";                    
            }
            else
            {
                points = objectValue * 10;
                message = points.ToString();
            }

            //set score
            GameScoreManager.Instance.Score += points;

            GameHUDManager.Instance.AddTextPopUp(body.Position, message, Color.Gold, 1500, 1.5f);                

            DestroyEffects();

            CleanDestroy();
        }

        /// <summary>
        /// cleans and destoyes object for collision and for delayed door use latter
        /// </summary>
        public virtual void CleanDestroy()
        {
            Active = false;
            body.Enabled = false;
            body.Dispose();
            geom.Dispose();
        }

        /// <summary>
        /// Unlink all link chains attached to this object
        /// </summary>
        public void Unlink()
        {
            link.Unlink();
            isLinked = false;
        }

        protected virtual void LinkEffects()
        {
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Ring, 200, Color.White);
        }
        /// <summary>
        /// Over written Geom collide method for enemy objects.
        /// Takes damage for non player projectiles
        /// </summary>
        /// <param name="geometry1">Geometry of this element</param>
        /// <param name="geometry2">Geometry of other element</param>
        /// <param name="contactList">List of all contact points</param>
        /// <returns>True/False</returns>
        public override bool Collide(FarseerGames.FarseerPhysics.Collisions.Geom geometry1, FarseerGames.FarseerPhysics.Collisions.Geom geometry2, FarseerGames.FarseerPhysics.Collisions.ContactList contactList)
        {
            if (geometry2.Tag.GetType() == typeof(GameField) || geometry2.Tag.GetType().BaseType == typeof(GameTurret))
            {
                return false;
            }
            else if (geometry2.Tag.GetType() == typeof(GameProjectileGumDropBullet))
            {
                if (isLinked == false)
                {
                    isLinked = true;

                    //attach turrzt to player
                    link.CreateConnection(this, GamePlayer.Instance, false, false);
                    LinkEffects();
                }
                else
                    return false;
            }
            else if (geometry2.Tag.GetType() == typeof(GameProjectileBaseGumDropBullet))
            {
                if (isLinked == false)
                {
                    isLinked = true;

                    //attach turret to base
                    link.CreateConnection(this, GameBase.Instance, false, false, 50, 20);
                }
                else
                    return false;
            }
            else if (geometry2.Tag.GetType() == typeof(GameBaseGrinder))
            {
                //process impact relative so snows can be smashed
                float totalImpact = 0;
                foreach (Contact contact in contactList)
                {
                    if (contact.Separation < -0.5f)
                    {
                        totalImpact += -contact.Separation;                        
                    }
                }
                //take damage: increase or decrease as needed
                Health -= (int)(20 * totalImpact);
                return true;
            }
            else if ( geometry2.Tag.GetType() == typeof(GameGumDrop) || geometry2.Tag.GetType().BaseType == typeof(GamePowerUp))
            {
                //process impact relative so snows can be smashed
                float totalImpact = 0;
                foreach (Contact contact in contactList)
                {
                    if (contact.Separation < -1.5f)
                    {
                        totalImpact += -contact.Separation;                        
                    }
                }

                //provide damage to snow
                ((GameObject)geometry2.Tag).Health -= (int)(1 * totalImpact);

                //damage reflect to enemy
                int totalDamage = (int)MathHelper.Clamp(80 * totalImpact, 0, 500);
                Health -= totalDamage;



                if (smashTime.IsTriggered(true))
                {
                    if (totalDamage > 100)
                    {
                        GameScoreManager.Instance.Score += 200;
                        GameHUDManager.Instance.AddTextPopUp(((GameObject)geometry2.Tag).GetPosition(), "Smash Attack", Color.Gold, 1500, 1.5f);                

                            NorvoTra.System.Camera.Instance.Shake(200, 4);
                        AudioManager.Instance.Play("GD_SmashBig");

                        ParticleManager.Instance.AddParticleExplosion(((GameObject)geometry2.Tag).GetPosition(), ExplosionType.SuperExplosion, 200, Color.White);
                        ParticleManager.Instance.AddParticleExplosion(((GameObject)geometry2.Tag).GetPosition(), ExplosionType.Missile, 400, Color.White);
                    }
                    else
                    {
                        AudioManager.Instance.Play("GD_Smash");
                        ParticleManager.Instance.AddParticleExplosion(((GameObject)geometry2.Tag).GetPosition(), ExplosionType.Missile, 400, Color.White);
                    }
                }
            }
            else
            {
                if (geometry2.Tag.GetType().BaseType == typeof(GameProjectileObjectPlayer))
                {
                    if (isLinked)
                    {
                        Health -= (int)(((GameObject)geometry2.Tag).Damage * 1.1f);
                    }
                    else
                    {

                        Health -= ((GameObject)geometry2.Tag).Damage;
                    }
                    return true;
                }
                else if (geometry2.Tag.GetType().BaseType == typeof(GameProjectileObjectEnemy))
                {
                    if (((GameProjectileObjectEnemy)geometry2.Tag).TurnCoat == true)
                    {
                        return true;
                    }
                    else
                        return false;
                }
                else if (geometry2.Tag.GetType().BaseType == typeof(GameEnemyObject))
                {
                    return false;
                }
            }

            //normal return
            return true;
        }
    }
}
