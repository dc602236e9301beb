/*
 * An enemy ship that holds a set distance from the home base and bombards it with mounted turrets.
 * Initialize creates a heavy, high-drag body, sets health and value, and then hangs spray, missile
 * and light turrets on it through the turret manager. Each Update it steers away from other
 * enemies, turns toward the base, and pushes forward or back to hover about 800 units out. Destroy
 * covers the hull in explosions and drops a random power-up before handing off to the base class.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using NorvoTra.System;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
#endregion
namespace NorvoTra.Game
{
    class GameEnemyMissileFrigate : GameEnemyObject
    {
        TimePair shotFrequency = new TimePair(5000);
        int distanceFromBase = 800;
        float distanceToBase;
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.content = content;
            box = content.Load<Texture2D>("Enemies/missileFrigate");
            CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 25);
            body.Position = Vector2.Zero;
            body.LinearDragCoefficient = 5;
            geom.CollisionResponseEnabled = true;
            geom.Tag = this;
            geom.OnCollision += new Geom.CollisionEventHandler(Collide);
            objectValue = 100;
            maxHealth = Health = 1500;
            movementSpeed = 200;

            base.Initialize(physicsSimulator, content);

            // Turrets come in mirrored pairs at x = -10 and x = 10: spray guns at y = -40, and
            // missile launchers at y = 0 and y = 40, built with 500 and 1000.
            GameTurretManager.Instance.AddTurret(new GameTurretEnemySprayBullet(50), this, new Vector2(-10, -40));
            GameTurretManager.Instance.AddTurret(new GameTurretEnemyMissile(500), this, new Vector2(-10, 0));
            GameTurretManager.Instance.AddTurret(new GameTurretEnemyMissile(1000), this, new Vector2(-10, 40));
            GameTurretManager.Instance.AddTurret(new GameTurretEnemySprayBullet(50), this, new Vector2(10, -40));
            GameTurretManager.Instance.AddTurret(new GameTurretEnemyMissile(500), this, new Vector2(10, 0));
            GameTurretManager.Instance.AddTurret(new GameTurretEnemyMissile(1000), this, new Vector2(10, 40));
            GameTurretManager.Instance.AddTurret(new GameTurretLights(Color.NavajoWhite, 0.02f, 0), this, new Vector2(0, 80));
            GameTurretManager.Instance.AddTurret(new GameTurretLights(Color.NavajoWhite, 0.02f, 0), this, new Vector2(30, -40));
            GameTurretManager.Instance.AddTurret(new GameTurretLights(Color.NavajoWhite, 0.02f, 0), this, new Vector2(-30, -40));
        }
        public override void Destroy()
        {
            Vector2 tempPos;
            // Twenty blasts go off at random points inside the texture bounds. Random.Next
            // excludes its upper bound, so the offsets run from -Width/2 to Width/2 - 1.
            for (int i = 0; i < 20; i++)
            {
                 tempPos = body.Position; 
                 tempPos.X += RandomManager.Instance.Random.Next(-box.Width / 2, box.Width / 2); 
                 tempPos.Y += RandomManager.Instance.Random.Next(-box.Height / 2, box.Height / 2);
                 
                 ParticleManager.Instance.AddParticleExplosion(tempPos, ExplosionType.Enemy, 600, Color.White);
            }
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.SuperExplosion, 1000, Color.White);
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.GodRay, 700, Color.White);
            // Each kill drops one random power-up at the wreck.
            GameGumDropManager.Instance.AddRandomPowerUp(body.Position);
            base.Destroy();
        }
        public override void Update(GameTime gameTime)
        {
            AvoidEnemies();
            TurnTo(GameBase.Instance.GetPosition(), .1f);
            distanceToBase = Vector2.Distance(body.Position, GameBase.Instance.GetPosition());
            // Because the ship faces the base, a negative force backs it away. At 600 units the
            // push is heading * -200, and at 900 it is heading * 200, so the ship settles around
            // 800.
            if (distanceToBase < distanceFromBase)
            {
                ApplyForce(GetVectorFromRadian(body.Rotation) * -movementSpeed);
            }
            else
            {
                ApplyForce(GetVectorFromRadian(body.Rotation) * movementSpeed);
            }
            base.Update(gameTime);
        }
    }
}
