using Microsoft.Xna.Framework;

namespace Examples
{
    /// <summary>
    /// Runs one of the library's scenes that the game doesn't use: "topdown" (the default) or "3d".
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            using (Game game = (args.Length > 0 && args[0] == "3d") ? (Game)new Example3D() : new ExampleTopDown())
            {
                game.Run();
            }
        }
    }
}
