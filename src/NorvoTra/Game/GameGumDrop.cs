/*
 * Models a collectible gum drop with a polygon physics body traced from its texture, a smoke trail
 * that runs only while it moves fast, and a link that can tether it to the player or the base.
 * Initialize resets all state so an instance can be reused. Update advances the link and timers
 * and handles death and unlinking. Collide decides per contact what the other object does to the
 * drop: linking, damage, harvest or smash effects. Collected and Destroy play their effects, then
 * call CleanDestroy, which disposes the body and geometry.
 */
using System;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using NorvoTra.System;

namespace NorvoTra.Game {
    class GameGumDrop : GameObject {

        protected Geom geom;
        protected GameLink link = new GameLink();
        /// <summary>
        /// Initialize resets this to the same value; CollisionGroup below writes the geometry's
        /// group directly without touching this field.
        /// </summary>
        protected int collisionGroup = 192820;
        private float scale = 1f;
        /// <summary>
        /// Copied into objectValue on each Initialize.
        /// </summary>
        protected int maxObjectValue = 100;
        /// <summary>
        /// While this timer is active, the geometry's collision response stays off, so a new drop
        /// passes through whatever it overlaps; Update switches response on when the timer first
        /// triggers.
        /// </summary>
        private TimePair collisionAvoidance = new TimePair( 250 );
        /// <summary>
        /// Gates the smash sound and particles in Collide, so they play only when this timer
        /// triggers and not on every contact.
        /// </summary>
        private TimePair smashTime = new TimePair( 1000 );
        protected GameEnemyManager gameEnemyManager = GameEnemyManager.Instance;
        protected GameTime gameTime;
        protected ContentManager content;
        protected PhysicsSimulator physicsSimulator;


        /// <summary>
        /// Set by Collide and cleared by Unlink; the IsLinked property reads link.Active instead.
        /// </summary>
        protected bool isLinked = false;
        protected bool isSmoking = false;
        protected bool isHarvested = false;
        /// <summary>
        /// A new trail emitter is created and registered with ParticleManager on every Initialize.
        /// </summary>
        private ParticleEmitter smokeParticleEmitter;

        private GumDropType gumDropType;
        public GumDropType GumDropType {
            get { return gumDropType; }
            set { gumDropType = value; }
        }

        public bool IsHarvested {
            get { return isHarvested; }
            set { this.isHarvested = value; }
        }

        public bool IsSmoking {
            get { return isSmoking; }
            set { this.isSmoking = value; }
        }

        public bool IsLinked {
            get { return link.Active; }
        }
  

        public override float GetRotation() {
            return base.body.Rotation;
        }

        /// <summary>
        /// Does nothing; the overload that takes a GumDropType does the setup.
        /// </summary>
        public override void Initialize( PhysicsSimulator physicsSimulator, ContentManager content ) {

        }

        /// <summary>
        /// Resets state, loads the texture for the size, builds the body from it and attaches a
        /// trail emitter. box must be loaded before CreateBodyandGeomWith2DTextureGeom, which reads
        /// its pixels.
        /// </summary>
        public void Initialize( PhysicsSimulator physicsSimulator, ContentManager content, GumDropType debrisType ) {
            this.content = content;
            this.physicsSimulator = physicsSimulator;
            gumDropType = debrisType;
            isLinked = isHarvested = false;
            this.collisionGroup = 192820;
            this.scale = 1f;
            objectValue = maxObjectValue;
            collisionAvoidance.Active = true;
            base.active = true;
            link.Initialize( physicsSimulator, content );
            switch (debrisType) {
                case GumDropType.Small:
                    this.box = content.Load<Texture2D>( "level/debrisSmall" );
                    // Larger sizes get more mass and more linear drag: 0.3 with 0.01 here, 0.5
                    // with 0.015 for Medium, 0.7 with 0.02 for Large.
                    CreateBodyandGeomWith2DTextureGeom( physicsSimulator, 0.3f );
                    base.body.LinearDragCoefficient = 0.01f;
                    this.Health = 190;
                    smokeParticleEmitter = ParticleManager.Instance.AddParticleEmitter( new ParticleEmitterTrail( this, Vector2.Zero, 250, TrailType.Smoke, Color.BurlyWood, 500 ) );
                    break;
                case GumDropType.Medium:
                    this.box = content.Load<Texture2D>( "level/debrisMedium" );
                    CreateBodyandGeomWith2DTextureGeom( physicsSimulator, 0.5f );
                    base.body.LinearDragCoefficient = 0.015f;
                    smokeParticleEmitter = ParticleManager.Instance.AddParticleEmitter( new ParticleEmitterTrail( this, Vector2.Zero, 250, TrailType.Smoke, Color.Purple, 500 ) );
                    this.Health = 150;
                    break;
                case GumDropType.Large:
                    this.box = content.Load<Texture2D>( "level/debrisLarge" );
                    CreateBodyandGeomWith2DTextureGeom( physicsSimulator, 0.7f );
                    base.body.LinearDragCoefficient = 0.02f;
                    Health = 130;
                    smokeParticleEmitter = ParticleManager.Instance.AddParticleEmitter( new ParticleEmitterTrail( this, Vector2.Zero, 250, TrailType.Smoke, Color.Yellow, 500 ) );
                    break;
            }
            // Starts the trail in step with isSmoking; Update sets it again every frame from the
            // drop's speed.
            smokeParticleEmitter.IsSpewing = isSmoking;
            smokeParticleEmitter.MaxLifeTime = 1500;
            smokeParticleEmitter.SpewInterval = 25;
            base.body.RotationalDragCoefficient = 1f;
            geom.RestitutionCoefficient = 1f;
            // Stays off until collisionAvoidance triggers in Update.
            geom.CollisionResponseEnabled = false;
            geom.Tag = this;
            // The handler goes on the geometry just created, so a reused instance gets one handler
            // per new geometry.
            geom.OnCollision += new Geom.CollisionEventHandler( this.Collide );
        }

        public void CreateBodyandGeomWith2DTextureGeom( PhysicsSimulator physicsSimulator, float mass ) {
            // Copies every texture pixel into an array so the polygon outline can be traced from
            // it; the same vertices then build both the body and the geometry.
            uint[] data = new uint[box.Width * box.Height];
            box.GetData<uint>( data );
            Vertices vertices = Vertices.CreatePolygon( data, box.Width, box.Height );
            this.body = BodyFactory.Instance.CreatePolygonBody( physicsSimulator, vertices, mass );
            this.geom = GeomFactory.Instance.CreatePolygonGeom( physicsSimulator, this.body, vertices, 0 );
        }

        public void RandomDirection(Random rand) {
            // Picks a whole degree from 0 to 359, moves the drop 30 times that direction vector
            // and sets its velocity to the direction times 200.
            float radian = MathHelper.ToRadians(rand.Next(0,360));
            Vector2 direction = base.GetVectorFromRadian(radian);
            base.body.Position += direction * 30;
            base.body.LinearVelocity = direction * 200;
        }

        public override void Draw( SpriteBatch spriteBatch ) {
            // Putting the origin at the texture's center makes rotation and placement pivot on the
            // body position.
            spriteBatch.Draw( box, body.Position, null, Color.White, body.Rotation, new Vector2( box.Width / 2, box.Height / 2 ), scale, SpriteEffects.None, 0 );
            link.Draw( spriteBatch  );
        }

        /// <summary>
        /// Order per frame: the link and timers advance first, then collision response is restored,
        /// death is flagged, the link is dropped if needed, and the trail is toggled.
        /// </summary>
        public override void Update( GameTime gameTime ) {
            this.gameTime = gameTime;
            link.Update( gameTime );
            smashTime.Update( gameTime );
            collisionAvoidance.Update( gameTime);

            if( collisionAvoidance.IsTriggered(true) ) {
                collisionAvoidance.Active = false;
                geom.CollisionResponseEnabled = true;
            } 

            // Health at or below zero only marks the drop inactive here; it makes no Destroy call.
            if (Health <= 0) {
                this.Active = false;
            }

            // Unlinks when the player is inactive, or when the player is not deployed while this
            // drop is linked.
            if ( !GamePlayer.Instance.Active || ( !GamePlayer.Instance.IsDeployed  && isLinked ) ) {
                this.Unlink();
            }

            // Smokes when either velocity component exceeds 100 in magnitude; for example (80,
            // -120) smokes, while (90, 90) does not.
            if( Math.Abs( body.LinearVelocity.X ) > 100 || Math.Abs( body.LinearVelocity.Y ) > 100 ) {
                isSmoking = true;
                smokeParticleEmitter.IsSpewing = true;
            }
            else {
                isSmoking = false;
                smokeParticleEmitter.IsSpewing = false;
            }
        }

        public override void CollisionGroup( int collisionGroup ) {
            geom.CollisionGroup = collisionGroup;
        }
        public override void SetPosition(Microsoft.Xna.Framework.Vector2 position) {
            body.Position = position;
        }

        public override void SetLinearVelocity( Vector2 velocity ) {
            body.LinearVelocity = velocity;
        }

        public override Vector2 GetPosition() {
            return body.Position;
        }

        public override void ApplyForce( Vector2 force ) {
            body.ApplyForce( force ); 
        }

        /// <summary>
        /// Spawns a burst colored by size and plays a collect sound, then removes the drop through
        /// CleanDestroy.
        /// </summary>
        public virtual void Collected() {
            switch( gumDropType ) {
                case GumDropType.Small:
                    ParticleManager.Instance.AddParticleExplosion( body.Position, ExplosionType.Sphere, 600, Color.Brown );
                    break;
                case GumDropType.Medium:
                    ParticleManager.Instance.AddParticleExplosion( body.Position, ExplosionType.Sphere, 600, Color.Blue );
                    break;
                case GumDropType.Large:
                    ParticleManager.Instance.AddParticleExplosion( body.Position, ExplosionType.Sphere, 600, Color.Yellow );
                    break;
            }
            AudioManager.Instance.Play( "GD_CollectGumDrop" );
            this.CleanDestroy();
        }

        public override void Destroy() {
            ParticleManager.Instance.AddParticleExplosion( body.Position, ExplosionType.Big, 600, Color.White );
            ParticleManager.Instance.AddParticleExplosion( body.Position, ExplosionType.SuperExplosion, 200, Color.White );
            AudioManager.Instance.Play( "GD_Explosion3" );
            if ( gumDropType == GumDropType.Medium || gumDropType == GumDropType.Large ) {
                // Medium and Large also trigger a gum drop explosion using the enum value minus
                // one; Small does not.
                GameGumDropManager.Instance.AddGumDropExplosion( body.Position, (int)gumDropType - 1 );
            }
            this.CleanDestroy();
        }

        public void CleanDestroy() {
            this.Active = false;
            isSmoking = false;
            Unlink();
            // Moves the body far outside play before disposing it and its geometry.
            body.Position = new Vector2( -10000f, -10000f );
            body.Dispose();
            geom.Dispose();
        }

        public void Unlink() {
            link.Unlink();
            isLinked = false;
        }

        /// <summary>
        /// Returning false makes the physics engine ignore this contact, and true lets it respond.
        /// Checks run in order and most return at their first match, so a tag is handled by the
        /// earliest test that fits; the BaseType tests match only direct subclasses.
        /// </summary>
        public override bool Collide( Geom geometry1, Geom geometry2, ContactList contactList ) {
            //If hit with a friendly bullet
            if ( geometry2.Tag == null ) {
                return true;
            }

            if ( geometry2.Tag.GetType() == typeof( GameBorder ) ) {
                return true;
            }


            if ( geometry2.Tag.GetType() == typeof( GameProjectileGumDropBullet ) ) {
                // A gum drop bullet links an unlinked drop to the player and is destroyed; against
                // a drop that is already linked, it passes through.
                if ( isLinked == false ) {
                    link.CreateConnection( this, GamePlayer.Instance, true, false );
                    isLinked = true;
                    ( (GameProjectileObject)geometry2.Tag ).Destroy();
                    return true;
                }
                return false;
            }
            if ( geometry2.Tag.GetType() == typeof( GameProjectileBaseGumDropBullet ) ) {
                // Same as the player case above, but tethers the drop to the base.
                if ( isLinked == false ) {
                    link.CreateConnection( this, GameBase.Instance, true, false );
                    isLinked = true;
                    ( (GameProjectileObject)geometry2.Tag ).Destroy();
                    return true;
                }
                return false;
            }

            //if hit with an enemy bullet
            if ( geometry2.Tag.GetType().BaseType == typeof( GameProjectileObjectEnemy ) ) {
                //If buddies with the player and the bullet turns red
                if ( ( (GameProjectileObjectEnemy)geometry2.Tag ).TurnCoat && isLinked == true ) {
                    // A turned enemy bullet passes through a linked drop without doing damage.
                    return false;
                }
                // Otherwise the enemy bullet's damage is subtracted and the contact stands.
                Health -= ((GameProjectileObject)geometry2.Tag).Damage;
                return true;
            }

            if ( geometry2.Tag.GetType().BaseType == typeof( GameProjectileObjectPlayer ) ) {
                // Player projectiles pass through linked drops and damage unlinked ones.
                if ( isLinked == true ) {
                    return false;
                }
                Health -= ((GameProjectileObject)geometry2.Tag).Damage;
                return true;
            }

            //if hit with a base grinder..... they made it home :)
            if (geometry2.Tag.GetType() == typeof(GameBaseGrinder)) {
                // isHarvested keeps repeated grinder contacts from paying out twice.
                if (isHarvested == false) {
                    // Worth is the enum's integer value, and linking adds 20% truncated to an int;
                    // for example, a value of 10 pays 12 and a value of 7 pays 8.
                    int worth = (int)gumDropType;
                    if ( isLinked ) {
                        worth = (int)( worth * 1.2f );
                        GameHUDManager.Instance.AddTextPopUp( body.Position, worth.ToString() + "(20% bonus)", Color.SkyBlue, 2000, 1.5f );
                    }
                    else {
                        GameHUDManager.Instance.AddTextPopUp( body.Position, worth.ToString(), Color.SkyBlue, 2000, 1.5f );
                    }
                    GamePlayer.Instance.AddDebrisCount( worth );
                    GameScoreManager.Instance.Score += worth;
                    isHarvested = true;
                    Collected();
                }
                return true;
            }

            //Hard collision with another gum drop or a power up.
            if ( geometry2.Tag.GetType() == typeof( GameGumDrop ) || geometry2.Tag.GetType().BaseType == typeof( GamePowerUp ) ) {

                // Only contacts deeper than 3 units count, and their depths are summed; for
                // example, separations of -5, -4 and -2 give an overlap of 9.
                float overLap = 0;
                foreach ( Contact contact in contactList ) {
                    if ( contact.Separation < -3 ) {
                        overLap += -contact.Separation;
                    }
                }

                // Damage is ten per unit of overlap, capped at 200: an overlap of 9 deals 90, and
                // an overlap of 25 deals 200.
                int collisionDamage = (int)MathHelper.Clamp( 10f * overLap, 0, 200 );
                Health -= collisionDamage;

                if ( smashTime.IsTriggered(true) ) {
                    // Above 100 damage, the hit adds camera shake, a smash sound and a missile
                    // burst at the other object; otherwise it shows only gray sparks.
                    if ( collisionDamage > 100 ) {
                        Camera.Instance.Shake( 200, 4 );
                        AudioManager.Instance.Play( "GD_Smash" );
                        ParticleManager.Instance.AddParticleExplosion( ((GameObject)geometry2.Tag ).GetPosition(), ExplosionType.Missile, 400, Color.White );
                    }
                    else {
                        ParticleManager.Instance.AddParticleExplosion(((GameObject)geometry2.Tag).GetPosition(), ExplosionType.Spark, 400, Color.Gray);
                    }
                }
            }

            // Gum drop and power-up hits fall through to here and end by returning true.
            if (geometry2.Tag.GetType() == typeof(GameBeam)) {
                GameBeam beam = (GameBeam)geometry2.Tag;
                if (beam.Beam == BeamType.BaseLaser || beam.Beam == BeamType.PowerUpLaser) {
                    Health -= beam.Damage;
                    return true;
                }

                if ( beam.Beam == BeamType.EnemyLaser ) {
                    // Enemy lasers pass through without doing damage.
                    return false;
                }

                if (isHarvested == false && beam.Beam == BeamType.EnemyDebrisCollector) {
                    Collected();
                    isHarvested = true;
                    // Credits the beam's host with a third of the worth by integer division; for
                    // example, 10 gives 3.
                    beam.Host.ObjectValue += (int)gumDropType / 3;
                }
            }
            return true;
        }
    }
}
