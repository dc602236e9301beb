/*
 * A player projectile that explodes on its first valid contact or when its lifetime timer fires.
 * Initialize sizes it, loads its body, sets damage and speed and starts the timer. Collide filters
 * contacts and calls Explode. Update runs the inherited behaviour, then the timer. While active,
 * Draw renders a line from the bullet to the base.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;

using NorvoTra.System;

namespace NorvoTra.Game
{
    class GameProjectileBaseGumDropBullet : GameProjectileObjectPlayer
    {
        /// <summary>
        /// Counts down from Initialize onward; when it triggers in Update, the bullet explodes even
        /// if it has hit nothing.
        /// </summary>
        private TimePair lifeTime = new TimePair(400);
        private LineBrush lineBrush;

        public override bool Collide(Geom geometry1, Geom geometry2, ContactList contactList)
        {
            // Exact-type checks, so contact with the player, base, field or a beam never stops the
            // bullet; a border is not in this list, so a border contact falls through and explodes
            // it.
            if (geometry2.Tag.GetType() == typeof(GamePlayer)
                || geometry2.Tag.GetType() == typeof(GameBase)
                || geometry2.Tag.GetType() == typeof(GameField)
                || geometry2.Tag.GetType() == typeof(GameBeam))
                return false;

            if (geometry2.Tag.GetType() == typeof(GameGumDrop))
            {
                if (((GameGumDrop)geometry2.Tag).IsLinked)
                    return false;
            }
            else if (geometry2.Tag.GetType().BaseType == typeof(GamePowerUp))
            {
                if (((GamePowerUp)geometry2.Tag).IsLinked)
                    return false;
            }
            else if (geometry2.Tag.GetType().BaseType == typeof(GameProjectileObject))
                if (((GameProjectileObject)geometry2.Tag).IsLinked)
                    return false;

            // Returning true after Explode lets the contact stand; every false path above leaves
            // the bullet intact.
            Explode();
            return true;
        }

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            // Set before LoadBodyGeomAndContent so that call sees a radius of 30.
            radius = 30;
            LoadBodyGeomAndContent("Projectiles/clawbullet", physicsSimulator, content);
            damage = 5;
            speed = 1000;
            lineBrush = new LineBrush(1, new Color((byte)35, (byte)193, (byte)226, (byte)200));
            lineBrush.Load(content, "Particles/line3");
            // geom is only touched after LoadBodyGeomAndContent; in Farseer, geoms sharing a
            // nonzero CollisionGroup do not collide, so bullets in this group pass through each
            // other.
            geom.CollisionGroup = 128282;
            lifeTime.Reset();
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            if (Active)
            {
                // The line runs from the bullet's body to the base's current position, so it
                // stretches as either moves.
                lineBrush.Draw(spriteBatch, body.Position, GameBase.Instance.GetPosition());
            }
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            lifeTime.Update(gameTime);
            if (lifeTime.IsTriggered(true))
                Explode();
        }
    }
}
