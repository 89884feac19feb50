/*
 * Program entry: sets up renderables first, then constructs game_t and runs it through game_t.g.
 */
using Sce.PlayStation.Core.Graphics;

namespace game
{
    static class main_t
    {
        static void Main(string[] args)
        {
            // Initialize game
            renderable_t.init_renderables();

            // Start
            new game_t();
            game_t.g.run();
        }
    }
}
