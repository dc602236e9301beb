using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Interfaces;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using NorvoTra.Framework;

namespace NorvoTra.System
{
    abstract class Particle
    {
        #region Variables
        protected FarseerGames.FarseerPhysics.Dynamics.Body body;  //body of the particle

        //internal color of particle
        protected Color textureColor = Color.White;

        //alpha control
        protected byte alphaValue = 255;

        //active state of particle
        protected bool active = true;

        //handles life of particle
        protected int maxLifeTime = 500;

        //current time the particle has been alive
        protected int currentTime = 0;
        #endregion

        #region Properties
        /// <summary>
        /// Used to get or set the color of the particle
        /// </summary>
        public virtual Color Color
        {
            get { return textureColor; }
            set { textureColor = value; }
        }

        /// <summary>
        /// Used to set or get amount of time in millisceonds aprticle remains alive
        /// </summary>
        public int MaxLifeTime
        {
            get { return maxLifeTime; }
            set { maxLifeTime = value; }
        }

        /// <summary>
        /// Get or set active state of particle
        /// </summary>
        public bool Active
        {
            get { return active; }
            set { active = value; }
        }

        /// <summary>
        /// Sould be overwritten to get correct position of particle
        /// </summary>
        public virtual Vector2 Position
        {
            get { return body.Position; }
            set { body.Position = value; }
        }

        /// <summary>
        /// Sets or gets the Rotation of particle
        /// </summary>
        public virtual float Rotation
        {
            get { return body.Rotation; }
            set { body.Rotation = value; }
        }

        /// <summary>
        /// Sets the velocity of a particle
        /// </summary>
        public Vector2 LinearVelocity
        {
            get { return body.LinearVelocity; }
            set { body.LinearVelocity = value; }
        }

        /// <summary>
        /// Sets the angular velocity of the particle
        /// </summary>
        public float AngularVelocity
        {
            get { return body.AngularVelocity; }
            set { body.AngularVelocity = value; }
        }
        #endregion

        /// <summary>
        /// Particles need to be built from the particle factory
        /// </summary>
        protected Particle()
        { }

        #region Abstract methodse
        //initializer for particle
        public abstract void Initialize(PhysicsSimulator physicsSimulator, ContentManager content);

        //update for particle
        public abstract void Update(GameTime gameTime);

        //draw for particle
        public abstract void Draw(SpriteBatch spriteBatch);

        //destroy for particle
        public abstract void Destroy();
        #endregion
    }
}
