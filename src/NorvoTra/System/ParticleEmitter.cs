/*
 * Base for particle emitters that ride along with another game object. Each Update moves the
 * emitter to its host's position plus an offset turned by the host's rotation. It deactivates the
 * emitter when the host is missing or inactive, or when an optional lifetime runs out. Derived
 * emitters call this Update first, then use the shared spew fields (interval, particles per spew,
 * particle lifetime, colour, direction) to decide when and what to emit. The physics members are
 * empty because an emitter keeps only a position, so a host must be set before the first Update.
 */
using System;
using System.Linq;
using NorvoTra.Game;

using FarseerGames.FarseerPhysics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace NorvoTra.System
{
    /// <summary>
    /// This is a particle emitter class used by the particleManager class
    /// </summary>
    abstract class ParticleEmitter : GameObject
    {
        #region Methods

        /// <summary>
        /// Sets this emitter to follow a host
        /// </summary>
        /// <param name="host">This is the host object this emitter follows</param>
        /// <param name="offset">This is the offset the emitter follows the host by</param>
        public virtual void SetHost(GameObject host, Vector2 offset)
        {
            // The stored host is what keeps the emitter alive, because Update reads the host's
            // position and rotation every frame and shuts the emitter off without one.
            this.host = host;
            this.emitterOffSet = offset;
        }//enf of SetHost() method

        #region GameObject Virtuals

        /// <summary>
        /// Updates this emitter
        /// </summary>
        /// <param name="gameTime">Refrences the current game time</param>
        public override void Update(GameTime gameTime)
        {
            //Should this emitter be time limited
            if (this.isTimeLimited)
            {
                // The TimePair counts game time against MaxLifeTime, which is 2000 unless changed,
                // and it is consulted only while isTimeLimited is set.
                this.maxLifeTime.Update(gameTime);

                //Have we hit the time
                if (this.maxLifeTime.IsTriggered(true))
                {
                    //Destroy us
                    this.Active = false;
                }

            }//end of if condition determining if this emitter is time limited

            //Are we linked to a host
            if (this.host == null || ! this.host.Active)
            {
                //Is this a enemy host
                if (this.host != null && this.host.GetType().BaseType == typeof(GameEnemyObject))
                {
                    //If enemy is deployed destroy this object
                    if (((GameEnemyObject)this.host).IsDeployed)
                    {
                        // Returning here skips the position step below, so an emitter that has
                        // just been deactivated keeps the last position it computed.
                        this.Active = false; return;
                    }
                }//end of if condition determining if our host is and enemy

                //Destroy us
                this.Active = false; return;
                
            }
           
            //Grab the magnituted between the position and our origin
            float magnitude = Vector2.Distance(Vector2.Zero, this.emitterOffSet);

            //Calculate the host vector position normalized with the angle
            Vector2 normalizeRotatedPosition = RotateVectorByRadian(
                                                                   this.emitterOffSet,
                                                                   this.host.GetRotation()
                                                                   );

            //Is this a magnitude and rotation 
            if (normalizeRotatedPosition.X != 0.0f || normalizeRotatedPosition.Y != 0)
            {
                // Normalising a zero vector would divide by a zero length and produce NaN
                // components, so a zero offset is left alone and the emitter sits exactly on the
                // host.
                normalizeRotatedPosition.Normalize();
            }//end of if condition determining if we have a a valid normalized normalized position

            // Scaling the unit direction by the offset's own length keeps the emitter at a fixed
            // distance from the host, whatever length RotateVectorByRadian returns. For an offset
            // of (3, 4), the emitter stays 5 units from the host position, turned with the host's
            // rotation.
            this.position = this.host.GetPosition() + (normalizeRotatedPosition * magnitude);
            
            
        }//end of Update() method

        //A few of these virtucal methods are dummy/unused for this specfic interactive object

        /// <summary>
        /// Sets the linear velocity of this object
        /// </summary>
        /// <param name="velocity">References the velocity of this object</param>
        public override void SetLinearVelocity(Vector2 velocity)
        {

        }//end of setLinearVelocity() method

        /// <summary>
        /// Retrieves the position of this emitter
        /// </summary>
        public override Vector2 GetPosition()
        {
            // Returns the value computed in Update, or the one last set through SetPosition or
            // Position.
            return position;
        }//end of GetPosition() method

        /// <summary>
        /// Sets the collision group of this body
        /// </summary>
        /// <param name="collisionGroup">References the collision group being set</param>
        public override void CollisionGroup(int collisionGroup)
        {

        }//end of CollisionGroup() method

        /// <summary>
        /// This will apply a force to this body
        /// </summary>
        /// <param name="force">Refrences the force to apply</param>
        public override void ApplyForce(Vector2 force)
        {

        }//end of ApplyForce() method

        /// <summary>
        /// Handles the collision for the emitter
        /// </summary>
        /// <param name="geometry1">First geom</param>
        /// <param name="geometry2">Second geom</param>
        /// <param name="contactList">The given contact points</param>
        /// <returns></returns>
        public override bool Collide(FarseerGames.FarseerPhysics.Collisions.Geom geometry1, FarseerGames.FarseerPhysics.Collisions.Geom geometry2, FarseerGames.FarseerPhysics.Collisions.ContactList contactList)
        {
            // Always reports true, since the emitter has no geometry of its own to react with.
            return true;
        }//end of Collide() method

        /// <summary>
        /// Draws this emitter class
        /// </summary>
        /// <param name="spriteBatch">SpriteBatch reference for drawing</param>
        public override void Draw(SpriteBatch spriteBatch)
        {

        }//end of Draw() method

        /// <summary>
        /// Initializes this emitter
        /// </summary>
        /// <param name="physicsSimulator">Refrence to the physics simulator</param>
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
        }//end of Initialize() method

        /// <summary>
        /// Sets the position of this emitter
        /// </summary>
        /// <param name="position">References the current position of this emitter</param>
        public override void SetPosition(Vector2 position)
        {
            // While a host is active, the next Update overwrites this value with the host-relative
            // position.
            this.position = position;
        }//end of SetPosition(

        /// <summary>
        /// dummy destory method
        /// </summary>
        public override void Destroy()
        {
           
        }//end of Destroy()

        /// <summary>
        /// Get the rotation of this object
        /// </summary>
        /// <returns>Returns the current rotation of this EMITTER</returns>
        public override float GetRotation()
        {
            // Always zero, so any object that uses an emitter as its host sees no rotation.
            return 0;
        }//end of GetRotation() method

        #endregion

        #endregion

        #region Properties/Variables

        //Protected variables//
        //Field contains the spew interval and the current spew interval of a cloud
        protected int spewInterval = 250; 
        /// <summary>
        /// Derived emitters add elapsed milliseconds here and compare the total with spewInterval,
        /// which defaults to 250.
        /// </summary>
        protected int currentSpewInterval;

        //Field contains the current lifetime of this emitter
        protected int currentLifeTime;

        //Field contains the current particle count per each spew setting
        protected int particlePerSpew = 1;

        //Field contains the lifetime of each particle
        protected int particleLifeTime;

        //Field contains the current particle object
        protected Particle particleObject;

        //Field contains the current spewing position
        protected Vector2 spewTowards;

        //Field contains the current host if this emitter is following a host
        protected GameObject host;

        //Field contains the initial offset this emitter chooses to follow the host
        protected Vector2 emitterOffSet;

        //Field containing the current position
        protected Vector2 position = Vector2.Zero;

        //Field contains a boolean determing if this emitter is spewing
        protected bool isSpewing = true;

        //Field contains the max lifetime of this particle emitter and if this emitter is time limited
        protected bool isTimeLimited;
        /// <summary>
        /// The MaxLifeTime property reads and writes this pair's MaxTime directly, so the emitter
        /// keeps no separate copy of the limit.
        /// </summary>
        protected TimePair maxLifeTime = new TimePair(2000);

        //Field contains the alpha color or this sprite
        protected Color textureColor = Color.White;

        //Field contains thecurrent particle manage eref
        protected ParticleManager particleManager = ParticleManager.Instance;


        /// <summary>
        /// EmitterColor sets the color of this emitter
        /// </summary>
        public Color Color
        {
            set { this.textureColor = value; }
            get { return this.textureColor; }
        }//end of EmitterColor

        /// <summary>
        /// IsTimeLimited determines if this emitter is time limited
        /// </summary>
        public bool IsTimeLimited
        {
            // Must be true for maxLifeTime to be checked at all. Otherwise only losing the host
            // ends the emitter.
            set { this.isTimeLimited = value; }
            get { return this.isTimeLimited; }
        }//end of IsTimeLimited

        /// <summary>
        /// host is used for refrencing what this emitter is spawned at
        /// </summary>
        public GameObject Host
        {
            // Assigning the host here leaves emitterOffSet untouched, whereas SetHost writes both.
            set { this.host = value; }
            get { return this.host; }
        }//end of host

        /// <summary>
        /// emitterOffSet determines how far this emitter should spew from its host;
        /// </summary>
        public Vector2 EmitterOffSet
        {
            set { this.emitterOffSet = value; }
            get { return this.emitterOffSet; }
        }//end of emitterOffSet

        /// <summary>
        /// spewTowards determine which vector this spew is directed towards
        /// </summary>
        public Vector2 SpewTowards
        {
            set { this.spewTowards = value; }
            get { return this.spewTowards; }
        }//end of spewTowards

        /// <summary>
        /// Determines if this emitter is spewing
        /// </summary>
        public bool IsSpewing
        {
            set { this.isSpewing = value; }
            get { return this.isSpewing; }
        }

        /// <summary>
        /// Sets the position of this emitter
        /// </summary>
        public Vector2 Position
        {
            // Writes the same field as SetPosition, so the same rule applies: Update replaces it
            // while a host is active.
            set { this.position = value; }
            get { return this.position; }
        }//end of Position

        /// <summary>
        /// ParticlePerSpew determines the amount of particles per spewing cycle
        /// </summary>
        public int ParticlePerSpew
        {
            // Number of particles a derived emitter creates each time currentSpewInterval reaches
            // spewInterval. Defaults to 1.
            set { this.particlePerSpew = value; }
            get { return this.particlePerSpew; }
        }//end of ParticePerSpew

        /// <summary>
        /// ParticleLifeTime determines the lifetime of each spewed particle
        /// </summary>
        public int ParticleLifeTime
        {
            // Defaults to zero, and the base class never reads it itself.
            set { this.particleLifeTime = value; }
            get { return this.particleLifeTime; }
        }//end of ParticleSpewTime
  
        /// <summary>
        /// ParticeObject contains a particle of what the emitter is spewing
        /// </summary>
        public Particle ParticleObject
        {
            set { this.particleObject = value; }
            get { return this.particleObject; }
        }//end ParticleObject

        /// <summary>
        /// CurrentLifeTime determines the current time of this object
        /// </summary>
        public int CurrentLifeTime
        {
            // Only derived classes advance this counter; the base Update does not touch it.
            set { this.currentLifeTime = value; }
            get { return this.currentLifeTime; }
        }//end of CurrentLifeTime

        /// <summary>
        /// Max lifetime sets the lifetimer of this emitter if this emitter is time limited
        /// </summary>
        public int MaxLifeTime
        {
            // Forwards to the TimePair's MaxTime rather than to a field of its own.
            set { this.maxLifeTime.MaxTime = value; }
            get { return this.maxLifeTime.MaxTime; }
        }//end of MaxLifeTime

        /// <summary>
        /// SpewInterval determines the current interval between cycles to spew more particles
        /// </summary>
        public int SpewInterval
        {
            // Lower values spew more often. GameProjectileTrailBullet sets 20 against the 250
            // default.
            set { this.spewInterval = value; }
            get { return this.spewInterval; }
        }//end of SpewInterval

        #endregion

    }//end of ParticalEmitter() class
}//end of NorvoTra.System namespace
