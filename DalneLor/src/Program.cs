namespace DalneLor
{
#if WINDOWS || XBOX
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            using (IAISGame game = new IAISGame())
            {
                game.Run();
            }
        }
    }
#endif
}
