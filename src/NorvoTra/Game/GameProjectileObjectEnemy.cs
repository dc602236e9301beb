/*
 * The base class for enemy projectiles that the player can turn against enemies. A fresh
 * projectile is red and passes through enemies, other enemy shots and fields. When a gum-drop
 * bullet hits it while its link is inactive, it is linked to the player, and DoTurnCoat turns it
 * blue, multiplies its damage by ten and gives it an electric trail. Collide then checks the type
 * of the other geom's Tag: returning false ignores the contact, and any other case makes the
 * projectile explode and returns true.
 */
using NorvoTra.System;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace NorvoTra.Game
{
    abstract class GameProjectileObjectEnemy : GameProjectileObject
    {
        protected bool turnCoat;
        public bool TurnCoat
        {
            get { return turnCoat; }
        }

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);
            // Runs after the base Initialize so that each projectile starts out hostile and red.
            turnCoat = false;
            textureColor = Color.Red;
        }

        public void DoTurnCoat()
        {
            turnCoat = true;
            // Multiplies the current damage, so a damage of 8 becomes 80. Each further call
            // multiplies it again.
            damage *= 10;
            ParticleManager.Instance.AddParticleEmitter(new ParticleEmitterTrail(this, Vector2.Zero, 10, TrailType.Electric, Color.RoyalBlue, 100));

            textureColor = Color.Blue;

            GameHUDManager.Instance.AddTextPopUp(body.Position, "Damage X 10", Color.SkyBlue, 500, 1.0f);
        }

        public override bool Collide(Geom geometry1, Geom geometry2, ContactList contactList)
        {
            if (turnCoat)
            {
                // BaseType matches only direct subclasses, so a class that derives two levels
                // below GameEnemyObject falls through to the later checks.
                if (geometry2.Tag.GetType().BaseType == typeof(GameEnemyObject))
                {
                    // A reversed shot that hits an enemy gives 100 points, takes its boosted
                    // damage off the enemy's Health and explodes.
                    GameScoreManager.Instance.Score += 100;
                    GameHUDManager.Instance.AddTextPopUp(((GameObject)geometry2.Tag).GetPosition(), "100 reversal bonus", Color.Gold, 1500, 1.5f);

                    ((GameObject)geometry2.Tag).Health -= damage;
                    Explode();
                    return true;
                }

                if (geometry2.Tag.GetType().BaseType == typeof(GameProjectileObjectEnemy))
                {
                    // A reversed shot that meets a still-hostile enemy shot explodes. Two reversed
                    // shots pass through each other.
                    if (!((GameProjectileObjectEnemy)geometry2.Tag).TurnCoat)
                    {
                        Explode();
                        return true;
                    }
                    return false;
                }

                // A reversed shot ignores the player, fields, the base, player projectiles, beams
                // and power-ups. Any other tag falls through to the explosion at the end.
                if (geometry2.Tag.GetType() == typeof(GamePlayer) ||
                    geometry2.Tag.GetType() == typeof(GameField) ||
                     geometry2.Tag.GetType() == typeof(GameBase) ||
                     geometry2.Tag.GetType().BaseType == typeof(GameProjectileObjectPlayer) ||
                     geometry2.Tag.GetType() == typeof(GameBeam) ||
                     geometry2.Tag.GetType() == typeof(GamePowerUp)
                   )
                {
                    return false;
                }
            }
            else
            {
                // A hostile shot passes through enemies, other enemy shots and fields.
                if (geometry2.Tag.GetType().BaseType == typeof(GameEnemyObject) ||
                    geometry2.Tag.GetType().BaseType == typeof(GameProjectileObjectEnemy) ||
                    geometry2.Tag.GetType() == typeof(GameField))
                {
                    return false;
                }

                if (geometry2.Tag.GetType() == typeof(GameProjectileGumDropBullet))
                {
                    // A gum-drop bullet is ignored while the link is already active. Otherwise the
                    // link is connected to the player and the shot is reversed.
                    if (link.Active)
                    {
                        return false;
                    }
                    else
                    {
                        link.CreateConnection(this, GamePlayer.Instance, true, false);
                        DoTurnCoat();
                        return true;
                    }
                }
            }

            // Everything not handled above, including a hostile shot hitting the player, ends in
            // an explosion. Returning true keeps the contact in the simulation.
            Explode();
            return true;
        }    
    }
}
