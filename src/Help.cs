/*
 * Shows one controller-layout image stretched across the whole viewport, with zero transition time
 * in and out. The texture comes from a ContentManager that belongs to this screen. LoadContent
 * creates that manager on first use and fills it, and UnloadContent empties it, so LoadContent
 * must run before Draw. Update always tells the base class the screen is not covered, whatever the
 * screen manager passes in.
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
    /// The help screen shows the controller layout image across the whole screen.
    /// </summary>
    class Help : GameScreen
    {
         #region Fields

        /// <summary>
        /// Created on the first LoadContent only, so a second load reuses the same manager and its
        /// cached assets.
        /// </summary>
        ContentManager content;	
        Texture2D backgroundTexture;

        #endregion

        #region Initialization


        /// <summary>
        /// Constructor.
        /// </summary>
        public Help()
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

            backgroundTexture = content.Load<Texture2D>("textures/controller"); 
        }


        /// <summary>
        /// Unloads the content we loaded when the screen is deactivated.
        /// </summary>
        public override void UnloadContent()
        {
            // Unload releases every asset this manager loaded, backgroundTexture included, so
            // LoadContent has to run again before the next Draw.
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
            // The false argument replaces coveredByOtherScreen, so screens on top never count as
            // covering this one.
            base.Update(gameTime, otherScreenHasFocus, false);
        }


        /// <summary>
        /// Draws the help image.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle rectangle = new Rectangle(0, 0, viewport.Width, viewport.Height);
            
            // TransitionAlpha feeds all three colour channels of an opaque colour below. The image
            // therefore darkens toward black rather than turning transparent: 128 draws it at
            // about half brightness, and 255 draws it unchanged.
            byte fade = TransitionAlpha;
            
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            spriteBatch.Draw(backgroundTexture, rectangle, new Color(fade,fade,fade));
            spriteBatch.End();
        }


        #endregion
    }
}
