// Stands in for XNA Framework 3.1's storage (no part of the game): the title location is the
// program's folder.
using System;

namespace Microsoft.Xna.Framework.Storage
{
    public static class StorageContainer
    {
        public static string TitleLocation { get { return AppContext.BaseDirectory; } }
    }
}
