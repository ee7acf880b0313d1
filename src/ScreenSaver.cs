/*
 * Runs a full-screen slideshow of numbered textures, one texture at a time. Each image stays for
 * 14 seconds, and the next one cross-fades in over 5 seconds. LoadContent picks a random starting
 * image and works out a rectangle that covers the viewport at 16:9, cropping the overflow evenly
 * on both sides. Update moves the current texture into fadeOut, loads the next index into fadeIn
 * and drives both alpha levels from fadeTime. Draw blends both textures over black. Selecting an
 * entry switches to practice mode and opens the main menu for that controller, and cancelling
 * exits the game.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using JalneLin;
#endregion

namespace JalneLin
{
    /// <summary>
    /// Slideshow screen that cross-fades through the image collection.
    /// Selecting an entry opens the main menu, cancelling exits the game.
    /// </summary>
    class ScreenSaver : MenuScreen
    {
        #region Fields
        /// <summary>
        /// fadeIn holds the image currently fading in or shown. fadeOut holds the previous one,
        /// kept only so it can fade away during the cross-fade. fadeOut stays null until the first
        /// swap.
        /// </summary>
        Texture2D fadeIn;
        Texture2D fadeOut;
        int currentImage;
        float fadeTime;
        float elapsedTime;
        float fadeInAlpha, fadeOutAlpha;
        Rectangle imageRect;

        /// <summary>
        /// Scales only the alpha channel of both draws, on top of each image's own fade level.
        /// </summary>
        float FadeOutLevel = 1.0f;
       

        /// <summary>
        /// Seconds each image stays before the next swap; fadeDuration is how long the cross-fade
        /// takes within that time.
        /// </summary>
        float duration = 14.0f;
        float fadeDuration = 5.0f;
        #endregion

        #region Initialization
        /// <summary>
        /// Constructor.
        /// </summary>
        public ScreenSaver()
            : base("Main Menu")
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.0);
            TransitionOffTime = TimeSpan.FromSeconds(0.0);

            JalneLin.mySpace.isMenus = true;
            useB = true;

        }


        /// <summary>
        /// Load graphics content for the menu.
        /// </summary>
        /// 
        public override void LoadContent()
        {
            // Random.Next excludes its upper bound, so the first image is 0 or 1 in trial mode and
            // 0 to 48 otherwise.
            if (JalneLin.IsTrialMode)
            {
                Random r = new Random();
                currentImage = r.Next(0, 2);
            }
            else
            {
                Random r = new Random();
                currentImage = r.Next(0, 49);
            }
            Viewport v = JalneLin.Device.Viewport;
         
            // Scales against a 1920x1080 reference so the rectangle keeps a 16:9 shape and always
            // covers the whole viewport.
            float widthScale = v.Width / 1920f;
            float heightScale = v.Height / 1080f;
            

            if (heightScale > widthScale)
            {
                // Example: a 1280x1024 viewport gives scales of 0.667 and 0.948, so the width
                // grows to about 1820. halfXdiff is (int)540.4 / 2 = 270, which gives the
                // rectangle (-270, 0, 1820, 1024). The cast happens before the integer division.
                float adjustedWidth = v.Width * heightScale / widthScale;
                int halfXdiff = (int)(adjustedWidth - v.Width) / 2;
                imageRect = new Rectangle(-halfXdiff, 0, (int)adjustedWidth, v.Height);
            }
            else if (heightScale < widthScale)
            {
                // Example: a 1920x800 viewport gives scales of 1.0 and 0.741, so the height grows
                // to 1080 and halfYdiff is 140. The rectangle is (0, -140, 1920, 1080), cropped
                // equally at the top and bottom.
                float adjustedHeight = v.Height * widthScale / heightScale;
                int halfYdiff = (int)(adjustedHeight - v.Height) / 2;
                imageRect = new Rectangle(0, -halfYdiff, v.Width, (int)adjustedHeight);
            }
            else
            {                
                imageRect = new Rectangle(0, 0, v.Width, v.Height);
            } 
           
            // Uses the game's shared content manager and builds the asset name from the index, so
            // image0, image1 and so on must exist under textures/hubble.
            fadeIn = JalneLin.ContentMgr.Load<Texture2D>("textures/hubble/image" + currentImage.ToString());

            base.LoadContent();
        }

        protected override void OnCancel(PlayerIndex playerIndex)
        {            
            ScreenManager.Game.Exit();            
        }
        #endregion

        #region Draw
        public override void Draw(GameTime gameTime)
        {
            // Clearing to black gives the dimmed images a dark background to blend over during the
            // cross-fade.
            JalneLin.Device.Clear(Color.Black);


            this.ScreenManager.SpriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            if (fadeIn != null)
            {
                // Colour and alpha both take the fade level, so each image darkens as it becomes
                // transparent. At the midpoint of a cross-fade, both images draw at 0.5.
                this.ScreenManager.SpriteBatch.Draw(fadeIn, imageRect, new Color(fadeInAlpha, fadeInAlpha, fadeInAlpha, fadeInAlpha * FadeOutLevel));
            }
            
            if (fadeOut != null)
            {
                this.ScreenManager.SpriteBatch.Draw(fadeOut, imageRect, new Color(fadeOutAlpha, fadeOutAlpha, fadeOutAlpha, fadeOutAlpha * FadeOutLevel));
            }
            

            this.ScreenManager.SpriteBatch.End();

        }



        #endregion

        #region Update and Handle Input
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {

            bool empty = false;

            elapsedTime += (float)gameTime.ElapsedGameTime.Milliseconds / 1000.0f;


            // Once the display time has passed, both timers are reset and the image on screen
            // becomes the outgoing one.
            if (elapsedTime > duration)
            {

                elapsedTime = 0.0f;
                fadeTime = 0.0f;
                fadeOut = fadeIn;

                currentImage++;

                // The index wraps after 49 in the full mode (50 images) and after 2 in trial mode
                // (images 0 to 2).
                if (!JalneLin.IsTrialMode && currentImage > 49)
                {
                    currentImage = 0;
                }
                else if(JalneLin.IsTrialMode && currentImage >2)
                {
                    currentImage = 0;
                }




                // The new image starts invisible, and the outgoing one starts fully visible so the
                // cross-fade begins without a jump.
                fadeInAlpha = 0.0f;

                if(empty)
                {
                    fadeOutAlpha = 0.0f;
                }
                else
                {
                    fadeOutAlpha = 1.0f;
                }

                fadeIn = JalneLin.ContentMgr.Load<Texture2D>("textures/hubble/image" + currentImage.ToString());

            }

            // Runs after any swap, so the first frame of a cross-fade already counts its own
            // elapsed time.
            fadeTime += (float)gameTime.ElapsedGameTime.Milliseconds / 1000.0f;


            // Both levels are linear in fadeTime. At 2.5 s fadeIn is 0.5 and fadeOut is 0.5. At 5
            // s they reach 1 and 0. Values that overshoot by one frame are pinned to the limit on
            // the next frame.
            if (fadeInAlpha < 1.0f)
            {
                fadeInAlpha = fadeTime / fadeDuration;
            }
            else
            {
                fadeInAlpha = 1.0f;
            }

            // On the very first image fadeOutAlpha starts at 0, so only the fade-in of the random
            // start image runs.
            if (fadeOutAlpha > 0.0f)
            {
                fadeOutAlpha = (fadeDuration - fadeTime) / fadeDuration;
            }
            else
            {
                fadeOutAlpha = 0.0f;
            }



            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);   //call the base

            
        }
        /// <summary>
        /// Sets the space mode, plays the woosh sound and records which controller chose, then
        /// closes every screen and opens MainMenuScreen for that controller.
        /// </summary>
        protected override void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {
            JalneLin.mySpace.Mode = SpaceMode.Practice;

            JalneLin.PlayWoosh();

            JalneLin.PlayerIndex = playerIndex;
            
            foreach (GameScreen screen in ScreenManager.GetScreens())
                screen.ExitScreen();
            ScreenManager.AddScreen(new MainMenuScreen(), playerIndex);

           

        }
        #endregion
    }
}
