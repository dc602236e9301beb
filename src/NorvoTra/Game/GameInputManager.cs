/*
 * Holds the game's own InputState (read by the player, the base, the reticule and the menus outside
 * of HandleInput), the input device in use, the gamepad-driven cursor position, and the characters
 * typed for text entry. ScreenManager keeps a separate InputState for HandleInput; each of the two
 * is updated once a frame, so both see every press exactly once.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using GameStateManagement;

namespace NorvoTra.Game
{
    class GameInputManager
    {
        #region Singleton
        static readonly GameInputManager instance = new GameInputManager();

        public static GameInputManager Instance
        {
            get { return instance; }
        }
        #endregion

        #region Internal Objects
        InputState input;
        InputType inputType;
        Vector2 contollerCursorPosition;
        #endregion

        #region Properties
        public InputState Input
        {
            get { return input; }
        }

        public InputType InputType
        {
            get { return inputType; }
            set { inputType = value; }
        }

        /// <summary>
        /// The reticule position in screen space when the gamepad aims.
        /// </summary>
        public Vector2 ContollerCursorPosition
        {
            get { return contollerCursorPosition; }
            set { contollerCursorPosition = value; }
        }
        #endregion

        /// <summary>
        /// Starts with keyboard and mouse; the options menu can switch to the controller.
        /// </summary>
        public void Initialize()
        {
            input = new InputState();
            inputType = InputType.Keyboard;
        }

        /// <summary>
        /// Reads the devices; called once a frame by the ScreenManager.
        /// </summary>
        public void Update()
        {
            input.Update();
        }

        /// <summary>
        /// The letters, digits and spaces newly pressed this frame, upper case while Shift is held.
        /// Other keys (Back, Enter...) give nothing.
        /// </summary>
        public string GetKeyboardInput()
        {
            string text = "";
            bool shift = input.CurrentKeyboardState.IsKeyDown(Keys.LeftShift) ||
                         input.CurrentKeyboardState.IsKeyDown(Keys.RightShift);

            foreach (Keys key in input.CurrentKeyboardState.GetPressedKeys())
            {
                if (!input.LastKeyboardState.IsKeyUp(key))
                    continue;

                if (key >= Keys.A && key <= Keys.Z)
                    text += shift ? key.ToString() : key.ToString().ToLower();
                else if (key >= Keys.D0 && key <= Keys.D9)
                    text += (char)('0' + (key - Keys.D0));
                else if (key >= Keys.NumPad0 && key <= Keys.NumPad9)
                    text += (char)('0' + (key - Keys.NumPad0));
                else if (key == Keys.Space)
                    text += " ";
            }

            return text;
        }
    }
}
