/*
 * Renders a rotating sky dome made of point-sprite stars from a binary database, a textured Milky
 * Way sphere, constellation line segments and Messier object sprites, plus projected text labels
 * and a moon marker. Initialize loads every layer once, after DomeRadius, NumStars and
 * DatabaseStars are set and the graphics device and content manager exist. Update turns CurentRA
 * from screensaver drift or the gamepad triggers, rebuilds the sky world matrix, and finds the
 * span of constellation segments to show. Draw then renders each layer with that matrix tilted by
 * the latitude angle. All layers share one SpaceShader effect, switching techniques and parameters
 * per layer, and the Messier loader also fills the global JalneLin.Messier list that the label and
 * locating methods search.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace JalneLin
{
    /// <summary>
    /// Holds the layer toggles read by Draw and the label methods, plus the viewing state
    /// (CurentRA, CurentDec, the selected constellation names) that Update turns into a world
    /// matrix and segment spans.
    /// </summary>
    public class Space
    {
        /// <summary>
        /// One effect shared by stars, constellations and Messier sprites. The Milky Way meshes get
        /// clones of it, so parameters set on this instance do not reach them.
        /// </summary>
        SpaceShader myShader;
        /// <summary>
        /// Radius of the star sphere, set through DomeRadius. LoadStars, InitializeMessier and
        /// DrawMilkyway read it, so it must be assigned before Initialize or all stars and sprites
        /// sit at the origin.
        /// </summary>
        float domeRadius;
        /// <summary>
        /// Sky rotation about Y by CurentRA, rebuilt every Update. Each layer multiplies it by the
        /// latitude tilt before drawing.
        /// </summary>
        Matrix myWorld;
        public bool renderStars = true;
        public bool renderMessier;
        public bool renderMilkyway = true;
        public bool renderConstellations = true;
        public bool renderConstellationArt;
        public bool renderConstellationLabels;
        public bool renderMessierLabels;
        /// <summary>
        /// Tilt in degrees applied about X by every layer. Update overwrites it from Location every
        /// frame, so a value assigned from outside lasts only until the next Update.
        /// </summary>
        public float latitude = 0f;
        public bool isMenus = false;

        /// <summary>
        /// When true, Update and DrawConstellations restrict the lines to CurrentConstellation.
        /// When false, every segment is drawn.
        /// </summary>
        public bool DisplaySingleConstellation = true;
        /// <summary>
        /// Name of a constellation to show in the help view. An empty string skips the span search
        /// in Update and the help drawing in Draw.
        /// </summary>
        public string ConstellationHelp = "";

        public SpaceMode Mode;
        public SpaceLocation Location;

        /// <summary>
        /// Sky rotation in radians, kept between 0 and 2π by Update and also added to label and
        /// moon positions.
        /// </summary>
        public float CurentRA;
        /// <summary>
        /// Added to declinations only when placing labels and the moon; the star, line and sprite
        /// geometry ignore it.
        /// </summary>
        public float CurentDec;
        /// <summary>
        /// Matched by exact, case-sensitive string equality against the names read from the
        /// constellation database.
        /// </summary>
        public string CurrentConstellation;

        public string TextureStarName;
        public Texture2D TextureStar;
        /// <summary>
        /// Path of the binary star file relative to the title location, read by LoadStars.
        /// </summary>
        public string DatabaseStars;

        #region Stars
        float twinkleRate;
        /// <summary>
        /// Count of star vertices to allocate and draw. LoadStars stops storing stars once this
        /// many are filled.
        /// </summary>
        int numStars;
        /// <summary>
        /// Star vertices on the dome sphere. Each holds a tint from GetColor and carries its
        /// magnitude in Normal.Z for the shader.
        /// </summary>
        StarVertex[] particles;
        VertexBuffer vertexBuffer;
        VertexDeclaration vertexDeclarationStars;
        #endregion

        #region Milkyway
        string skySphereName = "Models/SkySphere";
        string milkywayTextureName = "Textures/Milkyway";
        /// <summary>
        /// Fixed orientation of the Milky Way sphere in degrees, applied in DrawMilkyway as a Y,
        /// then X, then Z rotation.
        /// </summary>
        Vector3 milkywayOffset = new Vector3(60f,0f,-154f);
        Texture2D milkywayTexture;
        Model milkyway;
        Matrix milkywayWorld;
        /// <summary>
        /// Base opacity passed to the Milky Way shader, scaled down further as the camera zooms in.
        /// </summary>
        float transparency = 0.1f;
        #endregion

        #region Constellations
        string constellationDatabase = @"Content/Databases/Constellations.dat";
        /// <summary>
        /// Two vertices per database line, so segment i occupies entries 2i and 2i+1, and
        /// constellationNames[i] names it.
        /// </summary>
        VertexPositionColor[] constellationPosList;
        /// <summary>
        /// Base radius for constellation points. InitializeConstellations scales the result by 3,
        /// putting the lines at 3000 units.
        /// </summary>
        int constellationMultiplier = 1000;
        int numConstellations = 0;
        VertexDeclaration vertexDeclarationConstellations;
        List<string> constellationNames = new List<string>();
        /// <summary>
        /// First and last segment index of CurrentConstellation, filled by Update. A start of -1
        /// means no match and suppresses single-constellation drawing.
        /// </summary>
        int startPosConstellation = -1;
        int endPosConstellation = 0;
        /// <summary>
        /// The same span for ConstellationHelp. Draw skips the help view while the start is -1.
        /// </summary>
        int startPosConstellationHelp = -1;
        int endPosConstellationHelp = 0;

        /// <summary>
        /// Direction in degrees that the help view looks toward; DrawConstellationHelp builds its
        /// camera from these.
        /// </summary>
        public float helpRA = 0f;
        public float helpDec = 0f;
        #endregion

        #region Messier
        string messierDatabase = @"Content/Databases/Messier.dat";
        string messierLocation = "Textures/Messier/";
        List<string> messierNames = new List<string>();
        int numMessier;
        /// <summary>
        /// Six vertices per Messier object, forming two triangles of one textured quad, starting at
        /// index 6i.
        /// </summary>
        VertexPositionTexture[] vertices;
        /// <summary>
        /// Catalog magnitude per object, paired by index with the quad in vertices and the entry in
        /// messierTextures.
        /// </summary>
        float[] magnitudes;
        VertexDeclaration vertexDeclarationMessier;
        Texture2D[] messierTextures;
        List<MessierInfo> found = new List<MessierInfo>();
        #endregion

        /// <summary>
        /// Only creates the shader object; no graphics resource exists until Initialize runs.
        /// </summary>
        public Space()
        {
            myShader = new SpaceShader();
        }

        public void Initialize()
        {
            // The shader is set up first because InitializeMilkyway clones its effect for every
            // mesh part.
            myShader.Initialize();

            InitializeStars();
            InitializeMilkyway();
            InitializeConstellations();
            InitializeMessier();

            // Stays identity until the first Update builds the rotation from CurentRA.
            myWorld = Matrix.Identity;
        }

        public void Update(GameTime gameTime)
        {
            // Zooming below a 60° field of view brightens stars linearly: FOV 40 gives 1 + 20/40 =
            // 1.5, and FOV 20 gives 2.
            if (JalneLin.Camera.FOV < 60f)
                myShader.StarFactor2 = 1f + (60f - JalneLin.Camera.FOV) / 40f;
            else
                myShader.StarFactor2 = 1f;

            // Northern tilts the sky by -45°, and any other location by 225°.
            if (Location == SpaceLocation.Northern)
                latitude = -45f;
            else
                latitude = 225f;

            //Rotating sky in about 10 minutes for screenshots
            //Slow rotation slows rendering
            if (isMenus || Mode == SpaceMode.ScreenSaver)
                CurentRA -= (float)gameTime.ElapsedGameTime.Milliseconds / 30000f;

            // Manual turning works only outside the screensaver, menus and pause; the menu flag is
            // read through JalneLin.mySpace. A fully pressed trigger (value 1.0) turns the sky
            // 0.01 radian per frame, the left trigger adding to CurentRA and the right one
            // subtracting.
            if (Mode != SpaceMode.ScreenSaver && !JalneLin.mySpace.isMenus && !JalneLin.IsGamePaused)
            {
                GamePadState myState = GamePad.GetState(JalneLin.PlayerIndex);
                GamePadTriggers myTriggers = myState.Triggers;

                float leftTrigger = myTriggers.Left;
                if (leftTrigger > 0)
                    CurentRA += leftTrigger / 100f;

                float rightTrigger = GamePad.GetState(JalneLin.PlayerIndex).Triggers.Right;
                if (rightTrigger > 0)
                    CurentRA -= rightTrigger / 100f;
            }

            //Keep our sky within 0 and 360 degrees
            if (CurentRA > MathHelper.TwoPi)
                CurentRA -= MathHelper.TwoPi;
            else if (CurentRA < 0)
                CurentRA += MathHelper.TwoPi;

            // Rotation about Y only. Each draw method multiplies the latitude tilt on afterwards.
            myWorld = Matrix.CreateRotationY(CurentRA);

            //Show current constellation
            //Browse thru list looking for the first and last line of the constellation
            if (DisplaySingleConstellation)
            {
                // Walks every database line and records the first and last index whose name equals
                // CurrentConstellation. Lines between those two are inside the drawn span whatever
                // their name, so a constellation's segments are expected to be consecutive in the
                // file. Example: matches at 12, 13 and 14 give start 12 and end 14.
                int i = 0;
                // Reset each frame, so a name with no match leaves start at -1 and nothing is
                // drawn in single mode.
                startPosConstellation = -1;
                endPosConstellation = -1;
                foreach (string informationString in constellationNames)
                {
                    if (informationString == CurrentConstellation)
                    {
                        if (startPosConstellation == -1)
                        {
                            startPosConstellation = i;
                            endPosConstellation = i;
                        }
                        else
                        {
                            //else increase end by 1
                            endPosConstellation = i;
                        }
                    }
                    i++;
                }
            }

            //Draw infobox constellation
            if (ConstellationHelp.Length > 0)
            {
                // The same scan for ConstellationHelp, giving the span that DrawConstellationHelp
                // draws.
                int i = 0;
                startPosConstellationHelp = -1;
                endPosConstellationHelp = -1;
                foreach (string informationString in constellationNames)
                {
                    if (informationString == ConstellationHelp)
                    {
                        if (startPosConstellationHelp == -1)
                        {
                            startPosConstellationHelp = i;
                            endPosConstellationHelp = i;
                        }
                        else
                        {
                            //else increase end by 1
                            endPosConstellationHelp = i;
                        }
                    }
                    i++;
                }
            }            
        }

        public void Draw(GameTime gameTime)
        {
            // Constellation lines are drawn without blending. Blending is turned back on for the
            // Milky Way, stars and Messier sprites, which blend over whatever is already in the
            // frame, so their order changes the result.
            JalneLin.Device.RenderState.AlphaBlendEnable = false;
            if (renderConstellations)
                DrawConstellations();
            // The start check keeps a help name with no match from drawing a span beginning at
            // vertex -2.
            if (ConstellationHelp.Length > 0 && startPosConstellationHelp >= 0)
                DrawConstellationHelp();
            JalneLin.Device.RenderState.AlphaBlendEnable = true;
            if (renderMilkyway)
                DrawMilkyway();
            if (renderStars)
                DrawStars(gameTime);

            DrawMessier();
        }

        #region Stars
        /// <summary>
        /// Builds the star vertex buffer. If LoadStars returns false because the file is missing,
        /// the buffer is still created from NumStars default vertices.
        /// </summary>
        public void InitializeStars()
        {
            myShader.Initialize();

            LoadStars();

            this.vertexDeclarationStars = new VertexDeclaration(JalneLin.Device, StarVertex.VertexElementsStars);

            // Sized from the particle array, so it holds exactly NumStars vertices. It is
            // WriteOnly because it is filled once here and afterwards only read by the device.
            vertexBuffer = new VertexBuffer(JalneLin.Device, StarVertex.SizeInBytes * particles.Length, BufferUsage.WriteOnly);

            vertexBuffer.SetData(particles);
        }

        public void DrawStars(GameTime gameTime)
        {
            myShader.Effect.CurrentTechnique = myShader.Effect.Techniques["RenderStars"];

            // Stars are drawn as point sprites up to 256 pixels. Blending uses source alpha, and
            // the alpha test discards pixels whose alpha is zero. Depth is tested but not written,
            // so overlapping stars do not hide each other.
            JalneLin.Device.RenderState.PointSpriteEnable = true;
            JalneLin.Device.RenderState.PointSizeMax = 256;
            JalneLin.Device.RenderState.AlphaBlendEnable = true;
            JalneLin.Device.RenderState.AlphaBlendOperation = BlendFunction.Add;
            JalneLin.Device.RenderState.SourceBlend = Blend.SourceAlpha;
            JalneLin.Device.RenderState.DestinationBlend = Blend.InverseSourceAlpha;
            JalneLin.Device.RenderState.AlphaTestEnable = true;
            JalneLin.Device.RenderState.AlphaFunction = CompareFunction.Greater;
            JalneLin.Device.RenderState.ReferenceAlpha = 0;
            JalneLin.Device.RenderState.DepthBufferEnable = true;
            JalneLin.Device.RenderState.DepthBufferWriteEnable = false;
            // Binds the buffer to stream 0 with the StarVertex stride, matching the declaration
            // set next.
            JalneLin.Device.Vertices[0].SetSource(vertexBuffer, 0, StarVertex.SizeInBytes);
            JalneLin.Device.VertexDeclaration = vertexDeclarationStars;

            // Accumulated seconds handed to the shader through its time field; the value grows on
            // every frame that draws stars.
            myShader.myCurrentTime += (float)gameTime.ElapsedGameTime.TotalSeconds;

            myShader.Initialize();
            myShader.Update();

            // Same world as the other layers: the RA spin about Y, followed by the latitude tilt
            // about X.
            myShader.Effect.Parameters["World"].SetValue(myWorld * Matrix.CreateRotationX(MathHelper.ToRadians(latitude)));

            myShader.Effect.Begin();
            foreach (EffectPass pass in myShader.Effect.CurrentTechnique.Passes)
            {
                pass.Begin();
                // One point per star, NumStars in total, read from the buffer built in
                // InitializeStars.
                JalneLin.Device.DrawPrimitives(PrimitiveType.PointList, 0, numStars);
                pass.End();
            }
            myShader.Effect.End();

            // Turns point sprites off and depth writes back on, so later draws in the frame start
            // from that state.
            JalneLin.Device.RenderState.PointSpriteEnable = false;
            JalneLin.Device.RenderState.DepthBufferWriteEnable = true;
        }

        /// <summary>
        /// Decodes the binary database into particles. The file is a run of six-byte records walked
        /// through 18 declination bands of 24 hour quadrants each, and a record whose six bytes all
        /// equal 15 ends the current quadrant. Returns false when the file is missing, otherwise
        /// true.
        /// </summary>
        public bool LoadStars()
        {
            int qty = 0;
            //Load out external infile data
            int stars_array_count = 0;
            float ra, dec;
            int color;
            int magnitude;
            // Every star starts on the +Z axis at the dome radius and is rotated into place, so
            // all stars lie on a sphere of radius domeRadius.
            Vector3 posInitial = new Vector3(0, 0, domeRadius);
            Vector3 resultvector;
            if (particles == null)
                particles = new StarVertex[numStars];

            //Read in the file
            //The star database is a binary file of star positions partitioned by quadrant
            FileStream file = LoadGameContentFile (DatabaseStars);
            if (file == null)
                return false;
            
            // The whole file is read into memory at once and closed before decoding starts.
            byte[] skyBytes = new byte[file.Length];
            file.Read(skyBytes, 0, (int)file.Length);
            file.Close();
            file = null;

            particles = new StarVertex[numStars];

            //Counter for the array of stars
            stars_array_count = 0;
            int starCount = 0;

            //Loop thru 18 declination bands
            for (int a = 0; a < 18; a++)
            {
                //Start off at 80 and work down to -90
                int dec2 = 80 - (a * 10);

                //Loop thru the 24 hour quadrants
                int b = 0;
                // Band a starts at a declination of 80 - 10a degrees, from 80 down to -90, and
                // quadrant b covers 15° of RA starting at 15b. Once numStars stars are stored, the
                // inner loop stops reading, and the remaining quadrants are passed over without
                // touching the bytes.
                while (b < 24)
                {
                    //Loop through stars until we encounter 15,15,15,15,15,15 - the quadrant trailer
                    while (stars_array_count < numStars)
                    {
                        //Every 6 bytes represents a star
                        //Six bytes of 15 mean we move on to a different quadrant
                        if (skyBytes[starCount] == 15 && skyBytes[starCount + 1] == 15 && skyBytes[starCount + 2] == 15 &&
                            skyBytes[starCount + 3] == 15 && skyBytes[starCount + 4] == 15 && skyBytes[starCount + 5] == 15)
                        {
                            // Steps past the trailer so the next quadrant begins at the following
                            // record.
                            starCount += 6;
                            break;
                        }

                        //Calculate ra according to quadrant - 10, 20, 30, 40 etc
                        ra = skyBytes[starCount] + ((long)skyBytes[starCount + 1] * 16);
                        // Bytes 0 and 1 form v = b0 + 16·b1, mapped to b·15 + v·15/255 degrees.
                        // Example: bytes 10 and 2 give v = 42, which in quadrant 3 is 45 + 2.47 =
                        // 47.47°.
                        ra = b * 15 + ra * 15 / 255f;
                        ra = MathHelper.ToRadians(ra);

                        //Calc dec
                        dec = skyBytes[starCount + 2] + ((long)skyBytes[starCount + 3] * 16);
                        // Declination is the band base plus (b2 + 16·b3)/25.5 degrees. Example:
                        // bytes 5 and 1 give 21, so in band 2 (base 60) the star sits at 60.82°.
                        dec = (float)dec2 + (dec / 25.5f);
                        if (dec == -90)
                            dec = -90;
                        dec = MathHelper.ToRadians(dec);

                        //Get color and magnitude
                        color = skyBytes[starCount + 5];
                        // Byte 4 is the magnitude and byte 5 the color index passed to GetColor.
                        magnitude = skyBytes[starCount + 4];

                        //Arcturus attempt
                        if (ra > 1.45f && ra < 1.47f && dec < 0 && dec > -1 && magnitude < 4)
                        {
                            // A star inside a narrow window (RA between 1.45 and 1.47 rad,
                            // declination between -1 and 0 rad, magnitude below 4) is counted in
                            // qty and shifted 0.0145 rad in declination before placement.
                            qty++;
                            dec += .0145f;
                        }

                        // Rotating by -dec about X and then by ra about Y turns the +Z start point
                        // toward the star. The constellation loader and the constellation labels
                        // use the same convention, so lines and labels line up with the stars.
                        Matrix rotate = Matrix.CreateRotationX(-dec) * Matrix.CreateRotationY(ra);
                        Vector3.Transform(ref posInitial, ref rotate, out resultvector);

                        // Every star gets alpha 255; the magnitude reaches the shader separately
                        // through Normal.Z.
                        particles[stars_array_count].Position = resultvector;

                        //Star color is now 256 bit color, magitude goes from 0 (dimmest to 255 (brightest))
                        particles[stars_array_count].Color = GetColor(color, 255);

                            //Normally used to do spin on stars
                            particles[stars_array_count].Normal.Z = magnitude;
                        // Advances one record. stars_array_count indexes particles, while
                        // starCount indexes bytes, including skipped trailers.
                        starCount += 6;
                        stars_array_count++;
                    }
                    //We hit the quadrant trailer jump to the next quadrant
                    b++;
                }
            }

            //We're done with this array
            skyBytes = null;
            return true;
        }
        
        /// <summary>
        /// Maps the database color index to an RGB tint with the given alpha. Indices 0 to 14 run
        /// from blue-white through white to orange, and every other value, negatives included,
        /// takes the final orange-red.
        /// </summary>
        private Color GetColor(int color, byte alpha)
        {
            Color myColor;
            switch (color)
            {
                case 0:
                    myColor = new Color(155, 178, 255, alpha);
                    break;
                case 1:
                    myColor = new Color(170, 191, 255, alpha);
                    break;
                case 2:
                    myColor = new Color(196, 210, 255, alpha);
                    break;
                case 3:
                    myColor = new Color(218, 226, 255, alpha);
                    break;
                case 4:
                    myColor = new Color(233, 236, 255, alpha);
                    break;
                case 5:
                    myColor = new Color(248, 246, 255, alpha);
                    break;
                case 6:
                    myColor = new Color(255, 247, 245, alpha);
                    break;
                case 7:
                    myColor = new Color(255, 241, 229, alpha);
                    break;
                case 8:
                    myColor = new Color(255, 235, 214, alpha);
                    break;
                case 9:
                    myColor = new Color(255, 229, 198, alpha);
                    break;
                case 10:
                    myColor = new Color(255, 223, 184, alpha);
                    break;
                case 11:
                    myColor = new Color(255, 218, 173, alpha);
                    break;
                case 12:
                    myColor = new Color(255, 210, 156, alpha);
                    break;
                case 13:
                    myColor = new Color(255, 200, 133, alpha);
                    break;
                case 14:
                    myColor = new Color(255, 149, 35, alpha);
                    break;
                default:
                    myColor = new Color(255, 82, 0, alpha);
                    break;
            }

            return myColor;
        }

        //Open a file below the title location, null if it is missing
        private static FileStream LoadGameContentFile(string relativeFilename)
        {
            // Opens the file read-only while letting other handles read and write it. The caller
            // owns and closes the returned stream.
            string filename = Path.Combine(StorageContainer.TitleLocation, relativeFilename);
            
            if (!File.Exists(filename))
                return null;

            return File.Open(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
        }

        #endregion

        #region Milkyway
        /// <summary>
        /// Loads the sky sphere model and its texture, then replaces each mesh part's effect with
        /// its own clone of the shared effect. DrawMilkyway sets its parameters on those clones.
        /// </summary>
        public void InitializeMilkyway()
        {
            milkyway = JalneLin.ContentMgr.Load<Model>(skySphereName);

            milkywayTexture = JalneLin.ContentMgr.Load<Texture2D>(milkywayTextureName);

            // Selected before cloning so each clone starts on the Milky Way technique;
            // DrawMilkyway selects it again every frame.
            myShader.Effect.CurrentTechnique = myShader.Effect.Techniques["RenderMilkyway"];
            foreach (ModelMesh mesh in milkyway.Meshes)
            {
                foreach (ModelMeshPart meshPart in mesh.MeshParts)
                {
                    meshPart.Effect = myShader.Effect.Clone(JalneLin.Device);
                }
            }
        }

        public void DrawMilkyway()
        {
            // Scaled to 90% of the dome radius so the sphere sits inside the star sphere, then
            // oriented by the fixed milkywayOffset rotations, then turned with the sky.
            milkywayWorld = Matrix.CreateScale(domeRadius * .9f) * Matrix.CreateRotationY(MathHelper.ToRadians(milkywayOffset.Y)) * Matrix.CreateRotationX(MathHelper.ToRadians(milkywayOffset.X)) * Matrix.CreateRotationZ(MathHelper.ToRadians(milkywayOffset.Z)) * myWorld;
            Matrix[] transforms = new Matrix[milkyway.Bones.Count];

            milkyway.CopyAbsoluteBoneTransformsTo(transforms);

            float zoomFactor = 0;

            // Fades the Milky Way with zoom. Above a 40° field of view it uses full opacity; below
            // that, opacity drops linearly. Example: FOV 20 gives zoomFactor 0.5 and an opacity of
            // 0.1 × 0.5 = 0.05, reaching 0 at FOV 0.
            if (JalneLin.Camera.FOV > 40f)
                zoomFactor = 0f;
            else
                zoomFactor = (40f - JalneLin.Camera.FOV) / 40f;

            foreach (ModelMesh mesh in milkyway.Meshes)
            {
                foreach (Effect currentEffect in mesh.Effects)
                {
                    currentEffect.CurrentTechnique = currentEffect.Techniques["RenderMilkyway"];
                    // The latitude tilt is applied last, matching the other layers.
                    currentEffect.Parameters["World"].SetValue(milkywayWorld * Matrix.CreateRotationX(MathHelper.ToRadians(latitude)));
                    currentEffect.Parameters["View"].SetValue(JalneLin.View);
                    currentEffect.Parameters["Projection"].SetValue(JalneLin.Projection);
                    currentEffect.Parameters["Ambient"].SetValue(.1f);
                    currentEffect.Parameters["MilkywayTransperency"].SetValue(transparency * (1f - zoomFactor));
                    currentEffect.Parameters["Texture"].SetValue(milkywayTexture);
                }
                // Draws with the cloned effects assigned in InitializeMilkyway, which carry the
                // parameters just set.
                mesh.Draw();
            }
        }
        #endregion

        #region Constellations
        /// <summary>
        /// Reads the constellation line file. The first line is the segment count, and each
        /// following line holds a tab-separated name, start RA, start Dec, end RA and end Dec in
        /// degrees, with invariant-culture numbers. If the file is missing it returns at once,
        /// leaving the vertex array and declaration unset and the name list empty.
        /// </summary>
        public void InitializeConstellations()
        {
            //Create our starting position in 3D space
            Vector3 posInitial = new Vector3(0f, 0f, (float) constellationMultiplier);
            Vector3 posFinal;

            string lFileName = Path.Combine(StorageContainer.TitleLocation, constellationDatabase);

            if (!File.Exists(lFileName))
                return;

            StreamReader dataFile = new StreamReader(lFileName);

            string numberString = dataFile.ReadLine();
            numConstellations = Convert.ToInt32(numberString);

            // Two vertices per segment count read from the header line.
            constellationPosList = new VertexPositionColor[numConstellations * 2];

            //Set count for our array
            int count = 0;
            string line;
            while ((line = dataFile.ReadLine()) != null)
            {
                String[] stringInputDat = line.Split('\t');
                String informationName = stringInputDat[0];
                String RA1 = stringInputDat[1];
                String Dec1 = stringInputDat[2];
                String RA2 = stringInputDat[3];
                String Dec2 = stringInputDat[4];

                // Appended in file order, so a name's index equals its segment index, which the
                // span search in Update relies on.
                constellationNames.Add(informationName);

                // Negating the declination before RotationX gives the same placement as LoadStars.
                float xA = MathHelper.ToRadians(float.Parse(RA1, System.Globalization.CultureInfo.InvariantCulture.NumberFormat));
                float yA = -MathHelper.ToRadians(float.Parse(Dec1, System.Globalization.CultureInfo.InvariantCulture.NumberFormat));

                Matrix rotateA = Matrix.CreateRotationX(yA) * Matrix.CreateRotationY(xA);
                Vector3.Transform(ref posInitial, ref rotateA, out posFinal);

                // Scaled by 3 to a radius of 3000 units. Every vertex shares the color (0, 0, 25)
                // with alpha 10.
                constellationPosList[count] = new VertexPositionColor(posFinal * 3f, new Color((byte)0, (byte)0, (byte)25, (byte)10));
                ++count;

                float xB = MathHelper.ToRadians(float.Parse(RA2, System.Globalization.CultureInfo.InvariantCulture.NumberFormat));
                float yB = -MathHelper.ToRadians(float.Parse(Dec2, System.Globalization.CultureInfo.InvariantCulture.NumberFormat));

                Matrix rotateB = Matrix.CreateRotationX(yB) * Matrix.CreateRotationY(xB);
                Vector3.Transform(ref posInitial, ref rotateB, out posFinal);

                constellationPosList[count] = new VertexPositionColor(posFinal * 3f, new Color((byte)0, (byte)0, (byte)25, (byte)10));
                ++count;
            }
            dataFile.Close();
            vertexDeclarationConstellations = new VertexDeclaration(JalneLin.Device, VertexPositionColor.VertexElements);
        }

        /// <summary>
        /// Draws line segments with the sky's world transform. In single mode only the span from
        /// Update is drawn, starting at vertex 2·start with end − start + 1 segments, so span 12–14
        /// gives vertex 24 and 3 segments. With no match nothing is drawn; outside single mode all
        /// numConstellations segments are drawn.
        /// </summary>
        public void DrawConstellations()
        {
            myShader.Effect.CurrentTechnique = myShader.Effect.Techniques["RenderConstellations"];

            myShader.Effect.Parameters["World"].SetValue(myWorld * Matrix.CreateRotationX(MathHelper.ToRadians(latitude)));
            myShader.Effect.Parameters["View"].SetValue(JalneLin.View);
            myShader.Effect.Parameters["Projection"].SetValue(JalneLin.Projection);

            myShader.Effect.Begin();
            foreach (EffectPass pass in myShader.Effect.CurrentTechnique.Passes)
            {
                pass.Begin();
                JalneLin.Device.VertexDeclaration = vertexDeclarationConstellations;
                if (DisplaySingleConstellation && startPosConstellation >= 0)
                    JalneLin.Device.DrawUserPrimitives<VertexPositionColor>(PrimitiveType.LineList, constellationPosList, startPosConstellation * 2, endPosConstellation - startPosConstellation + 1);
                else if (!DisplaySingleConstellation)
                    JalneLin.Device.DrawUserPrimitives<VertexPositionColor>(PrimitiveType.LineList, constellationPosList, 0, numConstellations);

                pass.End();
            }

            myShader.Effect.End();
        }

        /// <summary>
        /// Renders the help constellation in its own view. The camera at the origin looks toward
        /// helpRA/helpDec, built from +Z tilted by -helpDec about X and turned by helpRA about Y.
        /// With an identity world, the lines ignore the sky rotation and latitude.
        /// </summary>
        public void DrawConstellationHelp()
        {
            Vector3 currPosition = new Vector3(0, 0, 1f);
            Matrix ROT = Matrix.CreateRotationY(MathHelper.ToRadians(helpRA));
            ROT = Matrix.CreateRotationX(MathHelper.ToRadians(-helpDec)) * ROT;
            Vector3 viewDirection = Vector3.Transform(currPosition, ROT);

            Matrix viewMatrix = Matrix.CreateLookAt(Vector3.Zero,
                                       viewDirection, Vector3.Up);

            myShader.Effect.CurrentTechnique = myShader.Effect.Techniques["RenderConstellations"];

            myShader.Effect.Parameters["World"].SetValue(Matrix.Identity);
            myShader.Effect.Parameters["View"].SetValue(viewMatrix);
            myShader.Effect.Parameters["Projection"].SetValue(JalneLin.Projection);

            myShader.Effect.Begin();
            foreach (EffectPass pass in myShader.Effect.CurrentTechnique.Passes)
            {
                pass.Begin();
                JalneLin.Device.VertexDeclaration = vertexDeclarationConstellations;
                // Same span arithmetic as DrawConstellations, using the help span.
                JalneLin.Device.DrawUserPrimitives<VertexPositionColor>(PrimitiveType.LineList, constellationPosList, startPosConstellationHelp * 2, endPosConstellationHelp - startPosConstellationHelp + 1);
                pass.End();
            }

            myShader.Effect.End();
        }

        public void InitializeConstellationLabels()
        {

        }

        /// <summary>
        /// Projects each entry of JalneLin.Constellations to the screen and writes its name there.
        /// RAMid and DecMid are degrees, converted as 2π·x/360 and offset by CurentRA and
        /// CurentDec. The point at distance 100 is rotated like a star, tilted by latitude, and
        /// projected with an identity world.
        /// </summary>
        public void DrawConstellationLabels(float playerRA, float playerDec)
        {
            if (!renderConstellationLabels)
                return;

            Vector3 hit;

            foreach (ConstellationInfo constellationInfo in JalneLin.Constellations)
            {
                float lRadian = MathHelper.TwoPi * constellationInfo.RAMid / 360.0f + CurentRA;
                float iRadian = MathHelper.TwoPi * constellationInfo.DecMid / 360.0f + CurentDec;

                hit = Vector3.Transform(new Vector3(0, 0, 100),
                    Matrix.CreateRotationX(-iRadian) *
                    Matrix.CreateRotationY(lRadian) *
                    Matrix.CreateRotationX(MathHelper.ToRadians(latitude)));

                Vector3 drawPoint = JalneLin.Device.Viewport.Project(hit, JalneLin.Projection, JalneLin.View, Matrix.Identity);
                Vector2 textPosition = new Vector2(drawPoint.X, drawPoint.Y);

                // Only points whose projected depth is at most 1 get a label.
                if (drawPoint.Z <= 1.0f)
                    JalneLin.DrawText(constellationInfo.Constellation, textPosition, 0.7f,0.5f);
            }
        }
        #endregion

        #region Messier
        /// <summary>
        /// Reads the Messier file. The first line is the object count, and each following line
        /// holds tab-separated RA, Dec, rotation angle, magnitude, size and sprite name, with
        /// invariant-culture numbers. For each object it builds a textured quad, loads its texture
        /// and appends a MessierInfo to JalneLin.Messier, so calling it again duplicates those
        /// entries. A missing file returns after only the vertex declaration is created.
        /// </summary>
        public void InitializeMessier()
        {
            vertexDeclarationMessier = new VertexDeclaration(JalneLin.Device, VertexPositionTexture.VertexElements);

            Vector3 resultVector;

            string lFileName = Path.Combine(StorageContainer.TitleLocation, messierDatabase);

            if (!File.Exists(lFileName))
                return;

            StreamReader dataFile = new StreamReader(lFileName);

            string numberString = dataFile.ReadLine();
            numMessier = Convert.ToInt32(numberString);

            vertices = new VertexPositionTexture[6 * numMessier];
            magnitudes = new float[numMessier];
            messierTextures = new Texture2D[numMessier];

            int count = 0;
            string line;

            while ((line = dataFile.ReadLine()) != null)
            {
                String[] splited = line.Split('\t');
                String MessierRA = splited[0];
                String MessierDec = splited[1];
                String RotationAngle = splited[2];
                String Mag = splited[3];
                String SizeDiameter = splited[4];
                String SpriteFileName = splited[5];

                double rotationAngle = Convert.ToDouble(RotationAngle, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);

                double sizeDiameter = Convert.ToDouble(SizeDiameter, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                double magnitude = Convert.ToDouble(Mag, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);

                float messierRA = (float)Convert.ToDouble(MessierRA, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                float messierDec = (float)Convert.ToDouble(MessierDec, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);

                float lRadian = MathHelper.ToRadians(messierRA);
                // Stored negated. The quad rotation, the label placement and FindMessier all
                // account for that sign.
                float iRadian = -MathHelper.ToRadians(messierDec);

                // The quad is built on the -Z axis, so the Y rotation subtracts π to land it where
                // a star at this RA would sit after rotating from +Z. The Z rotation sets the
                // sprite's position angle first.
                Matrix rot = Matrix.CreateRotationZ(MathHelper.ToRadians((float)rotationAngle)) *
                    Matrix.CreateRotationX(-iRadian) *
                    Matrix.CreateRotationY(lRadian - MathHelper.Pi);

                // Half-width of the quad: the angle is size/35 degrees in radians, and the
                // half-width is tan(angle/4)·domeRadius. Example: size 70 gives 2°, about 0.0349
                // rad, and a quarter of that is 0.0087, so with domeRadius 1000 the quad spans
                // about ±8.7 units.
                float angle = MathHelper.ToRadians((float)sizeDiameter / 35);

                float resizefactor = (float) Math.Tan(angle / 4) * domeRadius;

                Vector3[] vertice = new Vector3[6];
                // Corners sit at distance domeRadius + 50, just outside the star sphere. The two
                // triangles share the diagonal from top-left to bottom-right.
                vertice[0] = new Vector3(-resizefactor, resizefactor, -domeRadius - 50);
                vertice[1] = new Vector3(resizefactor, -resizefactor, -domeRadius - 50);
                vertice[2] = new Vector3(-resizefactor, -resizefactor, -domeRadius - 50);
                vertice[3] = new Vector3(resizefactor, -resizefactor, -domeRadius - 50);
                vertice[4] = new Vector3(-resizefactor, resizefactor, -domeRadius - 50);
                vertice[5] = new Vector3(resizefactor, resizefactor, -domeRadius - 50);

                Vector3.Transform(ref vertice[0], ref rot, out resultVector);
                vertice[0] = resultVector;

                Vector3.Transform(ref vertice[1], ref rot, out resultVector);
                vertice[1] = resultVector;

                Vector3.Transform(ref vertice[2], ref rot, out resultVector);
                vertice[2] = resultVector;

                Vector3.Transform(ref vertice[3], ref rot, out resultVector);
                vertice[3] = resultVector;

                Vector3.Transform(ref vertice[4], ref rot, out resultVector);
                vertice[4] = resultVector;

                Vector3.Transform(ref vertice[5], ref rot, out resultVector);
                vertice[5] = resultVector;

                // Texture coordinates follow the corners, with (0,0) at top-left and (1,1) at
                // bottom-right, so the sprite keeps its orientation.
                vertices[count * 6].Position = vertice[0];
                vertices[count * 6].TextureCoordinate.X = 0;
                vertices[count * 6].TextureCoordinate.Y = 0;
                vertices[count * 6 + 1].Position = vertice[1];
                vertices[count * 6 + 1].TextureCoordinate.X = 1;
                vertices[count * 6 + 1].TextureCoordinate.Y = 1;
                vertices[count * 6 + 2].Position = vertice[2];
                vertices[count * 6 + 2].TextureCoordinate.X = 0;
                vertices[count * 6 + 2].TextureCoordinate.Y = 1;
                vertices[count * 6 + 3].Position = vertice[3];
                vertices[count * 6 + 3].TextureCoordinate.X = 1;
                vertices[count * 6 + 3].TextureCoordinate.Y = 1;
                vertices[count * 6 + 4].Position = vertice[4];
                vertices[count * 6 + 4].TextureCoordinate.X = 0;
                vertices[count * 6 + 4].TextureCoordinate.Y = 0;
                vertices[count * 6 + 5].Position = vertice[5];
                vertices[count * 6 + 5].TextureCoordinate.X = 1;
                vertices[count * 6 + 5].TextureCoordinate.Y = 0;

                string messierFileName = messierLocation + SpriteFileName;

                // Loaded through the content manager from the Messier texture folder plus the
                // sprite name. The index count ties the texture to its quad and magnitude.
                messierTextures[count] = JalneLin.ContentMgr.Load<Texture2D>(messierFileName);

                magnitudes[count] = (float)magnitude;

                MessierInfo messierInfo = new MessierInfo();
                // The sprite name doubles as the abbreviation; names missing from GetMessierName
                // get an empty title.
                messierInfo.Title = GetMessierName(SpriteFileName);
                messierInfo.Abbrev = SpriteFileName;
                messierInfo.RA = lRadian;
                messierInfo.Dec = iRadian;
                messierInfo.Located = false;
                // These three sprite names are flagged TrialOnly.
                if (SpriteFileName == "M31" || SpriteFileName == "M42" || SpriteFileName == "M45")
                    messierInfo.TrialOnly = true;
                JalneLin.Messier.Add(messierInfo);

                ++count;
            }

            dataFile.Close();
        }

        /// <summary>
        /// Draws each Messier quad with alpha blending and depth testing but no depth writes. At
        /// the end it turns point sprites off and depth writes back on.
        /// </summary>
        public void DrawMessier()
        {
            JalneLin.Device.RenderState.AlphaBlendEnable = true;
            JalneLin.Device.RenderState.AlphaBlendOperation = BlendFunction.Add;
            JalneLin.Device.RenderState.SourceBlend = Blend.SourceAlpha;
            JalneLin.Device.RenderState.DestinationBlend = Blend.InverseSourceAlpha;
            JalneLin.Device.RenderState.AlphaTestEnable = true;
            JalneLin.Device.RenderState.AlphaFunction = CompareFunction.Greater;
            JalneLin.Device.RenderState.ReferenceAlpha = 0;
            JalneLin.Device.RenderState.DepthBufferEnable = true;
            JalneLin.Device.RenderState.DepthBufferWriteEnable = false;

            myShader.Effect.CurrentTechnique = myShader.Effect.Techniques["RenderMessier"];

            myShader.Effect.Parameters["World"].SetValue(myWorld * Matrix.CreateRotationX(MathHelper.ToRadians(latitude)));
            myShader.Effect.Parameters["View"].SetValue(JalneLin.View);
            myShader.Effect.Parameters["Projection"].SetValue(JalneLin.Projection);
            myShader.Effect.Parameters["Ambient"].SetValue(0.10f);
            myShader.Effect.Parameters["MilkywayTransperency"].SetValue(0.02f);

            myShader.Effect.Begin();

            // The threshold sent to the shader shrinks as the view zooms in: 12 at a field of view
            // of 60 or wider, and 12 − 12·(60 − FOV)/60 below that. So FOV 30 gives 6, and FOV 0
            // gives 0.
            float magnitudesComparison = 12f;
            if (JalneLin.Camera.FOV > 60)
                magnitudesComparison = 12f;
            else
                magnitudesComparison -= 12f * (60f - JalneLin.Camera.FOV) / 60;

            foreach (EffectPass pass in myShader.Effect.CurrentTechnique.Passes)
            {
                for (int i = 0; i < numMessier; i++)
                {
                    // Texture and magnitude are set before pass.Begin, so each object's draw picks
                    // up its own values.
                    myShader.Effect.Parameters["Texture"].SetValue(messierTextures[i]);
                    // Example: magnitude 8 at FOV 30 sends 8 + 6 − 2 = 12.
                    myShader.Effect.Parameters["MessierMagnitude"].SetValue(magnitudes[i] + magnitudesComparison - 2);

                    pass.Begin();
                    JalneLin.Device.VertexDeclaration = vertexDeclarationMessier;
                    // Two triangles starting at vertex 6i.
                    JalneLin.Device.DrawUserPrimitives(PrimitiveType.TriangleList, vertices, i * 6, 2);
                    pass.End();
                }
            }

            myShader.Effect.End();

            JalneLin.Device.RenderState.PointSpriteEnable = false;
            JalneLin.Device.RenderState.DepthBufferWriteEnable = true;
        }

        /// <summary>
        /// Projects each stored Messier position and writes its abbreviation there. The stored Dec
        /// is already negated, so it is rotated by +Dec about X, where the constellation labels use
        /// -Dec. The 0.003 rad added to RA shifts the label slightly from the sprite.
        /// </summary>
        public void DrawMessierLabels(float playerRA, float playerDec)
        {
            if (!renderMessierLabels)
                return;

            foreach (MessierInfo mesInfo in JalneLin.Messier)
            {
                float lRadian = mesInfo.RA + CurentRA + 0.003f;
                float iRadian = mesInfo.Dec + CurentDec;

                Vector3 world = Vector3.Transform(new Vector3(0, 0, 100), Matrix.CreateRotationX(iRadian) * Matrix.CreateRotationY(lRadian) * Matrix.CreateRotationX(MathHelper.ToRadians(latitude)));
                Vector3 drawPoint = JalneLin.Device.Viewport.Project(world, JalneLin.Projection, JalneLin.View, Matrix.Identity);
                Vector2 textPosition = new Vector2(drawPoint.X, drawPoint.Y);
                
                // Same projected-depth check as the constellation labels.
                if (drawPoint.Z <= 1.0f)
                    JalneLin.DrawText2(mesInfo.Abbrev, textPosition, 0.7f, 0.5f);
            }
        }

        /// <summary>
        /// Places the moon marker the same way as the Messier labels, so moonRA and moonDec are
        /// radians, with the declination sign matching MessierInfo.Dec.
        /// </summary>
        public void DrawMoon(float playerRA, float playerDec, float moonRA, float moonDec)
        {
            //Placed on the sky as the Messier labels are, drawn when in front of the viewer
            float lRadian = moonRA + CurentRA;
            float iRadian = moonDec + CurentDec;

            Vector3 world = Vector3.Transform(new Vector3(0, 0, 100), Matrix.CreateRotationX(iRadian) * Matrix.CreateRotationY(lRadian) * Matrix.CreateRotationX(MathHelper.ToRadians(latitude)));
            Vector3 drawPoint = JalneLin.Device.Viewport.Project(world, JalneLin.Projection, JalneLin.View, Matrix.Identity);

            if (drawPoint.Z <= 1.0f)
                JalneLin.DrawMoon(new Vector2(drawPoint.X, drawPoint.Y), 1f, 1f);
        }

        //Both functions are used for determining whether user is facing the object or not
        //For locating purposes
        public string FindMessier(float ra, float dec, string abrev)
        {
            // Checks only entries whose Abbrev equals abrev. It returns abrev when ra and dec, in
            // degrees, lie within 2° of the object on both axes, and "" otherwise. The sum dec +
            // messiedec is the real difference because the stored Dec is negated.
            foreach (MessierInfo messier in JalneLin.Messier)
            {
                if (messier.Abbrev == abrev)
                {
                    float messierra = MathHelper.ToDegrees(messier.RA);
                    float messiedec = MathHelper.ToDegrees(messier.Dec);
                    float degrees = 2f;

                    if (Math.Abs(ra - messierra) <= degrees && Math.Abs(dec + messiedec) <= degrees)
                        return abrev;
                }
            }

            return "";
        }

        /// <summary>
        /// Returns the abbreviation of the first entry in JalneLin.Messier within the same 2° box,
        /// or "" when none qualifies. Where objects overlap, list order decides.
        /// </summary>
        public string FindMessier(float ra, float dec)
        {
            foreach (MessierInfo messier in JalneLin.Messier)
            {
                float messierra = MathHelper.ToDegrees(messier.RA);
                float messiedec = MathHelper.ToDegrees(messier.Dec);
                float degrees = 2f;

                if (Math.Abs(ra - messierra) <= degrees && Math.Abs(dec + messiedec) <= degrees)
                    return messier.Abbrev;
            }

            return "";
        }

        /// <summary>
        /// Maps a sprite name to its descriptive title; any name not listed returns "".
        /// </summary>
        private string GetMessierName(string messier)
        {
            switch (messier)
            {
                case "M1":
                    return "Super Nova Remnant: The Crab Nebula";
                case "M27":
                    return "Planetary Nebula: The Dumbbell Nebula";
                case "M57":
                    return "Planetary Nebula: The Ring Nebula";
                case "M76":
                    return "Planetary Nebula: The Little Dumbell";
                case "M97":
                    return "Planetary Nebula: The Owl Nebula";

                case "M8":
                    return "Starforming Nebula: The Lagoon Nebula";
                case "M16":
                    return "Starforming Nebula: The Eagle Nebula";
                case "M17":
                    return "Starforming Nebula: The Omega Nebula";
                case "M20":
                    return "Starforming Nebula: The Trifid Nebula";
                case "M42":
                    return "Starforming Nebula: The Orion Nebula";
                case "M43":
                    return "Starforming Nebula: Companion to Orion Nebula";
                case "M78":
                    return "Starforming Nebula";

                case "M6":
                    return "Open Star Cluster: The Butterfly Cluster";
                case "M7":
                    return "Open Star Cluster: Ptolemy's Cluster";
                case "M11":
                    return "Open Star Cluster: The Wild Duck Cluster";
                case "M18":
                    return "Open Star Cluster";
                case "M21":
                    return "Open Star Cluster";
                case "M23":
                    return "Open Star Cluster";
                case "M25":
                    return "Open Star Cluster";
                case "M26":
                    return "Open Star Cluster";
                case "M29":
                    return "Open Star Cluster";
                case "M34":
                    return "Open Star Cluster";
                case "M35":
                    return "Open Star Cluster";
                case "M36":
                    return "Open Star Cluster";
                case "M37":
                    return "Open Star Cluster";
                case "M38":
                    return "Open Star Cluster";
                case "M39":
                    return "Open Star Cluster";
                case "M41":
                    return "Open Star Cluster";
                case "M44":
                    return "Open Star Cluster: The Beehive Cluster";
                case "M45":
                    return "Open Star Cluster: The Pleiades (Seven Sisters)";
                case "M46":
                    return "Open Star Cluster";
                case "M47":
                    return "Open Star Cluster";
                case "M48":
                    return "Open Star Cluster";
                case "M50":
                    return "Open Star Cluster";
                case "M52":
                    return "Open Star Cluster";
                case "M67":
                    return "Open Star Cluster";
                case "M93":
                    return "Open Star Cluster";
                case "M103":
                    return "Open Star Cluster";

                case "M2":
                    return "Globular Cluster";
                case "M3":
                    return "Globular Cluster";
                case "M4":
                    return "Globular Cluster";
                case "M5":
                    return "Globular Cluster";
                case "M9":
                    return "Globular Cluster";
                case "M10":
                    return "Globular Cluster";
                case "M12":
                    return "Globular Cluster";
                case "M13":
                    return "Globular Cluster: The Great Hercules Globular Cluster";
                case "M14":
                    return "Globular Cluster";
                case "M15":
                    return "Globular Cluster";
                case "M19":
                    return "Globular Cluster";
                case "M22":
                    return "Globular Cluster";
                case "M28":
                    return "Globular Cluster";
                case "M30":
                    return "Globular Cluster";
                case "M53":
                    return "Globular Cluster";
                case "M54":
                    return "Globular Cluster";
                case "M55":
                    return "Globular Cluster";
                case "M56":
                    return "Globular Cluster";
                case "M62":
                    return "Globular Cluster";
                case "M68":
                    return "Globular Cluster";
                case "M69":
                    return "Globular Cluster";
                case "M70":
                    return "Globular Cluster";
                case "M71":
                    return "Globular Cluster";
                case "M72":
                    return "Globular Cluster";
                case "M75":
                    return "Globular Cluster";
                case "M79":
                    return "Globular Cluster";
                case "M80":
                    return "Globular Cluster";
                case "M92":
                    return "Globular Cluster";
                case "M107":
                    return "Globular Cluster";

                case "M31":
                    return "Spiral Galaxy: The Andromeda Galaxy";
                case "M33":
                    return "Spiral Galaxy: The Triangulum Galaxy";
                case "M51":
                    return "Spiral Galaxy: The Whirlpool Galaxy";
                case "M58":
                    return "Spiral Galaxy";
                case "M61":
                    return "Spiral Galaxy";
                case "M63":
                    return "Spiral Galaxy: The Sunflower Galaxy";
                case "M64":
                    return "Spiral Galaxy: The Blackeye Galaxy";
                case "M65":
                    return "Spiral Galaxy";
                case "M66":
                    return "Spiral Galaxy";
                case "M74":
                    return "Spiral Galaxy";
                case "M77":
                    return "Spiral Galaxy";
                case "M81":
                    return "Spiral Galaxy: Bode's Galaxy";
                case "M83":
                    return "Spiral Galaxy: The Southern Pinwheel Galaxy";
                case "M88":
                    return "Spiral Galaxy";
                case "M90":
                    return "Spiral Galaxy";
                case "M91":
                    return "Spiral Galaxy";
                case "M94":
                    return "Spiral Galaxy";
                case "M95":
                    return "Spiral Galaxy";
                case "M96":
                    return "Spiral Galaxy";
                case "M98":
                    return "Spiral Galaxy";
                case "M99":
                    return "Spiral Galaxy";
                case "M100":
                    return "Spiral Galaxy";
                case "M101":
                    return "Spiral Galaxy: The Pinwheel Galaxy";
                case "M104":
                    return "Spiral Galaxy: The Sombrero Galaxy";
                case "M106":
                    return "Spiral Galaxy";
                case "M108":
                    return "Spiral Galaxy";
                case "M109":
                    return "Spiral Galaxy";

                case "M84":
                    return "Lenticular Galaxy";
                case "M85":
                    return "Lenticular Galaxy";
                case "M86":
                    return "Lenticular Galaxy";
                case "M102":
                    return "Lenticular Galaxy: The Spindle Galaxy (NGC 5866)";

                case "M32":
                    return "Elliptical Galaxy: Satellite Galaxy of the Andromeda Galaxy";
                case "M49":
                    return "Elliptical Galaxy";
                case "M59":
                    return "Elliptical Galaxy";
                case "M60":
                    return "Elliptical Galaxy";
                case "M87":
                    return "Elliptical Galaxy";
                case "M89":
                    return "Elliptical Galaxy";
                case "M105":
                    return "Elliptical Galaxy";
                case "M110":
                    return "Elliptical Galaxy: Satellite Galaxy of the Andromeda Galaxy";

                case "M82":
                    return "Irregular Galaxy: The Cigar Galaxy";

                case "M24":
                    return "Star Cloud: Milky Way Patch";

                case "M40":
                    return "Double Star";
                case "M73":
                    return "Asterism of 4 Stars";

                default:
                    return "";
            }
        }
        #endregion

        public float TwinkleRate
        {
            get { return twinkleRate; }
            set { twinkleRate = value; }
        }

        /// <summary>
        /// Must be set before Initialize, since the stars, Messier quads and Milky Way scale all
        /// read it.
        /// </summary>
        public float DomeRadius
        {
            get { return domeRadius; }
            set { domeRadius = value; }
        }

        /// <summary>
        /// Read by LoadStars to allocate and fill the stars, and by DrawStars as the point count
        /// drawn from the buffer built at Initialize.
        /// </summary>
        public int NumStars
        {
            get { return numStars; }
            set { numStars = value; }
        }        
    }
}
