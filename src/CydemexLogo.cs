/*
 * Shows the company logo across the whole screen, as PressStartLogo shows its image, and starts
 * the logo sound when it opens. JalneLin.PlaySound stops that sound, so it must start before any
 * other.
 */
#region Using Statements
using System;
#endregion

namespace JalneLin
{
    /// <summary>
    /// The first screen: the logo, with its sound.
    /// </summary>
    class CydemexLogo : PressStartLogo
    {
        public CydemexLogo()
        {
            textureName = "textures/logo";
        }

        public override void LoadContent()
        {
            base.LoadContent();
            JalneLin.PlayLogo();
        }
    }
}
