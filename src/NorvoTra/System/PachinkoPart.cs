/*
 * A static physics obstacle whose collision shape is traced from the pixels of its texture.
 * Initialize loads the texture, builds the body and shape from that pixel data, places the body
 * and freezes it. Draw renders the texture rotated about the computed centroid, so the sprite
 * lines up with the physics shape. Update does nothing here and is left for derived parts to
 * override.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics.Joints;

namespace NorvoTra.System
{
    class PachinkoPart
    {
        protected FarseerGames.FarseerPhysics.Dynamics.Body body;
        protected Geom geom;
        protected Texture2D box;

        protected Vector2 center;

        private void CreateBodyandGeomWith2DTextureGeom(PhysicsSimulator physicsSimulator)
        {
            //Create an array to hold the data from the texture
            uint[] data = new uint[box.Width * box.Height];

            //Transfer the texture data to the array
            box.GetData(data);

            // Builds the outline polygon from the raw pixel data, using the texture's width and
            // height to read the rows.
            Vertices verts = Vertices.CreatePolygon(data, box.Width, box.Height);

            //Calculate the center of the object based on data
            center = verts.GetCentroid();

            //Create the body based on the vertices
            body = FarseerGames.FarseerPhysics.Factories.BodyFactory.Instance.CreatePolygonBody(physicsSimulator, verts, 10); 

            //Create a geom based on polygon vertices and the body
            geom = GeomFactory.Instance.CreatePolygonGeom(physicsSimulator, body, verts, 0);

        }

        public virtual void Initialize(PhysicsSimulator physicsSimulator, ContentManager content, Vector2 position, string path)
        {
            box = content.Load<Texture2D>(path);

            CreateBodyandGeomWith2DTextureGeom(physicsSimulator);

            body.Position = position;
            // The body is placed first and then made static, so the simulator keeps it fixed where
            // it was put.
            body.IsStatic = true;
            // Only the body's Tag points back at this part, and the geom's Tag is left unset.
            body.Tag = this;
            

            // Friction 0.5 and restitution 0.7 make objects bounce off with much of their speed.
            geom.FrictionCoefficient = 0.5f;
            geom.RestitutionCoefficient = 0.7f;
            geom.CollisionEnabled = true;

        }

        public virtual void Update(GameTime gameTime)
        {

        }

        public void Draw(SpriteBatch spriteBatch, byte fade)
        {
            // fade is the alpha byte, where 255 is opaque and 0 is invisible. Drawing at
            // body.Position with the centroid as origin keeps the rotation centred the same way as
            // the physics body.
            spriteBatch.Draw(box, body.Position, null, new Color((byte)255,(byte)255,(byte)255,fade), body.Rotation,
                center, 1.0f, SpriteEffects.None, 0.0f);  
        }
    }
}
