/*
 * Turns a pachinko part into a gear that spins in place. Initialize lets the base build the part,
 * then makes the body dynamic, heavy and strongly damped in rotation, and pins it at its start
 * position with a fixed revolute joint. Update then forces a constant spin in the chosen
 * direction.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Factories;

namespace NorvoTra.System
{
    class PachinkoPartGear : PachinkoPart
    {
        bool clockwise;
        #region Properties
        public bool Clockwise
        {
            get
            {
                return clockwise;
            }
            set
            {
                clockwise = value;
            }
        }
        #endregion

        #region Methods

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content, Vector2 position, string path)
        {
            base.Initialize(physicsSimulator, content, position, path);
            body.IsStatic = false;
            body.Mass = 2000;
            body.RotationalDragCoefficient = 20;
            // The joint anchors the body at its position, so the gear can rotate but not drift.
            JointFactory.Instance.CreateFixedRevoluteJoint(physicsSimulator, body, position);
        }


        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // Angular velocity is set again on every update, after the base update, so drag or
            // collisions can change the spin rate only until the next frame. True gives 2 and
            // false gives -2.
            if (clockwise)
            {
                body.AngularVelocity = 2;
            }
            else
            {
                body.AngularVelocity = -2;
            }
        }

        #endregion
    }
}
