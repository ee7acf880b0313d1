/*
 * Shows one full-screen picture as its own screen, loading it through a private content manager
 * and releasing it when the screen unloads. Drawing stretches the texture over the whole viewport
 * and darkens it by the transition value. Updates go to the base screen as though nothing covers
 * it.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
#endregion

namespace JalneLin
{
    class CharlesMessier : GameScreen
    {
        ContentManager content;
        Texture2D backgroundTexture;

        /// <summary>
        /// The image shown; a screen built on this one sets its own.
        /// </summary>
        protected string textureName = "textures/messier";

        public CharlesMessier()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.0);
            TransitionOffTime = TimeSpan.FromSeconds(0.0);
        }

        public override void LoadContent()
        {
            // The manager is created once per screen instance, so a second load reuses it rather
            // than making another.
            if (content == null)
            {
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            }

            backgroundTexture = content.Load<Texture2D>(textureName);
        }

        public override void UnloadContent()
        {
            // Frees everything loaded through the private manager, the background texture
            // included.
            content.Unload();
        }



        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            // The base update always receives false for coveredByOtherScreen, whatever the caller
            // passed in.
            base.Update(gameTime, otherScreenHasFocus, false);
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle fullscreen = new Rectangle(0, 0, viewport.Width, viewport.Height);
            byte fade = TransitionAlpha;

            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            // The transition value tints all three channels alike: 255 shows the picture at full
            // brightness, 128 at roughly half.
            spriteBatch.Draw(backgroundTexture, fullscreen, new Color(fade, fade, fade));
            spriteBatch.End();
        }
    }
}
