using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using NorvoTra.Game;
using NorvoTra.System;

namespace NorvoTra.Game
{
    /// <summary>
    /// The InputType enum contains all possible input devices.
    /// </summary>
    internal enum InputType
    {
        Keyboard,
        Controller,
        // Keyboard and mouse play is one mode, which the code names in several ways.
        Mouse = Keyboard, KeyboardMouse = Keyboard, None = Keyboard,
    }

    internal static class GameInputType { public const InputType MouseKeyboard = InputType.Keyboard; }
}
