/*
 * Drives a laser turret in two phases. While the beam is off, a tracking timer runs, and once it
 * triggers with a target in range, a faint line is drawn from the turret to the point at laser
 * range along its aim. FireTowards then switches the beam on, and an active timer switches it off
 * again. The beam is updated and drawn only while the host is deployed, and a target leaving range
 * resets the fire-rate timer.
 */
using System;
using FarseerGames.FarseerPhysics.Collisions;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using NorvoTra.System;

namespace NorvoTra.Game {
    class GameTurretBaseLaser : GameTurret {
        GameBeam laser = new GameBeam();
        TimePair activeTime = new TimePair(1000);
        TimePair trackingTime = new TimePair(500);
        bool drawTracker = false;
        Vector2 target;
        /// <summary>
        /// Alpha 100 on blue makes the tracking line translucent.
        /// </summary>
        LineBrush connectionLineBrush = new LineBrush( 1, new Color((byte)0, (byte)0, (byte)255, (byte)100) );


        public TimePair ActiveTime {
            get { return activeTime; }
            set { this.activeTime = value; }
        }

        public TimePair TrackingTime {
            get { return trackingTime; }
            set { this.trackingTime = value; }
        }
        
        public override void Initialize( FarseerGames.FarseerPhysics.PhysicsSimulator physicsSimulator, ContentManager content ) {
            this.content = content;
            this.box = content.Load<Texture2D>( "turret/laserturret" );
            connectionLineBrush.Load( content, "Particles/line" );
            Health = 10;
            rateOfFire.MaxTime = 2000;
            activeTime.MaxTime = 1000;
            turretTurnSpeed = 0.5f;
            laser.Initialize( physicsSimulator, content, BeamType.BaseLaser );
            laser.Active = false;
            // The turret's range is copied from the beam once, here.
            range = laser.Range;
        }

        /// <summary>
        /// The target argument is not used; the beam fires along the turret's current rotation,
        /// which Update applies to it.
        /// </summary>
        public override void FireTowards( Vector2 target ) {
            laser.Active = true;
            drawTracker = false;
        }

        public override void SetTarget() {
            targetGameObject = GameEnemyManager.Instance.FindNearestEnemy( position );
        }

        public override void Update( GameTime gameTime ) {
            base.Update( gameTime );

            target = position;
            // The end of the aim line is the turret position plus the rotation's direction vector
            // scaled by the laser range.
            target += GetVectorFromRadian( rotation ) * laser.Range;

            if ( !laser.Active ) { // track the target (draw the tracking line before firing)
                trackingTime.Update( gameTime );
                if ( targetGameObject != null && Vector2.Distance( position, targetGameObject.GetPosition() ) < laser.Range ) {
                    if ( trackingTime.IsTriggered(true) ) {
                        drawTracker = true;
                    }
                }
            }

            // activeTime advances only while the host is deployed, so the beam stays on through
            // undeployed frames.
            if ( laser.Active && host.IsDeployed ) {
                activeTime.Update( gameTime );
                if ( activeTime.IsTriggered(true) ) {
                    laser.Active = false;
                }
                laser.SetRotation( rotation );
                laser.SetPosition( position );
                laser.Update( gameTime );
            }

            // Drops the tracker and restarts the fire-rate timer when the target leaves range or
            // the turret is inactive.
            if ( ( targetGameObject != null && Vector2.Distance( position, targetGameObject.GetPosition() ) > laser.Range ) || !Active ) {
                drawTracker = false;
                rateOfFire.Reset();
            }
        }

        public override void DrawAdditive( SpriteBatch spriteBatch ) {
            base.DrawAdditive( spriteBatch );
            if ( host.IsDeployed ) {
                if ( laser.Active ) {
                    laser.Draw( spriteBatch );
                }
                else if ( !laser.Active && drawTracker ) {
                    connectionLineBrush.Draw( spriteBatch, position, target );
                }
            }
        }
    }
}
