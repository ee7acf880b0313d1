/*
 * Reads the keyboard and the four controllers once a frame for the screens, and keeps the states
 * of the frame before, so that a press counts only on the frame when it begins. A check for the
 * controlling player reads that player alone; with none, it reads every player and tells which.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
#endregion

namespace JalneLin
{
    /// <summary>
    /// Helper for reading input from keyboard and gamepad.
    /// </summary>
    public class InputState
    {
        #region Fields

        public const int MaxInputs = 4;

        public readonly KeyboardState[] CurrentKeyboardStates = new KeyboardState[MaxInputs];
        public readonly GamePadState[] CurrentGamePadStates = new GamePadState[MaxInputs];
        public readonly GamePadState[] LastGamePadStates = new GamePadState[MaxInputs];

        /// <summary>
        /// Whether each controller has been connected, so that losing it can be told.
        /// </summary>
        public readonly bool[] GamePadWasConnected = new bool[MaxInputs];

        #endregion

        #region Public Methods

        public void Update()
        {
            for (int i = 0; i < MaxInputs; i++)
            {
                LastGamePadStates[i] = CurrentGamePadStates[i];

                CurrentKeyboardStates[i] = Keyboard.GetState();
                CurrentGamePadStates[i] = GamePad.GetState((PlayerIndex)i);

                if (CurrentGamePadStates[i].IsConnected)
                    GamePadWasConnected[i] = true;
            }
        }

        /// <summary>
        /// Whether a control is down this frame and was not the frame before, and for whom.
        /// </summary>
        bool IsNewPress(Predicate<GamePadState> isDown, PlayerIndex? controllingPlayer,
                        out PlayerIndex playerIndex)
        {
            playerIndex = controllingPlayer ?? PlayerIndex.One;

            for (int i = 0; i < MaxInputs; i++)
            {
                playerIndex = controllingPlayer ?? (PlayerIndex)i;

                if (isDown(CurrentGamePadStates[(int)playerIndex]) &&
                    !isDown(LastGamePadStates[(int)playerIndex]))
                    return true;
            }
            return false;
        }

        bool IsNewPress(Predicate<GamePadState> isDown, PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;
            return IsNewPress(isDown, controllingPlayer, out playerIndex);
        }

        /// <summary>
        /// DPad or left stick up.
        /// </summary>
        public bool IsMenuUp(PlayerIndex? controllingPlayer)
        {
            return IsNewPress(state => state.DPad.Up == ButtonState.Pressed, controllingPlayer) ||
                   IsNewPress(state => state.ThumbSticks.Left.Y > 0.5f, controllingPlayer);
        }

        /// <summary>
        /// DPad or left stick down.
        /// </summary>
        public bool IsMenuDown(PlayerIndex? controllingPlayer)
        {
            return IsNewPress(state => state.DPad.Down == ButtonState.Pressed, controllingPlayer) ||
                   IsNewPress(state => state.ThumbSticks.Left.Y < -0.5f, controllingPlayer);
        }

        /// <summary>
        /// A or Start.
        /// </summary>
        public bool IsMenuSelect(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            return IsNewPress(state => state.Buttons.A == ButtonState.Pressed, controllingPlayer, out playerIndex) ||
                   IsNewPress(state => state.Buttons.Start == ButtonState.Pressed, controllingPlayer, out playerIndex);
        }

        public bool IsNewButtonB(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            return IsNewPress(state => state.Buttons.B == ButtonState.Pressed, controllingPlayer, out playerIndex);
        }

        public bool IsNewButtonBack(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            return IsNewPress(state => state.Buttons.Back == ButtonState.Pressed, controllingPlayer, out playerIndex);
        }

        /// <summary>
        /// Start or Back.
        /// </summary>
        public bool IsPauseGame(PlayerIndex? controllingPlayer)
        {
            return IsNewPress(state => state.Buttons.Start == ButtonState.Pressed, controllingPlayer) ||
                   IsNewPress(state => state.Buttons.Back == ButtonState.Pressed, controllingPlayer);
        }

        #endregion
    }
}
