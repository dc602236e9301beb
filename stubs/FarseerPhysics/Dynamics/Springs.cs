// Stand-in for the FarseerGames.FarseerPhysics library: Spring and LinearSpring, a damped spring
// between two body-local anchors. Own code; PhysicsSimulator applies it as a force each step.
using System;
using Microsoft.Xna.Framework;

namespace FarseerGames.FarseerPhysics.Dynamics.Springs
{
    public class Spring
    {
        internal bool isDisposed;

        public float SpringConstant { get; set; }
        public float DampingConstant { get; set; }

        /// <summary>Removes the spring from its simulator; safe to call repeatedly.</summary>
        public void Dispose()
        {
            isDisposed = true;
        }

        internal virtual void Apply()
        {
        }

        /// <summary>True once a body the spring holds has been disposed.</summary>
        internal virtual bool IsOrphaned { get { return false; } }
    }

    public class LinearSpring : Spring
    {
        internal Body body1, body2;
        internal Vector2 anchor1, anchor2;

        public float RestLength { get; set; }

        /// <summary>Largest spring error (the stretch, length minus RestLength, in pixels) the spring
        /// stands before it breaks.</summary>
        public float Breakpoint { get; set; } = float.MaxValue;

        public event EventHandler<EventArgs> Broke;

        internal LinearSpring(Body body1, Vector2 anchor1, Body body2, Vector2 anchor2, float springConstant, float dampingConstant)
        {
            this.body1 = body1;
            this.body2 = body2;
            this.anchor1 = anchor1;
            this.anchor2 = anchor2;
            SpringConstant = springConstant;
            DampingConstant = dampingConstant;
            RestLength = Vector2.Distance(body1.ToWorld(anchor1), body2.ToWorld(anchor2));
        }

        internal override bool IsOrphaned { get { return body1.isDisposed || body2.isDisposed; } }

        /// <summary>Pulls the anchors towards RestLength: k*stretch plus damping along the line.</summary>
        internal override void Apply()
        {
            if (isDisposed || !body1.IsActive || !body2.IsActive)
                return;
            Vector2 delta = body2.ToWorld(anchor2) - body1.ToWorld(anchor1);
            float length = delta.Length();
            if (length < 0.0001f)
                return;
            Vector2 n = delta / length;
            float stretch = length - RestLength;
            if (Math.Abs(stretch) > Breakpoint)
            {
                isDisposed = true;
                if (Broke != null)
                    Broke(this, EventArgs.Empty);
                return;
            }
            float force = SpringConstant * stretch + DampingConstant * Vector2.Dot(body2.LinearVelocity - body1.LinearVelocity, n);
            body1.ApplyForce(n * force);
            body2.ApplyForce(-n * force);
        }
    }
}
