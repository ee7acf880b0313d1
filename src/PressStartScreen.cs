/*
 * Waits over the press-start image for Start or A from any controller. That controller becomes
 * the game's player, and the main menu opens for it in place of every screen.
 */
#region Using Statements
using Microsoft.Xna.Framework;
#endregion

namespace JalneLin
{
    class PressStartScreen : MenuScreen
    {
        public PressStartScreen()
            : base("")
        {
            ignoreB = true;
        }

        protected override void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {
            JalneLin.PlayerIndex = playerIndex;
            JalneLin.PlayWoosh();

            foreach (GameScreen screen in ScreenManager.GetScreens())
                screen.ExitScreen();
            ScreenManager.AddScreen(new MainMenuScreen(), playerIndex);
        }
    }
}
