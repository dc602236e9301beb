/*
 * Defines a stationary enemy part whose texture can be chosen before setup. It has 900 health and
 * mass 10, and its Update only runs the shared enemy update, so it neither turns nor thrusts. Its
 * destroy effects leave out the base version's dust burst and gum-drop explosion. The base Destroy
 * still awards score and calls this override.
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
    class GameEnemySuperPart : GameEnemyObject
    {
        //used for noram movement
        string partTexture = "Enemies/soldier";
        /// <summary>
        /// Must be called before Initialize, because Initialize loads the texture from partTexture.
        /// </summary>
        public void SetPartTexture(string texturePath)
        {
            partTexture = texturePath;
        }
        
        public override void DestroyEffects()
        {
            AudioManager.Instance.Play("GD_Explosion4");
            //cool effects
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Enemy, 600, Color.White);
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.SuperExplosion, 400, Color.White);
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Sphere, 800, Color.White);
            NorvoTra.System.Camera.Instance.Shake(500, 4);            
        }

        /// <summary>
        /// Default turret set and multiple turrets in each module
        /// </summary>
        /// <param name="physicsSimulator"></param>
        /// <param name="content"></param>
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.content = content;

            //set body geometry
            box = content.Load<Texture2D>(partTexture);
            // The shape is traced from the loaded texture, so a different part texture also
            // changes the collision outline.
            CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 10);

            //used for body
            body.Position = Vector2.Zero;
            body.LinearDragCoefficient = 1f;

            //geometry
            geom.CollisionResponseEnabled = true;
            geom.Tag = this;

            //projectiles impact
            geom.OnCollision += Collide;

            // The base Destroy turns this into 500 points, or 600 when the part is linked.
            objectValue = 50;

            // Set before base.Initialize so that maxEnemyHealth starts at 900.
            maxHealth = Health= 900;

            base.Initialize(physicsSimulator, content);

        }

        public override void Update(GameTime gameTime)
        {
            //call base update
            base.Update(gameTime);
        }
    }
}
