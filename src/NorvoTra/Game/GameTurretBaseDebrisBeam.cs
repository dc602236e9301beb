/*
 * A base-mounted turret whose beam stays aligned with the base and points at the nearest gum drop
 * or enemy. SetTarget picks the target; PointTowards copies the base's rotation instead of aiming.
 * FireTowards switches the beam on. Update keeps it on for one activeTime period, then turns it
 * off. Update and DrawAdditive touch the laser only while it is active and the host is deployed.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;

using NorvoTra.System;

namespace NorvoTra.Game
{
    class GameTurretBaseDebrisBeam : GameTurret
    {
        private GameBeam laser = new GameBeam();
        /// <summary>
        /// The 500 given here is replaced by 200 in Initialize.
        /// </summary>
        private TimePair activeTime = new TimePair(500);

        private GameObject tempTargetObject;

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.content = content;
            box = content.Load<Texture2D>("turret/basedebristurret");

            Health = 10;

            // A maximum of 1 lets the inherited fire timer trigger almost every update, so
            // FireTowards can re-arm the beam soon after activeTime switches it off.
            rateOfFire.MaxTime = 1;
            activeTime.MaxTime = 200;

            laser.Initialize(physicsSimulator, content, BeamType.BaseDebrisCollector);
            // Starts active, so the beam runs as soon as the host is deployed, without waiting for
            // a first FireTowards.
            laser.Active = true;
            range = 175;


        }

        public override void PointTowards(Vector2 target)
        {
            // The target argument is ignored; the turret always faces the way the base faces.
            rotation = GameBase.Instance.GetRotation();
        }

        public override void FireTowards(Vector2 target)
        {
            laser.Active = true;
        }

        public override void SetTarget()
        {
            tempTargetObject = GameEnemyManager.Instance.FindNearestEnemy(host.GetPosition());
            // Both searches start from the host's position, but the comparison below measures from
            // the turret's own position.
            targetGameObject = GameGumDropManager.Instance.FindNearestHarvestableGumDrop(host.GetPosition());

            // The enemy replaces the gum drop only when both exist and the enemy is strictly
            // closer. If no harvestable gum drop exists, the target is null even when an enemy was
            // found.
            if (tempTargetObject != null && targetGameObject != null)
                if (Vector2.Distance(tempTargetObject.GetPosition(), position) < Vector2.Distance(targetGameObject.GetPosition(), position))
                    targetGameObject = tempTargetObject;
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            if (laser.Active && host.IsDeployed)
            {
                activeTime.Update(gameTime);
                // When the active period ends the laser is switched off, but it still gets this
                // frame's rotation, position and update below.
                if (activeTime.IsTriggered(true))
                {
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

            // Nothing is drawn while the host is not deployed, even if the laser is active.
            if (laser.Active && host.IsDeployed)
                laser.Draw(spriteBatch);
        }
    }
}
