// Stands in for XNA Framework 3.1's Game and its components (no part of the game). It draws no
// picture: Run reads controller one's input from standard input and prints what each frame draws.
using System;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework
{
    public enum PlayerIndex { One, Two, Three, Four }

    public class GameTime
    {
        public TimeSpan ElapsedGameTime { get; internal set; }
        public TimeSpan TotalGameTime { get; internal set; }
    }

    public class GameServiceContainer : IServiceProvider
    {
        /// <summary>
        /// Always gives null in this stub, since nothing can be added to the container, unlike
        /// XNA's GameServiceContainer, which returns the service registered with AddService for
        /// that type.
        /// </summary>
        public object GetService(Type serviceType) { return null; }
    }

    public class GameComponentCollection : List<GameComponent> { }

    public class GameComponent
    {
        public Game Game { get; private set; }
        public GameComponent(Game game) { Game = game; }
        public virtual void Initialize() { }
        public virtual void Update(GameTime gameTime) { }
    }

    public class DrawableGameComponent : GameComponent
    {
        public DrawableGameComponent(Game game) : base(game) { }
        public GraphicsDevice GraphicsDevice { get { return Game.GraphicsDevice; } }
        public override void Initialize() { LoadContent(); }
        protected virtual void LoadContent() { }
        public virtual void Draw(GameTime gameTime) { }
    }

    public class GraphicsDeviceManager
    {
        public int PreferredBackBufferWidth = 800, PreferredBackBufferHeight = 600;
        public GraphicsDevice GraphicsDevice { get; private set; }
        public GraphicsDeviceManager(Game game) { game.graphics = this; }
        internal void CreateDevice() { GraphicsDevice = new GraphicsDevice(PreferredBackBufferWidth, PreferredBackBufferHeight); }
    }

    public class Game : IDisposable
    {
        internal GraphicsDeviceManager graphics;
        bool exiting;
        public GameComponentCollection Components { get; } = new GameComponentCollection();
        public GameServiceContainer Services { get; } = new GameServiceContainer();
        public ContentManager Content { get; }
        public GraphicsDevice GraphicsDevice { get { return graphics.GraphicsDevice; } }

        public Game() { Content = new ContentManager(Services); }

        /// <summary>Runs a frame of 1/60 s for each count of each input line, printing the last one.</summary>
        public void Run()
        {
            graphics.CreateDevice();
            Initialize();
            GameTime time = new GameTime();
            int frame = 0;
            string line;
            while (!exiting && (line = Console.In.ReadLine()) != null)
            {
                string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                int count = 1, first = 0;
                if (words.Length > 0 && int.TryParse(words[0], out count))
                    first = 1;
                else
                    count = 1;
                GamePad.Held = Controls(words, first);
                for (int i = 0; i < count && !exiting; i++)
                {
                    frame++;
                    time.ElapsedGameTime = TimeSpan.FromTicks(TimeSpan.TicksPerSecond / 60);
                    time.TotalGameTime += time.ElapsedGameTime;
                    GraphicsDevice.Drawn.Clear();
                    Update(time);
                    if (!exiting)
                        Draw(time);
                }
                Console.Out.WriteLine("frame " + frame);
                List<string> drawn = GraphicsDevice.Drawn;
                for (int i = 0; i < drawn.Count; i++)
                {
                    int same = 1;
                    while (i + same < drawn.Count && drawn[i + same] == drawn[i])
                        same++;
                    Console.Out.WriteLine(same > 1 ? drawn[i] + " x" + same : drawn[i]);
                    i += same - 1;
                }
            }
            UnloadContent();
        }

        static GamePadState Controls(string[] words, int first)
        {
            GamePadState state = new GamePadState { IsConnected = true };
            Keyboard.Held = new KeyboardState();
            for (int i = first; i < words.Length; i++)
            {
                string[] pair = words[i].Split('=');
                if (pair.Length == 1)
                {
                    Keys key;
                    if (Enum.TryParse(pair[0], true, out key))
                        Keyboard.Held.held |= 1 << (int)key;
                    else
                        state.held |= (Buttons)Enum.Parse(typeof(Buttons), pair[0], true);
                    continue;
                }
                float[] v = Array.ConvertAll(pair[1].Split(','), s => float.Parse(s, CultureInfo.InvariantCulture));
                switch (pair[0].ToLowerInvariant())
                {
                    case "leftstick": state.ThumbSticks.Left = new Vector2(v[0], v[1]); break;
                    case "rightstick": state.ThumbSticks.Right = new Vector2(v[0], v[1]); break;
                    case "lefttrigger": state.Triggers.Left = v[0]; break;
                    case "righttrigger": state.Triggers.Right = v[0]; break;
                    default: throw new FormatException("unknown control " + words[i]);
                }
            }
            return state;
        }

        public void Exit() { exiting = true; }
        /// <summary>
        /// Does nothing in this stub, unlike XNA, where it discards the time that has built up so
        /// the next Update runs no catch-up frames; here every step is a fixed 1/60 s and nothing
        /// builds up.
        /// </summary>
        public void ResetElapsedTime() { }

        protected virtual void Initialize()
        {
            foreach (GameComponent component in Components.ToArray())
                component.Initialize();
            LoadContent();
        }
        protected virtual void LoadContent() { }
        protected virtual void UnloadContent() { }

        protected virtual void Update(GameTime gameTime)
        {
            foreach (GameComponent component in Components.ToArray())
                component.Update(gameTime);
        }

        protected virtual void Draw(GameTime gameTime)
        {
            foreach (GameComponent component in Components.ToArray())
                if (component is DrawableGameComponent)
                    ((DrawableGameComponent)component).Draw(gameTime);
        }

        public void Dispose() { }
    }
}
