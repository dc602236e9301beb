/*
 * An enemy turret that tracks the player and fires a timed beam. When in range, Update raises a
 * red aiming line once trackingTime triggers. FireTowards switches the laser on and hides that
 * line. The laser stays on until activeTime triggers. Leaving range hides the line and restarts
 * the fire timer. DrawAdditive shows the beam or the aiming line, only while the host is deployed.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;

using NorvoTra.System;

namespace NorvoTra.Game
{
    class GameTurretEnemyLaser : GameTurret
    {
        private GameBeam laser = new GameBeam();
        /// <summary>
        /// The 2000 given here is overwritten with 1000 in Initialize.
        /// </summary>
        private TimePair activeTime = new TimePair(2000);
        private TimePair trackingTime = new TimePair(1000);

        private bool drawTracker = false;

        /// <summary>
        /// End point of the beam: turret position plus its facing direction scaled by laser.Range,
        /// recomputed every Update.
        /// </summary>
        private Vector2 target;

        /// <summary>
        /// Red at alpha 100, used only for the aiming line.
        /// </summary>
        private LineBrush connectionLineBrush = new LineBrush(1, new Color((byte)255, (byte)0, (byte)0, (byte)100));

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.content = content;
            box = content.Load<Texture2D>("turret/laserturret");

            connectionLineBrush.Load(content, "Particles/line");
            Health = 10;

            rateOfFire.MaxTime = 2000;
            activeTime.MaxTime = 1000;

            // Passed to the inherited turning logic; the value alone does not show its unit.
            turretTurnSpeed = 0.5f;

            laser.Initialize(physicsSimulator, content, BeamType.EnemyLaser);
            laser.Active = false;
            // Matching range to the beam length means the turret engages at the same distance the
            // beam reaches.
            range = laser.Range;

        }

        public override void FireTowards(Vector2 target)
        {
            laser.Active = true;
            drawTracker = false;
        }

        public override void SetTarget()
        {
           

            // The target is always the player, whatever its distance; range checks happen in
            // Update.
            targetGameObject = GamePlayer.Instance;
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            target = position; 
            // For example, at position (100, 100) facing along +X with Range 300, target becomes
            // (400, 100).
            target += GetVectorFromRadian(rotation) * laser.Range;

            if (!laser.Active)
            {
                // The tracking timer advances whenever the laser is off, even while the player is
                // out of range; it is only tested once the player is within laser.Range.
                trackingTime.Update(gameTime);

                if (targetGameObject != null && Vector2.Distance(position, targetGameObject.GetPosition()) < laser.Range)
                {
                    if (trackingTime.IsTriggered(true))
                    {
                        drawTracker = true;
                    }
                }
            }

            if (laser.Active && host.IsDeployed)
            {
                

                activeTime.Update(gameTime);
                // When the active period ends the laser turns off but still takes this frame's
                // rotation, position and update.
                if (activeTime.IsTriggered(true))
                {
                    laser.Active = false;
                }

                laser.SetRotation(rotation);
                laser.SetPosition(position);
                laser.Update(gameTime);
            }

            // Beyond range the aiming line disappears and rateOfFire restarts, so a player who
            // leaves and re-enters restarts the fire timer.
            if (targetGameObject != null && Vector2.Distance(position, targetGameObject.GetPosition()) > laser.Range)
            {
                drawTracker = false;
                rateOfFire.Reset();
            }
        }

        public override void DrawAdditive(SpriteBatch spriteBatch)
        {
            base.DrawAdditive(spriteBatch);

            if (host.IsDeployed)
            {
                if (laser.Active)
                    laser.Draw(spriteBatch);

                else if (!laser.Active && drawTracker)
                {
                    // Drawn from the turret to the beam's end point, so it shows where the beam
                    // would land, not the player's position.
                    connectionLineBrush.Draw(spriteBatch, position, target);
                }
            }

        }
    }
}
