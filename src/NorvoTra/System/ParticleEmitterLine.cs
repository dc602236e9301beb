/*
 * Emits a chain of line particles that trail its host, joining each new segment to the one before.
 * The constructor stores the host, offset, thickness, color and segment lifetime. After the base
 * update, Update adds one segment per spew interval while spewing.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using FarseerGames.FarseerPhysics;
using NorvoTra.Game;
#endregion
namespace NorvoTra.System
{
    class ParticleEmitterLine:ParticleEmitter
    {
        Particle previousParticle;
        int lineThickness = 1;
        int maxLifeTimeLine = 500;

        public ParticleEmitterLine(GameObject host, Vector2 offset, int lineThickness,
            Color color,int maxLifeTime)
        {
            this.host = host;
            emitterOffSet = offset;
            this.lineThickness = lineThickness;
            textureColor = color;
            maxLifeTimeLine = maxLifeTime;
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            currentSpewInterval += gameTime.ElapsedGameTime.Milliseconds;
            currentLifeTime += gameTime.ElapsedGameTime.Milliseconds;
            if (currentSpewInterval >= spewInterval)
            {
                if (isSpewing)
                {
                    // The returned particle is kept so the next segment starts from it, which
                    // links the pieces into one line.
                    previousParticle = particleManager.AddParticleLine(
                        position, previousParticle, lineThickness, textureColor,maxLifeTimeLine);
                }
                // The interval restarts even when the emitter is not spewing.
                currentSpewInterval = 0;
            }

        }

    }
}
