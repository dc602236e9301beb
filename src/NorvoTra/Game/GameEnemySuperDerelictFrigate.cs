/*
 * A boss enemy made of a hull, six part enemies managed separately, three missile turrets, and a
 * constant pull toward the world origin. Initialize loads the hull texture, builds its physics
 * body and geometry, sets its stats, creates and registers the parts and turrets, then calls the
 * base. The parts are only attached in Deploy, where CreateJoints places them around the hull's
 * current position and locks each to it. Destroy scatters explosions over the hull's area and then
 * destroys every part.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Collisions.Shapes;
using FarseerGames.FarseerPhysics.Collisions.Algorithms;
using NorvoTra.System;

namespace NorvoTra.Game
{
    class GameEnemySuperDerelictFrigate : GameEnemyObject
    {
        /// <summary>
        /// CreateJoints indexes entries 0 to 5, so this list must hold the six parts made by
        /// CreateParts, in creation order.
        /// </summary>
        List<GameEnemySuperPart> parts = new List<GameEnemySuperPart>();
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.content = content;

            box = content.Load<Texture2D>("Enemies/superderelictfrigate");
            CreateBodyandGeomWith2DTextureGeom(physicsSimulator,20);
            body.Position = Vector2.Zero;
            body.LinearDragCoefficient = 1f;
            geom.CollisionResponseEnabled = true;
            geom.Tag = this;
            geom.OnCollision += new Geom.CollisionEventHandler(Collide);
            objectValue = 200;
            movementSpeed = 400;
            maxHealth = Health = 2000;

            CreateParts();
            // Turret offsets are relative to the hull.
            GameTurretManager.Instance.AddTurret(new GameTurretEnemyMissile(500), this, new Vector2(0, 0));
            GameTurretManager.Instance.AddTurret(new GameTurretEnemyMissile(100), this, new Vector2(10, 40));
            GameTurretManager.Instance.AddTurret(new GameTurretEnemyMissile(800), this, new Vector2(-10, -20));
            base.Initialize(physicsSimulator, content);
        }

        /// <summary>
        /// A revolute joint at the part's position with an angle limit of 0 to 0 keeps the relative
        /// angle fixed, so the part moves as if welded to the hull.
        /// </summary>
        void CreateRod(Body body1, Body body2)
        {
            JointFactory.Instance.CreateRevoluteJoint(physicsSimulator, body1, body2, body2.Position);
            JointFactory.Instance.CreateAngleLimitJoint(physicsSimulator, body1, body2, 0, 0);
        }

        protected void CreateParts()
        {
            GameEnemySuperPart part;
            for (int i = 0; i < 6; i++)
            {
                part = new GameEnemySuperPart();
                part.SetPartTexture("Enemies/derelictpart");
                // Each part is registered as its own enemy at the origin with the hull's
                // DeployTime. It stays there until CreateJoints moves it into place.
                GameEnemyManager.Instance.AddEnemy(part, Vector2.Zero, DeployTime);
                parts.Add(part);
            }
        }

        protected void CreateJoints()
        {
            // The layout is pairs at x-30 and x+30 with y±100, plus a pair at x+90 with y±40. With
            // the hull at (400, 300), part 0 goes to (370, 400).
            parts[0].SetPosition(new Vector2(body.Position.X - 30, body.Position.Y + 100));
            CreateRod(body, parts[0].Body);
            parts[1].SetPosition(new Vector2(body.Position.X - 30, body.Position.Y - 100));
            CreateRod(body,parts[1].Body);
            parts[2].SetPosition(new Vector2(body.Position.X + 30, body.Position.Y + 100));
            CreateRod(body, parts[2].Body);
            parts[3].SetPosition(new Vector2(body.Position.X + 30, body.Position.Y - 100));
            CreateRod(body, parts[3].Body);
            parts[4].SetPosition(new Vector2(body.Position.X + 90, body.Position.Y + 40));
            CreateRod(body, parts[4].Body);
            parts[5].SetPosition(new Vector2(body.Position.X + 90, body.Position.Y - 40));
            CreateRod(body, parts[5].Body);
        }

        /// <summary>
        /// base.Destroy runs first, but body.Position and box are still read afterwards to place
        /// the explosions.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();
            Vector2 position;
            for (int i = 0; i < 20; i++)
            {
                position = body.Position;
                // Offsets fall within half the texture size. A 200-wide texture gives X offsets
                // from -100 up to 99, because Random.Next excludes its upper bound. Each of the 20
                // passes adds two explosions.
                position.X += RandomManager.Instance.Random.Next(-box.Width / 2, box.Width / 2);
                position.Y += RandomManager.Instance.Random.Next(-box.Height / 2, box.Height / 2);
                ParticleManager.Instance.AddParticleExplosion(position, ExplosionType.Enemy, 600, Color.White);
                ParticleManager.Instance.AddParticleExplosion(position, ExplosionType.SuperExplosion, 1000, Color.White);
            }
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.SuperExplosion, 1000, Color.White);
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.GodRay, 700, Color.White);
            foreach (GameEnemySuperPart part in parts)
            {
                part.Destroy();
            }
        }

        public override void Deploy()
        {
            // Joints are created only when isDeploying is not already set, so repeated Deploy
            // calls do not stack extra joints on the parts.
            if (!isDeploying)
            {
                CreateJoints();
            }
            base.Deploy();

            // The radius is the larger texture dimension, so gum drops covered by the hull's
            // footprint at the deploy point are cleared.
            float radius = Math.Max(box.Width, box.Height);
            GameGumDropManager.Instance.ClearGumDropsWithinRadiusOf(body.Position, radius);
        }

        public override void Update(GameTime gameTime)
        {
            // Zero minus the position points at the origin. The zero check keeps Normalize from
            // running on a zero vector.
            Vector2 dirToBase = Vector2.Zero - Body.Position;
            if (dirToBase != Vector2.Zero)
            {
                dirToBase.Normalize();
                ApplyForce(dirToBase * 100);
            }
            base.Update(gameTime);
        }
    }
}
