using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using NorvoTra.System;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Mathematics;


namespace NorvoTra.Game
{
    /// <summary>
    /// The game beam is a generic class that represents a raygun drawn from 1 game object instance to another
    /// </summary>
    class GameBeam : GameObject
    {
        protected GameEnemyManager gameEnemyManager = GameEnemyManager.Instance;

        protected Geom geom;

        // Type of raygun, passed from the gameobject which controls items that are colliding
        private BeamType beam;

        public GameObject Host
        {
            get { return host; }
            set { host = value; }
        }
        private GameObject host;


        /// <summary>
        /// Type of this beam
        /// </summary>
        public BeamType Beam
        {
            get { return beam; }
            set { beam = value; }
        }

        /// <summary>
        /// Enable collisions when active
        /// </summary>
        public override bool Active
        {
            get
            {
                return base.Active;
            }
            set
            {
                base.Active = value;
                geom.CollisionEnabled = value;
                body.Enabled = value;
            }
        }




        /// <summary>
        /// Returns the Beam Object Width (Range)
        /// </summary>
        public float Range
        {
            get
            {
                return (float)box.Width;
            }

        }

        /// <summary>
        /// Returns the rotation of the beam body
        /// </summary>
        /// <returns></returns>
        public override float GetRotation()
        {
            return body.Rotation;
        }

        /// <summary>
        /// Applies a force to the beam body
        /// </summary>
        /// <param name="force">Force to apply</param>
        public override void ApplyForce(Vector2 force)
        {
            body.ApplyForce(force);
        }







        private ContentManager content;

        private TimePair damageTicker = new TimePair(300);


        /// <summary>
        /// Required method for retrieving collision information
        /// </summary>
        /// <param name="geometry1">The beam geometry</param>
        /// <param name="geometry2">The geometry being hit</param>
        /// <param name="contactList">Contacts of the collision</param>
        /// <returns></returns>
        public override bool Collide(Geom geometry1, Geom geometry2, ContactList contactList)
        {
            // If we have a projectile that's a regular size, we want it to be destroyed regardless of gumdrop value
            if (geometry2.Tag != null) { if ((beam == BeamType.BaseLaser || beam == BeamType.PowerUpLaser) 
                && geometry2.Tag.GetType().BaseType == typeof(GameProjectileObjectEnemy)) 
            {
                if (damageTicker.IsTriggered(true) && !((GameProjectileObjectEnemy)geometry2.Tag).TurnCoat)
                {
                    // Destroy the enemy projectile, but don't turn gumdrop value 0
                    ((GameProjectileObjectEnemy)geometry2.Tag).Explode();
                }
            } }

            if (geometry2.Tag != null) { if ((beam == BeamType.BaseLaser || beam == BeamType.PowerUpLaser) && geometry2.Tag.GetType().BaseType == typeof(GameEnemyObject))
            {
                if (damageTicker.IsTriggered(true))
                {
                    // Reduce health of the enemy being hit
                    ((GameEnemyObject)geometry2.Tag).Health = ((GameEnemyObject)geometry2.Tag).Health - Damage;

                }
            } }

            // If we have a enemy laser colliding with a player projectile, destroy it
            if (geometry2.Tag != null && beam == BeamType.EnemyLaser && geometry2.Tag.GetType().BaseType == typeof(GameProjectileObjectPlayer))
            {
                // Destroy the player projectile
                ((GameProjectileObjectPlayer)geometry2.Tag).Explode();
            }
            // If we have a enemy laser colliding with anything else, hurt it where allowed
            else if (geometry2.Tag != null && beam == BeamType.EnemyLaser)
            {
                // Only allow gumdrops, powerups, base, and player to be hurt
                if (((geometry2.Tag.GetType() == typeof(GameGumDrop)) || 
                    (geometry2.Tag.GetType().BaseType == typeof(GamePowerUp))
                    || (geometry2.Tag.GetType() == typeof(GameBase)) || (geometry2.Tag.GetType() == typeof(GamePlayer))) 
                    && damageTicker.IsTriggered(true))
                {
                    // Reduce health of whatever item is being passed
                    ((GameObject)geometry2.Tag).Health = ((GameObject)geometry2.Tag).Health - Damage;
                }
            }
            // If we have an area repulsion beam, push away gumdrops and enemies
            else if (geometry2.Tag != null && beam == BeamType.BaseDebrisCollector)
            {
                if (((geometry2.Tag.GetType() == typeof(GameGumDrop)) || (geometry2.Tag.GetType().BaseType == typeof(GameEnemyObject))))
                {
                    // Determine direction we want to push them in; raygun-collecting ray is relative to its origin which is inverted from the player, so we need to calculate our own vector here
                    Vector2 movementVector = ((GameObject)geometry2.Tag).GetPosition() - GetRealPosition();
                    if (movementVector != Vector2.Zero)
                    {
                        movementVector.Normalize();
                    }
                    movementVector *= 800;
                    ((GameObject)geometry2.Tag).ApplyForce(movementVector);
                }
                return false; // allow items to pass through
            }

            return true; // continue the collision, and return the contacts in the contactList
        }

        public override void CollisionGroup(int collisionGroup)
        {
            // Here we want to assign collidsion the specified group passed
            geom.CollisionGroup = collisionGroup;
        }



        // The beam reports no position of its own; see GetRealPosition
        public override Vector2 GetPosition() { return Vector2.Zero; }

        // Not used by beams, but must be reimplemented to override abstract method
        public override void SetLinearVelocity(Vector2 velocity) { }


        public Vector2 GetRealPosition()
        {
            Vector2 dummyBeamOriginVector = GetVectorFromRadian(body.Rotation);
            dummyBeamOriginVector *= -box.Width / 2;
            return body.Position - (dummyBeamOriginVector * 2);
        }

        // We need to update our x, y origin to match that of our host, whether it's a base or a player
        public override void SetPosition(Vector2 position)
        {
            // Determine how far we need to extend our ray to connect to the base/player
            Vector2 dummyBeamOriginVector = GetVectorFromRadian(body.Rotation);
            dummyBeamOriginVector *= box.Width / 2;

            // Set the beam transparently to the origin, which should be base/player
            body.Position = position + dummyBeamOriginVector;
        }

        /// <summary>
        /// Sets the rotation lock for our current beam
        /// </summary>
        /// <param name="radian">Rotation of beam</param>
        public void SetRotation(float radian)
        {
            body.Rotation = radian;
        }


        public override void Destroy()
        {
            Active = false;
            geom.Dispose();
            body.Dispose();
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(box, body.Position, null, Color.White, body.Rotation,
                            new Vector2(box.Width / 2, box.Height / 2), 1.0f, SpriteEffects.None, 0);
        }

        private void CreateBodyandGeomWith2DTextureGeom(PhysicsSimulator physicsSimulator)
        {
            // Create an array to hold the data from the texture
            uint[] data = new uint[box.Width * box.Height];

            // Transfer the texture data to the array
            box.GetData(data);

            // Find the vertices that makes up the outline of the shape in the texture
            Vertices textureVertices = FarseerGames.FarseerPhysics.Collisions.Vertices.CreatePolygon(data, box.Width, box.Height);

            // Create a body
            body = BodyFactory.Instance.CreatePolygonBody(physicsSimulator, textureVertices, 1);

            // Create the geometry for the body
            geom = GeomFactory.Instance.CreatePolygonGeom(physicsSimulator, body, textureVertices, 0);
        }

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {

        }

        /// <summary>
        /// Classic initialize method called by gameEnemyObject to create its beam object
        /// </summary>
        /// <param name="physicsSimulator">The physics simulator for ownership and destruction</param>
        public void Initialize(PhysicsSimulator physicsSimulator, ContentManager content, BeamType beam)
        {
            this.content = content;
            this.beam = beam;

            switch (beam)
            {
                case BeamType.BaseDebrisCollector:
                    box = content.Load<Texture2D>("Projectiles/debrisbeamBase");
                    Damage = 10;
                    break;
                case BeamType.BaseLaser:
                    box = content.Load<Texture2D>("Projectiles/saber");
                    break;
                case BeamType.PowerUpLaser:
                    box = content.Load<Texture2D>("Projectiles/saber");
                    Damage = 50;
                    break;
                case BeamType.PlayerDebrisCollector:
                    box = content.Load<Texture2D>("Projectiles/debrisbeamPlayer");
                    Damage = 10;
                    break;
                case BeamType.EnemyDebrisCollector:
                    box = content.Load<Texture2D>("Projectiles/debrisbeamPlayer");
                    Damage = 10;
                    break;
                case BeamType.EnemyLaser:
                    box = content.Load<Texture2D>("Projectiles/saberEnemy");
                    Damage = 10;
                    break;

            }

            CreateBodyandGeomWith2DTextureGeom(physicsSimulator);
            body.IgnoreGravity = true;
            geom.CollisionResponseEnabled = true;
            geom.Tag = this;
            geom.IsSensor = true; // allaws for "spooky mode", so we can pass over gumdrops without colliding

            geom.OnCollision += new Geom.CollisionEventHandler(Collide);
        }

        public override void Update(GameTime gameTime)
        {
            // Advance the damage ticker
            damageTicker.Update(gameTime);
        }


    }
}
