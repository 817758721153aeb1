using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Storage;

namespace BelvoMex {
    /// <summary>
    /// Base class for games built on this framework; subclasses hook in through GameSpecificUpdate,
    /// handleStoragePull, loadInitialData and the player-adding methods.
    /// </summary>
    public abstract class CalnoNorGame : Game {

        // ****************
        // *** PROPERTIES
        //

        /// <summary>
        /// The base name used in storage (in CalnoNor, this is appended with '-').
        /// </summary>
        string gameName;

        /// <summary>
        /// The default size of the game.
        /// This is the size of the game that is exposed to the developer,
        /// regardless of the actual size of the screen or screen dimensions.
        /// </summary>
        public Vector2 logicalScreenSize;

        /// <summary>
        /// The actual size of the texture the game is rendered to before being scaled to the physical screen size.
        /// </summary>
        public Vector2 physicalTextureScaleSize;

        /// <summary>
        /// The size of the actual screen dimensions in pixels.
        /// </summary>
        public Vector2 physicalScreenSize;

        /// <summary>
        /// The Vector2 you multiply by when converting from logical to physical screen size.
        /// </summary>
        public Vector2 screenScalerLogicalToPhysical;

        /// <summary>
        /// The Vector2 you multiply by when converting from texture to physical screen size.
        /// </summary>
        public Vector2 screenScalerTextureToPhysical;

        /// <summary>
        /// The Vector2 you multiply by when converting from texture to logical screen size.
        /// </summary>
        public Vector2 screenScalerTextureToLogical;

        /// <summary>
        /// The entire screen, using the actual screen dimensions in pixels.
        /// </summary>
        public Rectangle fullScreenRectangle;

        /// <summary>
        /// The aspect ratio of the screen.
        /// </summary>
        public float aspectRatio;

        /// <summary>
        /// Handles signing in to Live, getting gamer tags and images, etc.
        /// </summary>
        private GamerServicesComponent gamerServices;

        // *** GRAPHICS *** //

        /// <summary>
        /// The graphics device the game renders with.
        /// </summary>
        public GraphicsDevice device;

        /// <summary>
        /// The graphics device manager of the game.
        /// </summary>
        protected GraphicsDeviceManager graphics;

        /// <summary>
        /// The basic effect created for the graphics device.
        /// </summary>
        public BasicEffect effect;

        /// <summary>
        /// Texture to fill in gamer picture places where a user hasn't signed in.
        /// </summary>
        public Texture2D blankGamerPicture;

        // *** PLAYER STUFF *** //

        /// <summary>
        /// Array of players.
        /// </summary>
        public Player[] player;

        /// <summary>
        /// Defines how many players can play the game at one time.
        /// This is the length of the arrays the game uses to store references
        /// to certain information about the player.
        /// </summary>
        public int maxPlayers;

        /// <summary>
        /// Represents the number of players currently playing the game.
        /// Must be smaller or equal to maximumPlayers.
        /// </summary>
        public int activePlayers;

        // *** CONTROLS *** //

        /// <summary>
        /// Used to decide if the player is plaing with a keyboard/mouse (LEGACY PC CRAP!!!).
        /// Is true for desktop players, and userGamePad is false -> user wants to use the keyboard.
        /// </summary>
        public bool useKeyboard;

        // *** GAMESTATES *** //

        /// <summary>
        /// Defines the state of the game. Used in Update and Draw methods.
        /// </summary>
        public GameStateInfo gameStateInfo;

        // *** PERMANENT SAVE DATA STORAGE *** //
        
        /// <summary>
        /// A collection of persistant data that needs to be reliably saved and loaded.
        /// </summary>
        public HighScoreList highScoreList;

        /// <summary>
        /// A helper class for storing and loading permanent data to a hard drive, disc-drive, or memory card.
        /// </summary>
        public StorageHandler storageHandler;

        // *** AUDIO *** //
        
        /// <summary>
        /// A helper class to play sounds and music at loop points to make seemless transitions or continuous loops.
        /// </summary>
        public AudioHandler audioHandler;

        // *** TEXT RENDERING

        /// <summary>
        /// The default font used for labels.
        /// </summary>
        public SpriteFont mainFont;    // Main font

        /// <summary>
        /// Storage for all the game specific fonts.
        /// </summary>
        public List<SpriteFont> gameFont; // Game Fonts

        // *** SPRITE BATCHES *** //
        
        // Initial optimization that allows us to use alpha blending and Keep Pixels Looking Pixely (a.k.a. have sharp edges in their sprites without using filtering) from the MonoCross forums
        public SpriteBatch alphaBatch;
        public SpriteBatch additiveBatch;

        // Really stupid random number generator (which shouldn't be used, but exists for temporary hacks).
        public Random rn;


        /// <summary>
        /// Creates a new CalnoNorGame called [name] which has a window [isFullScreen] decides if the game starts with a maximized window immediately.
        /// </summary>
        /// <param name="gameName"></param>
        public CalnoNorGame(string gameName, bool isFullScreen) {

            // **** MICROSOFT'S XNA BASE COMPONENTS

            // This thing handles things like signing in to Live, getting gamer tags and images, etc.
            gamerServices = new GamerServicesComponent(this);
            // Registering gamer services as a component lets base.Update pump it during normal
            // play; while the Guide is open, Update pumps it directly instead.
            Components.Add(gamerServices);

            // **** XDRUP

            // graphics

            graphics = new GraphicsDeviceManager(this);

            // Starts with all three sizes equal, so every scaler is (1,1) until a subclass calls
            // setScreenSize again; any later call must still come before the device is created for
            // the back buffer size to apply.
            setScreenSize(new Vector2(1280, 720), new Vector2(1280, 720), new Vector2(1280, 720));

            // player

            player = new Player[4];
            // Always four slots, whatever maxPlayers says; Update, deleteAllPlayersExceptFirst and
            // addFirstPlayerXBox all rely on indices 0 to 3 being non-null.
            for (int i = 0; i < 4; i++) {
                player[i] = new Player(this);
            }

            // The name of this game, used for storage.
            this.gameName = gameName;

            // The storage handler is built with storageDeviceEnabled false, so Update never shows
            // the device selector until a subclass turns it on.
            gameStateInfo = new GameStateInfo();

            // Sets up the game to use the proper "Content" directory for XNA stuffz
            Content.RootDirectory = "Content";

            // Sets up audio handler
            audioHandler = new AudioHandler();

            // Initializes the storage handler for this game
            storageHandler = new StorageHandler(gameName);

            // Sets up the game's list of Fonts
            gameFont = new List<SpriteFont>();

            // I shouldn't need this as I have my own random number generator, but it's here for quick hacks
            rn = new Random();
        
        }

        /// <summary>
        /// The device only exists after the graphics manager has created it, so effect creation
        /// waits until Initialize rather than running in the constructor.
        /// </summary>
        protected override void Initialize() {
            // get graphics device
            device = graphics.GraphicsDevice;
            // initialize the basic effect
            effect = new BasicEffect(device);
            // Initialize the base game
            base.Initialize();
        }

        /// <summary>
        /// Only alphaBatch is registered as the SpriteBatch service; additiveBatch is reached
        /// through this field.
        /// </summary>
        protected override void LoadContent() {

            // Builds spritebatches
            alphaBatch = new SpriteBatch(GraphicsDevice);
            additiveBatch = new SpriteBatch(GraphicsDevice);

            // Loads all the fonts for the game
            mainFont = Content.Load<SpriteFont>("Fonts\\sf_mainfont");
            // The in-game font becomes gameFont[0], because the list is empty before this call.
            addGameFont("Fonts\\sf_ingamefont");

            // Adds sprite batches as services to be used in other areas through services
            Services.AddService(typeof(SpriteBatch), alphaBatch);

            // Loads up textures
            blankGamerPicture = Content.Load<Texture2D>("spr_noGamer");
        }

        protected override void UnloadContent() {
        }

        /// <summary>
        /// This manages update-time functions including player input, storage and audio.
        /// </summary>
        protected override void Update(GameTime gameTime) {

            // Do gamerservices if paused
            if (Guide.IsVisible) {
                // While the Guide overlay is visible only gamer services advance; game logic,
                // audio and players are frozen for that frame.
                gamerServices.Update(gameTime);
                return;
            }

            // Check for storage callback
            if (storageHandler.storageDeviceEnabled == true && storageHandler.storagePending == false && storageHandler.storageDeclined == false) {
                // If we don't have a storage device, or our storage device is disconnected, attempt to get another one
                if (storageHandler.Device == null || storageHandler.Device.IsConnected == false) {
                    // Call pre-loading routine for game specific loading
                    handleStoragePull();

                    // Try to show the storage device selector.
                    try {
                        // The pending flag is set before the selector opens so that the next
                        // frames skip this block instead of opening a second selector while the
                        // first is still up.
                        storageHandler.storagePending = true;
                        StorageDevice.BeginShowSelector(StorageCompletedCallback, storageHandler);
                    }

                    catch {
                        // If the selector can't open, clearing the flag lets the next frame try
                        // again, because the declined flag is left unset.
                        storageHandler.storagePending = false;
                        storageHandler.Device = null;
                    }

                    // Game updates are skipped on any frame that starts a storage request.
                    return;
                }
            }

            // Otherwise, handle the game as usual
            GameSpecificUpdate(gameTime);
            // Game logic runs before audio and player updates, so a player's gamepad state changes
            // only after the game has read it for this frame.
            audioHandler.Update(gameTime);
            for (int i = 0; i < 4; i++) {
                player[i].Update(gameTime);
            }
            base.Update(gameTime);

        }


        /// <summary>
        /// Sets the logical screen size (the dimensions used to code the game) and the physical screen size which the game maps the logical screen to.
        /// </summary>
        /// <param name="logicalScreenSize">Logical screen size.</param>
        /// <param name="physicalScreenSize">Physical screen size.</param>
        protected void setScreenSize(Vector2 logicalScreenSize, Vector2 physicalTextureScreenSize, Vector2 physicalScreenSize) {
            this.logicalScreenSize = logicalScreenSize;
            this.physicalTextureScaleSize = physicalTextureScreenSize;
            this.physicalScreenSize = physicalScreenSize;
            // Component-wise division; for example a 1280x720 logical size on a 1920x1080 screen
            // gives a scaler of (1.5, 1.5).
            screenScalerLogicalToPhysical = physicalScreenSize / logicalScreenSize;
            screenScalerTextureToPhysical = physicalScreenSize / physicalTextureScreenSize;
            screenScalerTextureToLogical = logicalScreenSize / physicalTextureScreenSize;
            fullScreenRectangle = new Rectangle(0, 0, (int)physicalScreenSize.X, (int)physicalScreenSize.Y);
            // Only sets the preferred size; the back buffer keeps its old size unless the device
            // is later created or ApplyChanges is called.
            graphics.PreferredBackBufferWidth = (int)physicalScreenSize.X;
            graphics.PreferredBackBufferHeight = (int)physicalScreenSize.Y;
        }

        /// <summary>
        /// Returns a logical-to-physical scaled screen rectangle.
        /// Use this for generic rectangles, size should be specified using the logical screen size the developer used to define all the game coords.
        /// </summary>
        /// <param name="x">Left</param>
        /// <param name="y">Top</param>
        /// <param name="width">Right</param>
        /// <param name="height">Bottom</param>
        /// <returns></returns>
        public Rectangle screenRectangle(float x, float y, float width, float height) {
            // Each value is truncated toward zero after scaling, so small rectangles can lose up
            // to a pixel; a width of 10.9 logical at 1.5x gives 16, not 16.35.
            return new Rectangle((int)(x * screenScalerLogicalToPhysical.X), (int)(y * screenScalerLogicalToPhysical.Y), (int)(width * screenScalerLogicalToPhysical.X), (int)(height * screenScalerLogicalToPhysical.Y));
        }

        /// <summary>
        /// Returns a logical-to-physical scaled screen rectangle.
        /// Use this for generic rectangles, size should be specified using the logical screen size the developer used to define all the game coords.
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        public Rectangle screenRectangle(Vector2 pos, Vector2 size) {
            return screenRectangle(pos.X, pos.Y, size.X, size.Y);
        }

        /// <summary>
        /// Returns a logical-to-physical scaled screen rectangle.
        /// Use this for generic rectangles, size should be specified using the logical screen size the developer used to define all the game coords.
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        public Rectangle screenRectangle(Vector2 pos, float width, float height) {
            return screenRectangle(pos.X, pos.Y, width, height);
        }

        /// <summary>
        /// Returns a logical-to-physical scaled screen rectangle.
        /// Use this for generic rectangles, size should be specified using the logical screen size the developer used to define all the game coords.
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        public Rectangle screenRectangle(Vector2 pos, int width, int height) {
            return screenRectangle(pos.X, pos.Y, width, height);
        }

        /// <summary>
        /// Returns a texture-to-physical scaled screen rectangle.
        /// Use this to keep texture sizes based on authored size in Photoshop, but scale the texture to the physical screen dimensions.
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="tex"></param>
        /// <returns></returns>
        public Rectangle screenRectangle(Vector2 pos, Texture2D tex) {
            // The position scales from logical to physical, but the size scales from texture to
            // physical, so the texture keeps its authored pixel size relative to the texture
            // resolution.
            return new Rectangle((int)(pos.X * screenScalerLogicalToPhysical.X), (int)(pos.Y * screenScalerLogicalToPhysical.Y), (int)(tex.Width * screenScalerTextureToPhysical.X), (int)(tex.Height * screenScalerTextureToPhysical.Y));
        }

        /// <summary>
        /// Returns a logical-to-physical scaled screen rectangle.
        /// Use this for generic rectangles, size should be specified using the logical screen size the developer used to define all the game coords.
        /// </summary>
        /// <param name="x">Left</param>
        /// <param name="y">Top</param>
        /// <param name="width">Right</param>
        /// <param name="height">Bottom</param>
        /// <returns></returns>
        public Rectangle screenRectangle(int x, int y, int width, int height) {
            return screenRectangle((float)x, (float)y, (float)width, (float)height);
        }

        /// <summary>
        /// Returns a logical-to-physical scaled screen rectangle.
        /// Use this for generic rectangles, size should be specified using the logical screen size the developer used to define all the game coords.
        /// </summary>
        /// <param name="rect"></param>
        /// <returns></returns>
        public Rectangle screenRectangle(Rectangle rect) {
            return screenRectangle((float)rect.X, (float)rect.Y, (float)rect.Width, (float)rect.Height);
        }

        /// <summary>
        /// Returns a logical-to-physical scaled screen rectangle that does not re-scale on texture size... this is in response to a bug with TitleScene.cs.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        public Rectangle screenRectangleForcedSize(float x, float y, float width, float height) {
            return new Rectangle((int)(x * screenScalerLogicalToPhysical.X), (int)(y * screenScalerLogicalToPhysical.Y), (int)(width * screenScalerLogicalToPhysical.X), (int)(height * screenScalerLogicalToPhysical.Y));
        }

        /// <summary>
        /// Returns a logical-scaled but does NOT texture scale size (for when we want to explicity set a size rather than base it on a texture).
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        public Rectangle screenRectangleForcedSize(Vector2 pos, Vector2 size) {
            return screenRectangleForcedSize(pos.X, pos.Y, size.X, size.Y);
        }


        /// <summary>
        /// Returns logical-scaled angle from vector via Atan calculation
        /// </summary>
        /// <param name="vec"></param>
        /// <returns></returns>
        public float AngleFromVector(Vector2 vec) {
            // Normalizing a zero vector would produce NaN, so a zero input returns angle 0
            // instead.
            if (vec == Vector2.Zero) {
                return 0;
            }
            // Normalizing does not change Atan2's result; the angle is in radians, between -pi and
            // pi, measured from +X toward +Y.
            vec.Normalize();
            return (float)Math.Atan2(vec.Y, vec.X);
        }


        /// <summary>
        /// Method to get game-type specific checks (e.g. XSpline game specific aspects).
        /// </summary>
        protected virtual void GameSpecificUpdate(GameTime gameTime) { }


        // ************************************
        // *** PLAYER ADD/DELETION FUNCTIONS
        //

        /// <summary>
        /// Deletes all players from the game.
        /// </summary>
        public virtual void deleteAllPlayers() {
            activePlayers = 0;
            for (int i = 0; i < 4; i++) {
                player[i].active = false;
            }
        }

        /// <summary>
        /// Deletes all players, except the first player, from the game.
        /// </summary>
        public virtual void deleteAllPlayersExceptFirst() {
            activePlayers = 1;
            for (int i = 1; i < 4; i++) {
                player[i].active = false;
            }
        }

        /// <summary>
        /// Main function for determining if the game should add the first player, which platform control to use.
        /// </summary>
        /// <returns></returns>
        public virtual bool addFirstPlayer() {

            // Returns true both when player 0 was already active and when one joined this call.
            bool playerJustAdded = false;

                // If there's already a player 0
                if (player[0].active == true) {
                    playerJustAdded = true;
                }
                // If we need to add a player 0
                else {
                    // Only the gamepad path is used; the touch variant is never called from here.
                    playerJustAdded = addFirstPlayerXBox();
                }

            return playerJustAdded;
        }


        /// <summary>
        /// Adds a new player to the platform, which control scheme they use (player's keyboard, or they press a button on their gamepad).
        /// Avoids checking the players already added, which is important when counting maximum available players.
        /// </summary>
        protected virtual bool addFirstPlayerWphone7() {
            bool playerJustAdded = false;
            Gpad checkGpad;
            ButtonPress bp;
            // The touch path always binds to PlayerIndex.One.
            checkGpad = new TouchGpad(this, PlayerIndex.One);
            bp = checkGpad.MenuButtonPressed(false, false);
            if (bp == ButtonPress.Select) {
                // Create a new player object
                player[0] = new Player(this);
                player[0].active = true;
                player[0].gpad = new TouchGpad(this, PlayerIndex.One);
                activePlayers = 1;
                playerJustAdded = true;
            }
            return playerJustAdded;
        }

        /// <summary>
        /// Adds a new player to the platform, which control scheme they use (player's keyboard, or they press a button on their gamepad).
        /// Avoids checking the players already added, which is important when counting maximum available players.
        /// </summary>
        protected virtual bool addFirstPlayerXBox() {
            bool playerJustAdded = false;
            Gpad checkGpad;
            ButtonPress bp;
            // For each possible playerIndex
            for (PlayerIndex playerIndex = PlayerIndex.Four; playerIndex >= PlayerIndex.One; playerIndex--) {
                // The loop runs from Four down to One and doesn't stop on a match, so if several
                // pads press Select in the same frame, the lowest index wins.
                checkGpad = new Gpad(this, playerIndex);
                bp = checkGpad.MenuButtonPressed(false, false);
                
                // If a player at this index wants to play
                if (bp == ButtonPress.Select) {
                    // Create a new player object
                    player[0] = new Player(this);
                    // The Player made in the constructor is replaced, so any state it held is
                    // lost.
                    player[0].active = true;
                    player[0].gpad = new Gpad(this, playerIndex);
                    activePlayers = 1;
                    playerJustAdded = true;
                }
            }
            return playerJustAdded;
        }

        /// <summary>
        /// Assigns which gamepads can be used in the game. XBox controller gamepads are assigned in game, the first player to join is player one, not the controller to join.
        /// However, here CalnoNor is reading the controllers in which would be able to join (If Joe Gamepad 1 was unplugged, Joe Gamepad 2 would be able to join).
        /// </summary>
        public virtual void addPlayers(int maxPlayers) {
        }


        /// <summary>
        /// A callback for pre-load phase, before the storage device selection dialog is shown.
        /// </summary>
        protected virtual void handleStoragePull() {

        }


        /// <summary>
        /// Initial data load function. This is called by the Load Game Data callback, and is intended to be filled in by the developer.
        /// </summary>
        protected virtual void loadInitialData() {

            // Load HighScore Data
            highScoreList = (HighScoreList) storageHandler.LoadGameData(this, "GameData", "HighScores", typeof(HighScoreList), null);
            // A failed or empty load, including no device or no saved file, yields a fresh empty
            // list instead of null.
            if (highScoreList == null) {
                highScoreList = new HighScoreList();
            }

        }

        /// <summary>
        /// Convenient method to add a new font to a game (shortcuts around content.rootdirectory-loading font requirements).
        /// </summary>
        /// <param name="name">path to font, excluding starting with 'Content' (and ending also)</param>
        public void addGameFont(string name) {
            // The name is relative to Content.RootDirectory, so it must not start with "Content".
            gameFont.Add(Content.Load<SpriteFont>(name));
        }

        protected override void Draw(GameTime gameTime) {
            base.Draw(gameTime);
        }
        
        
        /// <summary>
        /// Storage callback. This is called when a storage device is manually or autonmatically selected from an action initiating the process.
        /// Handles the result of the StorageDevice.BeginShowSelector call.
        /// Currently the main purpose of this call is to attempt to load all game data from storage or, if no data exists, create new data and thus enable storage for future loads/saves.
        /// </summary>
        /// <param name="result">Result from BeginShowSelector</param>
        private void StorageCompletedCallback(IAsyncResult result) {

            // Update storage handler from async result
            storageHandler = (StorageHandler)result.AsyncState;

            // Safer way of waiting for dialog to close
            while (Guide.IsVisible) ;

            // Actual procedure for storage device is Selector -> Callback -> Game Load Data -> Set storagePending false -> Call Container Saves/Loads -> Set Container storagePending false
            try {

                // Retrieve selected storage device
                storageHandler.Device = StorageDevice.EndShowSelector(result);

            }

            // Probably an exception thrown because the game has been placed in the background
            catch {
                // Device becomes null here, so the check below also marks the storage as declined.
                storageHandler.storagePending = false;
                storageHandler.Device = null;
            }

            // If the Device is null, the game was removed or unplugged from main memory...
            if (storageHandler.Device == null) {
                // So set things up for the game to check for storage again.
                storageHandler.storagePending = false;
                // Mark the storage device as declined.
                storageHandler.storageDeclined = true;
                // Once declined is set, Update stops asking for a device until something clears
                // the flag.
                return;
            }


            // Do post-loading routine for game specific loading
            loadInitialData();

            // Set pending boolean to false to deal with game-specific storage loading and/or saving
            storageHandler.storagePending = false;

            // Reset declined boolean to allow the game to try to show storage dialog again
            storageHandler.storageDeclined = false;
        }
    }
}
