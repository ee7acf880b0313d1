using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace JalneLin
{
    /// <summary>
    /// The main class
    /// </summary>
#if WINDOWS || XBOX
    internal static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            using (JalneLin game = new JalneLin())
            {

                game.Run();
            }


        }
    }
#endif
}
