// Hunt and Explore through the game as it is joined: the view is turned with the sticks onto the
// catalogue's objects.
using System;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.Xna.Framework;
using Xunit;

namespace JalneLin.Tests
{
    /// <summary>
    /// Each test drives one fresh game through Play.Run with a local iterator script. Code after a
    /// yield runs only once the game has read that line, so each assert sees what the frames before
    /// it printed. A bare number advances that many frames, a button name presses that button, and
    /// an empty line gives a frame with nothing held.
    /// </summary>
    public class HuntTests
    {
        [Fact]
        public void HuntInTrialFindsTheThreeTrialObjectsWithScoreSoundsAndMarks()
        {
            Play.Run(Script);

            IEnumerable<string> Script(Play play)
            {
                foreach (string line in Play.ToMainMenu())
                    yield return line;
                foreach (string line in Play.Choose(0))
                    yield return line;
                // After Hunt is chosen, the controller image is drawn full screen in plain white.
                // A dismisses it, and the 90 frames let the game start taking input again.
                Assert.Contains("sprite textures/controller 0,0,1920,1080 255,255,255,255", play.Printed());
                yield return "A";
                yield return "90";
                string start = Play.Last(play.Printed());
                Assert.Contains("text \"Find M31\"", start);
                Assert.Contains("text \"Spiral Galaxy: The Andromeda Galaxy\"", start);
                // The trial starts on M31 and scores out of all 110 catalogue objects, although it
                // offers only three targets.
                Assert.Contains("text \"Score 0/110\"", start);

                // Above the horizon but off the target: the cross.
                foreach (string line in Play.Look(new Vector3(0, 1, -1)))
                    yield return line;
                // Pressing A away from the target plays the error sound, draws the cross and
                // leaves the score at 0.
                yield return "A";
                string wrong = play.Printed();
                Assert.Contains("sound UIerror5", wrong);
                Assert.Contains("sprite textures/wrong", wrong);
                Assert.Contains("text \"Score 0/110\"", wrong);

                // next[i] is the prompt expected after finding targets[i]. M31, M42 and M45 are
                // hunted in that order, and after the third the congratulation replaces the
                // prompt.
                string[] next = { "Find M42", "Find M45", "Congratulations!" };
                string[] targets = { "M31", "M42", "M45" };
                for (int i = 0; i < 3; i++)
                {
                    foreach (string line in Play.AimAt(targets[i]))
                        yield return line;
                    yield return "A";
                    string found = play.Printed();
                    Assert.Contains("sound UI_Misc20", found);
                    Assert.Contains("sprite textures/correct", found);
                    Assert.Contains("text \"Score " + (i + 1) + "/110\"", found);
                    Assert.Contains("text \"" + next[i] + "\"", found);
                }
                // One more frame, after which the trial asks for the purchase.
                yield return "";
                Assert.Contains("text \"Purchase the game to find them all.\"", play.Printed());
            }
        }

        [Fact]
        public void HelpModePulsesTheCrosshairAndBeepsFasterNearTheTarget()
        {
            Play.Run(Script);

            IEnumerable<string> Script(Play play)
            {
                foreach (string line in Play.ToGame(0))
                    yield return line;
                yield return "X";
                yield return "";
                Assert.Contains("text \"Help Mode\"", play.Printed());

                // Entry 30 of the catalogue list is used as M31. The first aim is 40 degrees of
                // right ascension away from it at its declination, negated as AimAt does, so the
                // beeps counted over the 300 frames are the slow, far ones.
                MessierInfo m31 = JalneLin.Messier[30];
                foreach (string line in Play.Aim(MathHelper.ToDegrees(m31.RA) + 40, -MathHelper.ToDegrees(m31.Dec)))
                    yield return line;
                play.Printed();
                yield return "300";
                int far = Play.Count(play.Printed(), "sound UI_Misc15");

                foreach (string line in Play.AimAt("M31"))
                    yield return line;
                play.Printed();
                // shown counts how many of 30 single frames on target draw the crosshair. A count
                // from 5 to 25 means the crosshair is neither hidden nor steady.
                int shown = 0;
                for (int i = 0; i < 30; i++)
                {
                    yield return "";
                    if (play.Printed().Contains("sprite textures/crosshair"))
                        shown++;
                }
                yield return "270";
                int near = Play.Count(play.Printed(), "sound UI_Misc15");
                Assert.InRange(shown, 5, 25);
                Assert.InRange(far, 1, 5);
                // Near the target, 270 frames must give more than five times the beeps of 300
                // frames far away. For example, a far count of 2 needs at least 11 near.
                Assert.True(near > 5 * far);

                // A second X leaves help mode: no beeps over 300 frames, no label, and a crosshair
                // drawn in the last frame.
                yield return "X";
                yield return "300";
                string off = play.Printed();
                Assert.Equal(0, Play.Count(off, "sound UI_Misc15"));
                Assert.DoesNotContain("Help Mode", off);
                Assert.Contains("sprite textures/crosshair", Play.Last(off));
            }
        }

        [Fact]
        public void HuntControlsStepTargetsToggleNamesAndFiguresZoomAndTurnTheSky()
        {
            Play.Run(Script);

            IEnumerable<string> Script(Play play)
            {
                foreach (string line in Play.ToGame(0))
                    yield return line;

                // The bumpers step through the trial objects, wrapping at either end.
                string[] steps = { "RightShoulder", "Find M42", "RightShoulder", "Find M45", "RightShoulder", "Find M31", "LeftShoulder", "Find M45" };
                // steps pairs each bumper with the prompt expected after it and its release frame,
                // starting from Find M31. The prompt goes M42, M45, wraps forward to M31, then
                // back to M45.
                for (int i = 0; i < steps.Length; i += 2)
                {
                    yield return steps[i];
                    yield return "";
                    Assert.Contains("text \"" + steps[i + 1] + "\"", Play.Last(play.Printed()));
                }

                // Y toggles the constellation names, checked here by the Ursa Major label.
                yield return "Y";
                yield return "";
                Assert.Contains("text \"Ursa Major\"", Play.Last(play.Printed()));
                yield return "Y";
                yield return "";
                Assert.DoesNotContain("Ursa Major", Play.Last(play.Printed()));

                // B toggles the figures. On, the frame draws 27 lines in RenderConstellations; off
                // again, it draws no LineList at all.
                yield return "B";
                yield return "";
                Assert.Contains("LineList 27 RenderConstellations", Play.Last(play.Printed()));
                yield return "B";
                yield return "";
                Assert.DoesNotContain("LineList", Play.Last(play.Printed()));

                // The arrow keys turn the view as the right stick pushed fully does.
                float yaw = JalneLin.Camera.cameraYaw, pitch = JalneLin.Camera.cameraPitch;
                yield return "10 Left Up";
                yield return "";
                // Ten frames at 0.032 radians each give 0.32; the extra empty line is needed
                // because the camera reads the stick a frame late. IEEERemainder brings the yaw
                // difference into -pi..pi, so a wrap past 2 pi cannot fail the check. Pitch moves
                // by the same amount, signed by InvertY.
                Assert.Equal(0.32, Math.IEEERemainder(JalneLin.Camera.cameraYaw - yaw, MathHelper.TwoPi), 3);
                Assert.Equal(pitch + 0.32f * JalneLin.InvertY, JalneLin.Camera.cameraPitch, 3);
                yield return "10 Right Down";
                yield return "";
                Assert.Equal(0, Math.IEEERemainder(JalneLin.Camera.cameraYaw - yaw, MathHelper.TwoPi), 3);
                Assert.Equal(pitch, JalneLin.Camera.cameraPitch, 3);

                // FOV moves 0.4 a frame: ten frames of DPadUp take it from 90 to 86, and ten of
                // DPadDown take it back. It is checked with no extra frame.
                yield return "10 DPadUp";
                Assert.Equal(86f, JalneLin.Camera.FOV, 3);
                yield return "10 DPadDown";
                Assert.Equal(90f, JalneLin.Camera.FOV, 3);

                // A full left trigger turns the sky 0.01 a frame, +0.1 over ten frames. A half
                // right trigger turns it back 0.05 over ten frames, leaving +0.05.
                float sky = JalneLin.mySpace.CurentRA;
                yield return "10 LeftTrigger=1";
                Assert.Equal(sky + 0.1f, JalneLin.mySpace.CurentRA, 3);
                yield return "10 RightTrigger=0.5";
                Assert.Equal(sky + 0.05f, JalneLin.mySpace.CurentRA, 3);
            }
        }

        [Fact]
        public void HuntReadsTheCatalogueAlikeWhereTheCultureWritesDecimalCommas()
        {
            // The culture is swapped before Run, which loads the catalogue. It is restored in
            // finally, so even a failure leaves later tests in the original culture.
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Play.Run(Script);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }

            IEnumerable<string> Script(Play play)
            {
                foreach (string line in Play.ToGame(0))
                    yield return line;
                // M31 where Messier.dat places it, in degrees.
                foreach (string line in Play.Aim(10.675f, 41.267f))
                    yield return line;
                // The aim uses the degrees written in Messier.dat for M31, with the declination
                // not negated. The score of 1 shows the numbers were read the same way under a
                // culture with decimal commas.
                yield return "A";
                Assert.Contains("text \"Score 1/110\"", play.Printed());
            }
        }

        [Fact]
        public void ExploreShowsTheSameSkyButAButtonsAreNotAvailable()
        {
            Play.Run(Script);

            IEnumerable<string> Script(Play play)
            {
                foreach (string line in Play.ToGame(1))
                    yield return line;
                // Explore draws the same 116937-point star field and the compass, but no score.
                string sky = Play.Last(play.Printed());
                Assert.Contains("PointList 116937 RenderStars", sky);
                Assert.Contains("sprite textures/compass", sky);
                Assert.DoesNotContain("Score", sky);

                // Each face button shows the not-available notice, which is gone after 90 frames.
                foreach (string button in new[] { "A", "B", "X", "Y" })
                {
                    yield return button;
                    yield return "";
                    Assert.Contains("text \"Feature not available in this mode\"", Play.Last(play.Printed()));
                    yield return "90";
                    Assert.DoesNotContain("Feature not available", Play.Last(play.Printed()));
                }
                Assert.DoesNotContain("sound UI", play.Printed());

                // The bumpers still move the selection in Explore, here to M42.
                yield return "RightShoulder";
                yield return "";
                Assert.Equal("M42", JalneLin.SelectedObject);
            }
        }

        [Fact]
        public void TheGameStartsTheNightAmbienceThenCreatureSounds()
        {
            Play.Run(Script);

            IEnumerable<string> Script(Play play)
            {
                foreach (string line in Play.ToGame(0))
                    yield return line;
                // Entering the game starts the night ambience at once, and a creature one-shot
                // follows within 600 frames.
                Assert.Contains("sound NightAmbienceSimple_01", play.Printed());
                yield return "600";
                Assert.Contains("sound NightAmbientCreatureOneShot_0", play.Printed());
            }
        }

        [Fact]
        public void PaidGameHasNoBuyAndEveryObjectIsATarget()
        {
            // paid: true turns trial simulation off, so the game runs as bought.
            Play.Run(Script, paid: true);

            IEnumerable<string> Script(Play play)
            {
                foreach (string line in Play.ToMainMenu())
                    yield return line;
                string menu = Play.Last(play.Printed());
                // When paid, the menu draws nine button sprites, one fewer than in trial, and the
                // lowest sits at y 795 instead of 835.
                Assert.Equal(9, Play.Count(menu, "sprite textures/buttons"));
                Assert.Contains("sprite textures/buttons 640,795,650,60", menu);

                foreach (string line in Play.ToGame(0))
                    yield return line;
                // Every object is a target, starting at M1. LeftShoulder wraps back to M110, and
                // finding it scores 1 and wraps the prompt forward to M1.
                Assert.Contains("text \"Find M1\"", Play.Last(play.Printed()));
                yield return "LeftShoulder";
                yield return "";
                Assert.Contains("text \"Find M110\"", Play.Last(play.Printed()));
                foreach (string line in Play.AimAt("M110"))
                    yield return line;
                yield return "A";
                string found = play.Printed();
                Assert.Contains("text \"Score 1/110\"", found);
                Assert.Contains("text \"Find M1\"", found);
            }
        }
    }
}
