// Stands in for XNA Framework 3.1's input (no part of the game): controller one holds what the
// current line of standard input names; players two to four are disconnected; the arrow keys
// that it names are down.
using System;

namespace Microsoft.Xna.Framework.Input
{
    public enum ButtonState { Released, Pressed }
    /// <summary>
    /// Only the four arrow keys exist in this stub, where XNA's Keys names the whole keyboard; each
    /// value is a bit position in KeyboardState.held.
    /// </summary>
    public enum Keys { Left, Right, Up, Down }

    [Flags]
    public enum Buttons
    {
        A = 1, B = 2, X = 4, Y = 8, Start = 16, Back = 32, LeftShoulder = 64, RightShoulder = 128,
        DPadUp = 256, DPadDown = 512, DPadLeft = 1024, DPadRight = 2048
    }

    public struct GamePadButtons
    {
        internal Buttons held;
        ButtonState Of(Buttons b) { return (held & b) != 0 ? ButtonState.Pressed : ButtonState.Released; }
        public ButtonState A { get { return Of(Buttons.A); } }
        public ButtonState B { get { return Of(Buttons.B); } }
        public ButtonState X { get { return Of(Buttons.X); } }
        public ButtonState Y { get { return Of(Buttons.Y); } }
        public ButtonState Start { get { return Of(Buttons.Start); } }
        public ButtonState Back { get { return Of(Buttons.Back); } }
        public ButtonState LeftShoulder { get { return Of(Buttons.LeftShoulder); } }
        public ButtonState RightShoulder { get { return Of(Buttons.RightShoulder); } }
    }

    public struct GamePadDPad
    {
        internal Buttons held;
        ButtonState Of(Buttons b) { return (held & b) != 0 ? ButtonState.Pressed : ButtonState.Released; }
        public ButtonState Up { get { return Of(Buttons.DPadUp); } }
        public ButtonState Down { get { return Of(Buttons.DPadDown); } }
        public ButtonState Left { get { return Of(Buttons.DPadLeft); } }
        public ButtonState Right { get { return Of(Buttons.DPadRight); } }
    }

    public struct GamePadThumbSticks
    {
        public Vector2 Left, Right;
    }

    public struct GamePadTriggers
    {
        public float Left, Right;
    }

    public struct GamePadState
    {
        internal Buttons held;
        public bool IsConnected { get; internal set; }
        public GamePadButtons Buttons { get { return new GamePadButtons { held = held }; } }
        public GamePadDPad DPad { get { return new GamePadDPad { held = held }; } }
        public GamePadThumbSticks ThumbSticks;
        public GamePadTriggers Triggers;
    }

    public static class GamePad
    {
        internal static GamePadState Held;
        public static GamePadState GetState(PlayerIndex player) { return player == PlayerIndex.One ? Held : new GamePadState(); }
    }

    public struct KeyboardState
    {
        internal int held;
        public bool IsKeyDown(Keys key) { return (held & (1 << (int)key)) != 0; }
    }

    public static class Keyboard
    {
        internal static KeyboardState Held;
        public static KeyboardState GetState() { return Held; }
    }
}
