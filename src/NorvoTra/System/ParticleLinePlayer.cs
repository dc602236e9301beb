/*
 * Draws one segment of a fading trail line. Each instance holds a position and a link to the
 * previous particle, and Draw strokes a textured line between those two points. Update ages the
 * particle every frame, shrinking the line's alpha and thickness in step with the lifetime used,
 * until currentTime reaches maxLifeTime and the particle deactivates. Chaining instances through
 * PreviousParticle gives a continuous trail, and Destroy cuts this segment's link.
 */
using System.Linq;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

using FarseerGames.FarseerPhysics;

namespace NorvoTra.System
{
    /// <summary>
    /// The ParticlePlayerLine is the class for rendering a line to a players class
    /// This is for teleporting putting down a trail from the current position to when they exited an exit in a game
    /// </summary>
    class ParticleLinePlayer : Particle
    {
        #region Methods/Constructor/Destructor

        /// <summary>
        /// Initializes this particle line
        /// </summary>
        /// <param name="physicsSimulator">This is the physics simulator</param>
        /// <param name="content">This is the content manager</param>
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            //Initialize the line brush and load the texture
            this.lineBrush = new LineBrush(5, new Color(253, 101, 101, 150));
            // The brush starts 5 thick with a translucent red tint, but Update replaces that
            // colour with white on its first call, so the tint set here is only seen before the
            // first update.
            this.lineBrush.Load(content, "particles/line2");
        }//end of Initialize() method

        /// <summary>
        /// Updates this linePlayer class
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            //Increase the current LifeTime of this particle
            this.currentTime += gameTime.ElapsedGameTime.Milliseconds;

            //Updates the linbrush to fade as a percentage of the total lifetime
            byte transparency = (byte)(255  - (255 * this.currentTime / this.maxLifeTime));

            //Apply the transparency and thickness
            this.lineBrush.Color = new Color(255, 255, 255, (int)transparency);
            // Alpha and thickness both scale with the fraction of lifetime used. A quarter of the
            // way through, alpha is roughly 191 and thickness roughly 4, and both reach zero as
            // currentTime meets maxLifeTime.
            this.lineBrush.Thickness = 5 - (5 * this.currentTime / this.maxLifeTime);

            //Are we ready to become inactive
            if (this.maxLifeTime <= this.currentTime)
            {
                // The test uses <=, so a frame that lands exactly on the lifetime also ends the
                // particle.
                this.Active = false;
            }

        }//end of Update() method

        /// <summary>
        /// This will draw this player line here
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            //Make sure we have a valid previous position
            if (this.previousParticle != null)
            {
                //Draw a line from this position to the previous one
                this.lineBrush.Draw(spriteBatch, position, previousParticle.Position);
            }//end of if condition determining if we have a valid previous position

        }//end of Draw() method

        /// <summary>
        /// Destroys any material resources this particle has
        /// </summary>
        public override void Destroy()
        {
            // With the link cleared, Draw skips this segment from now on, and this particle no
            // longer references the previous one.
            this.previousParticle = null;
            
        }//end of Destroy() method

        #endregion

        #region Properties/Variables

        //Variable determining our area of position
        Vector2 position = Vector2.Zero;

        //This field contains the reference to the previous particle
        Particle previousParticle;

        //Field contains the lineBrush
        LineBrush lineBrush;

        /// <summary>
        /// This is the particle having our past position
        /// </summary>
        public Particle PreviousParticle
        {
            set { this.previousParticle = value; }
            get { return this.previousParticle; }
        }

        /// <summary>
        /// Retrieves or sets the position of this line player
        /// </summary>
        public override Vector2 Position
        {
            get
            {
                return position;
            }
            set
            {
                position = value;
            }
        }
        #endregion

    }//enf of ParticleLinePlayer() class
}//end of NorvoTra.System
