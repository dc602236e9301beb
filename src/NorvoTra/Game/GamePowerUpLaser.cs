/*
 * A beam power-up: a physics body that carries its own turret and loses value while in use.
 * Initialize builds the body, hooks up collisions, and registers a GameTurretPowerUpLaser with the
 * turret manager. The turret may fire only while the power-up is linked: PowerUpOverTime enables
 * it, and Update disables it whenever isLinked is false.
 */
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using NorvoTra.System;

namespace NorvoTra.Game
{
    class GamePowerUpLaser : GamePowerUp
    {
        private GameTurretPowerUpLaser turret;

        #region Over Time
        public override void PowerUpOverTime()
        {
            turret.CanFire = true;
            // Each powerUpTicks trigger costs 3 points of objectValue, so using the power-up wears
            // it down.
            if(powerUpTicks.IsTriggered(true))
            {
                objectValue -= 3;
            }
        }
        #endregion //end Over time

        #region initalize and vectors
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);
            box = content.Load<Texture2D>("level/powerUpBeam");
            CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 0.5f);
            powerUpMessage = "Beam";
            Health = 100;
            body.RotationalDragCoefficient = 1;
            geom.CollisionResponseEnabled = true;
            geom.Tag = this;
            geom.OnCollision += new Geom.CollisionEventHandler(Collide);

            turret = new GameTurretPowerUpLaser();
            // The power-up is the turret's host, and the zero offset places the turret at its
            // center.
            GameTurretManager.Instance.AddTurret(turret, this, Vector2.Zero);
            turret.ActiveTime.MaxTime = 2000;
            turret.TrackingTime.MaxTime = 500;
        }
        #endregion //end initialization

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            if (!isLinked)
            {
                turret.CanFire = false;
            }
        }
    }
}
