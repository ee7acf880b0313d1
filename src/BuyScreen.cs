/*
 * Takes the input over the buy image in trial mode. Selecting opens the marketplace for a player
 * who may buy, and otherwise asks the player to sign in; JalneLin.Update opens the marketplace
 * once such a player is signed in. Cancelling goes back to the main menu.
 */
#region Using Statements
using Microsoft.Xna.Framework;
#endregion

namespace JalneLin
{
    class BuyScreen : HelpScreen
    {
        protected override void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {
            if (JalneLin.CanPlayerBuyGame())
                JalneLin.ShowBuyScreen();
            else
                JalneLin.SignInToXbox();
        }
    }
}
