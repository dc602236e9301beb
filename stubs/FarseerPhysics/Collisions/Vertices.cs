// Stand-in for the FarseerGames.FarseerPhysics library: Vertices, a polygon outline in pixels.
// CreatePolygon traces the opaque pixels of a texture with Aether.Physics2D's PolygonTools.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using AetherVertices = nkast.Aether.Physics2D.Common.Vertices;
using nkast.Aether.Physics2D.Common;
using nkast.Aether.Physics2D.Common.PolygonManipulation;

namespace FarseerGames.FarseerPhysics.Collisions
{
    public class Vertices : List<Vector2>
    {
        internal Vertices() { }

        internal Vertices(IEnumerable<Vector2> points) : base(points) { }

        /// <summary>
        /// Traces the outline of the opaque pixels of a texture (packed colour data, alpha in the
        /// high byte), in texture pixel space with the origin at the top-left.
        /// </summary>
        public static Vertices CreatePolygon(uint[] data, int width, int height)
        {
            AetherVertices outline = new AetherVertices();
            foreach (AetherVertices part in PolygonTools.CreatePolygon(data, width, 1f, 1, false, false))
                if (part.Count > outline.Count)
                    outline = part;
            outline = SimplifyTools.CollinearSimplify(outline, 0);
            if (outline.Count > 8)
                outline = SimplifyTools.DouglasPeuckerSimplify(outline, 1f);
            if (outline.Count < 3)
                outline = PolygonTools.CreateRectangle(width / 2f, height / 2f, new Vector2(width / 2f, height / 2f), 0);
            return new Vertices(outline);
        }

        /// <summary>Area-weighted centre of the polygon.</summary>
        public Vector2 GetCentroid()
        {
            return new AetherVertices(this).GetCentroid();
        }

        /// <summary>Moment of inertia about the centroid of the polygon with unit mass.</summary>
        internal float GetUnitInertia()
        {
            Vector2 c = GetCentroid();
            float num = 0, den = 0;
            for (int i = 0; i < Count; i++)
            {
                Vector2 a = this[i] - c, b = this[(i + 1) % Count] - c;
                float cross = Math.Abs(a.X * b.Y - a.Y * b.X);
                num += cross * (Vector2.Dot(a, a) + Vector2.Dot(a, b) + Vector2.Dot(b, b));
                den += cross;
            }
            return den > 0 ? num / (6 * den) : 1;
        }
    }
}
