// Stand-in for the FarseerGames.FarseerPhysics library: Body, a rigid body in pixels and seconds.
// Own code: force/torque accumulators, linear and rotational drag, gravity, static/enabled flags.
// The simulator integrates it (PhysicsSimulator.Update); geometry lives in its Geoms.
using System;
using Microsoft.Xna.Framework;

namespace FarseerGames.FarseerPhysics.Dynamics
{
    public class Body
    {
        #region Fields

        internal PhysicsSimulator simulator;
        internal Vector2 force;
        internal float torque;
        internal float mass = 1;
        internal float inertia = 1;
        internal bool isDisposed;
        private float cachedRotation, cos = 1, sin;

        #endregion

        #region Properties

        public Vector2 Position { get; set; }
        public float Rotation { get; set; }
        public Vector2 LinearVelocity { get; set; }
        public float AngularVelocity { get; set; }
        public float LinearDragCoefficient { get; set; }
        public float RotationalDragCoefficient { get; set; }
        public bool IgnoreGravity { get; set; }
        public bool IsStatic { get; set; }
        public bool Enabled { get; set; } = true;
        public object Tag { get; set; }

        /// <summary>Setting the mass rescales the moment of inertia in proportion.</summary>
        public float Mass
        {
            get { return mass; }
            set
            {
                if (value <= 0) return;
                inertia *= value / mass;
                mass = value;
            }
        }

        internal float InverseMass { get { return IsStatic ? 0 : 1 / mass; } }
        internal float InverseInertia { get { return IsStatic ? 0 : 1 / inertia; } }

        /// <summary>True while the simulator should integrate and collide this body.</summary>
        internal bool IsActive { get { return Enabled && !isDisposed; } }

        #endregion

        internal Body(PhysicsSimulator simulator, float mass, float inertia)
        {
            this.simulator = simulator;
            this.mass = mass > 0 ? mass : 1;
            this.inertia = inertia > 0 ? inertia : 1;
        }

        #region Methods

        /// <summary>Adds a force at the centre of mass; it acts on the next step.</summary>
        public void ApplyForce(Vector2 force)
        {
            this.force += force;
        }

        /// <summary>Changes the angular velocity at once: w += j / I.</summary>
        public void ApplyAngularImpulse(float impulse)
        {
            if (!IsStatic)
                AngularVelocity += impulse / inertia;
        }

        /// <summary>Zeroes velocities and the accumulated force and torque.</summary>
        public void ResetDynamics()
        {
            LinearVelocity = Vector2.Zero;
            AngularVelocity = 0;
            force = Vector2.Zero;
            torque = 0;
        }

        /// <summary>Removes the body from its simulator (at the end of the current step); safe to call twice.</summary>
        public void Dispose()
        {
            isDisposed = true;
        }

        /// <summary>Transforms a body-local point to world pixels.</summary>
        internal Vector2 ToWorld(Vector2 local)
        {
            if (Rotation != cachedRotation)
            {
                cachedRotation = Rotation;
                cos = (float)Math.Cos(Rotation);
                sin = (float)Math.Sin(Rotation);
            }
            return Position + new Vector2(cos * local.X - sin * local.Y, sin * local.X + cos * local.Y);
        }

        #endregion
    }
}
