/*
 * A turret whose weapon is a beam that turns on when fired and shuts off after a short active
 * time. SetTarget picks the gum drop nearest the host and keeps it only if it lies inside the
 * beam's range. FireTowards switches the beam on. While the host is deployed, Update keeps the
 * beam aligned with the turret and counts its active time.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using NorvoTra.System;
using Microsoft.Xna.Framework.Graphics;

namespace NorvoTra.Game
{
    #region GameTurretCollectorDebrisBeam

    /// <summary>
    /// GameTurretCollectorDebrisBeam
    /// </summary>
    class GameTurretCollectorDebrisBeam : GameTurret
    {
        GameBeam laser = new GameBeam();
        TimePair activeTime = new TimePair(500);
        float maxDistance = 120.0f;
        float actualDistance = 121.0f;
        #region Initialization

        /// <summary>
        /// Initialize this GameTurretCollectorDebrisBeam.
        /// </summary>
        /// <param name="physicsSimulator">Physics simulator to which this "physical" object will be added.</param>
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            // Store content manager for later use (loading this object's content).
            this.content = content;

            box = content.Load<Texture2D>("turret/turret");
            Health = 10;
            rateOfFire.MaxTime = 1;
            activeTime.MaxTime = 200;
            range = 500;

            laser.Initialize(physicsSimulator, content, BeamType.EnemyDebrisCollector);
            laser.Active = true;

            // Targets are limited by the beam's range rather than the 500 set as the turret's
            // range.
            maxDistance = laser.Range;
        }

        public override void SetHost(GameObject host, Vector2 offset)
        {
            base.SetHost(host, offset);
            laser.Host = Host;
        }

        #endregion Initialization
        public override void FireTowards(Vector2 target)
        {
            // The target is ignored: firing only switches the beam on, and Update makes the beam
            // follow the turret's rotation.
            laser.Active = true;
        }

        public override void SetTarget()
        {
            targetGameObject = GameGumDropManager.Instance.FindNearestHarvestableGumDrop(host.GetPosition());

            if (targetGameObject != null)
            {
                actualDistance = Vector2.Distance(targetGameObject.GetPosition(), host.GetPosition());
                // Gum drops at exactly the beam range are dropped too. Example: with a range of
                // 120, a drop 119 away is kept, and one 120 away clears the target.
                if (actualDistance >= maxDistance)
                {
                    targetGameObject = null;
                }
            }
        }

        #region Update and Draw

        /// <summary>
        /// Update this GameTurretCollectorDebrisBeam.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            if (laser.Active && host.IsDeployed)
            {
                // The active timer only advances while the beam is on and the host is deployed, so
                // time spent undeployed does not count toward the shutoff.
                activeTime.Update(gameTime);
                if (activeTime.IsTriggered(true))
                {
                    // In the frame the timer triggers, the beam is still updated below; from the
                    // next frame it stays off until FireTowards turns it on again.
                    laser.Active = false;
                }
                laser.SetRotation(rotation);
                laser.SetPosition(position);
                laser.Update(gameTime);
            }
        }

        public override void DrawAdditive(SpriteBatch spriteBatch)
        {
            base.DrawAdditive(spriteBatch);
            if (laser.Active && host.IsDeployed)
            {
                laser.Draw(spriteBatch);
            }
        }
        #endregion Update and Draw
    }
    #endregion GameTurretCollectorDebrisBeam
}
