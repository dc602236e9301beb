/*
 * Base behaviour for a power-up on the physics field that the player tethers by hitting it with a
 * gum drop bullet. Initialize resets its value and link. The box, body and geom must be set up,
 * for example by loading the texture and calling CreateBodyandGeomWith2DTextureGeom, before Draw,
 * Update, Collide or the position methods run. Update watches health, the player's state and the
 * remaining value, unlinking or destroying as needed. Collide decides which contacts block, damage
 * or pass through.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Factories;
using NorvoTra.System;

namespace NorvoTra.Game
{
    class GamePowerUp : GameObject
    {
        protected Geom geom;
        protected GameLink link = new GameLink();

        protected float scale = 1;
        protected int maxObjectValue = 100;
        protected GameTime gameTime;
        protected ContentManager content;
        protected bool isLinked;
        protected PhysicsSimulator physicsSimulator;

        protected string powerUpMessage = "";

        protected TimePair powerUpTicks = new TimePair(1000);

        protected GameEnemyManager gameEnemyManager = GameEnemyManager.Instance;

        public bool IsLinked
        {
            // This reads the link's own Active flag, not the isLinked field that Update and
            // Collide consult.
            get { return link.Active; }
        }

        public override float GetRotation()
        {
            return body.Rotation;
        }

        public override int ObjectValue
        {
            get
            {
                return base.ObjectValue;
            }
            set
            {
                base.ObjectValue = value;

                // Assigning 0 re-enters this setter once and stops, so negative values clamp to
                // zero.
                if (base.ObjectValue < 0)
                    ObjectValue = 0;
            }
        }

        public virtual void PowerUpPerShot(GameProjectileObjectPlayer projectile)
        {
        }

        public virtual void PowerUpOverTime()
        {
        }

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.content = content;
            this.physicsSimulator = physicsSimulator;
            isLinked = false;
            scale = 1;
            // A power-up starts at full value, which is 100 unless maxObjectValue is changed. The
            // draw tint and the destroy check in Update both measure against it.
            objectValue = maxObjectValue;

            link.Initialize(physicsSimulator, content);

            IsDeployed = true;
        }

        public void CreateBodyandGeomWith2DTextureGeom(PhysicsSimulator physicsSimulator, float mass)
        {
            uint[] data = new uint[box.Width * box.Height];
            box.GetData<uint>(data);

            // The polygon is traced from the texture's pixel data, so box must be loaded first.
            // The body and geom share the same vertices.
            Vertices boxVertices = Vertices.CreatePolygon(data, box.Width, box.Height);

            body = BodyFactory.Instance.CreatePolygonBody(physicsSimulator, boxVertices, mass);

            geom = GeomFactory.Instance.CreatePolygonGeom(physicsSimulator, body, boxVertices, 0);

        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The grey tint scales with the remaining value: 50 of 100 gives about 127 on each
            // channel, so the sprite darkens as it is used up.
            spriteBatch.Draw(box, body.Position, null, new Color((byte)(255.0f * objectValue / maxObjectValue),
                (byte)(255.0f * objectValue / maxObjectValue), (byte)(255.0f * objectValue / maxObjectValue)),
                body.Rotation, new Vector2(box.Width / 2, box.Height / 2), scale, SpriteEffects.None, 0);
            link.Draw(spriteBatch);
        }

        public override void Update(GameTime gameTime)
        {
            this.gameTime = gameTime;
            link.Update(gameTime);
            powerUpTicks.Update(gameTime);
            if (Health <= 0)
            {
                Active = false;
            }

            // Drops the tether when the player is inactive, or when it is linked but the player is
            // no longer deployed.
            if (!GamePlayer.Instance.Active || (!GamePlayer.Instance.IsDeployed && isLinked))
            {
                this.Unlink();
            }

            if (ObjectValue <= 0)
            {
                this.Destroy();
            }
        }

        public override void CollisionGroup(int collisionGroup)
        {
            geom.CollisionGroup = collisionGroup;
        }

        public override void SetPosition(Vector2 position)
        {
            body.Position = position;
        }

        public override void SetLinearVelocity(Vector2 velocity)
        {
            body.LinearVelocity = velocity;
        }

        public override Vector2 GetPosition()
        {
            return body.Position;
        }

        public override void ApplyForce(Vector2 force)
        {
            body.ApplyForce(force);
        }

        public override void Destroy()
        {
            // Destroy adds the explosion and sound; calling CleanDestroy alone removes the object
            // silently.
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Big, 600, Color.White);
            //Play Destroy Command
            AudioManager.Instance.Play("GD_Explosion3");
            CleanDestroy();
        }

        public void CleanDestroy()
        {
            Active = false;
            this.Unlink();
            body.Enabled = false;
            geom.CollisionEnabled = false;
            body.Dispose();
            geom.Dispose();
        }

        public virtual void Unlink()
        {
            link.Unlink();
            isLinked = false;
        }

        public virtual void ConnectToPlayer()
        {
            isLinked = true;
            link.CreateConnection(this,  GamePlayer.Instance, true, false);
            link.BeadActive = true;
        }

        /// <summary>
        /// The return value decides whether Farseer resolves the contact: true blocks, and false
        /// lets the two objects pass through each other.
        /// </summary>
        public override bool Collide(Geom geometry1, Geom geometry2, ContactList contactList)
        {
            //Floor isn't collidable
            if (geometry2.Tag == null)
                return true;

            if (geometry2.Tag.GetType() == typeof(GameBorder))
                return true;

            // The base and the player always pass through a power-up.
            if (geometry2.Tag.GetType() == typeof(GameBase) || geometry2.Tag.GetType() == typeof(GamePlayer))
                return false;

            //Collide with a bullet
            if (geometry2.Tag.GetType() == typeof(GameProjectileGumDropBullet))
            {
                // Only an unlinked power-up is claimed by a gum drop bullet; once it is linked,
                // further bullets pass through untouched.
                if (!isLinked)
                {
                    ConnectToPlayer();
                    GameHUDManager.Instance.AddTextPopUp(GamePlayer.Instance.GetPosition(), powerUpMessage, Color.White, 1500, 2);
                    ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Ring, 500, Color.White);
                    ((GameProjectileGumDropBullet)geometry2.Tag).Destroy();
                    return true;
                }
                return false;
            }

            //Enemy Object Does Damage to the Power Up
            if (geometry2.Tag.GetType().BaseType == typeof(GameProjectileObjectEnemy))
            {
                // A turncoat projectile passes through without dealing damage.
                if (!((GameProjectileObjectEnemy)geometry2.Tag).TurnCoat)
                {
                    Health -= ((GameObject)geometry2.Tag).Damage;
                    return true;
                }

                return false;
            }

            //Player Objects Carry on through as a No-op
            if (geometry2.Tag.GetType().BaseType == typeof(GameProjectileObjectPlayer))
                return false;

            return true;
        }
    }
}
