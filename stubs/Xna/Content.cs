// Stand-in for XNA Framework 3.1 content loading (Microsoft.Xna.Framework.Content). An asset is the file
// "<RootDirectory>/<name>.xnb"; the art here is blank, so a found asset loads as a new empty object.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentLoadException : Exception
    {
        public ContentLoadException(string message)
            : base(message)
        {
        }
    }

    public class ContentManager : IDisposable
    {
        public ContentManager(IServiceProvider serviceProvider)
        {
            RootDirectory = string.Empty;
        }

        public string RootDirectory { get; set; }

        public T Load<T>(string assetName)
        {
            string file = Path.Combine(RootDirectory, assetName.Replace('\\', '/')) + ".xnb";
            if (!File.Exists(file))
                throw new ContentLoadException("Error loading \"" + assetName + "\". File not found.");
            return Activator.CreateInstance<T>();
        }

        public void Dispose()
        {
        }
    }
}
