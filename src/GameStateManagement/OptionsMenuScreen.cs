/*
 * An options menu with four entries: screen resolution, input type, apply and back. Choosing
 * resolution steps ResolutionManager's mode, and choosing input type toggles a local choice.
 * Neither takes effect until apply calls SetResolution and writes the input type to
 * GameInputManager. SetMenuEntryText refreshes the labels after each change, and back cancels the
 * screen.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using NorvoTra.System;
using NorvoTra.Game;
#endregion

namespace GameStateManagement
{
    class OptionsMenuScreen : MenuScreen
    {
        #region Fields
        MenuEntry resolutionMenuEntry;
        MenuEntry applyMenuEntry;
        MenuEntry backMenuEntry;
        MenuEntry inputTypeMenuEntry;
        #endregion
        #region Initialization


        public override void LoadContent()
        {
            base.LoadContent();
            resolutionMenuEntry.LoadButtonBG(content, "menu/button1");
            applyMenuEntry.LoadButtonBG(content, "menu/button1");
            backMenuEntry.LoadButtonBG(content, "menu/button1");
            inputTypeMenuEntry.LoadButtonBG(content, "menu/button1");
        }
        /// <summary>
        /// Constructor.
        /// </summary>
        public OptionsMenuScreen()
            : base(LocalizationManager.Instance.Text["menuOptions"],true)
        {
            // The resolution and apply labels start empty and are filled by SetMenuEntryText
            // below.
            resolutionMenuEntry = new MenuEntry(string.Empty);
            applyMenuEntry = new MenuEntry(string.Empty);
            backMenuEntry = new MenuEntry(LocalizationManager.Instance.Text["menuMainMenu"]);
            // inputType is already set here, because field initializers run before the constructor
            // body.
            inputTypeMenuEntry = new MenuEntry(LocalizationManager.Instance.Text["menuInputType" + inputType.ToString()]);
            SetMenuEntryText();
            resolutionMenuEntry.Selected += new EventHandler<EventArgs>(ResolutionMenuEntrySelected);
            inputTypeMenuEntry.Selected += new EventHandler<EventArgs>(InputTypeMenuEntrySelected);
            applyMenuEntry.Selected += new EventHandler<EventArgs>(applyMenuEntrySelected);
            backMenuEntry.Selected += new EventHandler<EventArgs>(Exit);
            // The order of these Add calls is the order of the entries on the menu.
            MenuEntries.Add(resolutionMenuEntry);
            MenuEntries.Add(inputTypeMenuEntry);
            MenuEntries.Add(applyMenuEntry);
            MenuEntries.Add(backMenuEntry);
        }
        #endregion

        #region Handle Input


        private void SetMenuEntryText()
        {
            resolutionMenuEntry.Text = LocalizationManager.Instance.Text["menuResolution"]+ ResolutionManager.Instance.ResolutionString;
            inputTypeMenuEntry.Text = LocalizationManager.Instance.Text["menuInputType" + inputType.ToString()];
            applyMenuEntry.Text = LocalizationManager.Instance.Text["menuApply"];
        }
        public void Exit(object sender, EventArgs e)
        {
            OnCancel();
        }
        #endregion
        #region Private Methods

        /// <summary>
        /// Holds the pending input choice; it starts from the current setting and is copied to
        /// GameInputManager only on apply.
        /// </summary>
        private InputType inputType=GameInputManager.Instance.InputType;
        void ResolutionMenuEntrySelected(object sender, EventArgs e)
        {
            // Cycles through 22 modes with wraparound: mode 21 becomes 0.
            ResolutionManager.Instance.Mode = (ScreenMode)(((int)ResolutionManager.Instance.Mode+1)%22);
            SetMenuEntryText();
        }

        void InputTypeMenuEntrySelected(object sender, EventArgs e)
        {
            // Toggles between Controller and None; any other starting value becomes Controller.
            inputType = InputType.Controller==inputType?InputType.None:InputType.Controller;
            SetMenuEntryText();
        }

        void applyMenuEntrySelected(object sender, EventArgs e)
        {
            // The mode chosen earlier takes effect only here.
            ResolutionManager.Instance.SetResolution();
            GameInputManager.Instance.InputType = inputType;
            SetMenuEntryText();
        }

        #endregion
    }
}
