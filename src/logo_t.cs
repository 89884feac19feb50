/*
 * Shows the logo while most game data loads, then moves to the main menu, keeping the logo up for
 * about two seconds in total.
 */
using System.Diagnostics;
using System.Threading;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;

namespace game
{
    public class logo_t : screen_t
    {
        private sprite_t screen1_spr;
        private int load_wait_cnt;

        public logo_t()
        {
            screen1_spr = sprite_t.create("logo/screen1", depth_base_t.hud, 4, 0, pos_space_t.screen, 0);
            screen1_spr.set_scale(2.0f);

            // update counts this down from 4, so loading runs on the fourth update and the logo
            // gets frames to show first. After that, update does nothing.
            load_wait_cnt = 4;

            music_t.play(name: "title_screen_music", looped: true);
        }

        public override void dispose()
        {
            screen1_spr.dispose();
            screen1_spr = null;
        }

        public override void update()
        {
            if (load_wait_cnt > 0)
            {
                load_wait_cnt--;
                if (load_wait_cnt > 0)
                {
                    return;
                }

                long start_ticks = Stopwatch.GetTimestamp();

                // @sync(load_wait_changes)
                sprite_t.load_data(group_start: 2, group_end: 89);
                sound_t.g.load_data();

                long end_ticks = Stopwatch.GetTimestamp();

                double elapsed_sec = (double)(end_ticks - start_ticks) / (double)Stopwatch.Frequency;

                int target_wait_ms = 2_000;
                // Sleeps only the rest of the two seconds: a 1.5 s load sleeps 500 ms, and a
                // remainder of 100 ms or less is skipped.
                int to_sleep_ms = target_wait_ms - (int)(elapsed_sec * 1000);
                if (to_sleep_ms > 100)
                {
                    Thread.Sleep(to_sleep_ms);
                }

                game_t.g.set_next_screen(screen_id_t.main_menu);
            }
        }
    }
}
