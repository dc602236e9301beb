/*
 * Reusable physics ball whose collision shape is traced from one of three debris textures chosen
 * by type. Initialize builds the body and geometry but leaves them disabled and inactive. Recycle
 * switches them on and resets their motion, and Destroy switches them off again without freeing
 * them, so the same object can be reused. Dispose releases the body and geometry. Balls marked as
 * timed deactivate themselves when their life timer fires.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Factories;
using NorvoTra.System;

namespace NorvoTra.Game
{
    class PachinkoBall
    {

        /// <summary>
        /// Lifetime timer with a maximum of 2000, exposed through DebrisLife; it is consulted only
        /// when IsTimed is set.
        /// </summary>
        private TimePair debrisLife = new TimePair(2000);
        protected Body body;
        protected Geom geom;
        protected Texture2D box;
        private bool active = true;
        private ContentManager content;
        private PhysicsSimulator physicsSimulator;
        private Color randomColor;

        private bool isTimed;
        public bool IsTimed
        {
            get { return isTimed; }
            set { isTimed = value; }
        }

        public bool Active
        {
            get { return active; }
            set { active = value; }
        }

        public int DebrisLife
        {
            get { return debrisLife.MaxTime; }
            set { debrisLife.MaxTime = value; }
        }

        public Body Body
        {
            get { return body; }
        }

        public float GetRotation()
        {
            return body.Rotation;
        }

        public void CreateBodyandGeomWith2DTextureGeom(PhysicsSimulator physicsSimulator)
        {
            // One uint per texel, so the array length is Width * Height; the polygon outline is
            // traced from these pixels.
            uint[] data = new uint[box.Width * box.Height];
            this.box.GetData<uint>(data);

            FarseerGames.FarseerPhysics.Collisions.Vertices verts = Vertices.CreatePolygon(data, box.Width, box.Height);

            body = BodyFactory.Instance.CreatePolygonBody(physicsSimulator, verts, 1.0f);
            geom = GeomFactory.Instance.CreatePolygonGeom(physicsSimulator, body, verts, 0.0f);
        }

        public void Initialize(PhysicsSimulator physicsSimulator, ContentManager content, PachinkoBallType debrisType)
        {
            this.content = content;
            this.physicsSimulator = physicsSimulator;

            switch (debrisType)
            {
                case PachinkoBallType.Small:
                    this.box = content.Load<Texture2D>("level/debrisSmall");
                    this.CreateBodyandGeomWith2DTextureGeom(physicsSimulator);
                    // Set after the body is created with mass 1, so it replaces that value; larger
                    // types get more mass and more rotational drag.
                    body.Mass = .3f;
                    body.RotationalDragCoefficient = 0.5f;
                    break;
                case PachinkoBallType.Medium:
                    this.box = content.Load<Texture2D>("level/debrisMedium");
                    this.CreateBodyandGeomWith2DTextureGeom(physicsSimulator);
                    body.Mass = .5f;
                    body.RotationalDragCoefficient = 0.7f;
                    break;
                case PachinkoBallType.Large:
                    this.box = content.Load<Texture2D>("level/debrisLarge");
                    this.CreateBodyandGeomWith2DTextureGeom(physicsSimulator);
                    body.Mass = .7f;
                    body.RotationalDragCoefficient = 1.0f;
                    break;
            }
            // A freshly initialized ball is dormant, with no collision response, a disabled body
            // and Active false, until Recycle is called.
            geom.CollisionResponseEnabled = false;
            this.body.Enabled = false;
            this.Active = false;

            this.geom.OnCollision += new FarseerGames.FarseerPhysics.Collisions.Geom.CollisionEventHandler(Collide);

            // A random colour is chosen on every Initialize, with each channel from 0 to 255; Draw
            // uses it with the caller's fade as alpha.
            this.randomColor = new Color(
                (byte)RandomManager.Instance.Random.Next(0, 256), 
                (byte)RandomManager.Instance.Random.Next(0, 256), 
                (byte)RandomManager.Instance.Random.Next(0, 256));
        }

        public void Recycle()
        {
            Active = true;
            this.body.Enabled = true;
            this.geom.CollisionResponseEnabled = true;
            // ResetDynamics clears motion left over from the previous use before the ball goes
            // back into play.
            this.body.ResetDynamics();
        }

        public void SetPosition(Vector2 position)
        {
            body.Position = position;
        }

        public void SetLinearVelocity(Vector2 velocity)
        {
            body.LinearVelocity = velocity;
        }

        public Vector2 GetPosition()
        {
            return body.Position;
        }

        public void Draw(SpriteBatch spriteBatch, byte fade)
        {
            // The origin is the texture centre, so the body position marks the sprite's centre.
            spriteBatch.Draw(box, body.Position, null, new Color(randomColor.R, randomColor.G, randomColor.B, fade), body.Rotation, new Vector2(box.Width / 2, box.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
        }

        public void Update(GameTime gameTime)
        {
            if (isTimed)
            {
                debrisLife.Update(gameTime);

                // Only timed balls expire here; untimed ones stay active until Destroy or an
                // outside change.
                if (debrisLife.IsTriggered(true))
                {
                    Active = false;
                }
            }
        }

        public void CollisionGroup(int collisionGroup)
        {
            geom.CollisionGroup = collisionGroup;
        }

        public void Destroy()
        {
            ParticleManager.Instance.AddParticleExplosion(this.body.Position, ExplosionType.Sphere, 600, Color.White);
            // The body and geometry stay allocated so Recycle can reuse them; only Dispose frees
            // them.
            Active = false;
            this.body.Enabled = false;
            this.geom.CollisionResponseEnabled = false;
        }

        public void Dispose()
        {
            // The null checks let Dispose run on a ball that was never initialized.
            if (body != null)
            {
                body.Dispose();
            }
            if (geom != null)
            {
                geom.Dispose();
            }
        }

        public void ApplyForce(Vector2 force)
        {
            body.ApplyForce(force);
        }

        public bool Collide(Geom geometry1, Geom geometry2, ContactList contactList)
        {
            // Always accepts, so every contact is handled whenever collision response is enabled.
            return true;
        }
    }
}
