// What the sky and the ground draw behind the screens, from the shipped data.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Xunit;

namespace JalneLin.Tests
{
    public class SkyTests
    {
        [Fact]
        public void HuntFrameDrawsStarsFigureMessierSpritesTerrainHorizonAndMoonFromTheData()
        {
            Play.Run(Script);

            IEnumerable<string> Script(Play play)
            {
                foreach (string line in Play.ToGame(0))
                    yield return line;
                foreach (string line in Play.AimAt("M31"))
                    yield return line;
                yield return "A";
                yield return "";
                // After a target is found, the frame draws in this order: constellation lines, the
                // Milky Way mesh, the 116937 stars and the Messier quads listed x110, then the
                // 2048-triangle terrain and the 64-strip horizon.
                string frame = Play.Last(play.Printed());
                Assert.Contains("\nLineList 5 RenderConstellations\nmesh Models/SkySphere RenderMilkyway\n" +
                                "PointList 116937 RenderStars\nTriangleList 2 RenderMessier x110\n", frame);
                Assert.Contains("\nTriangleList 2048 Terrain\nTriangleStrip 64 Horizon\n", frame);

                // The moon stands at moonRA on the turning sky, as the labels do.
                Space sky = JalneLin.mySpace;
                // The moon position is built as the labels are: (0,0,100) turned by CurentDec
                // about X, then by moonRA plus CurentRA about Y, then tilted by the latitude.
                Vector3 moon = Vector3.Transform(new Vector3(0, 0, 100), Matrix.CreateRotationX(sky.CurentDec) *
                    Matrix.CreateRotationY(JalneLin.moonRA + sky.CurentRA) * Matrix.CreateRotationX(MathHelper.ToRadians(sky.latitude)));
                foreach (string line in Play.Look(moon))
                    yield return line;
                // Facing the moon, its 45-pixel sprite lands near the middle of the screen, at x
                // 950 to 969 and y 530 to 549. Facing the other way, it is not drawn.
                Assert.Matches(@"\nsprite textures/moon_phases 9[56]\d,5[34]\d,45,45 ", Play.Last(play.Printed()));
                foreach (string line in Play.Look(moon * -1))
                    yield return line;
                Assert.DoesNotContain("moon_phases", Play.Last(play.Printed()));

                // Now and then a meteor: one comes within 30 s and shows for a while.
                int meteors = 0;
                // The loop takes 240 samples, 10 frames apart. Between 2 and 40 samples with a
                // starFlare means meteors both appear and go away.
                for (int i = 0; i < 240; i++)
                {
                    yield return "10";
                    if (Play.Last(play.Printed()).Contains("sprite textures/starFlare"))
                        meteors++;
                }
                Assert.InRange(meteors, 2, 40);
            }
        }
    }
}
