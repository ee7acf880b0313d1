/*
 * Carries the PlayerIndex of whoever raised a MenuEntry.Selected event. The index is set once in
 * the constructor and can only be read afterwards.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
#endregion

namespace JalneLin
{
    /// <summary>
    /// Custom event argument which includes the index of the player who
    /// triggered the event. This is used by the MenuEntry.Selected event.
    /// </summary>
    class PlayerIndexEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public PlayerIndexEventArgs(PlayerIndex playerIndex)
        {
            this.playerIndex = playerIndex;
        }

        PlayerIndex playerIndex;

        /// <summary>
        /// Gets the index of the player who triggered this event.
        /// </summary>
        public PlayerIndex PlayerIndex
        {
            get { return playerIndex; }
        }
    }
}
