/*
 * An emitter that, while spewing, adds explosion particles at its position at a fixed interval.
 * The constructor stores the host, offset, interval, explosion type and lifetime; the type and
 * lifetime are passed to every explosion it adds.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions.Shapes;
using FarseerGames.FarseerPhysics.Collisions.Algorithms;
using NorvoTra.Game;

namespace NorvoTra.System
{
    class ParticleEmitterExplosion : ParticleEmitter
    {
        int maxTime;
        ExplosionType explosion;
        public ParticleEmitterExplosion(GameObject host, Vector2 offset, int spewInterval, ExplosionType explosionType, int maxLifeTime)
        {
            this.host = host;
            emitterOffSet = offset;
            this.spewInterval = spewInterval;
            maxTime = maxLifeTime;
            explosion = explosionType;
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            // The method returns before adding the elapsed time, so time spent not spewing does
            // not count toward the next burst.
            if (!isSpewing) return;
            currentSpewInterval += gameTime.ElapsedGameTime.Milliseconds;
            currentLifeTime += gameTime.ElapsedGameTime.Milliseconds;
            // With a 100 ms interval and 16 ms frames, a burst fires on the 7th frame at 112 ms.
            // The counter then resets to 0, dropping the extra 12 ms.
            if (currentSpewInterval >= spewInterval)
            {
                for (int i = 0; i < particlePerSpew; i++)
                {
                    particleManager.AddParticleExplosion(position, explosion, maxTime, textureColor);
                }
                currentSpewInterval = 0;
            }
        }
    }
}
