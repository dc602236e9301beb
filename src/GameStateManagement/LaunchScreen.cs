/*
 * Put over a level started from the mission briefing: LoadingScreen adds it on top of the new
 * GameplayScreen when the briefing asks for the game controls. It is the controls screen as a
 * popup, so the level stays drawn beneath it and waits without the focus. Its one entry (or
 * cancel) closes it, and the level then plays.
 */
#region Using Statements
using System;
#endregion

namespace GameStateManagement
{
    /// <summary>
    /// Shows the controls over the waiting level; its entry launches the mission.
    /// </summary>
    public class LaunchScreen : ControlsScreen
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public LaunchScreen()
        {
            IsPopup = true;
            MenuEntries[0].Text = "Launch";
        }
    }
}
