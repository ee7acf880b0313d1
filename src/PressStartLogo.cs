/*
 * Shows the press-start texture stretched over the full viewport from a ContentManager owned by
 * this screen. LoadContent creates the manager when it is null and loads the texture;
 * UnloadContent empties it again. The screen fades in over 0.5 s and out over 0.15 s. The base
 * update is always told the screen is uncovered.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

#endregion

namespace JalneLin
{
    /// <summary>
    /// Shows the press start image across the whole screen.
    /// </summary>
    class PressStartLogo : GameScreen
    {
        #region Fields

        ContentManager content;
        Texture2D backgroundTexture;

        /// <summary>
        /// The image shown; a screen built on this one sets its own.
        /// </summary>
        protected string textureName = "textures/pressstart";
        
        #endregion

        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public PressStartLogo()
        {
            // These times set how fast TransitionAlpha rises on arrival and falls on exit, and
            // Draw uses it as brightness.
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.15);
        }

        public override void LoadContent()
        {
            // Create our own content manager.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            backgroundTexture = content.Load<Texture2D>(textureName); 
        }

        public override void UnloadContent()
        {
            content.Unload();
        }
        #endregion

        #region Update and Draw
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Passing false keeps screens drawn on top from counting as covering this one.
            base.Update(gameTime, otherScreenHasFocus, false);
        }
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle rectangle = new Rectangle(0, 0, viewport.Width, viewport.Height);

            // The byte goes into red, green and blue with full alpha, so the logo fades from and
            // to black rather than turning transparent.
            byte fade = TransitionAlpha;
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            spriteBatch.Draw(backgroundTexture, rectangle, new Color(fade, fade, fade));
            spriteBatch.End();
        }
        #endregion
    }
}
