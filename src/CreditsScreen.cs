/*
 * Shows a menu screen with an empty title. Choosing any entry plays the woosh sound, stores the
 * selecting controller, exits every open screen and opens MainMenuScreen for that controller. The
 * constructor sets the menu flag on the shared space object.
 */
#region Using Statements
using Microsoft.Xna.Framework;
#endregion

namespace JalneLin
{
    /// <summary>
    /// The credits screen. Selecting an entry returns to the main menu.
    /// </summary>
    class CreditsScreen : MenuScreen
    {
        #region Initialization


        public CreditsScreen()
            : base("")
        {

            JalneLin.mySpace.isMenus = true;
            useB = true;
        }
        #endregion

        

        #region Handle Input
        protected override void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {
            JalneLin.PlayWoosh();
            JalneLin.PlayerIndex = playerIndex;
            
            foreach (GameScreen screen in ScreenManager.GetScreens())
                screen.ExitScreen();
            ScreenManager.AddScreen(new MainMenuScreen(), playerIndex);        
        }
        #endregion
    }
}
