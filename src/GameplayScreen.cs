/*
 * Runs the sky-finding game. Each frame, Update refreshes input, turns the camera's yaw and pitch
 * into a right ascension and declination in degrees through UpdateGameLogic, and ages the timers
 * behind the on-screen feedback. HandleInput reads edge-triggered gamepad presses to zoom, test
 * whether the crosshair is on the target entry of JalneLin.Messier, cycle targets, and toggle
 * labels and help mode. The target is the index findConstellation, where -1 means no eligible
 * entry is left unlocated; FindNextConstellation and FindPreviousConstellation move it and copy
 * its Abbrev into JalneLin.SelectedObject. Draw renders the HUD and publishes the pointing to
 * JalneLin, while the constructor, LoadContent and UnloadContent set and reset shared state on
 * JalneLin.mySpace and JalneLin.Camera.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace JalneLin
{
    // This screen implements the actual game logic.
    class GameplayScreen : GameScreen
    {
        #region Fields

        /// <summary>
        /// Per-screen content manager, created in LoadContent and released by content.Unload in
        /// UnloadContent, so every texture and the font loaded through it share the screen's
        /// lifetime.
        /// </summary>
        ContentManager content;
        SpriteFont gameFont;

        /// <summary>
        /// Square crosshair drawn near the viewport centre only when the camera is above the
        /// horizon in Play mode.
        /// </summary>
        private Texture2D crosshairTexture;

        /// <summary>
        /// Compass texture, drawn from a 512x512 source region and rotated about its centre by the
        /// camera yaw.
        /// </summary>
        private Texture2D compassTexture;

        /// <summary>
        /// Pointing right ascension. UpdateGameLogic leaves it in degrees between 0 and 360, and
        /// Draw copies it to JalneLin.currentRA.
        /// </summary>
        private float currentRA = 0f;

        /// <summary>
        /// Pointing declination. It holds radians between the Euler extraction and the end of
        /// UpdateGameLogic, and degrees after that, which is the value Draw publishes.
        /// </summary>
        private float currentDec = 0f;

        /// <summary>
        /// Gates the crosshair, compass and found/not-found icons in Draw; the help texts and
        /// messages below them are drawn either way.
        /// </summary>
        bool showHud = true;

        /// <summary>
        /// Blink state for help mode 1: Draw shows the crosshair only while this is true,
        /// UpdateFinder flips it, and it stays true when the target is 80 or more degrees away.
        /// </summary>
        bool pulseHud = false;

        // Controls the pulsing of the help crosshair.
        float lastPulse;
        /// <summary>
        /// lastPulse collects the seconds since the last blink toggle; pulseDuration is the
        /// half-period that UpdateFinder picks from the distance to the target.
        /// </summary>
        float pulseDuration;

        // the screen dimensions.
        float scaleHeight;
        /// <summary>
        /// Ratio of the viewport to a 1920x1080 reference layout; at 1280x720 both are about 0.667,
        /// so a HUD x of 1550 lands near pixel 1033.
        /// </summary>
        float scaleWidth;

        /// <summary>
        /// Edge-detection flags, one per button. An action fires only on a frame where the button
        /// reads Pressed and its flag is false, and the flag clears once the button reads Released,
        /// so holding a button acts once.
        /// </summary>
        private bool lastButtonDownA = false; 
        private bool lastButtonDownB = false;
        private bool lastButtonDownX = false;
        private bool lastButtonDownY = false;
        private bool lastLeftBumperDown = false;
        private bool lastRightBumperDown = false;

        /// <summary>
        /// Seconds since the screen began updating, capped just past 1. HandleInput ignores all
        /// input until it reaches 1.
        /// </summary>
        private float elapsedTime = 0f;

        /// <summary>
        /// Sound effect helper, advanced every Update by the frame time in seconds.
        /// </summary>
        SoundFx fx = new SoundFx();

        /// <summary>
        /// Shows "Feature not available in this mode" until Update has counted more than 1.3
        /// seconds on notAvailableElapsedTime.
        /// </summary>
        bool bNotAvailable = false;
        float notAvailableElapsedTime = 0;
        
        #endregion

        #region Initialization
        /// <summary>
        /// Index of the current target in JalneLin.Messier; -1 means nothing eligible is left to
        /// find, and the game-over text is shown.
        /// </summary>
        private int findConstellation = 0;
        /// <summary>
        /// ConstellationFound and ConstellationNotFound drive the correct/wrong icons. At most one
        /// is true at a time, and Update clears both once elapsedFind exceeds 3 seconds.
        /// </summary>
        private bool ConstellationFound = false;
        private bool ConstellationNotFound = false;
        private float elapsedFind = 0f;
        private Texture2D foundTexture;
        private Texture2D notFoundTexture;

        /// <summary>
        /// Score shown as numConstellationsFound/maxNumberConstellations; the maximum counts every
        /// entry in JalneLin.Messier, including in trial mode.
        /// </summary>
        private int numConstellationsFound = 0;
        private int maxNumberConstellations = 0;

          /// <summary>
        /// Constructor.
        /// </summary>
        public GameplayScreen()
        {
            // Resets the guidance state and the score, then puts the shared sky view into its
            // starting state: labels off, single-constellation display, camera level at yaw 0.
            helpMode = 0;

            maxNumberConstellations = 0;
            numConstellationsFound = 0;
            
            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

            // Set the labels to their initial state.
            JalneLin.mySpace.renderMessierLabels = false;
            JalneLin.mySpace.renderConstellationLabels = false;
            // Initialize to display only the current constellation.
            JalneLin.mySpace.DisplaySingleConstellation = true;
            JalneLin.mySpace.CurrentConstellation = "";
            
            // initialize
            JalneLin.Camera.cameraYaw = 0f;
            JalneLin.Camera.cameraPitch = 0f;

            JalneLin.mySpace.CurrentConstellation = "";

            // initialize moon
            System.Random rand = new Random();
            // Random.Next has an exclusive upper bound, so moonCol falls in 0..2 and moonRow in
            // 0..4.
            JalneLin.moonCol = rand.Next(0, 3);
            JalneLin.moonRow = rand.Next(0, 5);

            // A single pass clears Located on every entry, counts all entries toward the score
            // maximum, and picks the first eligible entry as the target. In trial mode that is the
            // first TrialOnly entry; otherwise it is index 0. If no entry qualifies,
            // findConstellation keeps its initial 0.
            bool bFirstFound = false;
            for (int i = 0; i < JalneLin.Messier.Count; i++)
            {
                MessierInfo item = JalneLin.Messier[i];
                item.Located = false;
                maxNumberConstellations++;

                if (!bFirstFound)
                {
                    if (JalneLin.IsTrialMode)
                    {
                        if (item.TrialOnly)
                        {
                            findConstellation = i;
                            bFirstFound = true;
                        }
                    }
                    else
                    {
                        findConstellation = i;
                        bFirstFound = true;
                    }
                }
            }

            // Keeps JalneLin.SelectedObject matched to the target, as the Find methods do after
            // every change.
            if (findConstellation >= 0)
                JalneLin.SelectedObject = JalneLin.Messier[findConstellation].Abbrev;
        }


        /// <summary>
        /// Load graphics content for the game.
        /// </summary>
        public override void LoadContent()
        {
            // see if this version of windows needs to have the y-axis inverted 
            if (JalneLin.DefaultInvertYAxis())
                JalneLin.InvertY = -1;
            else
                JalneLin.InvertY = 1;

            // Scale factors against the 1920x1080 layout. Every HUD position and size in Draw is
            // multiplied by one of these.
            scaleHeight = JalneLin.Device.Viewport.Height / 1080f;
            scaleWidth = JalneLin.Device.Viewport.Width / 1920f;

            System.Random rand = new Random();
            // Random moon right ascension in radians within [0, 2π).
            JalneLin.moonRA = (float)rand.NextDouble() * 2 * (float)System.Math.PI;

            // Lowers the music to 0.25 for gameplay; UnloadContent puts it back to 0.75.
            JalneLin.SetMusicVolume(0.25f);
            JalneLin.PlayNight();

            JalneLin.mySpace.isMenus = false;

            // Created only when absent, so a second LoadContent on the same screen reuses the
            // manager.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            gameFont = content.Load<SpriteFont>("fonts/gamefont");
            ScreenManager.Game.ResetElapsedTime();

            crosshairTexture = content.Load<Texture2D>("textures/crosshair");
            compassTexture = content.Load<Texture2D>("textures/compass");

            foundTexture = content.Load<Texture2D>("textures/correct");
            notFoundTexture = content.Load<Texture2D>("textures/wrong");

            
            // Clears every Located flag again, so all entries count as unfound when content loads.
            for (int i = 0; i < JalneLin.Messier.Count; i++)
            {
                MessierInfo item = JalneLin.Messier[i];
                item.Located = false;
            }

        }


        /// <summary>
        /// Unload graphics content used by the game.
        /// </summary>
        public override void UnloadContent()
        {
            // turn labels off
            JalneLin.mySpace.renderConstellationLabels = false;
            
            // Returns the shared audio, camera and sky-view settings to their menu state, because
            // JalneLin.mySpace and JalneLin.Camera outlive this screen.
            JalneLin.SetMusicVolume(0.75f);
            JalneLin.StopNight();
            JalneLin.mySpace.isMenus = true;

            JalneLin.Camera.cameraYaw = 0f;
            JalneLin.Camera.cameraPitch = 0f;

            JalneLin.mySpace.DisplaySingleConstellation = true;
            JalneLin.mySpace.CurrentConstellation = "";
            JalneLin.mySpace.ConstellationHelp = "";
            helpMode = 0;
            
            JalneLin.Camera.FOV = 90;
            JalneLin.mySpace.renderMessierLabels = false;

            // Frees everything loaded through this screen's content manager.
            content.Unload();
        }
        #endregion

        #region Update and Draw

        /// <summary>
        /// Updates the state of the game. 
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            // Input is read only while the screen is active, but the pointing, sound and timer
            // updates below run on every frame, including when another screen covers this one.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            if (IsActive)
            {
                JalneLin.Input.Update(gameTime);
            }

            // Recomputes currentRA and currentDec from the camera, and runs the help-mode blink
            // timer, before any timers advance.
            UpdateGameLogic(gameTime);
            
            // Converts the frame's milliseconds to seconds; 16 ms becomes 0.016.
            fx.Update((float)(gameTime.ElapsedGameTime.Milliseconds) / 1000f);

            // Counts up only until one second has passed; HandleInput reads this value as its
            // startup lockout.
            if (elapsedTime < 1f)
            {
                elapsedTime += (((float)gameTime.ElapsedGameTime.Milliseconds) / 1000f);
            }

            // Hides the not-available message after about 1.3 seconds of frames. Some callers set
            // the flag again without zeroing the timer.
            if (bNotAvailable)
            {
                notAvailableElapsedTime += (((float)gameTime.ElapsedGameTime.Milliseconds) / 1000f);
                if (notAvailableElapsedTime > 1.3f)
                {
                    bNotAvailable = false;
                    notAvailableElapsedTime = 0f;
                }
            }
            
            // Shared three-second timer for both feedback icons; setting either flag again resets
            // elapsedFind to 0 in HandleInput.
            if (ConstellationFound || ConstellationNotFound)
            {
                elapsedFind += (((float)gameTime.ElapsedGameTime.Milliseconds) / 1000f);

                if (elapsedFind > 3f)
                {
                    ConstellationFound = false;
                    ConstellationNotFound = false;

                    elapsedFind = 0f;
                }
            }
        }



        /// <summary>
        /// Lets the game respond to player input. Unlike the Update method,
        /// this will only be called when the gameplay screen is active.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            // The startup lockout returns before the null check, so the first second of input is
            // dropped without checking the argument.
            if (elapsedTime < 1f)
                return;

            if (input == null)
                throw new ArgumentNullException("input");

            // Look up inputs for the active player profile.
            int playerIndex = (int)ControllingPlayer.Value;

            // ControllingPlayer must hold a value here; its index picks which player's input
            // states are read.
            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];
            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                       input.GamePadWasConnected[playerIndex];

            //  Controller pause/paused handling
            if (input.IsPauseGame(ControllingPlayer))
            {
                // Add a game pause screen.
                ScreenManager.AddScreen(new PauseMenuScreen(), ControllingPlayer);
                
            }
            else
            {
                // put the code inside so that updating just subpanels does not occur.
                if (JalneLin.mySpace.Mode != SpaceMode.ScreenSaver)
                {
                    if (!JalneLin.IsGamePaused)
                    {
                        // The D-pad is read level-triggered, so holding Up narrows the field of
                        // view by 0.4 every frame and holding Down widens it.
                        GamePadDPad dpad = JalneLin.Input.GamePads[playerIndex].DPad;

                        if (dpad.Up == ButtonState.Pressed)
                            JalneLin.Camera.FOV-=.4f;
                        else if (JalneLin.Input.GamePads[playerIndex].DPad.Down == ButtonState.Pressed)
                            JalneLin.Camera.FOV += .4f;

                        // Once every eligible entry is found, only zoom remains. The face buttons
                        // and bumpers are skipped, and so are the updates to their edge flags.
                        if (findConstellation == -1)
                            return;

                        GamePadButtons buttons = JalneLin.Input.GamePads[playerIndex].Buttons;

                        // A submits a guess, but only in Play mode and only with the camera above
                        // the horizon (pitch greater than 0). FindMessier gets the current
                        // pointing and the target's Abbrev, and the guess counts only when it
                        // returns that same Abbrev.
                        if (buttons.A == ButtonState.Pressed && !lastButtonDownA)
                        {
                            if (JalneLin.mySpace.Mode == SpaceMode.Play)
                            {
                                if (JalneLin.Camera.cameraPitch > 0f)
                                {
                                    string Test = JalneLin.mySpace.FindMessier(currentRA, currentDec, JalneLin.Messier[findConstellation].Abbrev);

                                    if (Test == JalneLin.Messier[findConstellation].Abbrev)
                                    {
                                        // On a hit the entry is marked Located and the target
                                        // advances before the score rises. If a help marker was
                                        // showing, it is moved to the new target's coordinates,
                                        // provided one remains.
                                        JalneLin.mySpace.CurrentConstellation = Test;
                                        MessierInfo foundIt = JalneLin.Messier[findConstellation];
                                        foundIt.Located = true;

                                        ConstellationFound = true;
                                        ConstellationNotFound = false;
                                        elapsedFind = 0f;

                                        FindNextConstellation();

                                        JalneLin.PlaySound("UI_Misc20");
                                        numConstellationsFound++;

                                        if (JalneLin.mySpace.ConstellationHelp.Length > 0)
                                        {
                                            if (findConstellation > -1)
                                            {
                                                JalneLin.mySpace.ConstellationHelp = JalneLin.Messier[findConstellation].Abbrev;
                                                JalneLin.mySpace.helpRA = JalneLin.Messier[findConstellation].RA;
                                                JalneLin.mySpace.helpDec = JalneLin.Messier[findConstellation].Dec;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // A miss shows the wrong icon and plays the error sound
                                        // without changing the target or score.
                                        ConstellationFound = false;
                                        ConstellationNotFound = true;
                                        elapsedFind = 0f;

                                        JalneLin.PlaySound("UIerror5");

                                    }
                                }
                            }
                            else
                            {
                                // Outside Play mode, A shows the not-available message. The timer
                                // is not reset, so the message may clear sooner than 1.3 seconds.
                                bNotAvailable = true;
                            }
                            // Set whenever A fires, including when the pitch test failed and
                            // nothing else happened.
                            lastButtonDownA = true; // Hold the A key.
                        }
                        else if (JalneLin.Input.GamePads[playerIndex].Buttons.A == ButtonState.Released)
                        {
                            lastButtonDownA = false;
                        }
                        // This block of code is for the button that toggles the display of a single constellation.
                        // When true, all other constellations not part of the drawngon are hidden.
                        if (JalneLin.Input.GamePads[playerIndex].Buttons.B == ButtonState.Pressed && !lastButtonDownB)
                        {
                            // B flips single-constellation display in Default and Play modes. In
                            // other modes the edge flag stays false, so holding B re-arms the
                            // message every frame.
                            if (JalneLin.mySpace.Mode == SpaceMode.Default || 
                                JalneLin.mySpace.Mode == SpaceMode.Play)
                            {
                                lastButtonDownB = true; // Hold the B key.
                                // Toggle the status of the drawngons.
                                JalneLin.mySpace.DisplaySingleConstellation = !JalneLin.mySpace.DisplaySingleConstellation;
                            }
                            else
                            {
                                bNotAvailable = true;
                                notAvailableElapsedTime = 0f;
                            }
                        }
                        else if (JalneLin.Input.GamePads[playerIndex].Buttons.B == ButtonState.Released)
                        {
                            lastButtonDownB = false;
                        }
                        //  This block of code is for the button that toggles the display of the constellation labels. 
                        if (JalneLin.Input.GamePads[playerIndex].Buttons.Y == ButtonState.Pressed && !lastButtonDownY)
                        {
                            // if we are not taking the tour, 
                            if (JalneLin.mySpace.Mode == SpaceMode.Default || 
                                JalneLin.mySpace.Mode == SpaceMode.Play)
                            {
                                lastButtonDownY = true; // Hold the Y key.
                                JalneLin.mySpace.renderConstellationLabels = !JalneLin.mySpace.renderConstellationLabels;

                                if (JalneLin.mySpace.Mode == SpaceMode.Default)
                                {
                                    JalneLin.mySpace.renderMessierLabels = !JalneLin.mySpace.renderMessierLabels;
                                }
                                else
                                {
                                    JalneLin.mySpace.renderMessierLabels = false;
                                }
                            }
                            else
                            {
                                bNotAvailable = true;
                                notAvailableElapsedTime = 0f;
                            }
                        }
                        else if (JalneLin.Input.GamePads[playerIndex].Buttons.Y == ButtonState.Released)
                        {
                            lastButtonDownY = false;
                        }
                        
                        // This is a block for the left bumper
                        if (JalneLin.Input.GamePads[playerIndex].Buttons.LeftShoulder == ButtonState.Pressed && !lastLeftBumperDown)
                        {
                            // The left bumper moves the target to the previous unlocated eligible
                            // entry, wrapping at the start, whether or not the current one was
                            // found.
                            lastLeftBumperDown = true;

                            // find the previous constellation, but do not check if they turned it on.
                            FindPreviousConstellation();
                            if (helpMode == 2)
                            {

                                if (findConstellation > -1)
                                {
                                    JalneLin.mySpace.ConstellationHelp = JalneLin.Messier[findConstellation].Abbrev;
                                    JalneLin.mySpace.helpRA = JalneLin.Messier[findConstellation].RA;
                                    JalneLin.mySpace.helpDec = JalneLin.Messier[findConstellation].Dec;
                                }
                                else
                                    JalneLin.mySpace.ConstellationHelp = "";
                            }
                            else
                            {
                                JalneLin.mySpace.ConstellationHelp = "";
                            }
                        }
                        else if (JalneLin.Input.GamePads[playerIndex].Buttons.LeftShoulder == ButtonState.Released)
                        {
                            lastLeftBumperDown = false;
                        }

                        // block for the right bumper
                        if (JalneLin.Input.GamePads[playerIndex].Buttons.RightShoulder == ButtonState.Pressed && !lastRightBumperDown)
                        {
                            // The right bumper moves the target forward through the same rules,
                            // wrapping at the end.
                            lastRightBumperDown = true;
                            // find the next constellation, but do not check if they turned it on.
                            FindNextConstellation();
                            if (helpMode == 2)
                            {
                                
                                if (findConstellation > -1)
                                {
                                    JalneLin.mySpace.ConstellationHelp = JalneLin.Messier[findConstellation].Abbrev;
                                    JalneLin.mySpace.helpRA = JalneLin.Messier[findConstellation].RA;
                                    JalneLin.mySpace.helpDec = JalneLin.Messier[findConstellation].Dec;
                                }
                                else
                                    JalneLin.mySpace.ConstellationHelp = "";
                            }
                            else
                            {
                                JalneLin.mySpace.ConstellationHelp = "";
                            }
                        }
                        else if (JalneLin.Input.GamePads[playerIndex].Buttons.RightShoulder == ButtonState.Released)
                        {
                            lastRightBumperDown = false;
                        }

                        if (JalneLin.Input.GamePads[playerIndex].Buttons.X == ButtonState.Pressed && !lastButtonDownX)
                        {
                            // X cycles helpMode between 0 and 1, because any value above 1 wraps
                            // back to 0.
                            lastButtonDownX = true;
                            helpMode++;
                            if (helpMode > 1)
                                helpMode = 0;
                            
                            if (helpMode == 2)
                            {

                                if (findConstellation > -1)
                                {
                                    JalneLin.mySpace.ConstellationHelp = JalneLin.Messier[findConstellation].Abbrev;
                                    JalneLin.mySpace.helpRA = JalneLin.Messier[findConstellation].RA;
                                    JalneLin.mySpace.helpDec = JalneLin.Messier[findConstellation].Dec;
                                }
                                else
                                    JalneLin.mySpace.ConstellationHelp = "";
                            }
                            else
                            {
                                JalneLin.mySpace.ConstellationHelp = "";
                            }
                        }
                        else if (JalneLin.Input.GamePads[playerIndex].Buttons.X == ButtonState.Released)
                        {
                            lastButtonDownX = false;
                        }

                        // Help mode is allowed only in Play. In any other mode this check runs
                        // every frame, turning help off and clearing the help marker as soon as X
                        // sets it.
                        if (JalneLin.mySpace.Mode != SpaceMode.Play && helpMode > 0)
                        {
                            helpMode = 0;
                            bNotAvailable = true;
                            JalneLin.mySpace.ConstellationHelp = "";
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Draws the gameplay screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // This is a 2D effect, so draw it last.
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;

            // TransitionAlpha drives the fade of the crosshair and compass while the screen
            // transitions on or off.
            byte fade = TransitionAlpha;

            // we dont want to draw the HUD if we are doing the screen saver.
            if (JalneLin.mySpace.Mode != SpaceMode.ScreenSaver)
            {
                // draw the help text
                spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
                
                if (showHud)
                {
                    Rectangle rect;
                    // The crosshair rectangle starts at 49.8% of the viewport in each axis and is
                    // 1.5% of the width on both sides, so it stays square on any aspect ratio.
                    if (JalneLin.Camera.cameraPitch > 0f && JalneLin.mySpace.Mode == SpaceMode.Play)
                    {
                        rect = new Rectangle((int)(0.498f * viewport.Width), (int)(0.498f * viewport.Height),
                        (int)(0.015f * viewport.Width), (int)(0.015f * viewport.Width));

                        // Help mode 0 shows the crosshair steadily. Help mode 1 shows it only
                        // during the on phase of the UpdateFinder blink. In either mode it is
                        // hidden while a feedback icon or the not-available message is up.
                        if (helpMode == 0 || (pulseHud && helpMode == 1))
                        {
                            if (bNotAvailable ||
                                ConstellationFound ||
                                ConstellationNotFound)
                            {
                                // do not draw crosshair
                            }
                            else
                            {
                                spriteBatch.Draw(crosshairTexture, rect,
                                    new Color(fade, (byte)0, (byte)0, (byte)125));
                            }
                        }
                    }
                    // With an origin passed to Draw, the rectangle's position is where the
                    // texture's centre (256, 256) lands, so the compass rotates about the
                    // reference point (170, 950) by cameraYaw radians.
                    rect = new Rectangle((int)(170 * scaleWidth), (int)(950 * scaleHeight),
                       (int)(200 * scaleWidth), (int)(200 * scaleWidth));
                    spriteBatch.Draw(compassTexture, rect, new Rectangle(0, 0, 512, 512), new Color(fade, fade, fade, (byte)75), JalneLin.Camera.cameraYaw,
                        new Vector2(256, 256), SpriteEffects.None, 0);

                    // The found and not-found icons share the same spot just above the screen
                    // centre of the reference layout.
                    if (ConstellationFound)
                    {
                        spriteBatch.Draw(foundTexture, new Rectangle((int)(920 * scaleWidth), (int)(500 * scaleHeight),
                        (int)(100 * scaleWidth), (int)(100 * scaleWidth)), Color.White);
                    }
                    if (ConstellationNotFound)
                    {
                        spriteBatch.Draw(notFoundTexture, new Rectangle((int)(920 * scaleWidth), (int)(500 * scaleHeight),
                        (int)(100 * scaleWidth), (int)(100 * scaleWidth)), Color.White);
                    }
                }

                 // Draw HUD help texts.
                if (JalneLin.mySpace.Mode == SpaceMode.Default ||
                    JalneLin.mySpace.Mode == SpaceMode.Play)
                {
                    // Only helpMode 1 is reached by the X toggle, so "Help Mode" is the label
                    // normally shown.
                    if (helpMode == 1)
                    {
                        spriteBatch.DrawString(gameFont, "Help Mode", 
                            new Vector2((int)(1550 * scaleWidth), (int)(930 * scaleHeight)),
                            new Color((byte)255, (byte)0, (byte)255, (byte)100), 0, Vector2.Zero, scaleWidth, SpriteEffects.None, 0);	
                    }
                    else if (helpMode == 2)
                    {
                        spriteBatch.DrawString(gameFont, "Help Mode B", 
                            new Vector2((int)(1550 * scaleWidth), (int)(930 * scaleHeight)),
                            new Color((byte)255, (byte)0, (byte)255, (byte)100), 0, Vector2.Zero, scaleWidth, SpriteEffects.None, 0);	
                    }

                    // -1 means every eligible entry is located. Draw clears the help marker here,
                    // because the A handler leaves the old one in place when the last target is
                    // found.
                    if (findConstellation == -1)
                    {
                        JalneLin.mySpace.ConstellationHelp = "";
                        spriteBatch.DrawString(gameFont, "Congratulations!",
                            new Vector2((int)(90 * scaleWidth), (int)(60 * scaleHeight)),
                             Color.Fuchsia, 0, Vector2.Zero, scaleWidth, SpriteEffects.None, 0);

                        // In trial mode only TrialOnly entries are eligible, so finishing them
                        // leads to the purchase prompt.
                        if (JalneLin.IsTrialMode)
                        {
                            spriteBatch.DrawString(gameFont, "Purchase the game to find them all.",
                                new Vector2((int)(90 * scaleWidth), (int)(100 * scaleHeight)),
                                 Color.Fuchsia, 0, Vector2.Zero, scaleWidth, SpriteEffects.None, 0);
                        }
                    }
                    else
                    {
                        // Play mode prefixes the target name with "Find"; Default mode shows the
                        // bare name. Either way the title follows below at 1/1.4 of the text
                        // scale.
                        if (JalneLin.mySpace.Mode == SpaceMode.Play)
                        {
                            spriteBatch.DrawString(gameFont, "Find " + JalneLin.Messier[findConstellation].Abbrev,
                                new Vector2((int)(90 * scaleWidth), (int)(60 * scaleHeight)),
                                new Color((byte)255, (byte)0, (byte)255, (byte)100), 0, Vector2.Zero, scaleWidth, SpriteEffects.None, 0);
                        }
                        else
                        {
                            spriteBatch.DrawString(gameFont, JalneLin.Messier[findConstellation].Abbrev,
                                new Vector2((int)(90 * scaleWidth), (int)(60 * scaleHeight)),
                                 new Color((byte)255, (byte)0, (byte)255, (byte)100), 0, Vector2.Zero, scaleWidth, SpriteEffects.None, 0);
                        }

                        spriteBatch.DrawString(gameFont, JalneLin.Messier[findConstellation].Title,
                            new Vector2((int)(90 * scaleWidth), (int)(100 * scaleHeight)),
                            new Color((byte)255, (byte)0, (byte)255, (byte)100), 0, Vector2.Zero, scaleWidth / 1.4f, SpriteEffects.None, 0);
                    }

                    // For example, 3 found among 40 entries reads "Score 3/40".
                    if (JalneLin.mySpace.Mode == SpaceMode.Play)
                    {
                        spriteBatch.DrawString(gameFont, "Score " + numConstellationsFound + "/" + maxNumberConstellations,
                                new Vector2((int)(1600 * scaleWidth), (int)(60 * scaleHeight)),
                                new Color((byte)255, (byte)0, (byte)255, (byte)100), 0, Vector2.Zero, scaleWidth, SpriteEffects.None, 0);
                    }
                }

                // Drawn in every non-screen-saver mode, since the not-available flag is set from
                // several modes.
                if (bNotAvailable)
                {
                    spriteBatch.DrawString(gameFont, "Feature not available in this mode",
                                 new Vector2((int)(550 * scaleWidth), (int)(510 * scaleHeight)),
                                 new Color((byte)255, (byte)0, (byte)255, (byte)100), 0, Vector2.Zero, scaleWidth, SpriteEffects.None, 0);
                }
                

                spriteBatch.End();
            }

            // Publishes the pointing computed in this frame's Update, in degrees, for code
            // elsewhere to read.
            JalneLin.currentRA = currentRA;
            JalneLin.currentDec = currentDec;

            // If the game is transitioning on or off, fade it out to black.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }

        #endregion

        /// <summary>
        /// Builds the view orientation from camera yaw and pitch and tilts it by the negative
        /// observer latitude about the X axis. It reads back pitch and heading through
        /// QuaternionToEuler, applies the earth offset, and leaves currentRA in degrees and
        /// currentDec in radians until the final conversion.
        /// </summary>
        private void UpdateGameLogic(GameTime gameTime)
        {
            float yaw = JalneLin.Camera.cameraYaw;
            float pitch = JalneLin.Camera.cameraPitch;

            // Rotation offset read from mySpace.CurentRA, in the same radian units as the camera
            // yaw.
            float earthOffset = JalneLin.mySpace.CurentRA;

            // current RA will need to be adjusted for earth orientation.
            currentRA = yaw - earthOffset;
            currentDec = pitch;

            // The order matters: the yaw/pitch rotation is applied first and the latitude tilt
            // second, because XNA composes row-vector matrices left to right.
            Matrix yprMatrix = Matrix.CreateFromYawPitchRoll(yaw, currentDec, 0);
            Matrix tempMatrix = Matrix.CreateRotationX(MathHelper.ToRadians(-JalneLin.mySpace.latitude));

            yprMatrix = yprMatrix * tempMatrix;

            Quaternion testQuaternion = Quaternion.CreateFromRotationMatrix(yprMatrix);

            // X of the result is the elevation of the forward vector and Y its heading, both in
            // radians; roll in Z is not used.
            Vector3 EulerAngles = QuaternionToEuler(testQuaternion);

            currentDec = EulerAngles.X;

            // Subtracting the offset can move the heading outside one turn, so a single wrap
            // brings it back into [0, 2π].
            currentRA = EulerAngles.Y - earthOffset;
            if (currentRA > (2 * (float)System.Math.PI))
                currentRA -= 2 * (float)System.Math.PI;
            else if (currentRA < 0)
                currentRA += 2 * (float)System.Math.PI;

            if (currentDec > (((float)System.Math.PI / 2f)))
                currentDec += 2f * (((float)System.Math.PI / 2f) - currentDec);
            else if (currentDec < (-((float)System.Math.PI / 2f)))
                currentDec -= (currentDec - ((float)System.Math.PI / 2f));

            // convert to degrees to be consistent with the rest of the code.
            currentRA = currentRA / (2f * (float)System.Math.PI);
            currentRA = currentRA * 360f;
            currentRA -= 180;

            if (currentRA < 0f)
                currentRA = currentRA + 360f;

            // UpdateFinder runs before the declination is converted, so it sees currentRA in
            // degrees and currentDec in radians and converts the latter itself.
            UpdateFinder(gameTime);
            currentDec = MathHelper.ToDegrees(currentDec);
        }

        /// <summary>
        /// Gets the tangent of the angle (adjusts the angle based on the x axis)
        /// </summary>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <returns></returns>
        public static float ArcTanAngle(float X, float Y)
        {
            // Quadrant-aware arctangent of Y over X, matching Math.Atan2(Y, X) for nonzero X. With
            // X = -1 and Y = 1, Atan gives -π/4 and adding π yields 3π/4. When X is zero the
            // result is π/2 for Y exactly 1 and -π/2 for any other Y.
            if (X == 0)  //1
            {
                if (Y == 1)
                    return (float)Math.PI / 2f;
                else
                    return -(float)Math.PI / 2f;

            }
            else if (X > 0)  //2
                return (float)Math.Atan(Y / X);

            else if (X < 0)
            {
                if (Y > 0) //3
                    return ((float)Math.Atan(Y / X) + MathHelper.Pi);
                else
                    return ((float)Math.Atan(Y / X) - MathHelper.Pi);
            }

            // Reached only when X compares neither equal to, above nor below zero, which happens
            // when X is NaN.
            return 0;
        }

        /// <summary>
        /// Gets the anlge between two Vector3
        /// </summary>
        /// <param name="from"></param>
        /// <param name="location"></param>
        /// <returns></returns>
        public static Vector3 AngleTo(Vector3 from, Vector3 location)
        {
            Vector3 angle = new Vector3();

            // The direction is normalized first, so Asin receives the Y component of a unit vector
            // and X comes out as elevation within [-π/2, π/2]. Equal points give a zero vector and
            // NaN angles.
            Vector3 v3 = Vector3.Normalize(location - from);

            angle.X = (float)Math.Asin(v3.Y);
            // Heading is measured from -Z toward -X: (0, 0, -1) gives 0 and (-1, 0, 0) gives π/2.
            angle.Y = ArcTanAngle(-v3.Z, -v3.X);

            return angle;
        }


        /// <summary>
        /// Where the magic happens 
        /// </summary>
        /// <param name="rotation"></param>
        /// <returns></returns>
        public static Vector3 QuaternionToEuler(Quaternion rotation)
        {
            // Returns pitch, yaw and roll in radians as X, Y and Z, using YXZ order. It rotates
            // the forward (0, 0, -1) and up (0, 1, 0) unit vectors, takes pitch and yaw from where
            // forward points, and takes roll from the up vector once yaw and pitch are undone. The
            // identity quaternion gives (0, 0, 0).
            Vector3 angle = new Vector3();

            // Ordering [YXZ]

            Vector3 vf;
            vf.X = 0.0f;
            vf.Y = 0.0f;
            vf.Z = -1.0f;

            Vector3 vu;
            vu.X = 0.0f;
            vu.Y = 1.0f;
            vu.Z = 0.0f;

            Vector3 pf = Vector3.Transform(vf, rotation);
            Vector3 pu = Vector3.Transform(vu, rotation);

            angle = AngleTo(Vector3.Zero, pf);

            // Looking exactly straight up or down makes the forward heading undefined, so yaw is
            // taken from the rotated up vector and roll is fixed at 0.
            if (angle.X == (float)Math.PI / 2f)
            {
                angle.Y = ArcTanAngle(pu.Z, pu.X);
                angle.Z = 0;
            }
            else if (angle.X == -(float)Math.PI / 2f)
            {
                angle.Y = ArcTanAngle(-pu.Z, -pu.X);
                angle.Z = 0;
            }
            else
            {
                // Undoing yaw and then pitch leaves only the roll in the up vector, and its angle
                // in the XY plane is the roll.
                pu = Vector3.Transform(pu, Matrix.CreateRotationY(-angle.Y));
                pu = Vector3.Transform(pu, Matrix.CreateRotationX(-angle.X));

                angle.Z = ArcTanAngle(pu.Y, -pu.X);
            }

            return angle;
        }



        /// <summary>
        /// Finds the next constellation
        /// </summary>
        private void FindNextConstellation()
        {
            // Searches forward from the current index, skipping the current entry, for the first
            // entry that is not Located and, in trial mode, is TrialOnly. If none is found it
            // wraps and scans from index 0. If there are no other candidates, the current target
            // stays unless it is already Located, in which case the result is -1. Callers must
            // ensure findConstellation is at least 0, as indexing depends on it.
            bool bFoundNewOne = false;
            for (int i = findConstellation; i < JalneLin.Messier.Count; i++)
            {
                if (!JalneLin.Messier[i].Located && findConstellation != i)
                {
                    if (JalneLin.IsTrialMode)
                    {
                        if (JalneLin.Messier[i].TrialOnly)
                        {
                            findConstellation = i;
                            bFoundNewOne = true;
                            break;
                        }
                    }
                    else
                    {
                        findConstellation = i;
                        bFoundNewOne = true;
                        break;
                    }
                }
            }

            if (!bFoundNewOne)
            {
                for (int i = 0; i < JalneLin.Messier.Count; i++)
                {
                    if (!JalneLin.Messier[i].Located && findConstellation != i)
                    {
                        if (JalneLin.IsTrialMode)
                        {
                            if (JalneLin.Messier[i].TrialOnly)
                            {
                                findConstellation = i;
                                bFoundNewOne = true;
                                break;
                            }
                        }
                        else
                        {
                            findConstellation = i;
                            bFoundNewOne = true;
                            break;
                        }
                    }
                }
            }

            // we did not find any constellations to swap too

            if (!bFoundNewOne)
            {
                // Reached when no other entry qualifies. An unlocated current target is kept, so
                // the bumpers then leave it unchanged; a located one ends the hunt.
                if (JalneLin.Messier[findConstellation].Located)
                {
                    findConstellation = -1;
                }
            }

            if (findConstellation >= 0)
                JalneLin.SelectedObject = JalneLin.Messier[findConstellation].Abbrev;
        }

        /// <summary>
        /// Mirror of FindNextConstellation: scans down from the current index and then wraps from
        /// the last entry. It uses the same eligibility rules, ends with -1 when the located
        /// current target has no successor, and has the same precondition that findConstellation is
        /// at least 0.
        /// </summary>
        private void FindPreviousConstellation()
        {
            bool bFoundNewOne = false;
            for (int i = findConstellation; i > -1; i--)
            {
                if (!JalneLin.Messier[i].Located && findConstellation != i)
                {
                    if (JalneLin.IsTrialMode)
                    {
                        if (JalneLin.Messier[i].TrialOnly)
                        {
                            findConstellation = i;
                            bFoundNewOne = true;
                            break;
                        }
                    }
                    else
                    {
                        findConstellation = i;
                        bFoundNewOne = true;
                        break;
                    }
                }
            }

            if (!bFoundNewOne)
            {
                for (int i = JalneLin.Messier.Count - 1; i > -1; i--)
                {
                    if (!JalneLin.Messier[i].Located && findConstellation != i)
                    {
                        if (JalneLin.IsTrialMode)
                        {
                            if (JalneLin.Messier[i].TrialOnly)
                            {
                                findConstellation = i;
                                bFoundNewOne = true;
                                break;
                            }
                        }
                        else
                        {
                            findConstellation = i;
                            bFoundNewOne = true;
                            break;
                        }
                    }
                }
            }

            if (!bFoundNewOne)
            {
                if (JalneLin.Messier[findConstellation].Located)
                {
                    findConstellation = -1;
                }
            }

            if (findConstellation >= 0)
                JalneLin.SelectedObject = JalneLin.Messier[findConstellation].Abbrev;
        }

        /// <summary>
        /// 0 turns guidance off; 1 makes the crosshair blink faster as the camera nears the target.
        /// helpDistance is the last computed angular distance in degrees.
        /// </summary>
        private int helpMode = 0;
        private float helpDistance = 0f;
        /// <summary>
        /// Runs every frame from UpdateGameLogic. It measures the flat distance in degrees between
        /// the pointing and the target, maps it to a blink half-period, and toggles pulseHud when
        /// that period elapses, playing a tick sound each time the crosshair turns on.
        /// </summary>
        private void UpdateFinder(GameTime gameTime)
        {
            if (helpMode == 0)
            {
                return;
            }

            // With no target left, guidance switches itself off.
            if (findConstellation < 0)
            {
                helpMode = 0;
                return;
            }
            
            // Both points are in degrees. The target's declination is negated and compared with
            // the pointing's declination.
            Vector2 CameraLocation = new Vector2(currentRA, MathHelper.ToDegrees(currentDec));

            Vector2 ConstellationLocation = new Vector2(MathHelper.ToDegrees(JalneLin.Messier[findConstellation].RA),
                -MathHelper.ToDegrees(JalneLin.Messier[findConstellation].Dec));

            // Take care of the discontinuity from 360-0 degrees.
            if (CameraLocation.X > 300 && ConstellationLocation.X < 100)
                CameraLocation.X = CameraLocation.X - 360;
            else if (ConstellationLocation.X > 300 && CameraLocation.X < 100)
                ConstellationLocation.X = ConstellationLocation.X - 360;

            helpDistance = Vector2.Distance(CameraLocation, ConstellationLocation);

            // Closer targets blink faster. At a distance of 20 the half-period is 0.5 seconds,
            // giving about one on/off cycle per second; under 5 degrees it is 0.05 seconds.
            if (helpDistance < 5f)
            {
                pulseDuration = .05f;
            }
            else if (helpDistance < 10f)
            {
                pulseDuration = .10f;
            }
            else if (helpDistance < 15f)
            {
                pulseDuration = .25f;
            }
            else if (helpDistance < 30f)
            {
                pulseDuration = .50f;
            }
            else if (helpDistance < 50f)
            {
                pulseDuration = .75f;
            }
            else if (helpDistance < 80f)
            {
                pulseDuration = 1f;
            }
            else
            {
                // At 80 degrees or more the crosshair stays lit without blinking, and the pulse
                // timer is left untouched.
                pulseHud = true;
                return;
            }

            // Adds this frame's seconds to the blink timer; the toggle waits until the total
            // exceeds the current half-period.
            lastPulse += (((float)gameTime.ElapsedGameTime.Milliseconds) / 1000f);

            if (lastPulse > pulseDuration)
            {
                pulseHud = !pulseHud;
                lastPulse = 0;

                if (pulseHud)
                    JalneLin.PlaySound("UI_Misc15");
            }
        }
    }
}
