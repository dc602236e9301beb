/*
 * Links two game objects with a chain of physics bodies. CreateConnection builds a chain between
 * the two hosts' positions at that moment, turns off collision on its links and pins each end to a
 * host body. It also sizes the capture field drawn for each host. Unlink disposes the two pins and
 * every chain body, and Draw puts a bead sprite on each chain body. The overload that takes a rest
 * length and spring constant does nothing, so only the four-argument CreateConnection builds a
 * chain.
 */
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Dynamics.Joints;
using Microsoft.Xna.Framework.Graphics;

namespace NorvoTra.Game
{
    /// <summary>
    /// Joins two objects with a physics chain
    /// </summary>
    class GameLinkChain : GameLink
    {
        private PinJoint joint1;
        private PinJoint joint2;

        /// <summary>
        /// Built in CreateConnection; its first and last bodies are the ends pinned to host1 and
        /// host2.
        /// </summary>
        protected Path chain;


        public override void CreateConnection(GameObject host1, GameObject host2, bool drawField1, bool drawField2)
        {
            this.host1 = host1;
            this.host2 = host2;
            this.drawField1 = drawField1;
            this.drawField2 = drawField2;

            chain = ComplexFactory.Instance.CreateChain(physicsSimulator,
                                        host1.Body.Position,
                                        host2.Body.Position,
                                        10,
                                        .01f,
                                        998,
                                        LinkType.RevoluteJoint);

            // The geoms must exist before the loop below can turn off their collision.
            chain.CreateGeoms();

            

            // Set the bodies in the chain to be Fixtures (non-collidable)
            foreach (Geom g in chain.Geoms)
                g.CollisionEnabled = false;

            // The first chain body is pinned to host1 and the last to host2, both at zero local
            // offsets, so the chain hangs between the two bodies.
            joint1 = JointFactory.Instance.CreatePinJoint(physicsSimulator, host1.Body, Vector2.Zero, chain.Bodies[0], Vector2.Zero);
            joint2 = JointFactory.Instance.CreatePinJoint(physicsSimulator, host2.Body, Vector2.Zero, chain.Bodies[chain.Bodies.Count - 1], Vector2.Zero);

            // Each host's scale uses the longer side of its box, divided by the capture field's
            // width and height, times 2. Example: a 40 by 20 box with a 64 by 64 field gives
            // (1.25, 1.25).
            if (host1.Box.Width > host1.Box.Height)
            {
                scaledSize1 = new Vector2(((float)host1.Box.Width / (float)captureField.Width) * 2, ((float)host1.Box.Width / (float)captureField.Height) * 2);
            }
            else
            {
                scaledSize1 = new Vector2(((float)host1.Box.Height / (float)captureField.Width) * 2, ((float)host1.Box.Height / (float)captureField.Height) * 2);
            }
            if (host2.Box.Width > host2.Box.Height)
            {
                scaledSize2 = new Vector2(((float)host2.Box.Width / (float)captureField.Width) * 2, ((float)host2.Box.Width / (float)captureField.Height) * 2);
            }
            else
            {
                scaledSize2 = new Vector2(((float)host2.Box.Height / (float)captureField.Width) * 2, ((float)host2.Box.Height / (float)captureField.Height) * 2);
            }

            // Marks the link as live; Unlink sets it back to false.
            active = true;
        }
        public override void Unlink()
        {
            joint1.Dispose();
            joint2.Dispose();
            // We must also dispose all the bodies we made as the joint
            // will not do this automatically.
            foreach (Body b in chain.Bodies)
                b.Dispose();

            // The chain bodies have been disposed, but the chain field still refers to them.
            active = false;
        }
        /// <summary>
        /// Does nothing for this type; it builds no chain and leaves active unchanged.
        /// </summary>
        public override void CreateConnection(GameObject host1, GameObject host2, bool drawField1, bool drawField2, float restLength, float springConstant)
        {
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
            // Each bead is centred on its body's position and uses the link's shared captureColor
            // and rotation, not the body's own rotation.
            foreach (Body b in chain.Bodies)
            {
                spriteBatch.Draw(beadTexture, b.Position, null, captureColor, rotation,
                    new Vector2(beadTexture.Width / 2, beadTexture.Height / 2), 1, SpriteEffects.None, 0f);
            }
        }
    }
}
