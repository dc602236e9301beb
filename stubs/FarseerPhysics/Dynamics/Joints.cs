// Stand-in for the FarseerGames.FarseerPhysics library: joints. Own code: one velocity-level
// constraint (with position drift correction) covering the revolute, fixed revolute, angle-limit
// and pin joints that JointFactory creates; PinJoint is the handle the game keeps.
using System;
using Microsoft.Xna.Framework;

namespace FarseerGames.FarseerPhysics.Dynamics.Joints
{
    /// <summary>
    /// The stub's PinJoint is only a handle that can be disposed. The library's PinJoint is the
    /// joint itself and also exposes its anchors and target distance as properties.
    /// </summary>
    public class PinJoint
    {
        internal readonly Joint joint;

        internal PinJoint(Joint joint)
        {
            this.joint = joint;
        }

        /// <summary>Removes the joint; its bodies are left alone.</summary>
        public void Dispose()
        {
            joint.isDisposed = true;
        }
    }

    internal class Joint
    {
        internal enum Kind { Revolute, FixedRevolute, AngleLimit, Pin }

        /// <summary>
        /// This one fixed share of drift correction serves every joint here, while the library's
        /// joints each take their own settable bias factor.
        /// </summary>
        private const float DriftCorrection = 0.2f;

        internal Kind kind;
        internal Body body1, body2;          // body1 is null for a joint to the world
        internal Vector2 anchor1, anchor2;   // body-local, or the world point when body1 is null
        internal float min, max, distance;
        internal bool isDisposed;

        private Vector2 r1, r2, error;
        private float bias;

        internal bool IsActive
        {
            get { return !isDisposed && body2.IsActive && (body1 == null || body1.IsActive); }
        }

        internal bool Connects(Body a, Body b)
        {
            return (body1 == a && body2 == b) || (body1 == b && body2 == a);
        }

        private Vector2 World1 { get { return body1 == null ? anchor1 : body1.ToWorld(anchor1); } }
        private float InvMass1 { get { return body1 == null ? 0 : body1.InverseMass; } }
        private float InvInertia1 { get { return body1 == null ? 0 : body1.InverseInertia; } }

        private static float Cross(Vector2 a, Vector2 b) { return a.X * b.Y - a.Y * b.X; }
        private static Vector2 Cross(float w, Vector2 r) { return new Vector2(-w * r.Y, w * r.X); }

        /// <summary>Measures this step's anchors and position error.</summary>
        internal void Prepare(float dt)
        {
            Vector2 p1 = World1, p2 = body2.ToWorld(anchor2);
            r1 = body1 == null ? Vector2.Zero : p1 - body1.Position;
            r2 = p2 - body2.Position;
            error = p2 - p1;
            bias = 0;
            if (kind == Kind.AngleLimit)
            {
                float angle = body2.Rotation - body1.Rotation;
                if (angle < min) bias = (angle - min) * DriftCorrection / dt;
                else if (angle > max) bias = (angle - max) * DriftCorrection / dt;
            }
            else if (kind == Kind.Pin)
            {
                bias = (error.Length() - distance) * DriftCorrection / dt;
            }
        }

        internal void Solve(float dt)
        {
            Vector2 v1 = body1 == null ? Vector2.Zero : body1.LinearVelocity;
            float w1 = body1 == null ? 0 : body1.AngularVelocity;
            float m1 = InvMass1, i1 = InvInertia1, m2 = body2.InverseMass, i2 = body2.InverseInertia;
            if (m1 + m2 + i1 + i2 == 0)
                return;

            if (kind == Kind.AngleLimit)
            {
                float angle = body2.Rotation - body1.Rotation;
                float relW = body2.AngularVelocity - w1;
                bool equal = min == max;
                if (!equal && angle >= min && angle <= max)
                    return;
                if (i1 + i2 == 0)
                    return;
                float lambda = -(relW + bias) / (i1 + i2);
                if (!equal && ((angle < min && lambda < 0) || (angle > max && lambda > 0)))
                    return;
                body1.AngularVelocity -= lambda * i1;
                body2.AngularVelocity += lambda * i2;
                return;
            }

            Vector2 relV = body2.LinearVelocity + Cross(body2.AngularVelocity, r2) - v1 - Cross(w1, r1);
            Vector2 impulse;
            if (kind == Kind.Pin)
            {
                float length = error.Length();
                if (length < 0.0001f)
                    return;
                Vector2 n = error / length;
                float k = m1 + m2 + i1 * Cross(r1, n) * Cross(r1, n) + i2 * Cross(r2, n) * Cross(r2, n);
                impulse = n * (-(Vector2.Dot(relV, n) + bias) / k);
            }
            else
            {
                // Point constraint: solve the 2x2 system K * impulse = -(relV + drift).
                float k11 = m1 + m2 + i1 * r1.Y * r1.Y + i2 * r2.Y * r2.Y;
                float k12 = -i1 * r1.X * r1.Y - i2 * r2.X * r2.Y;
                float k22 = m1 + m2 + i1 * r1.X * r1.X + i2 * r2.X * r2.X;
                float det = k11 * k22 - k12 * k12;
                if (Math.Abs(det) < 1e-12f)
                    return;
                Vector2 rhs = -(relV + error * (DriftCorrection / dt));
                impulse = new Vector2((k22 * rhs.X - k12 * rhs.Y) / det, (k11 * rhs.Y - k12 * rhs.X) / det);
            }
            if (body1 != null)
            {
                body1.LinearVelocity -= impulse * m1;
                body1.AngularVelocity -= Cross(r1, impulse) * i1;
            }
            body2.LinearVelocity += impulse * m2;
            body2.AngularVelocity += Cross(r2, impulse) * i2;
        }
    }
}
