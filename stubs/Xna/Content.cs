// Stands in for XNA Framework 3.1's content manager (no part of the game): it finds the asset's
// file and hands back an object that keeps the asset's name; it reads nothing of the file.
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentLoadException : Exception
    {
        public ContentLoadException(string message) : base(message) { }
    }

    public class ContentManager
    {
        readonly Dictionary<string, object> loaded = new Dictionary<string, object>();
        public string RootDirectory { get; set; }

        public ContentManager(IServiceProvider services) : this(services, "") { }
        public ContentManager(IServiceProvider services, string rootDirectory) { ServiceProvider = services; RootDirectory = rootDirectory; }
        public IServiceProvider ServiceProvider { get; private set; }

        /// <summary>Loads the file whose path without its extension is the name, case ignored.</summary>
        public T Load<T>(string assetName)
        {
            string name = assetName.Replace('\\', '/');
            string key = name.ToLowerInvariant();
            object asset;
            if (loaded.TryGetValue(key, out asset))
                return (T)asset;
            string file;
            if (!Files().TryGetValue(Key(Path.Combine(RootDirectory.Replace('\\', '/'), name)), out file))
                throw new ContentLoadException("asset not found: " + assetName);
            if (typeof(T) == typeof(Texture2D))
                asset = new Texture2D { asset = name };
            else if (typeof(T) == typeof(SpriteFont))
                asset = new SpriteFont();
            else if (typeof(T) == typeof(Effect))
                asset = new Effect();
            else if (typeof(T) == typeof(Model))
                asset = new Model(name);
            else
                throw new ContentLoadException("no reader for " + typeof(T).Name);
            loaded[key] = asset;
            return (T)asset;
        }

        public void Unload() { loaded.Clear(); }

        static Dictionary<string, string> files;

        /// <summary>Every file below the title location, by its path without extension, case ignored.</summary>
        static Dictionary<string, string> Files()
        {
            if (files == null)
            {
                files = new Dictionary<string, string>();
                foreach (string file in Directory.GetFiles(StorageContainer.TitleLocation, "*", SearchOption.AllDirectories))
                    files[Key(Path.ChangeExtension(Path.GetRelativePath(StorageContainer.TitleLocation, file), null))] = file;
            }
            return files;
        }

        static string Key(string path)
        {
            return Path.GetRelativePath(StorageContainer.TitleLocation, Path.GetFullPath(path, StorageContainer.TitleLocation)).Replace('\\', '/').ToLowerInvariant();
        }
    }
}
