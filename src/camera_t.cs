using System;
using Sce.PlayStation.Core;

namespace game
{
    /// <summary>
    /// Single global camera that follows the player's X across the wrapping level; only the
    /// horizontal position is tracked.
    /// </summary>
    public class camera_t
    {
        public static camera_t g;

        private float pos_x;

        public camera_t()
        {
            g = this;
            // Needs player_t.g to exist already, because the camera starts centred on the player.
            pos_x = player_t.g.get_pos().X;
        }

        public void dispose()
        {
            g = null;
        }

        public float get_pos_x() { return pos_x; } // world space

        /// <summary>
        /// Turns world X into a view offset that puts pos_x at screen X 640; a camera at 1000 gives
        /// -360.
        /// </summary>
        public float get_view_x() { return -(pos_x - 640.0f); }

        public void update()
        {
            float player_x = player_t.g.get_pos().X;
            float player_left = player_x;
            float player_right = player_x;
            player_left -= 50.0f;
            player_right += 50.0f;
            // Wrap-aware distance to a 100-unit dead zone around the player. gap is non-zero only
            // when the camera lies outside it, and then it is the shift needed to reach the nearer
            // edge.
            float gap = level_t.g.x_dist(player_left, pos_x);
            if (gap < 0.0f)
            {
                gap = level_t.g.x_dist(player_right, pos_x);
                if (gap > 0.0f)
                {
                    gap = 0.0f;
                }
            }
            // The camera catches up 10% of the gap per step, clamped to between 4 and 8 units. A
            // gap under 4 is closed at once, so it does not crawl forever.
            float step = gap * 0.1f;
            float blend_factor = 2.0f;
            // Runs the catch-up step twice a frame; gap is not recomputed, so a gap of 6 can move
            // the camera 8 units.
            for (int i = 0; i < blend_factor; i++)
            {
                if (Math.Abs(gap) < 4.0f)
                {
                    pos_x += gap;
                }
                else
                {
                    if (Math.Abs(step) < 4.0f)
                    {
                        if (step < 0.0f)
                        {
                            step = -4.0f;
                        }
                        else
                        {
                            step = 4.0f;
                        }
                    }
                    else
                    {
                        step = mh.limit_f(step, -8.0f, 8.0f);
                    }
                    pos_x += step;
                }
                // Wraps after every step so pos_x stays inside [0, width) for the next wrap-aware
                // distance.
                if (pos_x < 0.0f)
                {
                    pos_x += level_t.g.get_width();
                }
                else
                if (pos_x >= level_t.g.get_width())
                {
                    pos_x -= level_t.g.get_width();
                }
            }
        }
    }
}
