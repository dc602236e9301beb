/*
 * Keeps one shared list of emitters and one of particles. The Add methods build and initialize
 * particles with the simulator and content given to Initialize, Update advances everything and
 * prunes whatever has gone inactive, and Draw renders the particles. Emitters are updated here but
 * not drawn. The line methods return the new particle so callers can chain each segment to the
 * previous one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FarseerGames.FarseerPhysics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace NorvoTra.System {
    class ParticleManager {

        private List<ParticleEmitter> emitters = new List<ParticleEmitter>( );
        private List<Particle> particles = new List<Particle>( );
        /// <summary>
        /// Created once in the static constructor and exposed through Instance, so every caller
        /// shares the same lists.
        /// </summary>
        private static readonly ParticleManager instance;
        private PhysicsSimulator physicsSimulator;
        private ContentManager content;

        static ParticleManager() {
            instance = new ParticleManager();
        }

        public static ParticleManager Instance {
            get { return instance; }
        }

        /// <summary>
        /// Must be called before any factory method below, since they pass these stored references
        /// into each particle's Initialize.
        /// </summary>
        public void Initialize( PhysicsSimulator physicsSimulator, ContentManager content ) {
            this.physicsSimulator = physicsSimulator;
            this.content = content;
            PreLoadParticles();
        }

        public void AddParticle( Particle particle ) {
            particles.Add( particle );
        }

        /// <summary>
        /// Returns the same emitter so the caller can keep a handle and toggle it later.
        /// </summary>
        public ParticleEmitter AddParticleEmitter( ParticleEmitter particleEmitter ) {
            emitters.Add( particleEmitter );
            return particleEmitter;
        }

        public void AddParticleTrail( Vector2 position, TrailType trail, Color trailColor, int particleLifeTime ) {
            ParticleTrail newParticleTrail = new ParticleTrail();
            newParticleTrail.Initialize( physicsSimulator, content, trail, trailColor );
            newParticleTrail.Position = position;
            newParticleTrail.MaxLifeTime = particleLifeTime;
            particles.Add( newParticleTrail );
        }

        public void AddParticleExplosion( Vector2 position, ExplosionType explosion, int maxLifeTime, Color color ) {
            ParticleExplosion newParticleExplosion = new ParticleExplosion();
            newParticleExplosion.Initialize( physicsSimulator, content, explosion, maxLifeTime, color );
            newParticleExplosion.Position = position;
            particles.Add( newParticleExplosion );
        }

        public void AddParticleSpark( Vector2 position, float rotation, Color color ) {
            ParticleSpark newParticleSpark = new ParticleSpark();
            newParticleSpark.Initialize( physicsSimulator, content, color );
            newParticleSpark.Position = position;
            newParticleSpark.Rotation = rotation;
            particles.Add( newParticleSpark );
        }

        /// <summary>
        /// Defaults the lifetime to 500; the overload below takes it explicitly. Returning the new
        /// line lets the caller pass it as previousParticle for the next segment.
        /// </summary>
        public Particle AddParticleLine( Vector2 position, Particle previousParticle, int lineThickness, Color color ) {
            ParticleLine newParticleLine = new ParticleLine();
            newParticleLine.Initialize( physicsSimulator, content, lineThickness, color );
            newParticleLine.Position = position;
            newParticleLine.PreviousParticle = previousParticle;
            newParticleLine.MaxLifeTime = 500;
            particles.Add( newParticleLine );
            return newParticleLine;
        }

        public Particle AddParticleLine( Vector2 position, Particle previousParticle, int lineThickness, Color color, int maxLifeTime ) {
            ParticleLine newParticleLine = new ParticleLine();
            newParticleLine.Initialize( physicsSimulator, content, lineThickness, color );
            newParticleLine.Position = position;
            newParticleLine.PreviousParticle = previousParticle;
            newParticleLine.MaxLifeTime = maxLifeTime;
            particles.Add( newParticleLine );
            return newParticleLine;
        }

        public Particle AddParticleLinePlayer( Vector2 position, Particle previousParticle ) {
            ParticleLinePlayer newParticleLinePlayer = new ParticleLinePlayer();
            newParticleLinePlayer.Initialize( physicsSimulator, content );
            newParticleLinePlayer.Position = position;
            newParticleLinePlayer.PreviousParticle = previousParticle;
            // Player lines live for 150, shorter than the 500 default for ordinary lines.
            newParticleLinePlayer.MaxLifeTime = 150;
            particles.Add( newParticleLinePlayer );
            return newParticleLinePlayer;
        }

        public void PreLoadParticles() {
            
        }

        /// <summary>
        /// Destroys each particle before emptying the list; emitters are left in place.
        /// </summary>
        public void ClearParticles() {
            for ( int i = 0; i < particles.Count; i++ ) {
                particles[i].Destroy();
            }
            particles.Clear();
        }

        /// <summary>
        /// Drops the emitters without any teardown call.
        /// </summary>
        public void ClearEmmiters() {
            emitters.Clear();
        }

        public void Update( GameTime gameTime ) {
            // Removing at i and then stepping i back keeps the next element, which shifts into
            // slot i, from being skipped.
            for ( int i = 0; i < emitters.Count; i++ ) {
                emitters[i].Update( gameTime );
                if ( emitters[i].Active == false ) {
                    emitters.RemoveAt( i );
                    i--;
                }
            }
            for ( int i = 0; i < particles.Count; i++ ) {
                particles[i].Update( gameTime );
                if ( particles[i].Active == false ) {
                    // Particles are destroyed when removed; emitters above are only removed.
                    particles[i].Destroy();
                    particles.RemoveAt( i );
                    i--;
                }
            }
            // Writes both counts to the debug text on every update.
            FontManager.Instance.DisplayDebugText("Particle Count: " + particles.Count);
            FontManager.Instance.DisplayDebugText("Emitter Count: " + emitters.Count);
        }

        public void Draw( SpriteBatch spriteBatch ) {
            foreach ( Particle particle in particles ) {
                    particle.Draw( spriteBatch );
            }
        }
    }
}
