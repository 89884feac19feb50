/*
 * Lose screen: it shows the lose panel, then after one second reveals the retry text and accepts
 * input to retry the level or return to level select.
 */
using Sce.PlayStation.Core.Graphics;

namespace game
{
    public class lose_t : screen_t
    {
        /// <summary>
        /// Set while this screen exists, and cleared in dispose.
        /// </summary>
        public static lose_t g;

        sprite_t panel_spr;
        sprite_t a_retry_spr;
        float wait_timer;

        public lose_t()
        {
            g = this;

            panel_spr = sprite_t.create("ui/lose_panel", depth_base_t.hud, 9, 0, pos_space_t.screen, 0);
            panel_spr.set_scale(2.0f);
            panel_spr.set_pos(640.0f, 360.0f);

            a_retry_spr = sprite_t.create("ui/lose_text", depth_base_t.hud, 8, 0, pos_space_t.screen, 0);
            a_retry_spr.set_scale(2.0f);
            a_retry_spr.set_pos(640.0f, 360.0f);
            a_retry_spr.set_visible(false);

            wait_timer = 0.0f;
        }

        public override void dispose()
        {
            panel_spr.dispose();
            a_retry_spr.dispose();

            g = null;
        }

        public override void update()
        {
            // Input is ignored until wait_timer reaches one second. On the frame it crosses, the
            // retry text appears and input is read in that same update.
            if (wait_timer < 1.0f)
            {
                wait_timer += game_t.frame_dt;
                if (wait_timer < 1.0f)
                {
                    return;
                }
                a_retry_spr.set_visible(true);
            }

            if (input_t.g.is_pressed(input_t.id_t.menu_select))
            {
                game_t.g.set_next_screen(screen_id_t.level);
            }
            else if (input_t.g.is_pressed(input_t.id_t.menu_back))
            {
                game_t.g.set_next_screen(screen_id_t.level_select);
            }
        }
    }
}
