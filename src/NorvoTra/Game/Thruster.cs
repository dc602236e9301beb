/*
 * Draws exhaust flames for four thruster slots on the player ship, indexing them by casting
 * ThrusterPosition to an int. The static constructor creates one shared instance, reached through
 * Instance. Each frame, callers mark slots with SetIsActive, Update places the marked ones from
 * GamePlayer's position and rotation, and Draw renders them and then clears their flags.
 * Initialize must run first, because it creates the Thrust objects that the other methods index.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using NorvoTra.System;
#endregion
namespace NorvoTra.Game
{
    /// <summary>
    /// Holds the state of one slot: its texture, the placement that Update computes, its angle
    /// offset from the ship's heading, and its active flag.
    /// </summary>
    class Thrust
    {
        public Texture2D ThrusterTexture;
        public Vector2 Position;
        public float Rotation;
        public float RotationOffset;
        public Vector2 PositionOffset;
        public bool Active;
    }
    class Thruster
    {
        static readonly Thruster instance;

        static Thruster()
        {
            instance = new Thruster();
        }
        public static Thruster Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// There are four slots, and the index comes from ThrusterPosition, so its values must stay
        /// within 0 to 3.
        /// </summary>
        Thrust[] thrusters = new Thrust[4];

        public void SetIsActive(ThrusterPosition thrust,bool active)
        {
            thrusters[(int)thrust].Active = active;
        }
        public bool IsActive(ThrusterPosition thrust)
        {
            return thrusters[(int)thrust].Active;
        }
        public void Initialize(ContentManager content)
        {
            for (int i = 0; i < thrusters.Length; i++)
            {
                thrusters[i] = new Thrust();
            }
            // Front keeps the ship's heading, Rear points opposite it at 180 degrees, and Left and
            // Right turn 270 and 90 degrees.
            thrusters[(int)ThrusterPosition.Front].RotationOffset = MathHelper.ToRadians(0);
            thrusters[(int)ThrusterPosition.Rear].RotationOffset = MathHelper.ToRadians(180);
            thrusters[(int)ThrusterPosition.Left].RotationOffset = MathHelper.ToRadians(270);
            thrusters[(int)ThrusterPosition.Right].RotationOffset = MathHelper.ToRadians(90);
            thrusters[(int)ThrusterPosition.Front].PositionOffset = new Vector2(0, 0);
            thrusters[(int)ThrusterPosition.Rear].PositionOffset = new Vector2(0, -70);
            thrusters[(int)ThrusterPosition.Left].PositionOffset = new Vector2(-40, -10);
            thrusters[(int)ThrusterPosition.Right].PositionOffset = new Vector2(-40, -10);



            thrusters[(int)ThrusterPosition.Front].ThrusterTexture = content.Load<Texture2D>("player/forwardthrust");
            thrusters[(int)ThrusterPosition.Rear].ThrusterTexture = content.Load<Texture2D>("player/forwardthrust");
            thrusters[(int)ThrusterPosition.Left].ThrusterTexture = content.Load<Texture2D>("player/forwardthrust");
            thrusters[(int)ThrusterPosition.Right].ThrusterTexture = content.Load<Texture2D>("player/forwardthrust");
        }
        public void Draw(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < thrusters.Length; i++)
            {
                if (thrusters[i].Active)
                {
                    spriteBatch.Draw(thrusters[i].ThrusterTexture, thrusters[i].Position, null, new Color(255, 255, 255, 100),
                                            thrusters[i].Rotation, new Vector2(thrusters[i].ThrusterTexture.Width / 2,
                                                thrusters[i].ThrusterTexture.Height / 2), 1, SpriteEffects.None, 0);
                    // Because the flag is cleared after drawing, the slot must be set again before
                    // the next Draw to stay visible.
                    thrusters[i].Active = false;
                }
            }
        }
        public void Update(GameTime gameTime)
        {
            GamePlayer.Instance.GetRotation();
            for (int i = 0; i < thrusters.Length; i++)
            {
                if (thrusters[i].Active)
                {
                    thrusters[i].Position = GamePlayer.Instance.GetPosition();
                    thrusters[i].Rotation = GamePlayer.Instance.GetRotation() + thrusters[i].RotationOffset;
                    // The flame sits 20 units back from the player along its own angle: at angle
                    // 0, v is (1,0) and the flame is placed 20 to the left of the ship's position.
                    Vector2 v = new Vector2((float)Math.Cos(thrusters[i].Rotation), (float)Math.Sin(thrusters[i].Rotation));
                    thrusters[i].Position -= v * 20;
                }
            }
        }
    }

}
