/*
 * Title menu with three items. Play opens level select, and settings hands control to a
 * settings_menu_t until it deactivates. Reset walks a state machine that asks for confirmation,
 * clears progress in level_select_t and level_t, starts a save and waits for the progress
 * animation to finish. update serves the settings menu first, then the reset panel, and only
 * otherwise moves the highlighted item.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;

namespace game
{
    public class main_menu_t : screen_t
    {
        private enum main_item_id_t
        {
            play,
            settings,
            reset,
            num,
        };

        /// <summary>
        /// ask waits for confirm or cancel, reset runs once, wait lasts until the progress
        /// animation ends, and done waits for select to close the panel.
        /// </summary>
        private enum reset_state_t
        {
            ask,
            reset,
            wait,
            done,
        };

        /// <summary>
        /// Static, so the sprite group 1 unload happens only for the first main menu created in a
        /// run, not on later returns from other screens.
        /// </summary>
        private static bool first_create = true;

        private sprite_t bg_spr;

        /// <summary>
        /// Order must match main_item_id_t, since the enum value indexes this array.
        /// </summary>
        private static string[] main_item_spr_names = new string[]
        {
            "main_menu/main_play",
            "main_menu/main_settings",
            "main_menu/main_reset",
        };
        private sprite_t main_panel_spr;
        private sprite_t[] main_item_sprs;

        private int main_item_idx;

        private settings_menu_t settings_menu;

        private sprite_t reset_panel_spr;
        private sprite_t reset_warning_spr;
        private sprite_t reset_progress_spr;
        private sprite_t reset_progress_text_spr;
        private sprite_t reset_done_spr;
        /// <summary>
        /// Read only while reset_panel_spr is visible, and set to ask each time the panel opens.
        /// </summary>
        private reset_state_t reset_state;

        public main_menu_t()
        {
            if (first_create)
            {
                first_create = false;

                // @sync(load_wait_changes) - this'll be loaded when the game starts
                sprite_t.unload_data(group_start: 1, group_end: 1);
            }

            bg_spr = sprite_t.create("main_menu/mainmenu", depth_base_t.hud, 10, 0, pos_space_t.screen, 0);
            bg_spr.set_scale(2.0f);

            string cur_tile_name = level_select_t.get_cur_tile_name();
            level_tile_data_t tile_data = level_select_t.all_tile_data[cur_tile_name];
            int world_idx = tile_data.world;
            bg_theme_t bg_theme = bg_theme_t.themes[world_idx];

            main_panel_spr = sprite_t.create(
                "main_menu/main_panel", depth_base_t.hud, 4, 0, pos_space_t.screen, 0);
            main_panel_spr.set_scale(2.0f);
            main_panel_spr.set_pos(0.0f, 0.0f);

            main_item_sprs = new sprite_t[(int)main_item_id_t.num];
            // Items stack 48 pixels apart starting at y 240, giving 240, 288 and 336.
            int cur_y = 240;
            for (int idx = 0; idx < (int)main_item_id_t.num; idx++)
            {
                string main_item_spr_name = main_item_spr_names[idx];
                main_item_sprs[idx] = sprite_t.create(main_item_spr_name,
                    depth_base_t.hud, 3, 0, pos_space_t.screen, 0);
                main_item_sprs[idx].set_scale(2.0f);
                main_item_sprs[idx].set_pos(640.0f, cur_y);

                cur_y += 48;
            }

            main_item_idx = 0;

            settings_menu = new settings_menu_t();

            reset_panel_spr = sprite_t.create(
                "main_menu/reset_panel", depth_base_t.hud, 2, 0, pos_space_t.screen, 0);
            reset_panel_spr.set_scale(2.0f);
            reset_panel_spr.set_pos(0.0f, 0.0f);
            reset_panel_spr.set_visible(false);

            reset_warning_spr = sprite_t.create(
                "main_menu/reset_warning", depth_base_t.hud, 1, 0, pos_space_t.screen, 0);
            reset_warning_spr.set_scale(2.0f);
            reset_warning_spr.set_pos(0.0f, 0.0f);
            reset_warning_spr.set_visible(false);

            reset_progress_spr = sprite_t.create(
                "main_menu/reset_progress", depth_base_t.hud, 1, 0, pos_space_t.screen, 0);
            reset_progress_spr.set_scale(2.0f);
            reset_progress_spr.set_pos(640.0f, 352.0f);
            reset_progress_spr.set_visible(false);

            reset_progress_text_spr = sprite_t.create(
                "main_menu/reset_progress_text", depth_base_t.hud, 1, 0, pos_space_t.screen, 0);
            reset_progress_text_spr.set_scale(2.0f);
            reset_progress_text_spr.set_pos(0.0f, 0.0f);
            reset_progress_text_spr.set_visible(false);

            reset_done_spr = sprite_t.create(
                "main_menu/reset_done", depth_base_t.hud, 1, 0, pos_space_t.screen, 0);
            reset_done_spr.set_scale(2.0f);
            reset_done_spr.set_pos(0.0f, 0.0f);
            reset_done_spr.set_visible(false);

            // Runs once so the highlighted item's sequence is set before the first frame.
            update();
        }

        public override void dispose()
        {
            bg_spr.dispose();
            bg_spr = null;

            main_panel_spr.dispose();
            main_panel_spr = null;
            for (int idx = 0; idx < (int)main_item_id_t.num; idx++)
            {
                main_item_sprs[idx].dispose();
            }
            main_item_sprs = null;

            settings_menu.dispose();
            settings_menu = null;

            reset_panel_spr.dispose();
            reset_panel_spr = null;

            reset_warning_spr.dispose();
            reset_warning_spr = null;

            reset_progress_spr.dispose();
            reset_progress_spr = null;

            reset_progress_text_spr.dispose();
            reset_progress_text_spr = null;

            reset_done_spr.dispose();
            reset_done_spr = null;
        }

        /// <summary>
        /// Hides or shows the panel and item sprites around the settings menu; the background is
        /// left as it is.
        /// </summary>
        public void set_main_visible(bool visible)
        {
            main_panel_spr.set_visible(visible);
            for (int idx = 0; idx < (int)main_item_id_t.num; idx++)
            {
                main_item_sprs[idx].set_visible(visible);
            }
        }

        public override void update()
        {
            if (settings_menu.is_active())
            {
                settings_menu.update();
                // When the settings menu deactivates during its own update, the main items come
                // back on that same frame.
                if (!settings_menu.is_active())
                {
                    set_main_visible(true);
                }
                return;
            }

            if (reset_panel_spr.is_visible())
            {
                if (reset_state == reset_state_t.ask)
                {
                    if (input_t.g.is_pressed(input_t.id_t.menu_back))
                    {
                        reset_panel_spr.set_visible(false);
                        reset_warning_spr.set_visible(false);
                        sound_t.g.play_sfx("interface_back", false);
                    }
                    else if (input_t.g.is_pressed(input_t.id_t.menu_special))
                    {
                        // menu_special confirms and switches the progress sprite to its first
                        // sequence.
                        reset_warning_spr.set_visible(false);
                        reset_progress_spr.set_visible(true);
                        reset_progress_spr.set_seq_by_idx(0);
                        reset_progress_text_spr.set_visible(true);
                        reset_state = reset_state_t.reset;
                        sound_t.g.play_sfx("interface_confirm", false);
                    }
                }
                else if (reset_state == reset_state_t.reset)
                {
                    // The progress reset and save start happen in this single frame. The state
                    // then moves straight to wait, so they are not repeated.
                    level_select_t.reset_progress();
                    level_t.reset_progress();
                    save_load_t.g.start_save();
                    reset_progress_spr.update();
                    reset_state = reset_state_t.wait;
                }
                else if (reset_state == reset_state_t.wait)
                {
                    reset_progress_spr.update();
                    // Only when the progress animation sequence has finished does the done panel
                    // replace the progress sprites.
                    if (reset_progress_spr.is_seq_finished())
                    {
                        reset_progress_spr.set_visible(false);
                        reset_progress_text_spr.set_visible(false);
                        reset_done_spr.set_visible(true);
                        reset_state = reset_state_t.done;
                    }
                }
                else if (reset_state == reset_state_t.done)
                {
                    if (input_t.g.is_pressed(input_t.id_t.menu_select))
                    {
                        reset_panel_spr.set_visible(false);
                        reset_done_spr.set_visible(false);
                        sound_t.g.play_sfx("interface_confirm", false);
                    }
                }
            }
            else
            {
                // main menu
                if (input_t.g.is_pressed(input_t.id_t.menu_up))
                {
                    // Adding num - 1 and taking the remainder steps up with wrap-around and keeps
                    // the value non-negative: from 0 it gives (0 + 2) % 3 = 2.
                    main_item_idx += (int)main_item_id_t.num - 1;
                    main_item_idx %= (int)main_item_id_t.num;
                    sound_t.g.play_sfx("interface_move", false);
                }
                else if (input_t.g.is_pressed(input_t.id_t.menu_down))
                {
                    main_item_idx += 1;
                    main_item_idx %= (int)main_item_id_t.num;
                    sound_t.g.play_sfx("interface_move", false);
                }
                else if (input_t.g.is_pressed(input_t.id_t.menu_select))
                {
                    sound_t.g.play_sfx("interface_confirm", false);
                    // The cast is in range because every change to main_item_idx is taken modulo
                    // num.
                    switch ((main_item_id_t)main_item_idx)
                    {
                        case main_item_id_t.play:
                            game_t.g.set_next_screen(screen_id_t.level_select);
                            break;
                        case main_item_id_t.settings:
                            set_main_visible(false);
                            settings_menu.activate();
                            break;
                        case main_item_id_t.reset:
                            reset_panel_spr.set_visible(true);
                            reset_warning_spr.set_visible(true);
                            reset_state = reset_state_t.ask;
                            break;
                    }
                }

                for (int idx = 0; idx < (int)main_item_id_t.num; idx++)
                {
                    // Sequence 1 marks the highlighted item and 0 marks the others; this is
                    // refreshed every frame the item list has input.
                    int seq_id = (idx == main_item_idx) ? 1 : 0;
                    main_item_sprs[idx].set_seq_by_idx(seq_id);
                }
            }
        }
    }
}
