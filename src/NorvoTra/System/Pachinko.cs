using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using FarseerGames.FarseerPhysics;
using NorvoTra.Game;
using NorvoTra.System;


namespace NorvoTra.System
{
	/// <summary>
	/// Create an interesting background from pachikno parts and gun drops.
	/// </summary>
	class Pachinko
	{
		//-- Settings
		// musthave's
		private PhysicsSimulator physicsSimulator;
		private PachinkoBallManager gameDebrisManager;
		private ParticleManager particleManager;

		private Vector2 center = Vector2.Zero;
		private TimePair pachinkoFall = new TimePair(800);
		List<PachinkoPart> pachinkoPieces = new List<PachinkoPart>();

		/// <summary>
		/// Setup the peices of pachinko game board
		/// </summary>
		/// <param name="content">ContentManage of game</param>
		public void Initialize(ContentManager content)
		{
			physicsSimulator = new PhysicsSimulator(new Vector2(0, 100));
			this.pachinkoPieces.Clear();

			// Add the static items
			// Bottom Piece
			PachinkoPart pachinkoPart = new PachinkoPart();
			pachinkoPart.Initialize(this.physicsSimulator, content, new Vector2(640, 700), "menu/pachinko");
			pachinkoPieces.Add(pachinkoPart);

			// Top piece (up to cuve)
			pachinkoPart = new PachinkoPartGear();
			pachinkoPart.Initialize(this.physicsSimulator, content, new Vector2(650, 240), "menu/pachinkogearsmall");
			pachinkoPieces.Add(pachinkoPart);

			// Turning pieces
			// top center
			pachinkoPart = new PachinkoPartGear();
			pachinkoPart.Initialize(this.physicsSimulator, content, new Vector2(800, 390), "menu/pachinkogearsmall");
			((PachinkoPartGear)pachinkoPart).Clockwise = true;
			pachinkoPieces.Add(pachinkoPart);

			// top middle left
			pachinkoPart = new PachinkoPartGear();
			pachinkoPart.Initialize(this.physicsSimulator, content, new Vector2(500, 390), "menu/pachinkogearsmall");
			pachinkoPieces.Add(pachinkoPart);

			// middle left
			pachinkoPart = new PachinkoPartGear();
			pachinkoPart.Initialize(this.physicsSimulator, content, new Vector2(300, 440), "menu/pachinkogear");
			pachinkoPieces.Add(pachinkoPart);

			// middle right
			pachinkoPart = new PachinkoPartGear();
			pachinkoPart.Initialize(this.physicsSimulator, content, new Vector2(1000, 440), "menu/pachinkogear");
			pachinkoPieces.Add(pachinkoPart);

			// top right middle
			pachinkoPart = new PachinkoPartGear();
			pachinkoPart.Initialize(this.physicsSimulator, content, new Vector2(900, 190), "menu/pachinkogearsmall");
			((PachinkoPartGear)pachinkoPart).Clockwise = true;
			pachinkoPieces.Add(pachinkoPart);

			// top left middle
			pachinkoPart = new PachinkoPartGear();
			pachinkoPart.Initialize(this.physicsSimulator, content, new Vector2(400, 190), "menu/pachinkogearsmall");
			pachinkoPieces.Add(pachinkoPart);

			// Setup gun particle system
			particleManager = ParticleManager.Instance;
			particleManager.Initialize(physicsSimulator, content);
			particleManager.PreLoadParticles();
			particleManager.ClearEmmiters();
			particleManager.ClearParticles();

			// Setup Game Debris System
			gameDebrisManager = PachinkoBallManager.Instance;
			gameDebrisManager.Initialize(physicsSimulator, content);
			gameDebrisManager.ClearPachinkoBalls();
		}

		/// <summary>
		/// Update and garbage collection for dynamic objects
		/// </summary>
		/// <param name="gameTime"></param>
		public void Update(GameTime gameTime)
		{
			//-- Setup pachinko balls to fall
			pachinkoFall.Update(gameTime);
			if (pachinkoFall.IsTriggered(true))
			{
				gameDebrisManager.AddPachinkoBalls(new Vector2(RandomManager.Instance.Random.Next(400, 900), -50), PachinkoBallType.Small, 60000);
			}

			//-- pachinko items
			foreach (PachinkoPart p in pachinkoPieces)
			{
				p.Update(gameTime);
			}

			//-- Drop Items
			gameDebrisManager.Update(gameTime);

			//-- physics
			physicsSimulator.Update((float)gameTime.ElapsedGameTime.Milliseconds * 0.001f);

			//-- particle
			particleManager.Update(gameTime);
		}

		/// <summary>
		/// Draw everything
		/// </summary>
		/// <param name="spriteBatch"></param>
		/// <param name="fade"></param>
		public void Draw(SpriteBatch spriteBatch, byte fade)
		{
			//-- pachinko items
			foreach (PachinkoPart p in pachinkoPieces)
			{
				p.Draw(spriteBatch, fade);
			}

			//-- Gun Drop Items
			gameDebrisManager.Draw(spriteBatch, fade);

			//-- particle
			particleManager.Draw(spriteBatch);
		}
	}
}
