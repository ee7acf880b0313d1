/*
 * Sets up and runs an XNA night-sky program: a star dome, constellation and Messier labels, the
 * moon, a random meteor streak, and terrain with a horizon, all under a screen manager. The
 * constructor asks for a 1920x1080 back buffer and queues two start screens. Initialize builds
 * input, camera, button layout, the constellation table and XACT audio; base.Initialize then
 * triggers LoadContent, which loads textures and the font and configures Space, Terrain and
 * Horizon from the customization fields. Update drives the purchase flow, the trial flag and
 * meteor timing, then advances Space and the camera. Draw clears to the sky color and layers
 * space, meteor, labels, moon, then terrain and horizon unless Space is in screensaver mode. The
 * public static members are shared state and helpers open to any code, and the static draw and
 * sound helpers need LoadContent and Initialize to have run first.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using System.IO;
using System.Globalization;
using Microsoft.Xna.Framework.Storage;
#endregion

namespace JalneLin
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class JalneLin : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Created in the constructor; its GraphicsDevice is copied into the static Device during
        /// Initialize.
        /// </summary>
        GraphicsDeviceManager graphics;
        /// <summary>
        /// Static so the static DrawText, DrawMoon and DrawMeteorite helpers can reach it; it stays
        /// null until LoadContent runs.
        /// </summary>
        static SpriteBatch spriteBatch;
        static SpriteFont gameFont;
        /// <summary>
        /// Passed to mySpace.DrawMoon on every Draw together with the current view direction.
        /// </summary>
        public static float moonRA = 0; //Right Ascension (RA) of the moon in degrees
        /// <summary>
        /// Passed to the label and moon drawing each frame; nothing in this class changes them.
        /// </summary>
        public static float currentRA = 0, currentDec = 0;
        public static bool IsGamePaused = false;
        /// <summary>
        /// Starts true and Update only overwrites it from Guide.IsTrialMode while it is still true,
        /// so once false it stays false here. InitializeConstellations runs before any Update, so
        /// it sees the initial true value.
        /// </summary>
        public static bool IsTrialMode = true;
        public static List<ConstellationInfo> Constellations = new List<ConstellationInfo>();
        public static List<MessierInfo> Messier = new List<MessierInfo>();
        /// <summary>
        /// Fifteen slots; InitializeButtonPositions fills indices 0 to 14.
        /// </summary>
        public static Vector2[] ButtonLocations = new Vector2[15];
        ScreenManager screenManager;
        public static GraphicsDevice Device;
        public static ContentManager ContentMgr;
        public static Matrix View, InvertView, Projection;
        public static Vector3 CameraPosition;
        #region Customization
        //Mode:Screensaver,Demo,ConstellationExplorer, MessierExplorer
        //Section:Color
        private Color mySky = new Color(0, 0, 2);//Color of the sky background
        //Section:Stars
        private float TwinkleRate = 0.009f; //Rate that they twinkle
        /// <summary>
        /// Used for the star dome and, scaled by 1.18, for the horizon dome.
        /// </summary>
        private float DomeRadius = 1000; //Radius of the dome
        private int NumStars = 116937; //Maximum is 116937
        //Section:Landscape
        private string TerrainName = "Content/Databases/LandscapeHeights.data";
        /// <summary>
        /// moonRow and moonCol pick one cell of the moon phase sheet in DrawMoon, e.g. col 2, row 1
        /// gives a source rectangle at x 240*2+38 = 518, y 160*1+29 = 189, sized 240x160.
        /// </summary>
        public static int moonRow = 0;
        public static int moonCol = 0;
        static Vector2 moonStart = new Vector2(38, 29); //Start position of first sprite
        static Vector2 moonOffset = new Vector2(240, 160); //Distance to move by each time
        private Color TerrainAmbientColor = new Color(10, 10, 10);
        private Color TerrainDiffuseColor = new Color(50, 50, 50);
        private Color TerrainSpecularColor = new Color(100, 100, 100);
        private string TerrainTexture = "Content/Textures/Landscape"; //No extension
        private string TerrainNormalTexture = "Content/Textures/LandscapeNormal"; //No extension
        private string TerrainDetailTexture = "Content/Textures/LandscapeDetail"; //No extension
        //EndSection:
        #endregion
        public static Input Input;
        public static Camera Camera;
        public static PlayerIndex PlayerIndex;
        public static Texture2D TextureButtons;
        static Texture2D TextureMoon;
        public static Space mySpace;
        public static Terrain myTerrain;
        Horizon myHorizon;
        public static bool playerWantsToBuy = false;
        static AudioEmitter emitter = new AudioEmitter();
        static AudioListener listener = new AudioListener();
#region Audio
        /// <summary>
        /// The XACT engine, banks and Music category are created in Initialize; every sound helper
        /// needs them to exist.
        /// </summary>
        static AudioEngine engine;
        static SoundBank soundBank;
        static WaveBank waveBank;
        static AudioCategory musicCategory;

        /// <summary>
        /// Each Play helper replaces its field with a freshly fetched cue, so a field refers to the
        /// most recent cue of that kind.
        /// </summary>
        static Cue cueLogo;
        static Cue cueMenu;
        static Cue cueNight;
        static Cue cueWoosh;

        /// <summary>
        /// Fetches a new cue on every call rather than replaying the stored one.
        /// </summary>
        public static void PlayMenuSelect()
        {
            cueMenu = soundBank.GetCue("UI_Misc06");
            cueMenu.Play();
        }
        public static void PlayWoosh()
        {
            cueWoosh = soundBank.GetCue("UI_Misc05");
            cueWoosh.Play();
        }
        public static void PlayLogo()
        {
            cueLogo = soundBank.GetCue("Logo");
            cueLogo.Play();
        }
        /// <summary>
        /// Cuts the logo sound off before playing the named cue. cueLogo must already have been set
        /// by PlayLogo, because its IsPlaying is read without a null check.
        /// </summary>
        public static void PlaySound(string name)
        {
            if (cueLogo.IsPlaying)
            {
                cueLogo.Stop(AudioStopOptions.Immediate);
            }
            Cue tempCue = soundBank.GetCue(name);
            tempCue.Play();
        }
        public static void PlayNight()
        {
            cueNight = soundBank.GetCue("NightAmbienceSimple_01");
            cueNight.Play();
        }
        /// <summary>
        /// The null check lets this run before PlayNight has ever been called.
        /// </summary>
        public static void StopNight()
        {
            if (cueNight != null)
            {
                if (cueNight.IsPlaying)
                {
                    cueNight.Stop(AudioStopOptions.Immediate);
                }
            }
        }
        /// <summary>
        /// Scales every cue in the Music category; Initialize starts it at 0.75.
        /// </summary>
        public static void SetMusicVolume(float val)
        {
            musicCategory.SetVolume(val);
        }
#endregion
        /// <summary>
        /// Reads the invert-Y preference from the profile signed in at PlayerIndex. If no gamer is
        /// signed in there the lookup throws and the catch gives false.
        /// </summary>
        public static bool DefaultInvertYAxis()
        {
            bool tempBool = false;
            try {
                tempBool = Gamer.SignedInGamers[PlayerIndex].GameDefaults.InvertYAxis;
            } catch
            {
                tempBool = false;
            }
            return tempBool;
        }
        /// <summary>
        /// DrawText2 compares each label's text against this to draw the chosen one highlighted.
        /// </summary>
        public static string SelectedObject = "";
        public static float InvertY = 1;
        /// <summary>
        /// Meteor timers, all in seconds. timeTillNextMeteor starts at 0, so the first meteor
        /// appears on the first Update with nonzero elapsed time.
        /// </summary>
        static float timeSinceLastMeteor = 0, timeTillNextMeteor = 0,timeMeteorShown = 0;
        static bool showMeteor = false;
        static float rotationMeteor = 0;
        /// <summary>
        /// Screen-space pixel position of the meteor streak, moved by Update and read by
        /// DrawMeteorite.
        /// </summary>
        static Vector2 meteorPos = Vector2.Zero;
        static Random rand = new Random();
        static Texture2D starTexture;

        /// <summary>
        /// Registers the gamer services component before the screen manager, then queues the logo
        /// screen followed by the splash screen.
        /// </summary>
        public JalneLin()
        {
            PlayerIndex = PlayerIndex.One;
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            ContentMgr = Content;

            //Set the screen resolution here.
            graphics.PreferredBackBufferWidth = 1920;
            graphics.PreferredBackBufferHeight = 1080;

            // Create the gamer services and screen managers and add them to the
            // list of game components to be updated and rendered.
            
            this.Components.Add(new GamerServicesComponent(this));
            screenManager = new ScreenManager(this);
            this.Components.Add(screenManager);
            screenManager.AddScreen(new CydemexLogo(), null);
            screenManager.AddScreen(new SplashScreen(), null);
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            // Device and the camera are prepared before base.Initialize, which then calls
            // LoadContent.
            Device = graphics.GraphicsDevice;
            Input = new Input(this);
            Camera = new Camera();
            Camera.Initialize();
            Camera.cameraPosition = new Vector3(0, 0, 0);

            // Buttons and constellations are filled here, ahead of LoadContent.
            InitializeButtonPositions();
            InitializeConstellations();
            // The three XACT files are opened from paths relative to the working directory.
            engine = new AudioEngine(@"Content\Audio\IxleRo.xgs");
            soundBank = new SoundBank(engine, @"Content\Audio\Sound Bank.xsb");
            waveBank = new WaveBank(engine, @"Content\Audio\Wave Bank.xwb");

            musicCategory = engine.GetCategory("Music");
            SetMusicVolume(0.75f);
            
            // base.Initialize initializes the components and calls LoadContent, so Space, Terrain
            // and Horizon are built after the audio and constellation table.
            base.Initialize();
        }
        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);
            gameFont = Content.Load<SpriteFont>("fonts/gamefont");
            TextureButtons = Content.Load<Texture2D>(@"textures\buttons");
            TextureMoon = Content.Load<Texture2D>(@"textures\moon_phases");
            starTexture = Content.Load<Texture2D>(@"textures\starFlare");

            // All Space properties are set before Initialize so that it builds the dome from these
            // values.
            mySpace = new Space();
            mySpace.TextureStarName = "Textures/StarFlare";
            mySpace.DatabaseStars = "Content/Databases/Stars.dat";
            mySpace.TwinkleRate = TwinkleRate;
            mySpace.DomeRadius = DomeRadius;
            mySpace.NumStars = NumStars;
            mySpace.Initialize();

            myTerrain = new Terrain();
            myTerrain.terrainHeightMapName = TerrainName;
            myTerrain.terrainAmbientColor = TerrainAmbientColor;
            myTerrain.terrainDiffuseColor = TerrainDiffuseColor;
            myTerrain.terrainSpecularColor = TerrainSpecularColor;
            myTerrain.terrainTexture = TerrainTexture;
            myTerrain.terrainNormalTexture = TerrainNormalTexture;
            myTerrain.terrainDetailTexture = TerrainDetailTexture;
            myTerrain.Initialize();

            myHorizon = new Horizon();
            // With DomeRadius 1000 the horizon dome gets radius 1180.
            myHorizon.domeRadius = DomeRadius * 1.18f; //Keep a margin;
            myHorizon.Initialize();

            
        }
        protected override void UnloadContent()
        {
        }
        private void InitializeConstellations()
        {
            // If the file is absent the method returns silently and Constellations stays empty.
            string filename = Path.Combine(StorageContainer.TitleLocation, @"Content/Databases/ConstellationInfo.dat");
            if (!File.Exists(filename))
            {
                return;
            }
            //Read the constellation info
            // Constellation,Abbreviation,Meaning,Pronunciation,Area
            //RomanName,Abbrev,Meaning,Pronunciation,Area,RAHL,RALM,RAHH,RALH,DecLL,DecLM,DecHL,DecLH,RAMH,RAMM,DecMH,DecMM

            StreamReader sr = new StreamReader(filename);
            string temp;
            // Each line is one constellation with at least 17 comma-separated fields; a shorter
            // line throws IndexOutOfRangeException. Numbers are parsed with the invariant culture,
            // so the decimal mark is always a period.
            while ((temp=sr.ReadLine()) != null)
            {
                ConstellationInfo myConstellation = new ConstellationInfo();
                string[] words = temp.Split(',');
                myConstellation.Constellation = words[0];
                myConstellation.Abbrev = words[1];
                myConstellation.Meaning = words[2];
                myConstellation.Pronunciation = words[3];
                myConstellation.Area = float.Parse(words[4], CultureInfo.InvariantCulture.NumberFormat);

                myConstellation.RA_Low = new RA();
                myConstellation.RA_Low.Hour = float.Parse(words[5], CultureInfo.InvariantCulture.NumberFormat);
                myConstellation.RA_Low.Min = float.Parse(words[6], CultureInfo.InvariantCulture.NumberFormat);                
                
                //Convert to the range of (0-360)
                myConstellation.RALow = (myConstellation.RA_Low.Hour * 15) + myConstellation.RA_Low.Min/4;

                myConstellation.RA_High = new RA();
                myConstellation.RA_High.Hour= float.Parse(words[7], CultureInfo.InvariantCulture.NumberFormat);
                myConstellation.RA_High.Min= float.Parse(words[8], CultureInfo.InvariantCulture.NumberFormat);

                myConstellation.RAHigh = (myConstellation.RA_High.Hour * 15) + myConstellation.RA_High.Min/4;

                myConstellation.Dec_Low = new Dec();
                myConstellation.Dec_Low.Deg = float.Parse(words[9], CultureInfo.InvariantCulture.NumberFormat);
                myConstellation.Dec_Low.Min = float.Parse(words[10], CultureInfo.InvariantCulture.NumberFormat);

                // Minutes are always added as a positive fraction, so -8 degrees 30 minutes yields
                // -8 + 0.5 = -7.5.
                myConstellation.DecLow = myConstellation.Dec_Low.Deg + myConstellation.Dec_Low.Min / 60;

                myConstellation.Dec_High = new Dec();
                myConstellation.Dec_High.Deg= float.Parse(words[11], CultureInfo.InvariantCulture.NumberFormat);
                myConstellation.Dec_High.Min = float.Parse(words[12], CultureInfo.InvariantCulture.NumberFormat);
                
                myConstellation.DecHigh = myConstellation.Dec_High.Deg + myConstellation.Dec_High.Min / 60;

                myConstellation.RA_Mid = new RA();
                myConstellation.RA_Mid.Hour = float.Parse(words[13], CultureInfo.InvariantCulture.NumberFormat);
                myConstellation.RA_Mid.Min = float.Parse(words[14], CultureInfo.InvariantCulture.NumberFormat);

                myConstellation.RAMid = myConstellation.RA_Mid.Hour * 15 + myConstellation.RA_Mid.Min/4;

                myConstellation.Dec_Mid = new Dec();
                myConstellation.Dec_Mid.Deg = float.Parse(words[15], CultureInfo.InvariantCulture.NumberFormat);
                myConstellation.Dec_Mid.Min = float.Parse(words[16], CultureInfo.InvariantCulture.NumberFormat);
                myConstellation.DecMid = myConstellation.Dec_Mid.Deg + myConstellation.Dec_Mid.Min / 60;
                // With the trial flag set, only Ori, Tau and UMa get TrialOnly true; every other
                // row, and every row when not in trial, gets false.
                if (IsTrialMode)
                {
                    if (myConstellation.Abbrev == "Ori"  ||
                        myConstellation.Abbrev == "Tau"  ||
                        myConstellation.Abbrev == "UMa")
                    {
                        myConstellation.TrialOnly = true;
                    }
                    else
                        myConstellation.TrialOnly = false;
                }
                else
                {
                    myConstellation.TrialOnly = false;
                }
                Constellations.Add(myConstellation);
            }
            sr.Close();
            
            // A second pass after reading. A constellation whose Dec_Mid.Deg lies from -30 to 30
            // is flagged both northern and southern; only the whole-degree part is tested, not
            // DecMid.
            for (int i = 0; i < Constellations.Count; i++)
            {
                ConstellationInfo temp2 = Constellations[i];
                if (temp2.Dec_Mid.Deg >= -30)
                {
                    temp2.IsNorthern = true;
                }
                else
                {
                    temp2.IsNorthern = false;
                }
                if (temp2.Dec_Mid.Deg <= 30)
                {
                    temp2.IsSouthern = true;
                }
                else
                {
                    temp2.IsSouthern = false;
                }
            }
        }
        /// <summary>
        /// Wraps each string in its own Begin and End. Alpha is taken as 0 to 1; Convert.ToByte
        /// rounds alpha*255 and throws OverflowException for results below 0 or above 255.
        /// </summary>
        public static void DrawText(string message, Vector2 pos, float alpha)
        {
            byte alphaVal = Convert.ToByte(alpha * 255);
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            spriteBatch.DrawString(gameFont, message, pos, new Color((byte)0, (byte)120, (byte)100, alphaVal));
            spriteBatch.End();
        }
        public static void DrawText(string message, Vector2 pos, float alpha, float scale)
        {
            byte alphaVal = Convert.ToByte(alpha * 255);
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            // The origin is half the measured size times scale; at scale 1 that is the string's
            // center, so pos marks the middle of the text.
            Vector2 strSize = gameFont.MeasureString(message) * scale/2 ;
            spriteBatch.DrawString(gameFont, message, pos, new Color((byte)144, (byte)183, (byte)223, alphaVal), 0, strSize, scale, SpriteEffects.None, 0);
            spriteBatch.End();
        }
        /// <summary>
        /// Alpha here tops out at 155 rather than 255. A label equal to SelectedObject is drawn
        /// fully opaque red; the rest are magenta at the given alpha.
        /// </summary>
        public static void DrawText2(string message, Vector2 pos, float alpha, float scale)
        {
            byte alphaVal = Convert.ToByte(alpha * 155);
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            Vector2 strSize = gameFont.MeasureString(message) * scale/2 ;
            if (SelectedObject == message)
            {
                spriteBatch.DrawString(gameFont, message, pos, new Color((byte)255, (byte)0, (byte)0,(byte)255), 0, strSize, scale, SpriteEffects.None, 0);
            }
            else
                spriteBatch.DrawString(gameFont, message, pos, new Color((byte)255, (byte)0, (byte)255, alphaVal), 0, strSize, scale, SpriteEffects.None, 0);
            spriteBatch.End();
        }
        /// <summary>
        /// The 45-pixel target size is scaled by viewport width over 1920, so a 1280-wide viewport
        /// gives 45*0.667 = 30 pixels.
        /// </summary>
        public static void DrawMoon(Vector2 pos, float alpha, float scale)
        {
            Vector2 origin = new Vector2(256, 256);
            Viewport viewport = Device.Viewport;
            float ratioX = viewport.Width / 1920.0f;
            byte alphaVal = Convert.ToByte(alpha * 255);
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            Rectangle tRect = new Rectangle((int)pos.X, (int)pos.Y, (int)(45*ratioX), (int)(45*ratioX));
            Rectangle sRect = new Rectangle((int)(moonOffset.X * moonCol + moonStart.X),
                                            (int)(moonOffset.Y * moonRow + moonStart.Y),
                                             (int)moonOffset.X,
                                             (int)moonOffset.Y);
            spriteBatch.Draw(TextureMoon, tRect, sRect, Color.White, 0, origin, SpriteEffects.None, 1);
            spriteBatch.End();
        }
        /// <summary>
        /// Stretches the full 128x128 flare texture into a 2x500 strip rotated around the texture
        /// center, giving a thin streak along the direction of travel.
        /// </summary>
        public static void DrawMeteorite()
        {
            
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            Rectangle tRect = new Rectangle((int)(meteorPos.X),
                                            (int)(meteorPos.Y),
                                             2,
                                              500);
            spriteBatch.Draw(starTexture, tRect, new Rectangle(0, 0, 128, 128), new Color((byte)200,(byte)200,(byte)255,(byte)150), rotationMeteor-MathHelper.PiOver2, new Vector2(64, 64), SpriteEffects.None, 1);
            spriteBatch.End();
        }
        /// <summary>
        /// The left column holds indices 0 to 6 at x 0, y 45 plus i*86 (45, 131, up to 561). The
        /// right column holds indices 7 to 12 at x 850, y 60 to 490. Indices 13 and 14 are set
        /// singly.
        /// </summary>
        private static void InitializeButtonPositions()
        {
            //Left side buttons
            Vector2 startLeft = new Vector2(0, 45);
            Vector2 startRight = new Vector2(850, 60);
            int offsetSize = 86;
            for (int i = 0; i < 7; i++)
            {
                ButtonLocations[i] = new Vector2(startLeft.X, startLeft.Y + (i) * offsetSize);
            }
            for (int i = 7; i < 13; i++)
            {
                ButtonLocations[i] = new Vector2(startRight.X, startRight.Y + (i-7) * offsetSize);
            }
            //OK button
            ButtonLocations[13] = new Vector2(500, 1000);

            ButtonLocations[14] = new Vector2(500, 1800);
        }
        /// <summary>
        /// Opens the sign-in guide and raises playerWantsToBuy, so that Update opens the
        /// marketplace once a signed-in gamer can buy.
        /// </summary>
        public static void SignInToXbox()
        {
            Guide.ShowSignIn(1, true);
            playerWantsToBuy = true;
        }
        /// <summary>
        /// Returns false when nobody is signed in at PlayerIndex or the gamer is not on Live;
        /// otherwise returns the purchase privilege.
        /// </summary>
        public static bool CanPlayerBuyGame()
        {
            SignedInGamer player = Gamer.SignedInGamers[PlayerIndex];
            if (player == null)
            {
                return false;
            }
            if (!player.IsSignedInToLive)
            {
                return false;
            }
            return player.Privileges.AllowPurchaseContent;
        }
        /// <summary>
        /// Only opens the marketplace when the guide is hidden, and any exception from
        /// ShowMarketplace is dropped.
        /// </summary>
        public static void ShowBuyScreen()
        {

            if (!Guide.IsVisible)
            {
                try
                {
                    Guide.ShowMarketplace(PlayerIndex);
                    
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            
            //Need to call this repeatedly because the entire game is paused while the marketplace screen is up
            if (playerWantsToBuy && CanPlayerBuyGame() && !Guide.IsVisible)
            {
                // The flag is cleared before the screen opens, so one request opens the
                // marketplace at most once.
                playerWantsToBuy = false;
                ShowBuyScreen();
            }
            if (IsTrialMode)
            {
                IsTrialMode = Guide.IsTrialMode;
            }
            // ElapsedGameTime.Milliseconds is the 0 to 999 millisecond component, so this tracks
            // seconds correctly while frames stay under one second.
            timeSinceLastMeteor += gameTime.ElapsedGameTime.Milliseconds/1000.0f;
            if (timeSinceLastMeteor > timeTillNextMeteor)
            {
                showMeteor = true;
                rotationMeteor = 0;
                timeSinceLastMeteor = 0;
                // The next gap is a whole number from 15 to 29 seconds, because Next excludes its
                // upper bound.
                timeTillNextMeteor = rand.Next(15, 30);
                timeMeteorShown = 0;
                // Spawns between 100 pixels left of the screen and 99 right of it, 300 pixels
                // above the top.
                meteorPos.X = (float)rand.Next(-100,JalneLin.Device.Viewport.Width+100);
                meteorPos.Y = -300;
                // Picks a base angle of 10 to 44 degrees. Next(-1, 2) yields -1, 0 or 1, so one
                // time in three the streak keeps that angle and heads right; otherwise 90 degrees
                // are added (100 to 134 degrees) and it heads left. Both fall down the screen.
                rotationMeteor = rand.Next(10, 45);
                if (rand.Next(-1, 2) > 0)
                {
                    rotationMeteor = MathHelper.ToRadians(rotationMeteor);
                }
                else
                {
                    rotationMeteor = MathHelper.ToRadians(rotationMeteor) + MathHelper.PiOver2;
                }
            }
            if (showMeteor)
            {
                // The speed is 5 pixels per millisecond, so a 16 ms frame moves the streak 80
                // pixels along its angle.
                meteorPos.X += (float)System.Math.Cos(rotationMeteor) * gameTime.ElapsedGameTime.Milliseconds * 5;
                meteorPos.Y += (float)System.Math.Sin(rotationMeteor) * gameTime.ElapsedGameTime.Milliseconds * 5;
                // Hides the meteor once it is 500 pixels past the bottom edge.
                if (meteorPos.Y > JalneLin.Device.Viewport.Height + 500)
                {
                    showMeteor = false;
                }
                timeMeteorShown += gameTime.ElapsedGameTime.Milliseconds/1000.0f;
            }
            // Also ends any meteor after 1.5 seconds visible. At 44 degrees the vertical speed is
            // about 3.5 px/ms, so the 1880-pixel drop on a 1080-high view takes about 540 ms and
            // the bottom test wins. At 10 degrees it is about 0.87 px/ms, or about 2160 ms, so
            // this timeout ends it.
            if (timeMeteorShown > 1.5f)
            {
                showMeteor = false;
                timeMeteorShown = 0;
            }
            // Space and the camera advance on every frame before the components update.
            mySpace.Update(gameTime);
            Camera.Update(gameTime);

            base.Update(gameTime);
            
        }
        
        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            // Clearing to the sky color comes first, because everything after is layered on top in
            // draw order.
            GraphicsDevice.Clear(mySky);

            mySpace.Draw(gameTime);
            // The meteor is drawn after the stars but before the labels and moon, so those sit
            // over the streak.
            if (showMeteor)
            {
                DrawMeteorite();
            }
            mySpace.DrawConstellationLabels(currentRA,currentDec);
            mySpace.DrawMessierLabels(currentRA, currentDec);
            mySpace.DrawMoon(currentRA, currentDec,moonRA,0);
            // Terrain and horizon are skipped in screensaver mode, which leaves the full sky
            // visible.
            if (mySpace.Mode != SpaceMode.ScreenSaver)
            {
                myTerrain.Draw(gameTime);
                myHorizon.Draw(gameTime);
            }
            // Components, including the screen manager, draw here after the scene, so screens
            // appear over the sky.
            base.Draw(gameTime);
        }
    }
}
