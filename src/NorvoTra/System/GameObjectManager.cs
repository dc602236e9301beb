/*
 * Declares the Justification choices and the ScreenMode list of display mode names; both take
 * implicit values starting at 0 in the order written.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;

using NorvoTra.Game;
using FarseerGames.FarseerPhysics;

namespace NorvoTra.System
{    
    public enum Justification
    {
        Right,
        Center,
        Left,
    }

    public enum ScreenMode
    {
        SVGA,
        XGA,
        SXGA,
        UXGA,
        QXGA,
        QSXGA,
        QUXGA,
        HXGA,
        HSXGA,
        HUXGA,
        WXGA,
        WSXGA,
        WSXGAplus,
        WUXGA,
        WQXGA,
        WQSXGA,
        WQUXGA,
        WHXGA,
        WHSXGA,
        WHUXGA,
        /// <summary>
        /// The television modes follow the twenty computer modes, so tv480i is 20 and tv1080p is
        /// 22.
        /// </summary>
        tv480i,
        tv720p,
        tv1080p,
	}
}
