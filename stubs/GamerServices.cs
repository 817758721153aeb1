// Stand-in for XNA's Microsoft.Xna.Framework.GamerServices (the sign-in and store service),
// which MonoGame does not have and which is not rebuilt here. It answers only what the game asks:
// trial mode is on (unpaid) unless a test sets Guide.SimulateTrialMode = false; the Guide overlay
// is never visible; the marketplace cannot be reached (ShowMarketplace throws); one local profile,
// named after the OS user, is signed in on PlayerIndex.One with a blank gamer picture.
using System;
using System.IO;
using System.IO.Compression;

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

        private static byte[] blankPicture;

        /// <summary>
        /// A blank picture: a 64x64 opaque grey PNG, encoded once.
        /// </summary>
        public Stream GetGamerPicture() {
            if (blankPicture == null) { blankPicture = EncodePng(64, 64, 128); }
            return new MemoryStream(blankPicture, false);
        }

        /// <summary>
        /// Encodes an 8-bit greyscale PNG of one shade.
        /// </summary>
        private static byte[] EncodePng(int width, int height, byte shade) {
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);

            // IHDR: size, bit depth 8, colour type 0 (greyscale), deflate, no filter set, no interlace
            byte[] header = new byte[13];
            WriteBigEndian(header, 0, (uint)width);
            WriteBigEndian(header, 4, (uint)height);
            header[8] = 8;
            WriteChunk(png, "IHDR", header);

            // IDAT: each row is a filter byte (0) then one byte per pixel
            MemoryStream pixels = new MemoryStream();
            using (ZLibStream zlib = new ZLibStream(pixels, CompressionLevel.Optimal, true)) {
                byte[] row = new byte[width + 1];
                for (int x = 1; x <= width; x++) { row[x] = shade; }
                for (int y = 0; y < height; y++) { zlib.Write(row, 0, row.Length); }
            }
            WriteChunk(png, "IDAT", pixels.ToArray());

            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static void WriteChunk(Stream png, string type, byte[] data) {
            byte[] chunk = new byte[data.Length + 12];
            WriteBigEndian(chunk, 0, (uint)data.Length);
            for (int i = 0; i < 4; i++) { chunk[4 + i] = (byte)type[i]; }
            Array.Copy(data, 0, chunk, 8, data.Length);
            // The CRC covers the type and the data.
            WriteBigEndian(chunk, chunk.Length - 4, Crc32(chunk, 4, data.Length + 4));
            png.Write(chunk, 0, chunk.Length);
        }

        private static uint Crc32(byte[] bytes, int offset, int count) {
            uint crc = 0xFFFFFFFF;
            for (int i = offset; i < offset + count; i++) {
                crc ^= bytes[i];
                for (int bit = 0; bit < 8; bit++) {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
                }
            }
            return ~crc;
        }

        private static void WriteBigEndian(byte[] bytes, int offset, uint value) {
            bytes[offset] = (byte)(value >> 24);
            bytes[offset + 1] = (byte)(value >> 16);
            bytes[offset + 2] = (byte)(value >> 8);
            bytes[offset + 3] = (byte)value;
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
