/*
 * Defines an enemy turret that never fires. While its host is deployed, each update spins a
 * deflection field and pushes nearby player projectiles aside, and Draw renders both the turret
 * and the field with the same spin.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using NorvoTra.System;

namespace NorvoTra.Game {
    class GameTurretEnemyMagnet : GameTurret {

        private Texture2D deflectionField;
        private float fieldRotation;
        Vector2 direction;

        public override void Initialize( FarseerGames.FarseerPhysics.PhysicsSimulator physicsSimulator, ContentManager content ) {
            this.content = content;
            this.box = content.Load<Texture2D>( "turret/magnetturret" );
            this.deflectionField = content.Load<Texture2D>( "Enemies/magnetField" );
            Health = 10;
            rateOfFire.MaxTime = 0;
            this.range = 10000;
        }

        public override void FireTowards( Vector2 target ) {
            
        }

        public override void SetTarget() {
            targetGameObject = GamePlayer.Instance;
        }

        public override void Update( GameTime gameTime ) {
            base.Update( gameTime );

            if ( host.IsDeployed ) {
                // Advances the spin by 0.005 radians per update, so its speed depends on the
                // update count rather than elapsed time.
                fieldRotation += .005f;

                // Each projectile within 150 units gets a force along its outward offset turned by
                // 45 degrees, normalized and scaled to 1500, so it is deflected sideways as well
                // as pushed away.
                List<GameObject> gameObjects = GameProjectileManager.Instance.FindPlayerProjectilesWithinRadiusOf(position, 150);
                foreach ( GameObject gameObject in gameObjects ) {
                    direction = gameObject.GetPosition() - position;
                    direction = RotateVectorByRadian(direction, MathHelper.ToRadians(45));
                    direction.Normalize();
                    direction *= 1500;
                    gameObject.ApplyForce( direction );
                }
            }
        }

        public override void Draw( SpriteBatch spriteBatch ) {
            if ( host.IsDeployed ) {
                if ( visible ) {
                    // The turret sprite uses fieldRotation rather than a rotation of its own, so
                    // it spins with the field; the field is drawn even when visible is false.
                    spriteBatch.Draw( box, position, null, turretColor, fieldRotation, new Vector2( box.Width / 2, box.Height / 2 ), scale, SpriteEffects.None, 0 );
                }
                spriteBatch.Draw( deflectionField, position, null, Color.White, fieldRotation, new Vector2( deflectionField.Width / 2, deflectionField.Height / 2 ), scale, SpriteEffects.None, 0f );
            }
        }
    }
}
