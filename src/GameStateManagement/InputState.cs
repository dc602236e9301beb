/*
 * Keeps the current and previous keyboard, first-gamepad and mouse states and turns them into
 * edge-triggered actions. Each action is true only on the frame a button goes from up to down.
 * Update must run exactly once per frame, before any query, because it shifts current into last
 * and then reads fresh states. Menu navigation and select answer only when GameInputManager
 * reports controller input. Cancel and pause switch between gamepad buttons and the Escape key,
 * while mouse select, GameMenu and IsMenuSelect ignore the input type.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using NorvoTra.Game;

namespace GameStateManagement
{
    /// <summary>
    /// Helper for reading input from keyboard and gamepad. This class tracks both
    /// the current and previous state of both input devices, and implements query
    /// properties for high level input actions such as "move up through the menu"
    /// or "pause the game".
    /// </summary>
    public class InputState
    {
        #region Fields

        public KeyboardState CurrentKeyboardState;
        public GamePadState CurrentGamePadState;

        public KeyboardState LastKeyboardState;
        public GamePadState LastGamePadState;

        //Fields holding the current mouse and last mouse state
        public MouseState CurrentMouseState;
        public MouseState LastMouseState;

        #endregion

        #region Properties

        /// <summary>
        /// Checks for a "menu left" input action.
        /// </summary>
        public bool MenuLeft
        {
            get 
            {
                // Under any other input type the directions always read false. The D-pad and the
                // left stick count the same.
                return (GameInputManager.Instance.InputType == InputType.Controller) &&
                        (IsNewButtonPress(Buttons.DPadLeft) ||
                         IsNewButtonPress(Buttons.LeftThumbstickLeft));
            }
        }//end of MenuLeft

        /// <summary>
        /// A menu cursor right boolean
        /// </summary>
        public bool MenuRight
        {
            get
            {
                return (GameInputManager.Instance.InputType == InputType.Controller) &&
                        (IsNewButtonPress(Buttons.DPadRight) ||
                         IsNewButtonPress(Buttons.LeftThumbstickRight));
            }

        }//end of MenuRight property

        /// <summary>
        /// Checks for a "menu up" input action.
        /// </summary>
        public bool MenuUp
        {
            get 
            {
                return (GameInputManager.Instance.InputType == InputType.Controller) &&
                        (IsNewButtonPress(Buttons.DPadUp) ||
                         IsNewButtonPress(Buttons.LeftThumbstickUp));
            }
        }//end of MenuUp property

        /// <summary>
        /// Checks for a "menu down" input action.
        /// </summary>
        public bool MenuDown
        {
            get
            {
                return (GameInputManager.Instance.InputType == InputType.Controller) &&
                        (IsNewButtonPress(Buttons.DPadDown) ||
                         IsNewButtonPress(Buttons.LeftThumbstickDown));
            }
        }//end of MenuDown property

        /// <summary>
        /// Checks for a "menu select" input action.
        /// The controlling player can select from any of the signed in players.
        /// </summary>
        public bool MenuSelect
        {
            get
            {
                // Start also triggers PauseGame in controller mode, so a single Start press
                // satisfies both queries on the same frame.
                return (GameInputManager.Instance.InputType == InputType.Controller) &&
                        (IsNewButtonPress(Buttons.A) ||
                         IsNewButtonPress(Buttons.Start));
            }
        }//end of MenuSelect

        /// <summary>
        /// Selects a menu item by mouse input
        /// </summary>
        public bool MenuSelectMouse
        {
            get
            {
                // Left button only, true only on the frame it goes down, whatever the input type.
                return this.IsNewMousePress();
            }
        }//end of Menu Select Mouse input

        /// <summary>
        /// Checks for a "menu cancel" input action.
        /// The controlling player can cancel from any of the signed in players.
        /// </summary>
        public bool MenuCancel
        {
            get 
            {
                // In controller mode Escape is ignored; in any other mode the gamepad buttons are
                // ignored.
                if (GameInputManager.Instance.InputType == InputType.Controller)
                {
                    return (IsNewButtonPress(Buttons.B) ||
                            IsNewButtonPress(Buttons.Back));
                }
                else
                {
                    return this.IsNewKeyPress(Keys.Escape);
                }
            }//end of MenuCancel
        }

        /// <summary>
        /// Checks for a "pause the game" input actions.
        /// </summary>
        public bool PauseGame
        {
            get 
            {
                if(GameInputManager.Instance.InputType == InputType.Controller)
                {
                    return (IsNewButtonPress(Buttons.Start));
                }
                else
                {
                    // Escape is both the keyboard cancel and the keyboard pause, so MenuCancel and
                    // PauseGame are true on the same Escape press.
                    return this.IsNewKeyPress(Keys.Escape);
                }
            }//end of PauseGame
        }

        /// <summary>
        /// Checks for a "display game menu" input action
        /// </summary>
        public bool GameMenu
        {
            get
            {
                // Back is read whatever input type is active.
                return IsNewButtonPress(Buttons.Back);
            }//end of GameMenu property
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reads the latest state of the keyboard and gamepad.
        /// </summary>
        public void Update()
        {
            // Copying before reading is what makes the Is*Press helpers work. Calling Update twice
            // in one frame makes last equal current and hides every press.
            LastKeyboardState = CurrentKeyboardState;
            LastGamePadState = CurrentGamePadState;

            CurrentKeyboardState = Keyboard.GetState();
            // Only the first player's gamepad is ever read.
            CurrentGamePadState = GamePad.GetState(PlayerIndex.One);

            //Grab the last and current mouse states
            this.LastMouseState = this.CurrentMouseState;
            this.CurrentMouseState = Mouse.GetState(); 
        }//end pf Update() method
        

        /// <summary>
        /// Helper for checking if a key was newly pressed during this update.
        /// </summary>
        public bool IsNewKeyPress(Keys key)
        {
            // Holding a key yields true on one frame only, because after the next Update the last
            // state shows it down as well.
            return this.CurrentKeyboardState.IsKeyDown(key) && this.LastKeyboardState.IsKeyUp(key);
        }

        /// <summary>
        /// Helper for checking if a button was newly pressed during this update.
        /// </summary>
        public bool IsNewButtonPress(Buttons button)
        {
            return this.CurrentGamePadState.IsButtonDown(button) && this.LastGamePadState.IsButtonUp(button);
        }

        /// <summary>
        /// Checks to see if the left mouse button was pressed this update
        /// </summary>
        /// <returns></returns>
        public bool IsNewMousePress()
        {
            // Pressed in the current state and released in the previous one, so holding the button
            // counts once.
            return (this.CurrentMouseState.LeftButton == ButtonState.Pressed && this.LastMouseState.LeftButton == ButtonState.Released);

        }//end of IsNewMousePress()

        //check if a menu entry is selected
        public bool IsMenuSelect()
        {
            // Same buttons as MenuSelect but without the controller check, so the gamepad selects
            // in any input mode.
            return IsNewButtonPress(Buttons.A) ||
                       IsNewButtonPress(Buttons.Start);
        }
        #endregion
    }
}
