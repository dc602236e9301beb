/*
 * An enemy frigate that steers toward the base, carries seven turrets, and breaks apart in a
 * spread of explosions with a random power-up drop when it is destroyed. Initialize builds the
 * body and shape from the texture before it attaches turrets to the ship, sets value, speed and
 * health, and only then calls the base Initialize. Each Update runs enemy avoidance first, then
 * turns toward the base's position, and then thrusts along the ship's current facing.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using NorvoTra.System;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using Microsoft.Xna.Framework.Content;

namespace NorvoTra.Game
{
    class GameEnemyCarveShotFrigate : GameEnemyObject
    {
        TimePair shotFrequency = new TimePair(2500);

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.content = content;

            box = content.Load<Texture2D>("Enemies/carveshotFrigate");
            CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 15);

            body.Position = Vector2.Zero;
            body.LinearDragCoefficient = 1.0f;


            // Contacts with this geom get a physical response, and Collide receives every hit
            // through the Tag that points back at this ship.
            geom.CollisionResponseEnabled = true;

            geom.Tag = this;
            geom.OnCollision += new FarseerGames.FarseerPhysics.Collisions.Geom.CollisionEventHandler(Collide);

            objectValue = 100;
            movementSpeed = 50;
            maxHealth = Health = 1500;

            // One shotgun turret sits at the centre. Three carve-shot turrets go on each side at Y
            // offsets -40, 0 and 40. Left-side turrets carve Left and right-side turrets carve
            // Right, and their second argument falls from 500 to 300 to 100 from top to bottom.
            GameTurretManager.Instance.AddTurret(new GameTurretEnemyShotgun(), this, new Vector2(0f, 0f));

            GameTurretManager.Instance.AddTurret(new GameTurretEnemyCarveShot(CarveDirection.Left, 500), this, new Vector2(-10f, -40f));
            GameTurretManager.Instance.AddTurret(new GameTurretEnemyCarveShot(CarveDirection.Left, 300), this, new Vector2(-10f, 0f));
            GameTurretManager.Instance.AddTurret(new GameTurretEnemyCarveShot(CarveDirection.Left, 100), this, new Vector2(-10f, 40f));

            GameTurretManager.Instance.AddTurret(new GameTurretEnemyCarveShot(CarveDirection.Right, 500), this, new Vector2(10f, -40f));
            GameTurretManager.Instance.AddTurret(new GameTurretEnemyCarveShot(CarveDirection.Right, 300), this, new Vector2(10f, 0f));
            GameTurretManager.Instance.AddTurret(new GameTurretEnemyCarveShot(CarveDirection.Right, 100), this, new Vector2(10f, 40f));

            // The base Initialize runs last, after the body, health and turrets are all in place.
            base.Initialize(physicsSimulator, content);
        }

        public override void Destroy()
        {
            // Places 20 small explosions at random points inside the sprite's bounds. For a
            // 100-pixel-wide texture, the X offsets range from -50 to 49, because the upper bound
            // of Random.Next is exclusive.
            for(int i  = 0; i < 20; i++)
            {
                Vector2 explodPos = body.Position;
                explodPos.X += RandomManager.Instance.Random.Next(-box.Width / 2, box.Width / 2);
                explodPos.Y += RandomManager.Instance.Random.Next(-box.Height / 2, box.Height / 2);
                ParticleManager.Instance.AddParticleExplosion(explodPos, ExplosionType.Enemy, 600, Color.White);
            }

            // The large explosion, the god ray and the power-up drop all use the frigate's centre
            // and run before the base teardown.
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.SuperExplosion, 1000, Color.White);
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.GodRay, 700, Color.White);
            GameGumDropManager.Instance.AddRandomPowerUp(body.Position);

            base.Destroy();
        }


        public override void Update(GameTime gameTime)
        {
            AvoidEnemies();

            TurnTo(GameBase.Instance.GetPosition(), 0.1f);

            // The force follows the ship's current rotation, scaled by movementSpeed (50). The
            // ship therefore moves where it faces, which may not yet be toward the base, and the
            // linear drag of 1.0 damps its speed.
            ApplyForce(GetVectorFromRadian(body.Rotation) * movementSpeed);

            base.Update(gameTime);
        }
    }
}
