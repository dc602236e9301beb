/*
 * An enemy with two textures: the base class draws the main sprite, then Draw lays a second sprite
 * over it that spins on its own, independent of the body. Initialize loads both textures and
 * builds the physics body. It sets health and score value and mounts three hidden turrets at the
 * centre before calling the base Initialize. Each Update applies enemy avoidance and advances the
 * overlay's spin.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Dynamics;

using NorvoTra.System;

namespace NorvoTra.Game
{
    class GameEnemyMagnet : GameEnemyObject
    {
        Texture2D box2;
        float rotation;

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.content = content;
            box = content.Load<Texture2D>("Enemies/magnet");
            box2 = content.Load<Texture2D>("Enemies/magnet2");

            CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 10.0f);
            body.Position = Vector2.Zero;
            body.LinearDragCoefficient = 1.0f;
            geom.CollisionResponseEnabled = true;
            geom.Tag = this;
            geom.OnCollision += new Geom.CollisionEventHandler(Collide);

            objectValue = 100;
            maxHealth = Health = 1500;

            // All three turrets sit at a zero offset on this enemy, and each is marked not
            // visible.
            GameTurret turret = GameTurretManager.Instance.AddTurret(new GameTurretEnemyDisk(), this, new Vector2(0, 0));
            turret.Visible = false;
            turret = GameTurretManager.Instance.AddTurret(new GameTurretEnemyMagnet(), this, new Vector2(0, 0));
            turret.Visible = false;
            turret = GameTurretManager.Instance.AddTurret(new GameTurretEnemyShotgun(), this, new Vector2(0, 0));
            turret.Visible = false;

            base.Initialize(physicsSimulator, content);
        }

        public override void Update(GameTime gameTime)
        {
            AvoidEnemies();
            // The spin is counted per update, not per second: at 60 updates per second it turns
            // about 0.9 radians each second.
            rotation -= 0.015f;

            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
            // The origin is half the texture size, so the overlay spins around the body's
            // position.
            spriteBatch.Draw(box2, body.Position, null, textureColor, rotation, new Vector2(box2.Width / 2, box2.Height / 2), scale, SpriteEffects.None, 0);
        }
    }
}
