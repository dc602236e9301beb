/*
 * Sets up an enemy that looks like a gum drop. It picks one of five textures at random, builds a
 * physics body and geometry from that texture's shape, and wires collision handling and stats. It
 * then hands over to the enemy base class and enables itself.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using FarseerGames.FarseerPhysics.Collisions;
using NorvoTra.System;

namespace NorvoTra.Game {
    class GameEnemyGumDrop : GameEnemyObject {

        public override void Initialize( FarseerGames.FarseerPhysics.PhysicsSimulator physicsSimulator, ContentManager content ) {
            
            this.content = content;
            // Next with bounds 1 and 6 yields 1 through 5, so one case below always matches and
            // box is set before the body is built from it.
            int type = RandomManager.Instance.Random.Next( 1, 6 );
            switch( type ) {
                case 1:
                    this.box = content.Load<Texture2D>( "Enemies/GumDropEnemy1" );
                    break;
                case 2:
                    this.box = content.Load<Texture2D>( "Enemies/GumDropEnemy2" );
                    break;
                case 3:
                    this.box = content.Load<Texture2D>( "Enemies/GumDropEnemy3" );
                    break;
                case 4:
                    this.box = content.Load<Texture2D>( "Enemies/GumDropEnemy4" );
                    break;
                case 5:
                    this.box = content.Load<Texture2D>( "Enemies/GumDropEnemy5" );
                    break;
            }

            // The body and geometry are made first, because the lines after configure them and
            // base.Initialize is called only once they exist.
            CreateBodyandGeomWith2DTextureGeom( physicsSimulator, 10f );
            base.body.Position = Vector2.Zero;
            base.body.LinearDragCoefficient = 1;
            base.geom.CollisionResponseEnabled = true;
            base.geom.Tag = this;
            base.geom.OnCollision += new Geom.CollisionEventHandler( this.Collide );
            this.objectValue = 200;
            this.maxHealth = this.Health = 1000;
            base.Initialize( physicsSimulator, content );
            this.Enable();
        }


        protected override void LinkEffects() {
        }
    }
}
