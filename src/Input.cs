/*
 * The controller and keyboard states that the gameplay and the camera read. They hold what
 * Update last read, and are released states until the first Update.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace JalneLin
{
    public class Input
    {
        /// <summary>
        /// One state for each of the four players, by PlayerIndex.
        /// </summary>
        public GamePadState[] GamePads = new GamePadState[4];
        public KeyboardState KeyboardState;

        public Input(Game game)
        {
        }

        public void Update(GameTime gameTime)
        {
            for (int i = 0; i < GamePads.Length; i++)
                GamePads[i] = GamePad.GetState((PlayerIndex)i);

            KeyboardState = Keyboard.GetState();
        }
    }
}
