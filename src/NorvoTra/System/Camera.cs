/*
 * A single shared 2D camera that rebuilds three view matrices on each update for parallax layers,
 * and can also shake. Initialize must run before Update, because it sets the graphics device whose
 * viewport centres the view and also resets position, rotation and scale. Update applies any
 * pending shake to the position, then builds Transform at full camera movement, DelayedTransform
 * at 90% and MoreDelayedTransform at 85%, so background layers drawn with the later matrices
 * scroll more slowly.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace NorvoTra.System
{
    public class Camera
    {
        /// <summary>
        /// Created once by the static constructor and read through Instance.
        /// </summary>
        private static readonly Camera instance;

        public static Camera Instance
        {
            get
            {
                return instance;
            }
        }

        static Camera()
        {
            instance = new Camera();
        }

        //more delayed
        Matrix moreDelayedTransform;

        public Matrix MoreDelayedTransform
        {
            get { return moreDelayedTransform; }
            set { moreDelayedTransform = value; }
        }

        Matrix delayedTransform;

        public Matrix DelayedTransform
        {
            get { return delayedTransform; }
            set { delayedTransform = value; }
        }

        Matrix transform;

        public Matrix Transform
        {
            get { return transform; }
            set { transform = value; }
        }

        Vector2 position;

        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        float rotation;

        public float Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        float scale;

        public float Scale
        {
            get { return scale; }
            set { scale = value; }
        }

        private GraphicsDevice graphicsDevice;

        /// <summary>
        /// shakeDuration is the number of milliseconds of shake still left, and shakeIntensity is
        /// the largest per-axis offset a frame can add.
        /// </summary>
        int shakeDuration;
        int shakeIntensity;

        public void Initialize(GraphicsDevice graphicsDevice)
        {
            position = Vector2.Zero;
            rotation = 0f;
            scale = 1f;
            this.graphicsDevice = graphicsDevice;
        }

        public void Shake(int duration, int intensity)
        {
            // Durations add up while the intensity is replaced. For example, Shake(200, 5)
            // followed by Shake(300, 8) gives 500 ms of shake at intensity 8.
            shakeDuration += duration;
            shakeIntensity = intensity;
        }

        public void Update(GameTime gameTime)
        {
            if (shakeDuration > 0)
            {
                shakeDuration -= gameTime.ElapsedGameTime.Milliseconds;
                // Each offset is added straight into position and comes from Random.Next(-i, i),
                // which gives -i to i-1. An intensity of 0 adds nothing.
                position.X += RandomManager.Instance.Random.Next(-shakeIntensity, shakeIntensity);
                position.Y += RandomManager.Instance.Random.Next(-shakeIntensity, shakeIntensity);
            }

            // Scale is cubed, so a Scale of 2 zooms by 8. The translation moves position to the
            // centre of the viewport: with an 800x600 viewport and position (100, 50), the
            // translation is (300, 250).
            transform = Matrix.CreateScale(new Vector3(scale * scale * scale, scale * scale * scale, 0)) *
               Matrix.CreateRotationZ(rotation) *
               Matrix.CreateTranslation(new Vector3(-position.X + (graphicsDevice.Viewport.Width / 2), -position.Y + (graphicsDevice.Viewport.Height / 2), 0));

            // The position is scaled by 0.9, so this layer moves 90% as far as the main view. At
            // position (100, 50) on 800x600 the translation is (310, 255).
            delayedTransform =
               Matrix.CreateScale(new Vector3(scale * scale * scale, scale * scale * scale, 0)) *
               Matrix.CreateRotationZ(rotation) *
               Matrix.CreateTranslation(new Vector3(-position.X*.9f +  (graphicsDevice.Viewport.Width / 2), -position.Y*.9f + (graphicsDevice.Viewport.Height / 2), 0));

            // At 0.85 the same position gives a translation of (315, 257.5), so this layer lags
            // the most.
            moreDelayedTransform =
              Matrix.CreateScale(new Vector3(scale * scale * scale, scale * scale * scale, 0)) *
              Matrix.CreateRotationZ(rotation) *
              Matrix.CreateTranslation(new Vector3(-position.X*.85f +  (graphicsDevice.Viewport.Width / 2), -position.Y*.85f + (graphicsDevice.Viewport.Height / 2), 0));

        }

        public Camera()
        {
        }

    }
}
