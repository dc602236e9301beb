// Stand-in for the FarseerGames.FarseerPhysics library: Path (a chain of link bodies joined end to end,
// made by ComplexFactory.CreateChain) and LinkType (how the links are joined). Own code.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Factories;

namespace FarseerGames.FarseerPhysics.Dynamics
{
    public enum LinkType
    {
        RevoluteJoint
    }

    public class Path
    {
        internal PhysicsSimulator simulator;
        internal float linkWidth, linkHeight;
        internal int collisionGroup;

        public List<Body> Bodies { get; private set; } = new List<Body>();
        public List<Geom> Geoms { get; private set; } = new List<Geom>();

        /// <summary>Gives every link body a rectangular geom in the chain's collision group.</summary>
        public void CreateGeoms()
        {
            foreach (Body body in Bodies)
            {
                Geom geom = GeomFactory.Instance.CreateRectangleGeom(simulator, body, linkWidth, linkHeight, Vector2.Zero, 0);
                geom.CollisionGroup = collisionGroup;
                Geoms.Add(geom);
            }
        }
    }
}
