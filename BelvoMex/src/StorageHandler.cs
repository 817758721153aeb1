using System;
using System.Linq;
using System.IO;
using System.Threading;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework;

namespace BelvoMex {
    /// <summary>
    /// Opens and reads or writes XML files inside named containers on the selected device; the
    /// container name is gameName + "-" + containername.
    /// </summary>
    public class StorageHandler {

        // **** STORAGE HANDLER *****

        /// <summary>
        /// The storage device which suits our gargantuan data storage needs... i.e. the tiny 1 mb memory unit G-d gave us in the Xbox 360.
        /// </summary>
        public StorageDevice Device;

        /// <summary>
        /// The name of the games, used to organize storage (storage ==/== saved games, so organization is important).
        /// </summary>
        public string gameName;

        /// <summary>
        /// Boolean for cases where we want to disable storage device selector.
        /// </summary>
        public bool storageDeviceEnabled;

        /// <summary>
        /// For synchronous reasons. If we haven't asked for a storage device yet, set this to false.
        /// </summary>
        public bool storagePending;

        /// <summary>
        /// Up to you: if you did something that makes the user decline the storage device at some point (to handle...) then set this to true...
        /// </summary>
        public bool storageDeclined;


        private LoadScreenHandler loadScreenHandler;
        private Thread loadScreenThread;


        public StorageHandler(string gameName) {
            this.gameName = gameName;
        }


        /// <summary>
        /// Loads data from the storage device.
        /// </summary>
        /// <returns></returns>
        public object LoadGameData(CalnoNorGame game, string containername, string filename, Type type, LoadScreen loadScreen) {

            // Set up the loading screen
            initLoadScreen(game, loadScreen);

            // The data we're going to load
            object gameData = null;

            // Misc things
            IAsyncResult result;
            StorageContainer container = null;
            Stream stream = null;

            try {
                // With no device, storage disabled or storage declined, nothing is read and the
                // method returns null.
                if (Device != null && storageDeviceEnabled == true && storageDeclined == false) {
                    result = Device.BeginOpenContainer(gameName + "-" + containername, null, null);
                    // Blocks the calling thread until the container is open.
                    result.AsyncWaitHandle.WaitOne();

                    container = game.storageHandler.Device.EndOpenContainer(result);
                    result.AsyncWaitHandle.Close();

                    // Opens the file based on the options passed (common sense at this point, right?!)
                    if (container.FileExists(filename)) {
                        stream = container.OpenFile(filename, FileMode.Open);
                        System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(type);
                        gameData = serializer.Deserialize(stream);
                        // Closing the stream here and again in finally is harmless, because a
                        // second Close does nothing.
                        stream.Close();
                    }

                    container.Dispose();
                }

            }
            catch {
            }
            finally {
                if (stream != null) { stream.Close(); }
                if (container != null) { container.Dispose(); }

                // If we were using a loading screen...
                if (loadScreenThread != null) {
                    // Force it to close
                    loadScreenHandler.backgroundThreadExit.Set();

                    // Wait till it does
                    loadScreenThread.Join();

                    // Wait until the loading screen reports it has been killed
                    while (!loadScreenHandler.loadScreen.loadScreenKilled) ;
                }
            }

            return gameData;
            
        }

        public bool SaveGameData(CalnoNorGame game, string containername, string filename, object gameData, LoadScreen loadScreen) {

            // Set up the loading screen
            initLoadScreen(game, loadScreen);

            // Misc things
            IAsyncResult result;
            StorageContainer container = null;
            Stream stream = null;


            try {
                if (Device != null && storageDeviceEnabled == true && storageDeclined == false) {

                    result = Device.BeginOpenContainer(gameName + "-" + containername, null, null);
                    result.AsyncWaitHandle.WaitOne();

                    container = game.storageHandler.Device.EndOpenContainer(result);
                    result.AsyncWaitHandle.Close();

                    // The data is serialized in memory first, so an object that can't be serialized
                    // leaves the old copy in place.
                    MemoryStream data = new MemoryStream();
                    System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(gameData.GetType());
                    serializer.Serialize(data, gameData);

                    // If it already exists, delete it so we can save a new copy
                    if (container.FileExists(filename)) { container.DeleteFile(filename); }

                    stream = container.CreateFile(filename);
                    data.WriteTo(stream);
                }
            }
            catch {
                return false;
            }
            finally {
                if (stream != null) { stream.Close(); }
                if (container != null) { container.Dispose(); }

                // If we were using a loading screen...
                if (loadScreenThread != null) {
                    // Force it to close
                    loadScreenHandler.backgroundThreadExit.Set();

                    // Wait till it does
                    loadScreenThread.Join();
                }
            }

            // True unless the save threw; with no usable device nothing is written and true is
            // still returned.
            return true;

        }

        /// <summary>
        /// Sets up the thread needed for showing the loading screen
        /// </summary>
        /// <param name="game"></param>
        /// <param name="loadScreen"></param>
        private void initLoadScreen(CalnoNorGame game, LoadScreen loadScreen) {
            // If we're using a loading screen
            if (loadScreen != null) {
                // Creates a screen handler object that contains the screen and can be passed as a paramter to the thread for the screen
                this.loadScreenHandler = new LoadScreenHandler(game, loadScreen);

                // Sets our loading screen to tell our game not to do certain things while storage is loading
                loadScreenHandler.loadScreen.setCallingScene(null); // "null" because there is no scene passed to this handler (which so far is all we need to perform basic loading screen tasks).

                // Begins a seperate thread for the loading screen so we can have a moving loading screen (hopefully) during save actions
                this.loadScreenThread = new Thread(loadScreenHandler.doLoadScreen);
                if (loadScreenThread != null) {
                    loadScreenThread.Start();
                }
            }
        }

    }
}
