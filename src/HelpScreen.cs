/*
 * Takes the input over the controller image before Hunt or Explore: selecting starts the game in
 * the mode the main menu set, cancelling goes back to the main menu.
 */
#region Using Statements
using Microsoft.Xna.Framework;
#endregion

namespace JalneLin
{
    class HelpScreen : MenuScreen
    {
        public HelpScreen()
            : base("")
        {
        }

        protected override void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {
            foreach (GameScreen screen in ScreenManager.GetScreens())
                screen.ExitScreen();
            ScreenManager.AddScreen(new GameplayScreen(), playerIndex);
            JalneLin.PlayWoosh();
        }

        protected override void OnCancel(PlayerIndex playerIndex)
        {
            foreach (GameScreen screen in ScreenManager.GetScreens())
                screen.ExitScreen();
            ScreenManager.AddScreen(new MainMenuScreen(), playerIndex);
        }
    }
}
