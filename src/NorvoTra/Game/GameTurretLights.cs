/*
 * Turret variant used as a blinking, rotating light. Initialize loads the light texture and starts
 * fully opaque and fading, each FireEvent moves alpha one step between 50 and 255, and Update
 * spins the light by rotationSpeed per call and tints it with the current alpha.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Factories;
using NorvoTra.System;


namespace NorvoTra.Game
{
    class GameTurretLights : GameTurret
    {
        byte alpha = 0;
        bool down = false;
        Color color;
        float rotationSpeed;

        public GameTurretLights(Color color, float rotationSpeed, int blinkRate)
        {
            this.color = color;
            this.rotationSpeed = rotationSpeed;
            // blinkRate is stored as rateOfFire's maximum time.
            rateOfFire.MaxTime = blinkRate;
        }

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.content = content;
            this.box = content.Load<Texture2D>("turret/turretlight");
            this.Health = 10;
            this.range = 1000f;
            alpha = 255;
            down = true;
        }

        public override void FireEvent()
        {
            if (down == false)
            {
                alpha++;
            }
            else
            {
                alpha--;
            }

            // From 255 the alpha falls one step per FireEvent to 50, taking 205 events, then rises
            // back to 255 over another 205, where the direction flips again.
            if (alpha == 255)
            {
                down = true;
                return;
            }

            if (alpha == 50)
            {
                down = false;
            }
        }


        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            rotation = rotation + rotationSpeed;

            turretColor = new Color(color.R, color.G, color.B, alpha);
        }
    }
}
