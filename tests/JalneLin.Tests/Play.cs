// Runs the game as Program does, new JalneLin().Run(), fed the lines of a script. The script is an
// iterator, so it runs between the lines: it can read what the game printed so far and where the
// view stands, and work out its next line from them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JalneLin.Tests
{
    class Play : TextReader
    {
        readonly IEnumerator<string> lines;
        readonly StringWriter output = new StringWriter();
        int read;

        Play(Func<Play, IEnumerable<string>> script)
        {
            lines = script(this).GetEnumerator();
        }

        public override string ReadLine()
        {
            return lines.MoveNext() ? lines.Current : null;
        }

        /// <summary>What the game printed since the last call.</summary>
        public string Printed()
        {
            string all = output.ToString();
            string since = all.Substring(read);
            read = all.Length;
            return since;
        }

        /// <summary>Runs a new game through the script, unpaid unless paid is set; returns all it printed.</summary>
        public static string Run(Func<Play, IEnumerable<string>> script, bool paid = false)
        {
            // The game keeps its catalogues and trial state in static fields: start each game afresh.
            JalneLin.Messier.Clear();
            JalneLin.Constellations.Clear();
            JalneLin.IsTrialMode = true;
            JalneLin.IsGamePaused = false;
            Guide.SimulateTrialMode = !paid;

            Play play = new Play(script);
            TextReader stdin = Console.In;
            TextWriter stdout = Console.Out;
            Console.SetIn(play);
            Console.SetOut(play.output);
            try
            {
                using (JalneLin game = new JalneLin())
                    game.Run();
            }
            finally
            {
                Console.SetIn(stdin);
                Console.SetOut(stdout);
                Guide.SimulateTrialMode = true;
            }
            return play.output.ToString();
        }

        /// <summary>From the start to the main menu, Start released.</summary>
        public static IEnumerable<string> ToMainMenu()
        {
            yield return "300";
            yield return "Start";
            yield return "";
        }

        /// <summary>From the main menu, the entry below the first given times, chosen with A.</summary>
        public static IEnumerable<string> Choose(int entry)
        {
            for (int i = 0; i < entry; i++)
            {
                yield return "DPadDown";
                yield return "";
            }
            yield return "A";
            yield return "";
        }

        /// <summary>From the start into Hunt (entry 0) or Explore (1), past the help image and the
        /// second in which the game takes no input.</summary>
        public static IEnumerable<string> ToGame(int entry)
        {
            foreach (string line in ToMainMenu())
                yield return line;
            foreach (string line in Choose(entry))
                yield return line;
            yield return "A";
            yield return "90";
        }

        /// <summary>The lines that turn the view onto a Messier object, as GameplayScreen reckons where it looks.</summary>
        public static IEnumerable<string> AimAt(string abbrev)
        {
            MessierInfo target = JalneLin.Messier.Find(m => m.Abbrev == abbrev);
            return Aim(MathHelper.ToDegrees(target.RA), -MathHelper.ToDegrees(target.Dec));
        }

        /// <summary>The lines that turn the view onto a right ascension and declination, in degrees.</summary>
        public static IEnumerable<string> Aim(float ra, float dec)
        {
            // The inverse of GameplayScreen.UpdateGameLogic: the direction on the turning sky, tilted by the latitude.
            double angle = MathHelper.ToRadians(ra + 180) + JalneLin.mySpace.CurentRA;
            double d = MathHelper.ToRadians(dec);
            Vector3 sky = new Vector3((float)(-Math.Cos(d) * Math.Sin(angle)), (float)Math.Sin(d), (float)(-Math.Cos(d) * Math.Cos(angle)));
            return Look(Vector3.Transform(sky, Matrix.CreateRotationX(MathHelper.ToRadians(JalneLin.mySpace.latitude))));
        }

        /// <summary>The lines that turn the camera to look along a direction: the right stick held, then
        /// one frame more, since the camera reads the stick a frame late.</summary>
        public static IEnumerable<string> Look(Vector3 direction)
        {
            direction = Vector3.Normalize(direction);
            float yaw = (float)Math.Atan2(-direction.X, -direction.Z);
            float pitch = (float)Math.Asin(direction.Y);
            float turnYaw = (float)Math.IEEERemainder(yaw - JalneLin.Camera.cameraYaw, 2 * Math.PI);
            float turnPitch = pitch - JalneLin.Camera.cameraPitch;

            // A full stick turns 2 radians a second, and a frame lasts 16 ms.
            int frames = (int)Math.Ceiling(Math.Max(Math.Abs(turnYaw), Math.Abs(turnPitch)) / 0.032f) + 1;
            yield return frames + " RightStick=" +
                (-turnYaw / frames / 0.032f).ToString(CultureInfo.InvariantCulture) + "," +
                (turnPitch / frames / 0.032f).ToString(CultureInfo.InvariantCulture);
            yield return "";
        }

        /// <summary>The draws of the last frame of what was printed.</summary>
        public static string Last(string printed)
        {
            return printed.Substring(printed.LastIndexOf("frame"));
        }

        /// <summary>How many times a line of the given start was printed.</summary>
        public static int Count(string printed, string line)
        {
            return Regex.Matches(printed, "^" + Regex.Escape(line), RegexOptions.Multiline).Count;
        }
    }
}
