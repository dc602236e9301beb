/*
 * Declares the explosion and trail kinds; the frigate passes Enemy, SuperExplosion and GodRay to
 * ParticleManager.
 */
using Microsoft.Xna.Framework.Graphics;

namespace NorvoTra.System
{
    internal enum ExplosionType
    {
        Enemy,
        Missile,
        Big,
        Warp,
        Sphere,
        Crescent,
        CrescentSmall,
        Spark,
        SuperExplosion,
        GodRay,
        Ring,
        Dust,
    }

    internal enum TrailType
    {
        Circular,
        Electric,
        Smoke,
    }
}
