/*
 * Provides the common base for physics-backed game entities. It holds their health, damage, score
 * value, active and deployed flags, an optional Farseer Body and a texture. Subclasses must supply
 * initialisation, per-frame update, drawing, positioning, forces, collision handling and
 * destruction. The class also offers small angle helpers that convert between vectors and radians
 * and rotate vectors.
 */
using System;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using FarseerGames.FarseerPhysics.Collisions;

namespace NorvoTra.Game {
    public abstract class GameObject {
        protected bool active = true;
        /// <summary>
        /// Starts at 100 for every object unless a subclass's Initialize sets another value.
        /// </summary>
        protected int health = 100;
        protected int damage;
        protected int objectValue = 5;
        protected bool isDeployed;
        protected Body body;
        protected Texture2D box;

        public Texture2D Box {
            get { return box; }
        }

        public Body Body {
            get { return body; }
            set { body = value; }
        }

        public bool IsDeployed {
            get { return isDeployed; }
            set { isDeployed = value; }
        }

    	public virtual int ObjectValue {
    		get { return objectValue;}
    		set { objectValue = value;}
    	}


        public int Damage {
            get { return damage; }
            set { damage = value; }
        }

        #region Collision
        public abstract bool Collide(Geom geometry1, Geom geometry2, ContactList contactList);
        #endregion

        #region Math Stuffs

        ///<summary>
        /// Gets the radian between of v1, and v2.
        ///</summary>
        public double GetRadianBetween2Vectors(Vector2 v1, Vector2 v2) {
            double dy = (v2.Y - v1.Y);
            double dx = (v2.X - v1.X);

            // Atan2 returns the angle of the vector from v1 to v2 in the range -π..π. For example,
            // v1 (0,0) and v2 (0,1) give π/2.
            return Math.Atan2(dy, dx);
        }

        ///<summary>
        /// Converts a rotation described by a Vector to radians.
        ///</summary>
        public float GetRadianFromVector(Vector2 vector) {
            return (float)Math.Atan2(vector.Y, vector.X);
        }

        ///<summary>
        /// Converts a radian into a unit Vector.
        ///</summary>
        public Vector2 GetVectorFromRadian(float radian) {
            // Returns a unit vector, so its length is always 1. For example, 0 gives (1,0).
            return new Vector2((float)Math.Cos(radian), (float)Math.Sin(radian));
        }

        /// <summary>
        /// Applies the standard 2D rotation matrix and keeps the vector's length. For example,
        /// (1,0) rotated by π/2 gives roughly (0,1).
        /// </summary>
        public Vector2 RotateVectorByRadian(Vector2 vec, float radian) {
            Vector2 returnVector = new Vector2();

            returnVector.X = vec.X * (float)Math.Cos(radian) - vec.Y * (float)Math.Sin(radian);
            returnVector.Y = vec.X * (float)Math.Sin(radian) + vec.Y * (float)Math.Cos(radian);

            return returnVector;
        }
        #endregion

        public virtual bool Active
        {
            get { return active; }
            set { active = value; }
        }

        public virtual int Health
        {
            get { return health; }
            set { health = value; }
        }


        //Handles the initialization of the GameObject.
        public abstract void Initialize(PhysicsSimulator physicsSimulator, ContentManager content);

        //Handles the draw call of the GameObject.
        public abstract void Draw(SpriteBatch spriteBatch);

        //Set the position of the GameObject. This overrides the one set by Farseer.
        public abstract void SetPosition(Vector2 position);

        //Sets the linear velocity of the GameObject.
        public abstract void SetLinearVelocity(Vector2 velocity);

        //Sets the GameObject to be destroyed.
        public abstract void Destroy();

        //Sets the GameObject to use the given collision group.
        public abstract void CollisionGroup(int collisionGroup);

        //Applies a directional force to the GameObject.
        public abstract void ApplyForce(Vector2 force);

        //Returns the position of the GameObject.
        public abstract Vector2 GetPosition();

        //Handles the per-frame update of the GameObject.
        public abstract void Update(GameTime gameTime);
    	
    	//Returns the rotation from the GameObject.
    	public abstract float GetRotation();
    }
}
