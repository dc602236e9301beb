/*
 * Defines the rectangular playfield as a single shared instance. InitializeGameBorder computes the
 * outer size including the walls, and the playable rectangle centred on a position. Load then
 * creates a static physics body with four wall geoms and the line brush. Draw outlines the
 * playable rectangle. The order matters: InitializeGameBorder must run before Load, because Load
 * reads the stored sizes, and Load must run before Draw, because Draw uses the brush Load creates.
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
    class GameBorder
    {
        static readonly GameBorder instance = new GameBorder();

        Body border2DBody;
        Geom[] border2DGeom;

        int width, height, borderWidth;
        Vector2 position;
        Rectangle playableArea;
        LineBrush lineBrush;

        Vector2 upperLeft, upperRight, lowerLeft, lowerRight;

        #region Properties

        public static GameBorder Instance
        {
            get { return instance; }
        }

        public int Width
        {
            get { return width; }
            set { width = value; }
        }

        public int Height
        {
            get { return height; }
            set { height = value; }
        }

        #endregion

        #region Initialize

        public void InitializeGameBorder(int width, int height, int borderWidth, Vector2 position)
        {
            // Stored sizes include a wall on each side: 800 x 600 with a border width of 20 gives
            // 840 x 640.
            this.width = width + borderWidth * 2;
            this.height = height + borderWidth * 2;

            this.borderWidth = borderWidth;
            this.position = position;

            // The rectangle uses the inner size again: for 800 x 600 centred at (0,0), it is
            // (-400,-300) with size 800 x 600.
            playableArea = new Rectangle((int)position.X - (width / 2), (int)position.Y - (height / 2), this.width - borderWidth * 2, this.height - borderWidth * 2);

            upperLeft = new Vector2(playableArea.Left, playableArea.Top);
            upperRight = new Vector2(playableArea.Right, playableArea.Top);
            lowerLeft = new Vector2(playableArea.Left, playableArea.Bottom);
            lowerRight = new Vector2(playableArea.Right, playableArea.Bottom);
        }

        public Rectangle PlayableArea
        {
            get { return playableArea;}
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // The lines join the corners of the playable rectangle, which are also the inner faces
            // of the walls.
            lineBrush.Draw(spriteBatch, upperLeft, upperRight);
            lineBrush.Draw(spriteBatch, upperLeft, lowerLeft);
            lineBrush.Draw(spriteBatch, lowerLeft, lowerRight);
            lineBrush.Draw(spriteBatch, lowerRight, upperRight);
        }

        public void Load(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            // The body covers the full outer size and is static, so collisions never move the
            // walls.
            border2DBody = BodyFactory.Instance.CreateRectangleBody(physicsSimulator, width, height, 1);
            border2DBody.IsStatic = true;
            border2DBody.Position = position;
            LoadBorderGeom(physicsSimulator);

            lineBrush = new LineBrush(1, new Color(255, 255, 255, 150));
            lineBrush.Load(content);
        }

        #endregion

        public void LoadBorderGeom(PhysicsSimulator physicsSimulator)
        {
            Vector2 vertexOffset = Vector2.Zero;

            #region Load Border Geometry

            border2DGeom = new Geom[4];

            //left geom
            vertexOffset = new Vector2(-(width * .50f - borderWidth * .50f), 0);
            // Each wall sits half a wall width inside the outer edge. With width 840 and border
            // 20, the offset is -(420-10) = -410, so the wall spans -420 to -400 and meets the
            // playable edge exactly.
            border2DGeom[0] = GeomFactory.Instance.CreateRectangleGeom(physicsSimulator, border2DBody, borderWidth, height, vertexOffset, 0);
            border2DGeom[0].RestitutionCoefficient = .2f;
            border2DGeom[0].FrictionCoefficient = .5f;
            // All four walls share this group. In Farseer, geoms with the same nonzero group do
            // not collide with each other.
            border2DGeom[0].CollisionGroup = 100;
            border2DGeom[0].Tag = this;

            //right geom
            vertexOffset = new Vector2(width * .50f - borderWidth * .50f, 0);
            // CreateGeom copies the left wall's shape and settings at a new offset, so the right
            // wall gets the same restitution, friction and group without setting them again.
            border2DGeom[1] = GeomFactory.Instance.CreateGeom(physicsSimulator, border2DBody, border2DGeom[0], vertexOffset, 0);
            border2DGeom[1].Tag = this;

            //top
            vertexOffset = new Vector2(0, -(height * .50f - borderWidth * .50f));
            border2DGeom[2] = GeomFactory.Instance.CreateRectangleGeom(physicsSimulator, border2DBody, width, borderWidth, vertexOffset, 0);
            border2DGeom[2].RestitutionCoefficient = .2f;
            border2DGeom[2].FrictionCoefficient = .2f; ;
            border2DGeom[2].CollisionGroup = 100;
            // The grid is rebuilt after changing the cell size; the bottom wall is copied from
            // this geom afterwards, so it takes on the same settings.
            border2DGeom[2].CollisionGridCellSize = 20;
            border2DGeom[2].ComputeCollisionGrid();
            border2DGeom[2].Tag = this;

            //bottom
            vertexOffset = new Vector2(0, height * .50f - borderWidth * .50f);
            border2DGeom[3] = GeomFactory.Instance.CreateGeom(physicsSimulator, border2DBody, border2DGeom[2], vertexOffset, 0);
            border2DGeom[3].Tag = this;
            #endregion
        }
    }
}
