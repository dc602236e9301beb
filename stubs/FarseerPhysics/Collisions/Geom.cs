// Stand-in for the FarseerGames.FarseerPhysics library: Geom, the collision shape attached to a Body,
// with its collision flags and OnCollision handlers. The outline is split into convex pieces
// (Aether.Physics2D's convex decomposition), which PhysicsSimulator collides with Aether's polygon test.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics.Dynamics;
using AetherVertices = nkast.Aether.Physics2D.Common.Vertices;
using nkast.Aether.Physics2D.Collision.Shapes;
using nkast.Aether.Physics2D.Common.Decomposition;
using nkast.Aether.Physics2D.Common.ConvexHull;

namespace FarseerGames.FarseerPhysics.Collisions
{
    public class Geom
    {
        /// <summary>Called for every step while this geom overlaps another; geometry1 is this geom.
        /// Returning false lets the pair pass through each other.</summary>
        public delegate bool CollisionEventHandler(Geom geometry1, Geom geometry2, ContactList contactList);

        #region Fields

        internal Body body;
        internal Vertices localVertices;        // body-local outline, kept for cloning
        internal List<PolygonShape> pieces = new List<PolygonShape>();
        internal List<Vector4> pieceBounds = new List<Vector4>();  // body-local centre (X, Y) and radius (Z) per piece
        internal bool isDisposed;
        internal float minX, maxX, minY, maxY;  // world bounds for this step

        #endregion

        #region Properties

        public object Tag { get; set; }
        public bool CollisionEnabled { get; set; } = true;
        public bool CollisionResponseEnabled { get; set; } = true;
        public int CollisionGroup { get; set; }
        public float RestitutionCoefficient { get; set; }
        public float FrictionCoefficient { get; set; }
        public bool IsSensor { get; set; }
        public float CollisionGridCellSize { get; set; }

        #endregion

        public event CollisionEventHandler OnCollision;

        internal Geom(Body body, Vertices localVertices)
        {
            this.body = body;
            this.localVertices = localVertices;
            AetherVertices outline = new AetherVertices(localVertices);
            outline.ForceCounterClockWise();
            List<AetherVertices> parts;
            try
            {
                parts = outline.IsConvex() && outline.Count <= nkast.Aether.Physics2D.Settings.MaxPolygonVertices
                    ? new List<AetherVertices> { outline }
                    : Triangulate.ConvexPartition(outline, TriangulationAlgorithm.Bayazit, true, 0.001f, false);
            }
            catch (Exception)
            {
                // An outline the decomposition cannot split (e.g. self-touching) falls back to its hull.
                parts = new List<AetherVertices> { GiftWrap.GetConvexHull(outline) };
            }
            foreach (AetherVertices part in parts)
            {
                if (part.Count < 3 || part.GetArea() <= 0.01f)
                    continue;
                pieces.Add(new PolygonShape(part, 1));
                Vector2 centre = part.GetCentroid();
                float radius = 0;
                foreach (Vector2 v in part)
                    radius = Math.Max(radius, Vector2.Distance(v, centre));
                pieceBounds.Add(new Vector4(centre, radius, 0));
            }
        }

        #region Methods

        /// <summary>The game's collision grid is not needed here: pieces are tested directly.</summary>
        public void ComputeCollisionGrid()
        {
        }

        /// <summary>Removes the geom from its simulator; safe to call twice, and inside handlers.</summary>
        public void Dispose()
        {
            isDisposed = true;
        }

        internal bool RaiseCollision(Geom other, ContactList contacts)
        {
            return OnCollision == null || OnCollision(this, other, contacts);
        }

        /// <summary>World-space bounding box of the outline for this step.</summary>
        internal void UpdateBounds()
        {
            minX = minY = float.MaxValue;
            maxX = maxY = float.MinValue;
            foreach (Vector2 local in localVertices)
            {
                Vector2 v = body.ToWorld(local);
                minX = Math.Min(minX, v.X); maxX = Math.Max(maxX, v.X);
                minY = Math.Min(minY, v.Y); maxY = Math.Max(maxY, v.Y);
            }
        }

        #endregion
    }

    /// <summary>One contact point of an overlapping pair.</summary>
    public class Contact
    {
        /// <summary>Penetration depth in pixels, negative while overlapping.</summary>
        public float Separation { get; internal set; }
        internal Vector2 Position;
        internal Vector2 Normal;                // from the first geom to the second
        internal float normalImpulse, tangentImpulse, normalMass, tangentMass, bounce;
    }

    /// <summary>The contacts of one overlapping pair, handed to OnCollision.</summary>
    public class ContactList : List<Contact>
    {
    }
}
