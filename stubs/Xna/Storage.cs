// Stand-in for XNA Framework 3.1 storage (Microsoft.Xna.Framework.Storage). The title location is the
// program's folder; a device's container is a folder in its SavedGames folder, apart from the program's
// own files (the game's container and its program are both named ArcadeWrestling).
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    public class StorageDevice
    {
        public StorageContainer OpenContainer(string titleName)
        {
            string path = System.IO.Path.Combine(StorageContainer.TitleLocation, "SavedGames", titleName);
            Directory.CreateDirectory(path);
            return new StorageContainer(path);
        }
    }

    public class StorageContainer : IDisposable
    {
        private string _path;

        internal StorageContainer(string path)
        {
            _path = path;
        }

        public static string TitleLocation
        {
            get { return AppContext.BaseDirectory; }
        }

        public string Path
        {
            get { return _path; }
        }

        public void Dispose()
        {
        }
    }
}
