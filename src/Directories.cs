/*
 * Builds content, audio and screenshot folder paths from StorageContainer.TitleLocation as static
 * members only; the private constructor stops instances.
 */
using System.IO;
using Microsoft.Xna.Framework.Storage;


namespace JalneLin
{
    class Directories
    {
        #region fields
        public static readonly string GameBaseDirectory = StorageContainer.TitleLocation;    
        #endregion Fields

        private Directories()
        {
        }

        #region Properties
        
        public static string ContentDirectory
        {
            get { return Path.Combine(GameBaseDirectory, "Content"); }
        }
        public static string SoundsDirectory
        {
            // The separator inside this segment is written as a backslash, not supplied by
            // Path.Combine.
            get { return Path.Combine(GameBaseDirectory, "Content\\Audio"); }
        }

        public static string ScreenshotsDirectory
        {
            get
            {
                return Path.Combine(GameBaseDirectory, "Screenshots");
            }
        }
        #endregion Properties
    }
}
