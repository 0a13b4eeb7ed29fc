// Stand-in for XNA 3.1 (Microsoft.Xna.Framework.Storage): StorageContainer, the folder
// Storage/<titleName> beside the program, created when opened.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    public sealed class StorageContainer : IDisposable
    {
        internal StorageContainer(string titleName)
        {
            Path = Screen.TitlePath(System.IO.Path.Combine("Storage", titleName));
            Directory.CreateDirectory(Path);
        }

        public string Path { get; private set; }

        public bool IsDisposed { get; private set; }

        public void Dispose()
        {
            IsDisposed = true;
        }
    }
}
