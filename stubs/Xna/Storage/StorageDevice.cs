// Stand-in for XNA 3.1 (Microsoft.Xna.Framework.Storage): StorageDevice, the one device: the
// folder Storage/ beside the program.
namespace Microsoft.Xna.Framework.Storage
{
    public sealed class StorageDevice
    {
        internal StorageDevice()
        {
        }

        public bool IsConnected
        {
            get { return true; }
        }

        public StorageContainer OpenContainer(string titleName)
        {
            return new StorageContainer(titleName);
        }
    }
}
