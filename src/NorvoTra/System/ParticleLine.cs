using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Controllers;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Mathematics;
using NorvoTra.Game;

namespace NorvoTra.System
{
	/// <summary>
	/// Specialized Particle class that is used for lines.
	/// Useful for drwing lightning and "trails".
	/// </summary>
	class ParticleLine : Particle
	{
		private Vector2 position = Vector2.Zero;
		private Particle previousParticle;
		private LineBrush lineBrush;

		/// <summary>
		/// Particle that has been updated or drawn previously for this ParticleLine.  
		/// You need to update this particle every update, so that the ParticleLine knows
		/// where it was affore.  You can check to see if the PreviousParticle is null to 
		/// determine if this is the first particle for the line.
		/// </summary>
		public Particle PreviousParticle
		{
			get { return previousParticle; }
			set { previousParticle = value; }
		}

		/// <summary>
		/// Starting position of the Line
		/// </summary>
		public override Vector2 Position
		{
			get { return position; }
			set { position = value; }
		}

		/// <summary>
		/// Setup the line
		/// </summary>
		/// <param name="physicsSimulator"></param>
		/// <param name="content"></param>
		public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
		{
			lineBrush = new LineBrush(1, new Color(255, 255, 255, 150));
			lineBrush.Load(content);
		}

		/// <summary>
		/// Setup the line, custom configure line
		/// </summary>
		/// <param name="physicsSimulator"></param>
		/// <param name="content"></param>
		public  void Initialize(PhysicsSimulator physicsSimulator, ContentManager content,int lineThickness, Color color)
		{
			lineBrush = new LineBrush(lineThickness, color);
			lineBrush.Load(content);
		}

		/// <summary>
		/// Update the time
		/// </summary>
		/// <param name="gameTime"></param>
		public override void Update(GameTime gameTime)
		{
			currentTime += gameTime.ElapsedGameTime.Milliseconds;

			if (maxLifeTime <= currentTime)
			{
				Active = false;
				lineBrush.Color = this.textureColor;
			}
		}

		/// <summary>
		/// Draw the line from the previous particle to the current position
		/// </summary>
		/// <param name="spriteBatch"></param>
		public override void Draw(SpriteBatch spriteBatch)
		{
			if (previousParticle != null)
			{
				lineBrush.Draw(spriteBatch, position, previousParticle.Position);
			}
		}

		/// <summary>
		/// Destroy the particle
		/// </summary>
		public override void Destroy()
		{
			this.previousParticle = null;
		}
	}
}
