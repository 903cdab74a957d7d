/*
 * Entry point: creates a Game and hands control to Run.
 */
namespace AlbeMex
{
    class Program
    {
        static void Main(string[] args)
        {
            Game _game = new Game();
            _game.Run();
        }
    }
}
