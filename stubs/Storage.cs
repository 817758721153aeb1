// Stand-in for XNA's Microsoft.Xna.Framework.Storage, which MonoGame does not have: a small working
// replacement that keeps real files. There is one device; each container is a folder under the
// root named by the environment variable XNA_STORAGE_ROOT (default: XnaStorage under the user's
// local application data). The selector picks the device at once and calls back before it
// returns; opening a container is done at once too.
using System;
using System.IO;
using System.Threading;

namespace Microsoft.Xna.Framework.Storage {

    public sealed class StorageDevice {

        private static readonly StorageDevice device = new StorageDevice();

        private StorageDevice() {
        }

        public bool IsConnected {
            get { return true; }
        }

        /// <summary>
        /// Picks the one device and calls the callback on the calling thread.
        /// </summary>
        public static IAsyncResult BeginShowSelector(AsyncCallback callback, object state) {
            return StorageResult.Complete(device, callback, state);
        }

        public static StorageDevice EndShowSelector(IAsyncResult result) {
            return (StorageDevice)((StorageResult)result).Value;
        }

        /// <summary>
        /// Opens (creating it if missing) the folder for displayName under the storage root.
        /// </summary>
        public IAsyncResult BeginOpenContainer(string displayName, AsyncCallback callback, object state) {
            string root = Environment.GetEnvironmentVariable("XNA_STORAGE_ROOT");
            if (string.IsNullOrEmpty(root)) {
                root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "XnaStorage");
            }
            string folder = Path.Combine(root, displayName);
            Directory.CreateDirectory(folder);
            return StorageResult.Complete(new StorageContainer(folder), callback, state);
        }

        public StorageContainer EndOpenContainer(IAsyncResult result) {
            return (StorageContainer)((StorageResult)result).Value;
        }
    }

    /// <summary>
    /// A folder of files.
    /// </summary>
    public sealed class StorageContainer : IDisposable {

        private readonly string folder;

        internal StorageContainer(string folder) {
            this.folder = folder;
        }

        public bool FileExists(string file) {
            return File.Exists(Path.Combine(folder, file));
        }

        public Stream OpenFile(string file, FileMode fileMode) {
            return File.Open(Path.Combine(folder, file), fileMode);
        }

        public Stream CreateFile(string file) {
            return File.Create(Path.Combine(folder, file));
        }

        public void DeleteFile(string file) {
            File.Delete(Path.Combine(folder, file));
        }

        /// <summary>
        /// Files are closed by their streams, so nothing is held open here.
        /// </summary>
        public void Dispose() {
        }
    }

    /// <summary>
    /// An operation that finished before its Begin call returned.
    /// </summary>
    internal sealed class StorageResult : IAsyncResult {

        internal object Value;

        private readonly object asyncState;
        private readonly ManualResetEvent waitHandle = new ManualResetEvent(true);

        private StorageResult(object value, object state) {
            Value = value;
            asyncState = state;
        }

        internal static StorageResult Complete(object value, AsyncCallback callback, object state) {
            StorageResult result = new StorageResult(value, state);
            if (callback != null) { callback(result); }
            return result;
        }

        public object AsyncState {
            get { return asyncState; }
        }

        public WaitHandle AsyncWaitHandle {
            get { return waitHandle; }
        }

        public bool CompletedSynchronously {
            get { return true; }
        }

        public bool IsCompleted {
            get { return true; }
        }
    }
}
