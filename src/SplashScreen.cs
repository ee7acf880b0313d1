/*
 * Holds a menu screen with an empty title for just over four seconds, then clears every screen and
 * adds the press-start logo and the press-start screen. Update adds up frame time and calls
 * OnSelectEntry once when the limit passes. IsExiting keeps that hand-off from running on later
 * frames, and OnSelectEntry sets it as well, so any other route to selection also hands off only
 * once.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
#endregion

namespace JalneLin
{
    /// <summary>
    /// The splash screen waits a few seconds and then
    /// replaces itself with the press start screens.
    /// </summary>
    class SplashScreen : MenuScreen
    {
        /// <summary>
        /// Seconds since the screen was created. Each frame adds ElapsedGameTime.Milliseconds /
        /// 1000, so a 16.67 ms frame adds 0.016.
        /// </summary>
        float elapsed;
        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public SplashScreen()
            : base("")
        {
            ignoreB = true;
            TransitionOnTime = TimeSpan.FromSeconds(0.5); 
            TransitionOffTime = TimeSpan.FromSeconds(0.15);
        }


        #endregion

        #region Handle Input
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            

            elapsed += (float)gameTime.ElapsedGameTime.Milliseconds / 1000.0f;

            // Checked before the base update, so the switch happens on the first frame after 4.0
            // seconds have passed.
            if (elapsed > 4.0f && !IsExiting)
            {
                IsExiting = true;
                // The entry index is not used by the override; 0 is just a placeholder argument.
                OnSelectEntry(0,PlayerIndex.One);
            }

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }
        /// <summary>
        /// Exits all screens and brings up the press start screens.
        /// </summary>
        protected override void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {


            IsExiting = true;


            
            // This exits every screen in the manager, this one included, before the replacements
            // are added.
            foreach (GameScreen screen in ScreenManager.GetScreens())
                screen.ExitScreen();

            // The logo is added first and PressStartScreen second.
            ScreenManager.AddScreen(new PressStartLogo(), null);

            ScreenManager.AddScreen(new PressStartScreen(), null);

            

            


        }

        #endregion
    }
}
