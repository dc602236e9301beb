/*
 * Emits the ship's line trail: a chain of ParticleLinePlayer segments behind its host, each new
 * segment joined to the one before. After the base update, Update adds one segment per spew
 * interval while spewing. When spewing stops the chain is cut, so the next trail starts afresh
 * instead of joining a segment left far behind.
 */
using Microsoft.Xna.Framework;
using NorvoTra.Game;

namespace NorvoTra.System
{
    class ParticleEmitterLinePlayer : ParticleEmitter
    {
        Particle previousParticle;

        public ParticleEmitterLinePlayer(GameObject host, Vector2 offset)
        {
            this.host = host;
            emitterOffSet = offset;
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            currentSpewInterval += gameTime.ElapsedGameTime.Milliseconds;
            if (currentSpewInterval >= spewInterval)
            {
                if (isSpewing)
                {
                    previousParticle = particleManager.AddParticleLinePlayer(position, previousParticle);
                }
                else
                {
                    previousParticle = null;
                }
                currentSpewInterval = 0;
            }
        }
    }
}
