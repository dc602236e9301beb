// Stand-in for the FarseerGames.FarseerPhysics library: PhysicsSimulator, the world the factories add to.
// Own code: one step per Update(dt) in pixels and seconds (forces, drag, gravity, springs), collision
// detection with both geoms' OnCollision handlers, an impulse response (restitution, friction,
// positional correction) and the joints. Aether.Physics2D does the polygon-polygon contact test.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Dynamics.Joints;
using FarseerGames.FarseerPhysics.Dynamics.Springs;
using AetherCollision = nkast.Aether.Physics2D.Collision.Collision;
using nkast.Aether.Physics2D.Collision;
using nkast.Aether.Physics2D.Common;

namespace FarseerGames.FarseerPhysics
{
    public class PhysicsSimulator
    {
        #region Fields

        /// <summary>
        /// The solver pass count is fixed at eight here, while the library's simulator exposes it
        /// as a settable Iterations property.
        /// </summary>
        private const int Iterations = 8;
        private const float Slop = 0.5f;             // pixels of overlap left alone by the position correction
        private const float CorrectionRate = 0.4f;   // share of the remaining overlap removed per step
        private const float BounceThreshold = 20f;   // pixels/second below which contacts do not bounce

        /// <summary>
        /// Gravity is fixed at construction in this stub, unlike the library's simulator, which
        /// lets it be changed later through its Gravity property.
        /// </summary>
        private readonly Vector2 gravity;
        private readonly List<Body> bodies = new List<Body>();
        private readonly List<Geom> geoms = new List<Geom>();
        private readonly List<Joint> joints = new List<Joint>();
        private readonly List<Spring> springs = new List<Spring>();

        private struct Pair
        {
            public Geom A, B;
            public ContactList Contacts;
        }

        #endregion

        public PhysicsSimulator(Vector2 gravity)
        {
            this.gravity = gravity;
        }

        #region Registration (through the factories)

        /// <summary>
        /// Registration is internal here, so objects only enter through the factories. The
        /// library's simulator offers public Add methods that the game can call itself.
        /// </summary>
        internal Body Add(Body body) { bodies.Add(body); return body; }
        internal Geom Add(Geom geom) { geoms.Add(geom); return geom; }
        internal void Add(Joint joint) { joints.Add(joint); }
        internal void Add(Spring spring) { springs.Add(spring); }

        #endregion

        /// <summary>
        /// Advances the world by dt seconds. Objects created or disposed during the step
        /// (also from inside collision handlers) join or leave at the next step.
        /// </summary>
        public void Update(float dt)
        {
            bodies.RemoveAll(b => b.isDisposed);
            geoms.RemoveAll(g => g.isDisposed || g.body.isDisposed);
            joints.RemoveAll(j => j.isDisposed || j.body2.isDisposed || (j.body1 != null && j.body1.isDisposed));
            springs.RemoveAll(s => s.isDisposed || s.IsOrphaned);
            if (dt <= 0)
                return;

            Body[] stepBodies = bodies.ToArray();
            Geom[] stepGeoms = geoms.ToArray();
            Spring[] stepSprings = springs.ToArray();

            foreach (Spring spring in stepSprings)
                spring.Apply();

            // Velocities: forces, gravity and drag (drag integrated implicitly so any coefficient is stable).
            // The forces are used up here; those applied from now on (collision handlers) act on the next step.
            foreach (Body b in stepBodies)
            {
                if (b.IsActive && !b.IsStatic)
                {
                    Vector2 acceleration = b.force / b.mass + (b.IgnoreGravity ? Vector2.Zero : gravity);
                    b.LinearVelocity = (b.LinearVelocity + acceleration * dt) / (1 + b.LinearDragCoefficient / b.mass * dt);
                    b.AngularVelocity = (b.AngularVelocity + b.torque / b.inertia * dt) / (1 + b.RotationalDragCoefficient / b.inertia * dt);
                }
                b.force = Vector2.Zero;
                b.torque = 0;
            }

            List<Pair> responses = Collide(stepGeoms);

            List<Joint> stepJoints = joints.FindAll(j => j.IsActive);
            foreach (Joint joint in stepJoints)
                joint.Prepare(dt);
            foreach (Pair pair in responses)
                PrepareContacts(pair);
            for (int i = 0; i < Iterations; i++)
            {
                foreach (Joint joint in stepJoints)
                    joint.Solve(dt);
                foreach (Pair pair in responses)
                    SolveContacts(pair);
            }

            foreach (Pair pair in responses)
                CorrectPositions(pair);

            foreach (Body b in stepBodies)
            {
                if (b.IsActive && !b.IsStatic)
                {
                    b.Position += b.LinearVelocity * dt;
                    b.Rotation += b.AngularVelocity * dt;
                }
            }
        }

        #region Collision detection

        /// <summary>
        /// Finds every overlapping pair, runs both geoms' handlers (each with itself first) and
        /// returns the pairs that get a physical response.
        /// </summary>
        private List<Pair> Collide(Geom[] stepGeoms)
        {
            List<Geom> candidates = new List<Geom>();
            foreach (Geom g in stepGeoms)
            {
                if (CanCollide(g))
                {
                    g.UpdateBounds();
                    candidates.Add(g);
                }
            }
            // The broad phase is one sort along X per step here, whereas the library lets a choice
            // of broad-phase colliders be set on the simulator.
            candidates.Sort((a, b) => a.minX.CompareTo(b.minX));

            List<Pair> overlaps = new List<Pair>();
            for (int i = 0; i < candidates.Count; i++)
            {
                Geom a = candidates[i];
                for (int j = i + 1; j < candidates.Count && candidates[j].minX <= a.maxX; j++)
                {
                    Geom b = candidates[j];
                    if (b.minY > a.maxY || b.maxY < a.minY || !ShouldTest(a, b))
                        continue;
                    ContactList contacts = FindContacts(a, b);
                    if (contacts.Count > 0)
                        overlaps.Add(new Pair { A = a, B = b, Contacts = contacts });
                }
            }

            List<Pair> responses = new List<Pair>();
            foreach (Pair pair in overlaps)
            {
                // A geom that an earlier handler of this step disabled or disposed takes no more part.
                if (!CanCollide(pair.A) || !CanCollide(pair.B))
                    continue;
                // Both handlers always run, even when the first one disables or disposes an object.
                bool first = pair.A.RaiseCollision(pair.B, pair.Contacts);
                bool second = pair.B.RaiseCollision(pair.A, pair.Contacts);
                if (first && second && !pair.A.IsSensor && !pair.B.IsSensor && CanCollide(pair.A) && CanCollide(pair.B))
                    responses.Add(pair);
            }
            return responses;
        }

        private static bool CanCollide(Geom g)
        {
            return g.CollisionEnabled && g.CollisionResponseEnabled && !g.isDisposed && g.body.IsActive;
        }

        private bool ShouldTest(Geom a, Geom b)
        {
            if (a.body == b.body || (a.body.IsStatic && b.body.IsStatic))
                return false;
            if (a.CollisionGroup != 0 && a.CollisionGroup == b.CollisionGroup)
                return false;
            foreach (Joint joint in joints)
                if (!joint.isDisposed && joint.Connects(a.body, b.body))
                    return false;
            return true;
        }

        /// <summary>Contact points of every pair of convex pieces, from Aether's polygon test.</summary>
        private static ContactList FindContacts(Geom a, Geom b)
        {
            ContactList contacts = new ContactList();
            Transform xfA = new Transform(a.body.Position, a.body.Rotation);
            Transform xfB = new Transform(b.body.Position, b.body.Rotation);
            for (int pa = 0; pa < a.pieces.Count; pa++)
            {
                Vector4 boundsA = a.pieceBounds[pa];
                Vector2 centreA = a.body.ToWorld(new Vector2(boundsA.X, boundsA.Y));
                for (int pb = 0; pb < b.pieces.Count; pb++)
                {
                    Vector4 boundsB = b.pieceBounds[pb];
                    float reach = boundsA.Z + boundsB.Z;
                    if (Vector2.DistanceSquared(centreA, b.body.ToWorld(new Vector2(boundsB.X, boundsB.Y))) > reach * reach)
                        continue;
                    Manifold manifold = new Manifold();
                    // Contacts here come from Aether's convex-polygon test on each pair of pieces,
                    // not from the library's distance-grid narrow phase. So the grid cell size
                    // given to GeomFactory.CreatePolygonGeom has no effect in this stub.
                    AetherCollision.CollidePolygons(ref manifold, a.pieces[pa], ref xfA, b.pieces[pb], ref xfB);
                    if (manifold.PointCount == 0)
                        continue;
                    bool faceA = manifold.Type == ManifoldType.FaceA;
                    Body reference = faceA ? a.body : b.body, incident = faceA ? b.body : a.body;
                    Vector2 normal = Rotate(manifold.LocalNormal, reference.Rotation);
                    Vector2 planePoint = reference.ToWorld(manifold.LocalPoint);
                    for (int i = 0; i < manifold.PointCount; i++)
                    {
                        Vector2 point = incident.ToWorld(manifold.Points[i].LocalPoint);
                        float separation = Vector2.Dot(point - planePoint, normal);
                        contacts.Add(new Contact
                        {
                            Separation = separation,
                            Position = point - normal * (separation / 2),
                            Normal = faceA ? normal : -normal
                        });
                    }
                }
            }
            return contacts;
        }

        private static Vector2 Rotate(Vector2 v, float angle)
        {
            float c = (float)Math.Cos(angle), s = (float)Math.Sin(angle);
            return new Vector2(c * v.X - s * v.Y, s * v.X + c * v.Y);
        }

        #endregion

        #region Contact response

        private static float Cross(Vector2 a, Vector2 b) { return a.X * b.Y - a.Y * b.X; }
        private static Vector2 Cross(float w, Vector2 r) { return new Vector2(-w * r.Y, w * r.X); }

        private static Vector2 RelativeVelocity(Body a, Body b, Vector2 point)
        {
            return b.LinearVelocity + Cross(b.AngularVelocity, point - b.Position)
                 - a.LinearVelocity - Cross(a.AngularVelocity, point - a.Position);
        }

        private static void PrepareContacts(Pair pair)
        {
            Body a = pair.A.body, b = pair.B.body;
            float restitution = Math.Max(pair.A.RestitutionCoefficient, pair.B.RestitutionCoefficient);
            foreach (Contact c in pair.Contacts)
            {
                Vector2 rA = c.Position - a.Position, rB = c.Position - b.Position;
                Vector2 tangent = new Vector2(-c.Normal.Y, c.Normal.X);
                float rnA = Cross(rA, c.Normal), rnB = Cross(rB, c.Normal);
                float rtA = Cross(rA, tangent), rtB = Cross(rB, tangent);
                float invMass = a.InverseMass + b.InverseMass;
                c.normalMass = invMass + a.InverseInertia * rnA * rnA + b.InverseInertia * rnB * rnB;
                c.tangentMass = invMass + a.InverseInertia * rtA * rtA + b.InverseInertia * rtB * rtB;
                float approach = Vector2.Dot(RelativeVelocity(a, b, c.Position), c.Normal);
                c.bounce = approach < -BounceThreshold ? -restitution * approach : 0;
                c.normalImpulse = 0;
                c.tangentImpulse = 0;
            }
        }

        private static void SolveContacts(Pair pair)
        {
            Body a = pair.A.body, b = pair.B.body;
            float friction = (pair.A.FrictionCoefficient + pair.B.FrictionCoefficient) / 2;
            foreach (Contact c in pair.Contacts)
            {
                if (c.normalMass <= 0)
                    continue;
                Vector2 relV = RelativeVelocity(a, b, c.Position);
                float lambda = -(Vector2.Dot(relV, c.Normal) - c.bounce) / c.normalMass;
                float total = Math.Max(c.normalImpulse + lambda, 0);
                lambda = total - c.normalImpulse;
                c.normalImpulse = total;
                ApplyImpulse(a, b, c.Position, c.Normal * lambda);

                Vector2 tangent = new Vector2(-c.Normal.Y, c.Normal.X);
                relV = RelativeVelocity(a, b, c.Position);
                float lambdaT = -Vector2.Dot(relV, tangent) / c.tangentMass;
                float maxT = friction * c.normalImpulse;
                float totalT = MathHelper.Clamp(c.tangentImpulse + lambdaT, -maxT, maxT);
                lambdaT = totalT - c.tangentImpulse;
                c.tangentImpulse = totalT;
                ApplyImpulse(a, b, c.Position, tangent * lambdaT);
            }
        }

        private static void ApplyImpulse(Body a, Body b, Vector2 point, Vector2 impulse)
        {
            if (!a.IsStatic)
            {
                a.LinearVelocity -= impulse * a.InverseMass;
                a.AngularVelocity -= Cross(point - a.Position, impulse) * a.InverseInertia;
            }
            if (!b.IsStatic)
            {
                b.LinearVelocity += impulse * b.InverseMass;
                b.AngularVelocity += Cross(point - b.Position, impulse) * b.InverseInertia;
            }
        }

        /// <summary>Pushes the pair apart along its deepest contact, shared by inverse mass.</summary>
        private static void CorrectPositions(Pair pair)
        {
            Body a = pair.A.body, b = pair.B.body;
            float invMass = a.InverseMass + b.InverseMass;
            if (invMass <= 0)
                return;
            Contact deepest = pair.Contacts[0];
            foreach (Contact c in pair.Contacts)
                if (c.Separation < deepest.Separation)
                    deepest = c;
            float depth = Math.Max(-deepest.Separation - Slop, 0);
            Vector2 push = deepest.Normal * (depth * CorrectionRate / invMass);
            if (!a.IsStatic) a.Position -= push * a.InverseMass;
            if (!b.IsStatic) b.Position += push * b.InverseMass;
        }

        #endregion
    }
}
