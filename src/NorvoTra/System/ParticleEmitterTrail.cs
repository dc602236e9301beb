/*
 * A particle emitter tied to a host object that drops trail particles of one fixed type, colour
 * and lifetime at its position. The constructor only stores these settings. Each Update first runs
 * the base update, then advances the timers, and emits particlePerSpew particles once spewInterval
 * milliseconds have built up while isSpewing is set.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using NorvoTra.Game;


namespace NorvoTra.System
{
    class ParticleEmitterTrail : ParticleEmitter
    {
        TrailType trail;

        public ParticleEmitterTrail(GameObject host, Vector2 offset, int spewInterval, TrailType trailType, Color trailColor, int particleLifeTime)
        {
            this.host = host;
            emitterOffSet = offset;
            this.spewInterval = spewInterval;
            textureColor = trailColor;
            trail = trailType;
            this.particleLifeTime = particleLifeTime;
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // Adds up the elapsed milliseconds, and the spew counter goes back to zero after each
            // burst, so any overshoot is dropped. With an interval of 10 and 16 ms frames, a burst
            // comes every frame.
            currentSpewInterval += gameTime.ElapsedGameTime.Milliseconds;
            currentLifeTime += gameTime.ElapsedGameTime.Milliseconds;

            if (currentSpewInterval >= spewInterval && isSpewing)
            {
                for (int i = 0; i < particlePerSpew; i++)
                {
                    particleManager.AddParticleTrail(position, trail, textureColor, particleLifeTime);
                }
                // The counter resets only when a burst happens, so time spent while not spewing
                // keeps adding up and fires as soon as spewing resumes.
                currentSpewInterval = 0;
            }            
        }
    }
}
