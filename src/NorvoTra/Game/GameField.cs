using System;
using System.Collections.Generic;

using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace NorvoTra.Game
{
    /// <summary>
    /// Class that is used to create a simple field.
    /// Sets up a circular collision body which, when the 
    /// object collides another game object, calls the object's
    /// ApplyForce method.
    /// </summary>
    class GameField
    {
        #region Varaibles

        /// <summary>
        /// Color of the field texture
        /// </summary>
        protected Color color = Color.White;

        /// <summary>
        /// Reference to the game level's content object
        /// </summary>
        protected ContentManager content;

        /// <summary>
        /// Reference to the game level's physics simulation
        /// </summary>
        protected PhysicsSimulator physicsSimulator;

        /// <summary>
        /// A reference to the collision body
        /// </summary>
        protected Body body;

        /// <summary>
        /// A reference to the collision geometry
        /// </summary>
        protected Geom geom;

        /// <summary>
        /// Reference to the field texture
        /// </summary>
        protected Texture2D field;

        /// <summary>
        /// True if the field is currently in effect
        /// </summary>
        protected bool active = false;

        /// <summary>
        /// The scale at which to display the texture
        /// </summary>
        private float scale = 1f;

        /// <summary>
        /// The size of the field
        /// </summary>
        private float fieldSize;

        /// <summary>
        /// The rotation at which to draw the field texture
        /// </summary>
        protected float rotation = 0f;

        /// <summary>
        /// The force to apply to the game objects that enter
        /// the field
        /// </summary>
        private float force;

        /// <summary>
        /// A timer that is used to pulse the field color
        /// </summary>
        protected NorvoTra.System.TimePair pulse = new NorvoTra.System.TimePair(10);

        /// <summary>
        /// The alpha value of the active field
        /// </summary>
        private byte colorAlpha = 100;

        /// <summary>
        /// The step value to use when decrementing or incrementing
        /// the alpha value of the field
        /// </summary>
        private int step = 1;

        /// <summary>
        /// The direction the normalized force should be applied in 
        /// </summary>
        private Vector2 direction;

        /// <summary>
        /// What type of field this is (either pulls or pushes)
        /// </summary>
        private FieldType fieldType = FieldType.Deflection;

        /// <summary>
        /// Reference to the object that should not be affected
        /// by the field
        /// </summary>
        private GameObject ignoreObject;
        #endregion

        #region Properties

        /// <summary>
        /// Gets and sets the fields color
        /// </summary>
        public Color Color
        {
            get
            {
                return color;
            }
            set
            {
                color = value;
            }
        }

        /// <summary>
        /// Gets and sets whether the field is active
        /// </summary>
        public bool Active
        {
            get
            {
                return active;
            }
            set
            {
                active = value;

                if (geom != null)
                {
                    geom.CollisionEnabled = active;
                }
            }
        }

        /// <summary>
        /// Gets and sets the object that is not affected
        /// by the field
        /// </summary>
        public GameObject IgnoreObject
        {
            get
            {
                return ignoreObject;
            }
            set
            {
                ignoreObject = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// GameField constructor
        /// </summary>
        public GameField()
        {

        }

        /// <summary>
        /// Creates the collision body
        /// </summary>
        /// <param name="physicsSimulator">Reference to the physics simulator</param>
        /// <param name="content">Reference to the content manager</param>
        /// <param name="color">The color of the texture</param>
        /// <param name="force">The force to use when in the field</param>
        /// <param name="size">The size of the field</param>
        /// <param name="fieldType">What type of field this is</param>
        public void Initialize(PhysicsSimulator physicsSimulator, ContentManager content, Color color, float force, float size, FieldType fieldType)
        {
            this.content = content;
            this.physicsSimulator = physicsSimulator;
            this.color = color;
            this.force = force;
            this.fieldType = fieldType;

            field = content.Load<Texture2D>("level/gumDropField");
            fieldSize = size;
            scale = fieldSize / field.Width;

            body = FarseerGames.FarseerPhysics.Factories.BodyFactory.Instance.CreateCircleBody(physicsSimulator, fieldSize, 1);
            geom = FarseerGames.FarseerPhysics.Factories.GeomFactory.Instance.CreateCircleGeom(physicsSimulator, body, fieldSize/2, 10);
            geom.Tag = this;
            geom.OnCollision += new FarseerGames.FarseerPhysics.Collisions.Geom.CollisionEventHandler(Collide);
            geom.CollisionEnabled = false;
        }

        /// <summary>
        /// Depending on the field type, apply a force that is either
        /// attracting or deflecting.
        /// </summary>
        /// <param name="gameObject">The reference to the object to apply 
        /// the force to</param>
        private void ApplyForceToObject (GameObject gameObject)
        {
            direction = gameObject.GetPosition() - body.Position;

            if (direction != Vector2.Zero)
            {
                direction.Normalize();
            }

            if (fieldType == FieldType.Deflection)
            {
                direction = direction * (force);
            }
            else if (fieldType == FieldType.Attraction)
            {
                direction = direction * (-force);
            }

            gameObject.ApplyForce(direction);
        }

        /// <summary>
        /// Handles the field's collisions
        /// </summary>
        /// <param name="geometry1">Calling geometry (if active, it should never be this)</param>
        /// <param name="geometry2">The geometry that has collided with the field</param>
        /// <param name="contactList">List of contact points</param>
        /// <returns>Always false</returns>
        public bool Collide(Geom geometry1, Geom geometry2, ContactList contactList)
        {
            if (geometry2.Tag is GameObject && geometry2.Tag != ignoreObject && geometry2.Tag.GetType() != typeof(GameField) && geometry2.Tag.GetType () != typeof (GameBorder))
            {
                ApplyForceToObject((GameObject)geometry2.Tag);
            }

            return false;
        }

        /// <summary>
        /// Draw the field
        /// </summary>
        /// <param name="spriteBatch">Reference to the game's sprite batch object</param>
        public void Draw (SpriteBatch spriteBatch)
        {
            if (active)
            {
                spriteBatch.Draw(field
                    , body.Position
                    , null
                    , color
                    , rotation
                    , new Vector2(field.Width / 2, field.Height / 2)
                    , scale
                    , SpriteEffects.None
                    , 0f);
            }
        }

        /// <summary>
        /// Update the field
        /// </summary>
        /// <param name="gameTime">Reference to the game's game time objecty</param>
        /// <param name="position">The position of the field</param>
        public void Update (GameTime gameTime, Vector2 position)
        {
            pulse.Update(gameTime);

            body.Position = position;
            geom.CollisionEnabled = active;

            if (pulse.IsTriggered(true))
            {
                rotation += 0.02f;

                if (colorAlpha == 255)
                {
                    step = -1;
                }
                else if (colorAlpha == 100)
                {
                    step = 1;
                }

                if (step == 1)
                {
                    colorAlpha++;
                }
                else if (step == -1)
                {
                    colorAlpha--;
                }
            }

            color = new Color(color.R, color.G, color.B, colorAlpha);
        }
        #endregion
    }
}
