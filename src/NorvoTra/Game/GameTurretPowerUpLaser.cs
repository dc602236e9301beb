#region Using Directives

using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

using FarseerGames.FarseerPhysics;

using NorvoTra.System;

#endregion

namespace NorvoTra.Game
{
    internal class GameTurretPowerUpLaser : GameTurret
    {

        /// <summary>
        /// Laser for the turret.
        /// </summary>
        private GameBeam laser = new GameBeam();

        /// <summary>
        /// Time of active laser.
        /// </summary>
        private TimePair activeTime = new TimePair(1000);

        /// <summary>
        /// Accessor to the laser's ActiveTime.
        /// </summary>
        public TimePair ActiveTime
        {
            get { return activeTime; }
            set { activeTime = value; }
        }

        /// <summary>
        /// Time the object has been spotted but laser not active.
        /// </summary>
        private TimePair trackingTime = new TimePair(500);

        /// <summary>
        /// Accessor to the laser's TrackingTime.
        /// </summary>
        public TimePair TrackingTime
        {
            get { return trackingTime; }
            set { trackingTime = value; }
        }

        /// <summary>
        /// Tracks whether we're watching or not.
        /// </summary>
        private bool drawTracker;

        /// <summary>
        /// Laser's line brush.
        /// </summary>
        private LineBrush connectionLineBrush = new LineBrush(1, new Color((byte)0, (byte)0, (byte)255, (byte)100));

        /// <summary>
        /// Tracking target.
        /// </summary>
        private Vector2 target;

        /// <summary>
        /// Initializes data.
        /// </summary>
        /// <param name="physicsSimulator">The physics simulator.</param>
        /// <param name="content">Our content manager.</param>
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.content = content;

            box = content.Load<Texture2D>("turret/laserturret");

            connectionLineBrush.Load(content, "Particles/line");

            Health = 10;
            rateOfFire.MaxTime = 2000;
            activeTime.MaxTime = 2000;

            turretTurnSpeed = 1.0f;

            laser.Initialize(physicsSimulator, content, BeamType.PowerUpLaser);

            laser.Active = false;
            range = laser.Range;
        }

        /// <summary>
        /// Fires at target.
        /// </summary>
        /// <param name="target">Where the turret fires towards.</param>
        public override void FireTowards(Vector2 target)
        {
            laser.Active = true;
            drawTracker = false;
        }

        /// <summary>
        /// Set's the current target for this unit if there is one.
        /// </summary>
        public override void SetTarget()
        {
            targetGameObject = GameEnemyManager.Instance.FindNearestEnemy(position);
        }


        /// <summary>
        /// Updates logic.
        /// </summary>
        /// <param name="gameTime">Current level time.</param>
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            target = position;
            target += GetVectorFromRadian(rotation) * laser.Range;

            if (!laser.Active)
            {
                trackingTime.Update(gameTime);

                if (targetGameObject != null)
                    // If we're in range, then start tracking.
                    if (Vector2.Distance(position, targetGameObject.GetPosition()) < laser.Range)
                        if (trackingTime.IsTriggered(true))
                            drawTracker = true;
            }

            if (laser.Active && host.IsDeployed)
            {
                activeTime.Update(gameTime);
                if (activeTime.IsTriggered(true))
                    laser.Active = false;

                laser.SetRotation(rotation);
                laser.SetPosition(position);
                laser.Update(gameTime);
           }

            // If target out of range, reset rate of fire.
            if ((targetGameObject != null && Vector2.Distance(position, targetGameObject.GetPosition()) > laser.Range) || Active == false)
            {
                drawTracker = false;
                rateOfFire.Reset();
            }
        }

        /// <summary>
        /// Draws game content.
        /// </summary>
        /// <param name="spriteBatch">Current spritebatch.</param>
        public override void DrawAdditive(SpriteBatch spriteBatch)
        {
            base.DrawAdditive(spriteBatch);

            if (host.IsDeployed)
            {
                if (laser.Active)
                {
                    laser.Draw(spriteBatch);
                    return;
                }
                else if (!laser.Active && drawTracker)
                {
                    connectionLineBrush.Draw(spriteBatch, position, target);
                }
            }
        }
    }
}
