// Stand-in for XNA's Microsoft.Xna.Framework.GamerServices (the sign-in and store service),
// which MonoGame does not have and which is not rebuilt here. It answers only what the game asks:
// trial mode is on (unpaid) unless a test sets Guide.SimulateTrialMode = false; the Guide overlay
// is never visible; the marketplace cannot be reached (ShowMarketplace throws); one local profile,
// named after the OS user, is signed in on PlayerIndex.One with a blank gamer picture.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.GamerServices {

    /// <summary>
    /// The system overlay. It never opens here.
    /// </summary>
    public static class Guide {

        /// <summary>
        /// What IsTrialMode answers; only a test sets it to false.
        /// </summary>
        public static bool SimulateTrialMode { get; set; } = true;

        public static bool IsTrialMode {
            get { return SimulateTrialMode; }
        }

        public static bool IsVisible {
            get { return false; }
        }

        /// <summary>
        /// There is no store to show, so this fails as XNA does when the marketplace can't be shown.
        /// </summary>
        public static void ShowMarketplace(PlayerIndex player) {
            throw new InvalidOperationException("No marketplace is available.");
        }
    }

    public abstract class Gamer {

        private static readonly SignedInGamerCollection signedInGamers = new SignedInGamerCollection();

        /// <summary>
        /// The gamers signed in, by controller.
        /// </summary>
        public static SignedInGamerCollection SignedInGamers {
            get { return signedInGamers; }
        }

        public string Gamertag { get; protected set; }

        public GamerProfile GetProfile() {
            return new GamerProfile();
        }
    }

    /// <summary>
    /// The local profile.
    /// </summary>
    public class SignedInGamer : Gamer {

        internal SignedInGamer(string gamertag) {
            Gamertag = gamertag;
        }
    }

    /// <summary>
    /// Signed-in gamers by PlayerIndex; null where nobody is signed in. Only PlayerIndex.One has
    /// someone: the OS user.
    /// </summary>
    public class SignedInGamerCollection {

        private readonly SignedInGamer[] gamers = new SignedInGamer[4];

        internal SignedInGamerCollection() {
            gamers[(int)PlayerIndex.One] = new SignedInGamer(Environment.UserName);
        }

        public SignedInGamer this[PlayerIndex index] {
            get { return gamers[(int)index]; }
        }
    }

    public class GamerProfile {

        /// <summary>
        /// A blank picture: the 64x64 opaque grey PNG that ships in this assembly.
        /// </summary>
        public Stream GetGamerPicture() {
            return typeof(GamerProfile).Assembly.GetManifestResourceStream("GamerPicture.png");
        }
    }

    /// <summary>
    /// Pumps gamer services in XNA; here there is nothing to pump.
    /// </summary>
    public class GamerServicesComponent : GameComponent {

        public GamerServicesComponent(Game game)
            : base(game) {
        }
    }
}
