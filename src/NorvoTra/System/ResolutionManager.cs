/*
 * Keeps the game's GraphicsDeviceManager and its screen mode. Initialize sets the back buffer size
 * of the starting mode, to be used when the device is created. Mode is the mode chosen in the
 * options menu, which SetResolution applies; ScreenWidth and ScreenHeight are the size in use.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace NorvoTra.System
{
    public class ResolutionManager
    {
        #region Singleton
        static readonly ResolutionManager instance = new ResolutionManager();

        public static ResolutionManager Instance
        {
            get { return instance; }
        }
        #endregion

        #region Internal Objects
        GraphicsDeviceManager graphics;
        ScreenMode mode;

        /// <summary>
        /// Width and height of each ScreenMode, in the enum's order.
        /// </summary>
        static readonly Point[] sizes =
        {
            new Point(800, 600),   new Point(1024, 768),  new Point(1280, 1024), new Point(1600, 1200),
            new Point(2048, 1536), new Point(2560, 2048), new Point(3200, 2400), new Point(4096, 3072),
            new Point(5120, 4096), new Point(6400, 4800), new Point(1280, 800),  new Point(1440, 900),
            new Point(1680, 1050), new Point(1920, 1200), new Point(2560, 1600), new Point(3200, 2048),
            new Point(3840, 2400), new Point(5120, 3200), new Point(6400, 4096), new Point(7680, 4800),
            new Point(640, 480),   new Point(1280, 720),  new Point(1920, 1080),
        };
        #endregion

        #region Properties
        /// <summary>
        /// The chosen mode; it takes effect on SetResolution.
        /// </summary>
        public ScreenMode Mode
        {
            get { return mode; }
            set { mode = value; }
        }

        public string ResolutionString
        {
            get { return sizes[(int)mode].X + "x" + sizes[(int)mode].Y; }
        }

        public GraphicsDevice GraphicsDevice
        {
            get { return graphics.GraphicsDevice; }
        }

        public int ScreenWidth
        {
            get { return graphics.PreferredBackBufferWidth; }
        }

        public int ScreenHeight
        {
            get { return graphics.PreferredBackBufferHeight; }
        }
        #endregion

        /// <summary>
        /// Called from the game's constructor, before the device exists: the size is set for its
        /// creation.
        /// </summary>
        public void Initialize(GraphicsDeviceManager graphics, ScreenMode mode)
        {
            this.graphics = graphics;
            this.mode = mode;
            graphics.PreferredBackBufferWidth = sizes[(int)mode].X;
            graphics.PreferredBackBufferHeight = sizes[(int)mode].Y;
        }

        /// <summary>
        /// Applies Mode to the running device.
        /// </summary>
        public void SetResolution()
        {
            graphics.PreferredBackBufferWidth = sizes[(int)mode].X;
            graphics.PreferredBackBufferHeight = sizes[(int)mode].Y;
            graphics.ApplyChanges();
        }
    }
}
