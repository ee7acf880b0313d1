namespace JalneLin
{
#if WINDOWS || XBOX
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            using (JalneLin game = new JalneLin())
            {
                game.Run();
            }
        }
    }
#endif
}
