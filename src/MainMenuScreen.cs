/*
 * Builds the game's main menu and wires each entry to a handler that replaces or stacks screens.
 * Entries are drawn as regions of a shared button texture, laid out on a 1920x1080 design grid and
 * scaled to the real viewport. The order entries are added in fixes the SelectedEntry indices that
 * Draw highlights: Buy sits at index 5 only in trial mode, and Exit is always last. Update watches
 * for the trial ending and drops Buy, so Exit shifts to index 5, and plays a select sound when the
 * highlight moves. LoadContent must run before Draw, since the scale factors start at zero.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Input;
#endregion

namespace JalneLin
{
    /// <summary>
    /// The main menu screen is the first thing displayed when the game starts up.
    /// </summary>
    internal class MainMenuScreen : MenuScreen
    {

        SpriteFont gameFont;
        /// <summary>
        /// Selection seen on the previous update; comparing it with SelectedEntry is how a change
        /// is detected.
        /// </summary>
        int lastSelection = 0;
        /// <summary>
        /// True only while a Buy entry is in the menu: set when it is added, cleared when it is
        /// removed, so removal runs a single time.
        /// </summary>
        bool lastTimeTrial = false;
        /// <summary>
        /// Viewport size divided by the 1920x1080 layout; a 1280x720 viewport gives about 0.667 for
        /// both.
        /// </summary>
        float scaleHeight, scaleWidth;

        /// <summary>
        /// Constructor fills in the menu contents.
        /// </summary>
        public MainMenuScreen()
            : base("Main Menu")
        {
            ignoreB = true;
            TransitionOnTime = TimeSpan.FromSeconds(0.0f);
            TransitionOffTime = TimeSpan.FromSeconds(0.0f);

            // Create our menu entries.
            MenuEntry playMenuEntry = new MenuEntry("Hunt");
            MenuEntry practiceMenuEntry = new MenuEntry("Explore");
            MenuEntry screenSaverMenuEntry = new MenuEntry("Screen Saver");

            MenuEntry creditsMenuEntry = new MenuEntry("Credits");
            MenuEntry messierMenuEntry = new MenuEntry("Messier");
            // Stays null outside trial mode; it is only added to the menu under the same trial
            // check further down.
            MenuEntry buyMenuEntry = null;
            if (JalneLin.IsTrialMode)
            {
                buyMenuEntry = new MenuEntry("Buy");
                buyMenuEntry.Selected += BuyMenuEntrySelected;
            }
            MenuEntry exitMenuEntry = new MenuEntry("Exit");

            // Hook up menu event handlers.
            playMenuEntry.Selected += PlayMenuEntrySelected;
            practiceMenuEntry.Selected += PracticeMenuEntrySelected;
            screenSaverMenuEntry.Selected += ScreenSaverMenuEntrySelected;

            creditsMenuEntry.Selected += CreditsMenuEntrySelected;
            messierMenuEntry.Selected += MessierMenuEntrySelected;
            exitMenuEntry.Selected += OnCancel;

            // Add entries to the menu.
            MenuEntries.Add(playMenuEntry);
            MenuEntries.Add(practiceMenuEntry);
            MenuEntries.Add(screenSaverMenuEntry);
            MenuEntries.Add(creditsMenuEntry);
            MenuEntries.Add(messierMenuEntry);

            if (JalneLin.IsTrialMode)
            {
                MenuEntries.Add(buyMenuEntry);
                lastTimeTrial = true;
            }

            MenuEntries.Add(exitMenuEntry);
        }

        public override void LoadContent()
        {
            gameFont = JalneLin.ContentMgr.Load<SpriteFont>("fonts/gamefont");
            // The cast to float comes before the division, so the ratio is not cut to a whole
            // number; 720 / 1080 gives about 0.667.
            scaleHeight = (float)JalneLin.Device.Viewport.Height/1080.0f;
            scaleWidth = (float)JalneLin.Device.Viewport.Width / 1920.0f;
            base.LoadContent();
        }


        #region Handle Input

        /// <summary>
        /// Event handler for when the Play Game menu entry is selected.
        /// </summary>
        void PlayMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            JalneLin.mySpace.Mode = SpaceMode.Play;
            // Every screen on the stack is asked to exit, this menu included, after the mode is
            // set and before the new screens are added.
            foreach (GameScreen screen in ScreenManager.GetScreens())
                screen.ExitScreen();

            JalneLin.mySpace.Location = SpaceLocation.Northern;

            // Screens are added in pairs, Help first and HelpScreen second; Credits, Messier and
            // Buy follow the same pattern.
            ScreenManager.AddScreen(new Help(), e.PlayerIndex);
            ScreenManager.AddScreen(new HelpScreen(), e.PlayerIndex);
            JalneLin.PlayWoosh();
        }

        /// <summary>
        /// Event handler for when the Explore menu entry is selected.
        /// </summary>
        void PracticeMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Same steps as Hunt except for the mode value.
            JalneLin.mySpace.Mode = SpaceMode.Practice;

            foreach (GameScreen screen in ScreenManager.GetScreens())
                screen.ExitScreen();

            JalneLin.mySpace.Location = SpaceLocation.Northern;

            ScreenManager.AddScreen(new Help(), e.PlayerIndex);
            ScreenManager.AddScreen(new HelpScreen(), e.PlayerIndex);

 
            JalneLin.PlayWoosh();
        }

        void ScreenSaverMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            JalneLin.mySpace.Mode = SpaceMode.ScreenSaver;
            foreach (GameScreen screen in ScreenManager.GetScreens())
                screen.ExitScreen();

            // Uses the game's stored player index rather than the one in the event, and sets no
            // location for this mode.
            ScreenManager.AddScreen(new ScreenSaver(), JalneLin.PlayerIndex );
            JalneLin.PlayWoosh();
        }

        void CreditsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // No screen is exited here, so the menu stays on the stack beneath the two credits
            // screens.
            ScreenManager.AddScreen(new Credits(), e.PlayerIndex);
            ScreenManager.AddScreen(new CreditsScreen(), e.PlayerIndex);
            JalneLin.PlayWoosh();
        }

        void MessierMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new CharlesMessier(), e.PlayerIndex);
            ScreenManager.AddScreen(new CharlesMessierScreen(), e.PlayerIndex);
            JalneLin.PlayWoosh();
        }

        /// <summary>
        /// Event handler for when the Buy Game menu entry is selected.
        /// </summary>
        void BuyMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Reachable only in trial mode, because this handler is attached only to the Buy entry
            // created under that check.
            ScreenManager.AddScreen(new Buy(), e.PlayerIndex);
            ScreenManager.AddScreen(new BuyScreen(), e.PlayerIndex);

            JalneLin.PlayWoosh();
        }


        /// <summary>
        /// When the user cancels the main menu, exit the game.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            // The woosh is started first, then the game is asked to close.
            JalneLin.PlayWoosh();
            ScreenManager.Game.Exit();
        }


        void ConfirmExitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.Game.Exit();
        }

        #endregion

        public override void Draw(GameTime gameTime)
        {
            //Begin drawing Sprite Layer
            ScreenManager.SpriteBatch.Begin();

                        // Title strip: a 1290x180 region at (570,760) of the sheet, placed at
                        // (310,100) on the design grid. At 1280x720 it becomes an 860x120
                        // rectangle at (206,66).
                        ScreenManager.SpriteBatch.Draw(JalneLin.TextureButtons, new Rectangle((int)(310 * scaleWidth), (int)(100 * scaleHeight), (int)(1290 * scaleWidth), (int)(180 * scaleHeight)), new Rectangle(570, 760, 1290, 180), Color.White);

                        // Two lower strips, at design rows 920 and 950, are drawn in the same
                        // light blue as unselected buttons.
                        ScreenManager.SpriteBatch.Draw(JalneLin.TextureButtons, new Rectangle((int)(530 * scaleWidth), (int)(920 * scaleHeight), (int)(850 * scaleWidth), (int)(45 * scaleHeight)), new Rectangle(530, 1020, 850, 45), new Color((byte)144, (byte)183, (byte)223));

                        ScreenManager.SpriteBatch.Draw(JalneLin.TextureButtons, new Rectangle((int)(815 * scaleWidth), (int)(950 * scaleHeight), (int)(275 * scaleWidth), (int)(50 * scaleHeight)), new Rectangle(1450, 1000, 275, 50), new Color((byte)144, (byte)183, (byte)223));

                        // Each button starts light blue and turns fuchsia when its index is the
                        // selected entry.
                        Color myColor = new Color(144,183,223);
                        if (SelectedEntry == 0)
                            myColor = Color.Fuchsia;

                        int yLoc;
                        
                        // Trial mode has seven buttons, so the column starts 45 design pixels
                        // higher. Trial rows are 310, 410, 495, 580, 665, 750 and 835; full rows
                        // are 355, 455, 540, 625, 710 and 795.
                        if (JalneLin.IsTrialMode)
                            yLoc = 310;
                        else
                            yLoc = 355;

                        // Each button copies a 650x62 region whose corner comes from
                        // ButtonLocations and squeezes it into a 650x60 design rectangle.
                        ScreenManager.SpriteBatch.Draw(JalneLin.TextureButtons, new Rectangle((int)(640 * scaleWidth), (int)(yLoc * scaleHeight), (int)(650 * scaleWidth), (int)(60 * scaleHeight)), new Rectangle((int)JalneLin.ButtonLocations[0].X, (int)JalneLin.ButtonLocations[0].Y, 650, 62), myColor);

                        // The gap after the first button is 100; the ones after it use the 85 step
                        // below.
                        yLoc +=100;



                        int offset = 85;

                        myColor = new Color(144, 183, 223);
                        if (SelectedEntry == 1)
                            myColor = Color.Fuchsia;

                        ScreenManager.SpriteBatch.Draw(JalneLin.TextureButtons, new Rectangle((int)(640 * scaleWidth), (int)(yLoc * scaleHeight), (int)(650 * scaleWidth), (int)(60 * scaleHeight)), new Rectangle((int)JalneLin.ButtonLocations[1].X, (int)JalneLin.ButtonLocations[1].Y, 650, 62), myColor);


                        myColor = new Color(144, 183, 223);
                        if (SelectedEntry == 2)
                            myColor = Color.Fuchsia;

                        ScreenManager.SpriteBatch.Draw(JalneLin.TextureButtons, new Rectangle((int)(640 * scaleWidth), (int)((yLoc + offset) * scaleHeight), (int)(650 * scaleWidth), (int)(60 * scaleHeight)), new Rectangle((int)JalneLin.ButtonLocations[2].X, (int)JalneLin.ButtonLocations[2].Y, 650, 62), myColor);

                        myColor = new Color(144, 183, 223);
                        if (SelectedEntry == 3)
                            myColor = Color.Fuchsia;

                        ScreenManager.SpriteBatch.Draw(JalneLin.TextureButtons, new Rectangle((int)(640 * scaleWidth), (int)((yLoc + offset * 2) * scaleHeight), (int)(650 * scaleWidth), (int)(60 * scaleHeight)), new Rectangle((int)JalneLin.ButtonLocations[3].X, (int)JalneLin.ButtonLocations[3].Y, 650, 62), myColor);

                        myColor = new Color(144, 183, 223);
                        if (SelectedEntry == 4)
                            myColor = Color.Fuchsia;

                        ScreenManager.SpriteBatch.Draw(JalneLin.TextureButtons, new Rectangle((int)(640 * scaleWidth), (int)((yLoc + offset * 3) * scaleHeight), (int)(650 * scaleWidth), (int)(60 * scaleHeight)), new Rectangle((int)JalneLin.ButtonLocations[4].X, (int)JalneLin.ButtonLocations[4].Y, 650, 62), myColor);
                        
                        // Index 5 is Buy in trial mode and Exit otherwise, so this colour serves
                        // whichever button takes that slot.
                        myColor = new Color(144, 183, 223);
                        if (SelectedEntry ==5)
                            myColor = Color.Fuchsia;

                        if (JalneLin.IsTrialMode)
                        {
                            //Show a buy option if we are running trial mode
                            ScreenManager.SpriteBatch.Draw(JalneLin.TextureButtons, new Rectangle((int)(640 * scaleWidth), (int)((yLoc + offset * 4) * scaleHeight), (int)(650 * scaleWidth), (int)(60 * scaleHeight)), new Rectangle((int)JalneLin.ButtonLocations[5].X, (int)JalneLin.ButtonLocations[5].Y, 650, 62), myColor);

                            myColor = new Color(144, 183, 223);
                            if (SelectedEntry == 6)
                                myColor = Color.Fuchsia;

                            ScreenManager.SpriteBatch.Draw(JalneLin.TextureButtons, new Rectangle((int)(640 * scaleWidth), (int)((yLoc + offset * 5) * scaleHeight), (int)(650 * scaleWidth), (int)(60 * scaleHeight)), new Rectangle((int)JalneLin.ButtonLocations[6].X, (int)JalneLin.ButtonLocations[6].Y, 650, 62), myColor);   
                        }
                        else
                        {
                            // Without Buy, the Exit art from region 6 goes in the fifth slot and
                            // lights up at index 5, matching its place in MenuEntries.
                            ScreenManager.SpriteBatch.Draw(JalneLin.TextureButtons, new Rectangle((int)(640 * scaleWidth), (int)((yLoc + offset * 4) * scaleHeight), (int)(650 * scaleWidth), (int)(60 * scaleHeight)), new Rectangle((int)JalneLin.ButtonLocations[6].X, (int)JalneLin.ButtonLocations[6].Y, 650, 62), myColor);                            
                        }




            ScreenManager.SpriteBatch.End();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                               bool coveredByOtherScreen)
        {
            // Runs once, when trial mode ends while this menu exists. The menu was built with Buy,
            // which must come out so the indices match the non-trial drawing.
            if (JalneLin.IsTrialMode == false && lastTimeTrial)
            {
                lastTimeTrial = false;

                //We went from trial mode to non-trial mode.  Remove Buy option from Menu
                MenuEntry buyMenuEntry =null;
                // The entry is found by its text during the loop and removed only after the loop
                // has finished.
                foreach (MenuEntry menuItem in MenuEntries)
                {
                    if (menuItem.Text == "Buy")                        
                        buyMenuEntry = menuItem;
                }
                if (buyMenuEntry != null)
                    MenuEntries.Remove(buyMenuEntry);
                

            }

            // The select sound plays once per change of SelectedEntry; the first update after
            // construction matches 0 and stays quiet.
            if (lastSelection != SelectedEntry)
            {
                lastSelection = SelectedEntry;
                JalneLin.PlayMenuSelect();
            }
            // Unlike CharlesMessier, this passes the real covered flag on to the base update.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

    }
}
