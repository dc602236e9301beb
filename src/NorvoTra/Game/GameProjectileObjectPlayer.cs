/*
 * Defines the shared collision handling for player projectiles. A gum-drop bullet links the
 * projectile to the player and multiplies its damage by ten without destroying it. Friendly or
 * neutral objects are passed through, and any other contact calls Explode, which subclasses can
 * override and which by default destroys the projectile.
 */
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Interfaces;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.FarseerPhysics.Factories;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;

using NorvoTra.Framework;
using NorvoTra.System;

namespace NorvoTra.Game
{
    /// <summary>
    /// Base class player only projectiles
    /// </summary>
    abstract class GameProjectileObjectPlayer : GameProjectileObject
    {
        public GameProjectileObjectPlayer()
            : base()
        {
        }

        /// <summary>
        /// Returning false skips the physical response for this contact. The type checks that use
        /// BaseType match only direct subclasses, not deeper descendants.
        /// </summary>
        public override bool Collide(FarseerGames.FarseerPhysics.Collisions.Geom geometry1, FarseerGames.FarseerPhysics.Collisions.Geom geometry2, FarseerGames.FarseerPhysics.Collisions.ContactList contactList)
        {
            if (geometry2.Tag.GetType() == typeof(GameProjectileGumDropBullet))
            {
                // An already linked projectile ignores further gum-drop bullets, so its damage is
                // multiplied only once rather than reaching ×100.
                if (link.Active)
                    return false;

                //link to player
                link.CreateConnection(this, GamePlayer.Instance, true, false);

                ParticleManager.Instance.AddParticleEmitter(new ParticleEmitterTrail(this, Vector2.Zero, 10, TrailType.Electric, Color.RoyalBlue, 100));

                // For example, a damage of 30 becomes 300. This path returns without calling
                // Explode, so the projectile keeps flying.
                damage *= 10;
                GameHUDManager.Instance.AddTextPopUp(body.Position, "Damage X 10", Color.SkyBlue, 500, 1.0f);

                return true;
            }
            else
            {
                if (
                    geometry2.Tag.GetType() == typeof(GamePlayer) ||
                    geometry2.Tag.GetType() == typeof(GameField) ||
                    geometry2.Tag.GetType() == typeof(GameBase) ||
                    geometry2.Tag.GetType().BaseType == typeof(GameProjectileObjectPlayer) ||
                    geometry2.Tag.GetType() == typeof(GameBeam) ||
                    geometry2.Tag.GetType().BaseType == typeof(GamePowerUp)
                    )
                {
                    return false;
                }
                else if (geometry2.Tag.GetType() == typeof(GameGumDrop))
                {
                    // A linked gum drop is passed through, while an unlinked one falls through to
                    // Explode.
                    if (((GameGumDrop)geometry2.Tag).IsLinked == true)
                    {
                        return false;
                    }
                }
                else if (geometry2.Tag.GetType().BaseType == typeof(GameEnemyObject))
                {
                    ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Big, 1000, new Color(10, 10, 245, 10));
                }
            }

            // Reached for enemies, unlinked gum drops and any type not listed above.
            Explode();
            return true;
        }
    }
}
