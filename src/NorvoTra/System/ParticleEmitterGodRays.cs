/*
 * Emitter for light-ray particles that first runs the base host-following update, then keeps two
 * millisecond counters: total lifetime and time since the last spew. When the spew counter reaches
 * spewInterval, it runs one cycle of particlePerSpew iterations and starts counting again from
 * zero.
 */
using NorvoTra.Game;
using FarseerGames.FarseerPhysics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace NorvoTra.System
{
    /// <summary>
    /// This will create some godRays of light;
    /// </summary>
    class ParticleEmitterGodRays : ParticleEmitter
    {
        #region Methods/Constructor/Destructor

        public ParticleEmitterGodRays(GameObject host, Vector2 offset, ExplosionType explosionType, int maxLifeTime)
        {
            // Only the lifetime is kept, in maxTime, and the base class's time-limit TimePair
            // keeps its own default.
            this.maxTime = maxLifeTime;

        }//end of constructor

        /// <summary>
        /// This is the virtual update method
        /// </summary>
        /// <param name="gameTime">Refrences the current game time</param>
        public override void Update(GameTime gameTime)
        {
            //Perform the base updates
            base.Update(gameTime);

            //Increase the spew interval
            this.currentSpewInterval += gameTime.ElapsedGameTime.Milliseconds;

            //Check if its passed the current amount of time
            this.currentLifeTime += gameTime.ElapsedGameTime.Milliseconds;

            // The counter resets to zero rather than subtracting the interval, so any overshoot is
            // dropped. With a 250 ms interval and 16 ms frames, a cycle runs at 256 ms and the
            // extra 6 ms is lost.
            if (currentSpewInterval >= this.spewInterval)
            {
                for (var index = 0; index < this.particlePerSpew; index++)
                {
                }

                //Reset the current spew interval
                this.currentSpewInterval = 0;

            }//end of if condition determining if we are at our max settings to spew

        }//end of Update() method

        #endregion

        #region Properties/Variables

        //Field contains an integer for the maximum settings
        private int maxTime;

        //Field contains our god ray texture
        private Texture2D godRay;

        #endregion

    }//end of ParticleEmitterGodRay class

 }//end of NorvoTra.System()
