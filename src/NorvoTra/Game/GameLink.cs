/*
 * Ties two game objects together with a Farseer linear spring and draws that tie: a pulsing
 * capture field around each host, a line between them, and an optional bead that travels from the
 * first host to the second. Initialize must run first, because it loads the textures and stores
 * the simulator that CreateConnection uses to build the spring and size the fields. Update
 * animates rotation and transparency and moves the bead. Draw renders only while the link is
 * active. Unlink disposes the spring; it runs when the spring breaks or when either host is null.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using NorvoTra.System;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Dynamics.Springs;
using FarseerGames.FarseerPhysics.Mathematics;
#endregion
namespace NorvoTra.Game
{
    class GameLink
    {
        protected ContentManager content;
        protected PhysicsSimulator physicsSimulator;
        protected LinearSpring shipConnection;
        protected LineBrush connectionLineBrush;
        protected Texture2D captureField;
        protected GameObject host1;
        protected GameObject host2;
        protected bool active;
        protected Vector2 scaledSize1;
        protected Vector2 scaledSize2;
        /// <summary>
        /// Update replaces this alpha from colorAlpha every frame, so the 200 only lasts until the
        /// first Update; the line brush and all three sprites share this color.
        /// </summary>
        protected Color captureColor = new Color(35, 193, 226, 200);
        protected bool drawField1 = true;
        protected bool drawField2 = true;
        protected float rotation;
        //attach bead
        protected float beadProgress;
        protected Texture2D beadTexture;
        protected float beadSpeed;
        protected float beadDistance;
        protected Vector2 beadPosition;
        protected Vector2 beadVector;
        protected bool beadActive;
        protected TimePair pulse = new TimePair(10);
        /// <summary>
        /// Fades between 100 and 255, one unit per pulse trigger; step holds the current direction.
        /// </summary>
        private byte colorAlpha = 100;
        protected int step = 1;
        public bool Active
        {
            get { return active; }
        }

        public bool BeadActive
        {
            get { return beadActive; }
            set { beadActive = value; }
        }
        public LinearSpring Connection
        {
            get { return shipConnection; }
        }
        public virtual void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.content = content;
            this.physicsSimulator = physicsSimulator;
            captureField = content.Load<Texture2D>("level/gumDropField");
            connectionLineBrush = new LineBrush(4, captureColor);
            connectionLineBrush.Load(content, "Particles/line3");
            beadTexture = content.Load<Texture2D>("Particles/line3");
            // Starting at 1 makes the first bead Update wrap progress to 0, so the bead begins at
            // host1.
            beadProgress = 1;
            beadSpeed = 0.01f;
        }
        public virtual void Draw(SpriteBatch spriteBatch)
        {
            // Nothing draws until CreateConnection sets active, and a null host also skips
            // drawing.
            if (active && host1 != null && host2 != null)
            {
                if (drawField1)
                {
                    spriteBatch.Draw(captureField, host1.GetPosition(), null, captureColor, rotation, new Vector2(captureField.Width / 2, captureField.Height / 2), scaledSize1, SpriteEffects.None, 0);
                }
                if (drawField2)
                {
                    spriteBatch.Draw(captureField, host2.GetPosition(), null, captureColor, rotation, new Vector2(captureField.Width / 2, captureField.Height / 2), scaledSize2, SpriteEffects.None, 0);
                }
                if (beadActive)
                {
                    spriteBatch.Draw(beadTexture, beadPosition, null, captureColor, rotation, new Vector2(beadTexture.Width / 2, beadTexture.Height / 2), 1, SpriteEffects.None, 0);
                }
                connectionLineBrush.Draw(spriteBatch, host1.GetPosition(), host2.GetPosition());
            }
        }
        public virtual void Update(GameTime gameTime)
        {
            pulse.Update(gameTime);
            if (pulse.IsTriggered(true))
            {
                rotation += 0.02f;
                // Bounces at the ends: at 255 the step turns to -1, so the next trigger gives 254;
                // at 100 it turns back to +1.
                if (colorAlpha == 255)
                {
                    step = -1;
                }
                else if (colorAlpha == 100)
                {
                    step = 1;
                }
                if (step == 1)
                {
                    colorAlpha++;
                }
                else if (step == -1)
                {
                    colorAlpha--;
                }
            }
            captureColor = new Color(captureColor.R, captureColor.G, captureColor.B, colorAlpha);
            if (host1 != null && host2 != null && beadActive)
            {
                // Progress wraps to 0 once it reaches 1, so with beadSpeed 0.01 the bead crosses
                // the link about every 100 updates and then restarts.
                if (beadProgress >= 1)
                {
                    beadProgress = 0;
                }
                beadProgress += beadSpeed;
                beadVector = host1.GetPosition() - host2.GetPosition();
                beadDistance = Vector2.Distance(host1.GetPosition(), host2.GetPosition());
                if (beadVector != Vector2.Zero)
                {
                    beadVector.Normalize();
                }
                // The bead moves from host1 toward host2 by progress times the distance. For
                // example, with host1 at (0,0) and host2 at (30,40), the vector (-30,-40)
                // normalizes to (-0.6,-0.8) and the distance is 50, so at progress 0.5 the bead
                // sits at (15,20), the midpoint.
                beadPosition = host1.GetPosition() - beadVector * beadDistance * beadProgress;
            }
            if (connectionLineBrush != null)
            {
                connectionLineBrush.Color = captureColor;
            }
            // A missing host tears down the spring and hides the link.
            if (host1 == null || host2 == null)
            {
                Unlink();
            }
        }
        /// <summary>
        /// Builds the link with the defaults below, then replaces the rest length of 100 and the
        /// spring constant of 10 with the given values.
        /// </summary>
        public virtual void CreateConnection(GameObject host1, GameObject host2, bool drawField1, bool drawField2, float restLength, float springConstant)
        {
            CreateConnection(host1, host2, drawField1, drawField2);
            shipConnection.RestLength = restLength;
            shipConnection.SpringConstant = springConstant;
        }
        public virtual void CreateConnection(GameObject host1, GameObject host2, bool drawField1, bool drawField2)
        {
            this.host1 = host1;
            this.host2 = host2;
            this.drawField1 = drawField1;
            this.drawField2 = drawField2;
            // Both ends attach at the bodies' centers, with spring constant 10 and damping 3.
            shipConnection = SpringFactory.Instance.CreateLinearSpring(physicsSimulator, host1.Body, Vector2.Zero, host2.Body, Vector2.Zero, 10, 3);
            shipConnection.Breakpoint = 1000f;
            shipConnection.RestLength = 100;
            // A breaking spring raises Broke, which calls Unlink.
            shipConnection.Broke += new EventHandler<EventArgs>(shipConnection_Broke);

            // The field is drawn at twice the host's larger box side. A 40x20 box with a 64x64
            // field texture gives a scale of 40/64*2 = 1.25, which is an 80-pixel field.
            if (host1.Box.Width > host1.Box.Height)
            {
                scaledSize1 = new Vector2((float)host1.Box.Width / (float)captureField.Width * 2, (float)host1.Box.Width / (float)captureField.Height * 2);
            }
            else
            {
                scaledSize1 = new Vector2((float)host1.Box.Height / (float)captureField.Width * 2, (float)host1.Box.Height / (float)captureField.Height * 2);
            }
            if (host2.Box.Width > host2.Box.Height)
            {
                scaledSize2 = new Vector2((float)host2.Box.Width / (float)captureField.Width * 2, (float)host2.Box.Width / (float)captureField.Height * 2);
            }
            else
            {
                scaledSize2 = new Vector2((float)host2.Box.Height / (float)captureField.Width * 2, (float)host2.Box.Height / (float)captureField.Height * 2);
            }

            active = true;
        }
        /// <summary>
        /// Disposes the spring and clears active, so Draw stops rendering the link.
        /// </summary>
        public virtual void Unlink()
        {
            if (shipConnection != null)
            {
                shipConnection.Dispose();
            }
            active = false;
        }
        protected virtual void shipConnection_Broke(object sender, EventArgs e)
        {
            Unlink();
        }

    }
}
