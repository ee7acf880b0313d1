// The start, the main menu and the screens it opens, each through the game as it is joined.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace JalneLin.Tests
{
    /// <summary>
    /// Each test runs a fresh game through Play.Run. Asserts placed after a yield see what the game
    /// printed up to that line.
    /// </summary>
    public class ScreenTests
    {
        /// <summary>
        /// This is the colour printed for the highlighted menu button; the other buttons print
        /// plain white.
        /// </summary>
        const string Highlight = "255,0,255,255";

        [Fact]
        public void StartShowsLogoAndSplashThenPressStartThenTheMainMenuForThatController()
        {
            Play.Run(Script);

            IEnumerable<string> Script(Play play)
            {
                // The first frame plays the logo sound before anything else and draws the logo
                // full screen.
                yield return "";
                string first = play.Printed();
                Assert.StartsWith("sound Logo", first);
                Assert.Contains("sprite textures/logo 0,0,1920,1080", first);
                // After 240 frames in all, the press-start image has not appeared; within 60 more
                // frames it replaces the logo.
                yield return "239";
                Assert.DoesNotContain("textures/pressstart", play.Printed());
                yield return "60";
                string press = play.Printed();
                Assert.Contains("sprite textures/pressstart 0,0,1920,1080 255,255,255,255", press);
                Assert.DoesNotContain("textures/logo", press);
                // A on the press-start screen opens the main menu with its sound and highlights
                // the first button, at y 310.
                yield return "A";
                string menu = play.Printed();
                Assert.Contains("sound UI_Misc05", menu);
                Assert.Contains("sprite textures/buttons 640,310,650,60 " + Highlight, menu);
            }
        }

        [Fact]
        public void MainMenuMovesTheHighlightWrappingWithASoundHasBuyInTrialAndIgnoresB()
        {
            Play.Run(Script);

            IEnumerable<string> Script(Play play)
            {
                foreach (string line in Play.ToMainMenu())
                    yield return line;
                string menu = Play.Last(play.Printed());
                // In trial the menu draws ten button sprites, one of them at y 835.
                Assert.Equal(10, Play.Count(menu, "sprite textures/buttons"));
                Assert.Contains("sprite textures/buttons 640,835,650,60", menu);

                // Held for ten frames, DPad down moves the highlight once.
                yield return "10 DPadDown";
                yield return "";
                string down = play.Printed();
                // The highlight moves to the button at y 410 with exactly one move sound, even
                // though DPadDown was held for ten frames.
                Assert.Contains("sprite textures/buttons 640,410,650,60 " + Highlight, down);
                Assert.Equal(1, Play.Count(down, "sound UI_Misc06"));

                // Up from the second entry reaches the first, then wraps to the last at y 835,
                // with one sound for each move.
                yield return "DPadUp";
                yield return "";
                yield return "DPadUp";
                yield return "";
                string wrapped = play.Printed();
                Assert.Contains("sprite textures/buttons 640,835,650,60 " + Highlight, wrapped);
                Assert.Equal(2, Play.Count(wrapped, "sound UI_Misc06"));

                // B on the main menu changes nothing and plays no sound.
                yield return "B";
                yield return "";
                string afterB = play.Printed();
                Assert.Contains("sprite textures/buttons 640,835,650,60 " + Highlight, afterB);
                Assert.DoesNotContain("sound", afterB);
            }
        }

        [Fact]
        public void ScreenSaverCrossFadesTheTrialImagesOverTheSkyAndGoesBackOrEndsTheGame()
        {
            // readOn is set only if the game reads another line after Back. Staying false shows
            // the game ended on the Back frame.
            bool readOn = false;
            Play.Run(Script);
            Assert.False(readOn);

            IEnumerable<string> Script(Play play)
            {
                foreach (string line in Play.ToMainMenu())
                    yield return line;
                foreach (string line in Play.Choose(2))
                    yield return line;
                // Entry 2 opens the screen saver. After 320 frames a single image, 0 or 1, is
                // drawn at full alpha, with no terrain.
                yield return "320";
                string shown = Play.Last(play.Printed());
                Assert.Matches(@"sprite textures/hubble/image[01] 0,0,1920,1080 255,255,255,255", shown);
                Assert.DoesNotContain("Terrain", shown);

                // Each image stays 14 s, and the next fades in over 5 s; in trial only images 0 to 2 show.
                List<string> images = new List<string>();
                // Each pass advances 712 frames into a fade, where two images are drawn at alpha
                // 120 to 139, and records the first of them; then it advances 164 more frames.
                // Across four passes only images 0 to 2 may appear, and all three must.
                for (int i = 0; i < 4; i++)
                {
                    yield return "712";
                    string fading = Play.Last(play.Printed());
                    MatchCollection half = Regex.Matches(fading, @"sprite textures/hubble/image(\d) 0,0,1920,1080 1[23]\d,");
                    Assert.Equal(2, half.Count);
                    images.Add(half[0].Groups[1].Value);
                    yield return "164";
                }
                // Contains(image, "012") checks that the single digit is one of 0, 1 and 2.
                Assert.All(images, image => Assert.Contains(image, "012"));
                Assert.Equal(3, new HashSet<string>(images).Count);

                // B goes back to the main menu. The screen saver is then opened again so that Back
                // can end the game.
                yield return "B";
                yield return "";
                Assert.Contains("sprite textures/buttons", play.Printed());
                foreach (string line in Play.Choose(2))
                    yield return line;
                yield return "Back";
                readOn = true;
                yield return "";
            }
        }

        [Fact]
        public void CreditsAndMessierShowTheirImagesAndGoBackWithAOrB()
        {
            Play.Run(Script);

            IEnumerable<string> Script(Play play)
            {
                foreach (string line in Play.ToMainMenu())
                    yield return line;
                foreach (string line in Play.Choose(3))
                    yield return line;
                Assert.Contains("sprite textures/credits 0,0,1920,1080 255,255,255,255", play.Printed());
                // A leaves the credits and puts the highlight back on the first entry, which
                // Choose(4) needs to count from.
                yield return "A";
                yield return "";
                string back = play.Printed();
                Assert.DoesNotContain("textures/credits", Play.Last(back));
                Assert.Contains("sprite textures/buttons 640,310,650,60 " + Highlight, back);

                foreach (string line in Play.Choose(4))
                    yield return line;
                // The Messier image is left with B instead of A.
                Assert.Contains("sprite textures/messier 0,0,1920,1080 255,255,255,255", play.Printed());
                yield return "B";
                yield return "";
                back = play.Printed();
                Assert.DoesNotContain("textures/messier", Play.Last(back));
                Assert.Contains("sprite textures/buttons 640,310,650,60 " + Highlight, back);
            }
        }

        [Fact]
        public void BuyAsksTheSignInAndStaysInTrialThenGoesBackWithB()
        {
            Play.Run(Script);

            IEnumerable<string> Script(Play play)
            {
                foreach (string line in Play.ToMainMenu())
                    yield return line;
                foreach (string line in Play.Choose(5))
                    yield return line;
                Assert.Contains("sprite textures/buy 0,0,1920,1080 255,255,255,255", play.Printed());
                // A on the buy screen asks for sign-in exactly once within 60 frames, with no
                // marketplace, and the game stays in trial.
                yield return "A";
                yield return "60";
                string asked = play.Printed();
                Assert.Equal(1, Play.Count(asked, "guide sign-in"));
                Assert.DoesNotContain("guide marketplace", asked);
                Assert.True(JalneLin.IsTrialMode);
                yield return "B";
                yield return "";
                string back = play.Printed();
                back = Play.Last(back);
                Assert.DoesNotContain("textures/buy", back);
                // B returns to the full ten-button menu.
                Assert.Equal(10, Play.Count(back, "sprite textures/buttons"));
            }
        }

        [Fact]
        public void ExitEndsTheGame()
        {
            bool readOn = false;
            string printed = Play.Run(Script);
            Assert.False(readOn);
            // Removing \r lets Windows newlines compare. The output ends on the A frame: 300 +
            // Start + release + DPadUp + release + A = 305 frames, with the menu sound printed
            // just before the last frame marker.
            Assert.EndsWith("sound UI_Misc05\nframe 305\n", printed.Replace("\r", ""));

            IEnumerable<string> Script(Play play)
            {
                foreach (string line in Play.ToMainMenu())
                    yield return line;
                // DPadUp from the first entry wraps to the last entry, which exits.
                yield return "DPadUp";
                yield return "";
                yield return "A";
                readOn = true;
                yield return "";
            }
        }

        [Fact]
        public void PauseOpensOverTheSkyHoldsTheTriggersResumesAndQuitsToTheMainMenu()
        {
            Play.Run(Script);

            IEnumerable<string> Script(Play play)
            {
                foreach (string line in Play.ToGame(0))
                    yield return line;
                // This clears the output, so the pause asserts see only what follows Start.
                play.Printed();
                yield return "Start";
                yield return "30";
                string paused = play.Printed();
                Assert.Contains("text \"Paused\"", paused);
                Assert.Contains("text \"Resume Game\"", paused);
                Assert.Contains("text \"Quit Game\"", paused);
                // The pause menu draws over the sky, which still shows the stars and the Find M31
                // prompt.
                Assert.Contains("PointList 116937 RenderStars", paused);
                Assert.Contains("text \"Find M31\"", paused);

                float sky = JalneLin.mySpace.CurentRA;
                // While paused, 30 frames of full right trigger leave CurentRA unchanged. After A
                // resumes the game, the same input turns the sky.
                yield return "30 RightTrigger=1";
                Assert.Equal(sky, JalneLin.mySpace.CurentRA);

                yield return "A";
                yield return "40";
                Assert.DoesNotContain("Paused", Play.Last(play.Printed()));
                yield return "30 RightTrigger=1";
                Assert.NotEqual(sky, JalneLin.mySpace.CurentRA);

                // Start again, down to Quit Game, then A. Forty frames later the main menu is
                // back, the hunt prompt is gone and the static pause flag is cleared.
                yield return "Start";
                yield return "30";
                yield return "DPadDown";
                yield return "";
                yield return "A";
                yield return "40";
                string quit = Play.Last(play.Printed());
                Assert.Equal(10, Play.Count(quit, "sprite textures/buttons"));
                Assert.DoesNotContain("Find M31", quit);
                Assert.False(JalneLin.IsGamePaused);
            }
        }
    }
}
