/*
 * Shows the purchase image over the full viewport and gives it no fade-in or fade-out time. The
 * screen owns its ContentManager. LoadContent builds the manager if it has none and loads the
 * texture, and UnloadContent empties it again. Draw relies on LoadContent having run first. The
 * base update is always told that the screen is uncovered, so the image keeps its own transition
 * state under other screens.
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
    /// The buy screen shows the purchase image across the whole screen.
    /// </summary>
    class Buy : GameScreen
    {
         #region Fields

        /// <summary>
        /// Kept across loads: it is only created when null, so repeated LoadContent calls share one
        /// manager.
        /// </summary>
        ContentManager content;	
        Texture2D backgroundTexture;

        #endregion

        #region Initialization


        /// <summary>
        /// Constructor.
        /// </summary>
        public Buy()
        {
            // No transition in or out.
            TransitionOnTime = TimeSpan.FromSeconds(0.0);
            TransitionOffTime = TimeSpan.FromSeconds(0.0);
        }


        /// <summary>
        /// Loads graphics content for this screen into its own ContentManager,
        /// so that it can be unloaded again when the screen goes away.
        /// </summary>
        public override void LoadContent()
        {
            // Create our own content manager.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            backgroundTexture = content.Load<Texture2D>("textures/buy"); 
        }


        /// <summary>
        /// Unloads the content we loaded when the screen is deactivated.
        /// </summary>
        public override void UnloadContent()
        {
            // Empties the private manager, which frees backgroundTexture too; drawing again needs
            // a fresh LoadContent.
            content.Unload();
        }


        #endregion

        #region Update and Draw


        /// <summary>
        /// Updates the screen, which never counts as covered by another screen.
        /// </summary>
        public override void Update(GameTime gameTime,
                                    bool otherScreenHasFocus,
                                    bool coveredByOtherScreen)
        {
            // Passing false means other screens on top are never treated as covering this one.
            base.Update(gameTime, otherScreenHasFocus, false);
        }


        /// <summary>
        /// Draws the buy image.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle rectangle = new Rectangle(0, 0, viewport.Width, viewport.Height);
            
            // The byte goes into red, green and blue with full alpha, so lower transition values
            // dim the picture toward black. For example, 64 gives roughly a quarter brightness.
            byte fade = TransitionAlpha;
            
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            spriteBatch.Draw(backgroundTexture, rectangle, new Color(fade,fade,fade));
            spriteBatch.End();
        }


        #endregion
    }
}
