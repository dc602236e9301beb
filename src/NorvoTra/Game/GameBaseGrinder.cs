/*
 * Spinning physics hazard whose collision shape is traced from its texture. Initialize loads the
 * sprite, turns its pixels into a polygon body and geometry of mass 10, and tags the geometry with
 * this object so collision handlers can identify it. Each Update forces a fixed angular velocity
 * whose sign follows GrindLeft, and Collide decides which objects it physically pushes against.
 * ConntecToBody pins it to another body with a revolute joint. Destroy plays three particle bursts
 * and then calls CleanDestroy, which disables the body and disposes the physics objects.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Collisions.Filters;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Factories;
using NorvoTra.System;

namespace NorvoTra.Game
{
    public class GameBaseGrinder : GameObject
    {
        protected ContentManager content;
        protected Geom geom;
        /// <summary>
        /// Tint used by Draw; Update rewrites its alpha from visibilityAlpha every frame.
        /// </summary>
        protected Color textureColor = Color.White;
        protected byte visibilityAlpha = 255;

        protected float rotationRadians;
        protected float deltaRotation;
        protected float distance;

        /// <summary>
        /// Affects drawing only; the physics polygon is traced from the unscaled texture.
        /// </summary>
        protected float scale = 1.0f;

        private bool grindLeft = true;

        protected PhysicsSimulator physicsSimulator;
        
        public bool GrindLeft
        {
            get { return grindLeft; }
            set { grindLeft = value; }
        }

        public float Scale
        {
            get { return scale; }
            set { scale = value; }
        }

        #region overload methods

        public override float GetRotation()
        {
            return body.Rotation;
        }
        public override void SetPosition(Vector2 position)
        {
            body.Position = position;
        }
        public override void SetLinearVelocity(Vector2 velocity)
        {
            body.LinearVelocity = velocity;
        }
        public override Vector2 GetPosition()
        {
            return body.Position;
        }
        public override void CollisionGroup(int collisionGroup)
        {
            geom.CollisionGroup = collisionGroup;
        }
        public override void ApplyForce(Vector2 force)
        {
            body.ApplyForce(force);
        }
       
        public override int Health
        {
            get { return health; }
            set { health = value; }
        }


        #endregion
        /// <summary>
        /// Initializes our entity.
        /// </summary>
        /// <param name="physicsSimulator">The physics simulor from the game.</param>
        /// <param name="content">Our content manager, used to load textures and such like.</param>
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.physicsSimulator = physicsSimulator;
            this.content = content;
            // The texture must be loaded before the body is created, because the collision polygon
            // is traced from its pixels.
            box = content.Load<Texture2D>("player/grinder");
            CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 10.0f);
            body.Position = Vector2.Zero;
            body.LinearDragCoefficient = 1.0f;
            geom.CollisionResponseEnabled = true;
            // Tagging the geometry with this object lets collision handlers on either side inspect
            // the other object's type.
            geom.Tag = this;
            this.geom.OnCollision += new FarseerGames.FarseerPhysics.Collisions.Geom.CollisionEventHandler(Collide);
        }

        public virtual void CreateBodyandGeomWith2DTextureGeom(PhysicsSimulator physicsSimulator, float mass)
        {
            // One uint per texel, row by row, so the array length is Width * Height;
            // Vertices.CreatePolygon then traces the outline from this data.
            uint[] data = new uint[box.Width * box.Height];
            this.box.GetData<uint>(data);

            FarseerGames.FarseerPhysics.Collisions.Vertices verts = Vertices.CreatePolygon(data, box.Width, box.Height);

            body = BodyFactory.Instance.CreatePolygonBody(physicsSimulator, verts, mass);
            geom = GeomFactory.Instance.CreatePolygonGeom(physicsSimulator, body, verts, 0.0f);
        }

        public virtual void TurnTo(Vector2 target, float turnSpeed)
        {
            rotationRadians = (float)GetRadianBetween2Vectors(body.Position, target);
            deltaRotation = MathHelper.WrapAngle(rotationRadians - body.Rotation);
            // Turns toward the target by at most turnSpeed degrees per call. The difference is
            // first wrapped into -pi to pi so the turn takes the short way. Example: rotation 0,
            // target angle 1 radian and turnSpeed 5 give a step of about 0.087 radians.
            body.Rotation = body.Rotation + MathHelper.Clamp(deltaRotation, -MathHelper.ToRadians(turnSpeed), MathHelper.ToRadians(turnSpeed));
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The origin is the texture centre, so the body position marks the sprite's centre.
            spriteBatch.Draw(box, body.Position, null, textureColor, body.Rotation, new Vector2(box.Width / 2, box.Height / 2), scale, SpriteEffects.None, 0.0f);
        }

        public override void Update(GameTime gameTime)
        {
            textureColor = new Color(textureColor.R, textureColor.G, textureColor.B, visibilityAlpha);

            // Angular velocity is set every frame, so the spin stays at magnitude 4 in the chosen
            // direction whatever happened between updates.
            if (grindLeft)
            {
                body.AngularVelocity = -4f;
            }
            else
            {
                body.AngularVelocity = 4f;
            }
        }

        public override void Destroy()
        {
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Enemy, 600, Color.White);
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.SuperExplosion, 400, Color.White);
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Sphere, 800, Color.White);
            CleanDestroy();
        }

        public virtual void CleanDestroy()
        {
            // Active is cleared so owners can tell the object is finished, and the body is
            // disabled before it and its geometry are disposed.
            Active = false;
            body.Enabled = false;
            body.Dispose();
            geom.Dispose();
        }

        public override bool Collide(Geom geometry1, Geom geometry2, ContactList contactList)
        {
            // Returning false makes the physics engine ignore the contact. Players, other
            // grinders, GameBase and direct subclasses of GamePowerUp and
            // GameProjectileObjectPlayer pass through. The first three are matched by exact type,
            // the last two only by immediate base type. Tag is dereferenced, so every geometry
            // this one can touch needs a non-null Tag.
            if (geometry2.Tag.GetType() == typeof(GamePlayer) || geometry2.Tag.GetType() == typeof(GameBaseGrinder) || geometry2.Tag.GetType().BaseType == typeof(GamePowerUp) || geometry2.Tag.GetType().BaseType == typeof(GameProjectileObjectPlayer) || geometry2.Tag.GetType() == typeof(GameBase))
            {
                return false;
            }
            // Enemy projectiles also pass through once they are turncoats; all other objects
            // collide normally.
            if (geometry2.Tag.GetType().BaseType == typeof(GameProjectileObjectEnemy))
            {
                if (((GameProjectileObjectEnemy)geometry2.Tag).TurnCoat)
                {
                    return false;
                }
            }
            return true;
        }

        public void ConntecToBody(Body body1)
        {
            // The joint anchor is this grinder's current position, so SetPosition must come first
            // for the anchor to land where intended.
            JointFactory.Instance.CreateRevoluteJoint(physicsSimulator, body1, this.body, this.body.Position);
        }
    }
}
