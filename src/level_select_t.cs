/*
 * Drives the level-select map. A static table of tiles holds both the map layout and the player's
 * progress, and a screen object draws that table and lets the player move a cursor between linked
 * tiles. complete_cur_level records a result for the current tile and unlocks its neighbours, and
 * reset_progress, called from the main menu, restores the starting state. Each update reads input
 * and moves the cursor only onto unlocked tiles, unless the unlock-all cheat is on. It then
 * refreshes the cursor position and info panel from the current tile. While the controls overlay
 * is shown, it takes all input until closed.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;

namespace game
{
    /// <summary>
    /// One map tile: its grid cell, its links to other tiles and its progress flags. The progress
    /// fields are changed in place, so every reader of all_tile_data sees the same values.
    /// </summary>
    public class level_tile_data_t
    {
        /// <summary>
        /// Index of the info panel's world picture sequence; the main menu also uses it to index
        /// bg_theme_t.themes.
        /// </summary>
        public int world = 0;
        /// <summary>
        /// Grid cell; calc_tile_pos turns column and row into screen pixels.
        /// </summary>
        public int column = 0;
        public int row = 0;
        /// <summary>
        /// Keys into all_tile_data for the tile reached in that direction. Null means no link, so
        /// the cursor stays put and complete_cur_level skips that direction.
        /// </summary>
        public string left = null;
        public string right = null;
        public string up = null;
        public string down = null;
        /// <summary>
        /// A secret tile is never unlocked by completing a neighbour, and it uses its own tile art.
        /// </summary>
        public bool secret = false;
        /// <summary>
        /// Infinite tiles never show completed or all-saved marks, either on the map or on the info
        /// panel.
        /// </summary>
        public bool infinite = false;
        public bool unlocked = false;
        public bool completed = false;
        /// <summary>
        /// Once set by a completion that kept every miner, this stays true until reset_progress
        /// clears it.
        /// </summary>
        public bool all_saved = false;
        /// <summary>
        /// best_money is the player's best result; high_money is the fixed target from the table,
        /// which reset_progress leaves untouched.
        /// </summary>
        public int best_money = 0;
        public int high_money = 0;
    }

    public class level_select_t : screen_t
    {
        private const int x_start = 400;
        private const int x_step = 80;
        private const int y_start = 300;
        private const int y_step = 80;

        /// <summary>
        /// Top-left position shared by the info panel and every sprite layered over it.
        /// </summary>
        private const int info_panel_x = 432;
        private const int info_panel_y = 32;

        /// <summary>
        /// Values index info_panel_hid_names, so both must stay in the same order.
        /// </summary>
        private enum info_panel_hid_t
        {
            level_money_pos,
            high_money_pos,
        }

        /// <summary>
        /// Map layout and progress in one static table keyed by tile name, with only bay_1 starting
        /// unlocked. Every link here names an existing key and has a matching link back. A link to
        /// a missing key would make the dictionary indexer throw in complete_cur_level and
        /// update_cursor.
        /// </summary>
        public static Dictionary<string, level_tile_data_t> all_tile_data =
            new Dictionary<string, level_tile_data_t>
        {
            { "bay_1", new level_tile_data_t { world = 0, high_money = 2800,
                column = 2, row = 4, right = "bay_2", up = "bay_3", unlocked = true } },
            { "bay_3", new level_tile_data_t { world = 0, high_money = 4400,
                column = 2, row = 3, down = "bay_1", right = "bay_4" } },
            { "bay_2", new level_tile_data_t { world = 0, high_money = 5000,
                column = 3, row = 4, left = "bay_1", up = "bay_4" } },
            { "bay_4", new level_tile_data_t { world = 0, high_money = 4900,
                column = 3, row = 3, left = "bay_3", up = "cove_1",
                down = "bay_2", right = "infinite_special" } },
            { "cove_1", new level_tile_data_t { world = 1, high_money = 4200,
                column = 3, row = 1, up = "cove_3", down = "bay_4",
                right = "cove_2" } },
            { "cove_3", new level_tile_data_t { world = 1, high_money = 2200,
                column = 3, row = 0, right = "cove_4", down = "cove_1" } },
            { "cove_2", new level_tile_data_t { world = 1, high_money = 4150,
                column = 4, row = 1, up = "cove_4", left = "cove_1" } },
            { "cove_4", new level_tile_data_t { world = 1, high_money = 6500,
                column = 4, row = 0, left = "cove_3", down = "cove_2", right = "coast_1" } },
            { "coast_1", new level_tile_data_t { world = 2, high_money = 6150,
                column = 7, row = 0, left = "cove_4", right = "coast_2", down = "coast_4" } },
            { "coast_2", new level_tile_data_t { world = 2, high_money = 6250,
                column = 8, row = 0, left = "coast_1",
                down = "coast_5", right = "coast_3" } },
            { "coast_3", new level_tile_data_t { world = 2, high_money = 6500,
                column = 9, row = 0, left = "coast_2", down = "coast_6" } },
            { "coast_4", new level_tile_data_t { world = 2, high_money = 4200,
                column = 7, row = 1, up = "coast_1", right = "coast_5" } },
            { "coast_5", new level_tile_data_t { world = 2, high_money = 6100,
                column = 8, row = 1, up = "coast_2", right = "coast_6",
                left = "coast_4" } },
            { "coast_6", new level_tile_data_t { world = 2, high_money = 8000,
                column = 9, row = 1, left = "coast_5", up = "coast_3",
                right = "depth_1" } },
            { "depth_1", new level_tile_data_t { world = 3, high_money = 13000,
                column = 13, row = 1, left = "coast_6",
                right = "depth_2", down = "depth_4" } },
            { "depth_2", new level_tile_data_t { world = 3, high_money = 14000,
                column = 14, row = 1, left = "depth_1", right = "depth_3", down = "depth_5" } },
            { "depth_3", new level_tile_data_t { world = 3, high_money = 10000,
                column = 15, row = 1, left = "depth_2", down = "depth_6" } },
            { "depth_4", new level_tile_data_t { world = 3, high_money = 9500,
                column = 13, row = 2, right = "depth_5", up = "depth_1" } },
            { "depth_5", new level_tile_data_t { world = 3, high_money = 7500,
                column = 14, row = 2, right = "depth_6", up = "depth_2",
                left = "depth_4" } },
            { "depth_6", new level_tile_data_t { world = 3, high_money = 14000,
                column = 15, row = 2, left = "depth_5", up = "depth_3",
                down = "depth_boss" } },
            { "depth_boss", new level_tile_data_t { world = 3, high_money = 10000,
                column = 15, row = 3, up = "depth_6" } },
            { "infinite_special", new level_tile_data_t { world = 4, high_money = 12000,
                column = 8, row = 3, left = "bay_4", infinite = true } },
        };

        /// <summary>
        /// Tile the cursor starts on, and the only tile that reset_progress leaves unlocked.
        /// </summary>
        private static readonly string start_tile_name = "bay_1";

        private sprite_t bg_spr;
        /// <summary>
        /// One sprite per entry of all_tile_data, in the dictionary's enumeration order. The array
        /// is rebuilt whenever tile art must change.
        /// </summary>
        private sprite_t[] tile_sprs;
        private sprite_t cursor_spr;
        private sprite_t info_panel_spr;
        private sprite_t info_high_score_beaten_spr;
        private sprite_t info_worldpic_spr;
        private stext_t info_level_money;
        private stext_t info_high_money;
        private sprite_t info_completed_spr;
        private sprite_t info_all_saved_spr;
        /// <summary>
        /// True when the last init_tile_sprs placed at least one locked tile. update uses it to
        /// rebuild the tiles once after the unlock-all cheat turns on.
        /// </summary>
        private bool any_tile_locked;
        /// <summary>
        /// Translucent black full-screen rectangle shown behind the controls panel.
        /// </summary>
        private color_rect_t panel_rect;
        private sprite_t controls_spr;

        private static string[] info_panel_hid_names = new string[]
        {
            "level_money_pos",
            "high_money_pos",
        };

        /// <summary>
        /// Static, so the selected tile survives between screen instances; the main menu reads it
        /// through get_cur_tile_name.
        /// </summary>
        private static string cur_tile_name = start_tile_name;

        public static string get_cur_tile_name()
        {
            return cur_tile_name;
        }

        public static void set_cur_tile_name(string i_cur_tile_name)
        {
            cur_tile_name = i_cur_tile_name;
        }

        /// <summary>
        /// Records a finished run of the current tile. It marks the tile completed, keeps the
        /// larger of the old and new money and, for non-infinite levels, unlocks each non-secret
        /// linked tile. Example: completing bay_4 unlocks cove_1, bay_3, bay_2 and
        /// infinite_special.
        /// </summary>
        public static void complete_cur_level(int money)
        {
            level_tile_data_t tile_data = all_tile_data[cur_tile_name];

            tile_data.completed = true;

            level_data_t level_data = level_t.g.get_data();
            // Levels whose data has no miner_xs never change all_saved.
            if (level_data.miner_xs != null)
            {
                // all_saved is set when the length of miner_xs equals the current count from
                // get_miners. The |= keeps an earlier true result, so a later run that loses
                // miners does not clear it.
                tile_data.all_saved |= (level_data.miner_xs.Length == entity_man_t.g.get_miners().Count);
            }

            // best_money only grows.
            tile_data.best_money = Math.Max(tile_data.best_money, money);

            if (!level_data.infinite)
            {
                // Directions 0 to 3 are left, right, up and down. Each unlock is independent, so
                // their order does not matter.
                for (int cur_dir = 0; cur_dir < 4; cur_dir++)
                {
                    string next_tile_name = null;
                    if (cur_dir == 0)
                    {
                        next_tile_name = tile_data.left;
                    }
                    else if (cur_dir == 1)
                    {
                        next_tile_name = tile_data.right;
                    }
                    else if (cur_dir == 2)
                    {
                        next_tile_name = tile_data.up;
                    }
                    else
                    {
                        next_tile_name = tile_data.down;
                    }

                    if (next_tile_name != null)
                    {
                        level_tile_data_t next_tile_data = all_tile_data[next_tile_name];
                        if (!next_tile_data.secret)
                        {
                            next_tile_data.unlocked = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the larger of the player's best and the table's target for the current tile.
        /// Example: a best of 3000 against a target of 2800 gives 3000.
        /// </summary>
        public static int get_best_or_high_money()
        {
            level_tile_data_t tile_data = all_tile_data[cur_tile_name];
            if (tile_data.best_money > tile_data.high_money)
            {
                return tile_data.best_money;
            }
            return tile_data.high_money;
        }

        /// <summary>
        /// Reads the stored flag only; unlike update_cursor, it ignores the unlock-all cheat. An
        /// unknown name throws.
        /// </summary>
        public static bool is_level_unlocked(string name)
        {
            level_tile_data_t tile_data = all_tile_data[name];
            return tile_data.unlocked;
        }

        /// <summary>
        /// Restarts the level-select music and builds all the sprites. It then calls update once so
        /// the cursor and info panel show the current tile before the first frame.
        /// </summary>
        public level_select_t()
        {
            if (music_t.is_playing())
            {
                music_t.stop();
            }
            music_t.play("level_select", true);

            bg_spr = sprite_t.create(
                "level_select/bg", depth_base_t.hud, 5, 0, pos_space_t.screen, 0);
            bg_spr.set_scale(2.0f);

            init_tile_sprs();

            cursor_spr = sprite_t.create(
                "level_select/tile_cursor", depth_base_t.hud, 2, 0, pos_space_t.screen, 0);

            info_panel_spr = sprite_t.create(
                "level_select/levels_info_panel", depth_base_t.hud, 4, 0, pos_space_t.screen, 0);
            // Helper ids must be set before get_helper_pos below looks up the money text positions
            // in the panel art.
            info_panel_spr.set_helper_ids(info_panel_hid_names);
            info_panel_spr.set_pos(info_panel_x, info_panel_y);

            info_high_score_beaten_spr = sprite_t.create(
                "level_select/levels_highscorebeaten", depth_base_t.hud, 3, 0, pos_space_t.screen, 0);
            info_high_score_beaten_spr.set_pos(info_panel_x, info_panel_y);
            info_high_score_beaten_spr.set_visible(false);

            info_worldpic_spr = sprite_t.create(
                "level_select/levels_mappic", depth_base_t.hud, 3, 0, pos_space_t.screen, 0);
            info_worldpic_spr.set_pos(info_panel_x, info_panel_y);

            // Text starts empty; init_cur_tile fills it on every update.
            info_level_money = stext_t.create(
                stext_t.font_id_t.small_white, stext_t.alignment_t.left,
                depth_base_t.hud, i_depth_group: 2, i_depth_item: 0, i_pos_space: pos_space_t.screen,
                i_text: "", i_pos: info_panel_spr.get_helper_pos((int)info_panel_hid_t.level_money_pos, 0));

            info_high_money = stext_t.create(
                stext_t.font_id_t.small_white, stext_t.alignment_t.left,
                depth_base_t.hud, i_depth_group: 2, i_depth_item: 0, i_pos_space: pos_space_t.screen,
                i_text: "", i_pos: info_panel_spr.get_helper_pos((int)info_panel_hid_t.high_money_pos, 0));

            info_completed_spr = sprite_t.create(
                "level_select/levels_mapcomplete", depth_base_t.hud, 2, 0, pos_space_t.screen, 0);
            info_completed_spr.set_pos(info_panel_x, info_panel_y);

            info_all_saved_spr = sprite_t.create(
                "level_select/levels_mapallsaved", depth_base_t.hud, 2, 0, pos_space_t.screen, 0);
            info_all_saved_spr.set_pos(info_panel_x, info_panel_y);

            Vector4 menu_back_col = new Vector4(0.0f, 0.0f, 0.0f, 0.6f);
            panel_rect = color_rect_t.create(w: 8, h: 8, c: menu_back_col,
                x0: 0, y0: 0, x1: game_t.scr_width, y1: game_t.scr_height,
                depth_base: depth_base_t.hud, depth_group: 1, depth_item: 0, pos_space: pos_space_t.screen, mod_width: 0);
            panel_rect.set_visible(false);

            controls_spr = sprite_t.create(
                "level_select/controls_panel", depth_base_t.hud, 0, 0, pos_space_t.screen, 0);
            controls_spr.set_scale(2.0f);
            controls_spr.set_pos(640.0f, 360.0f);
            // Both the dimming rectangle and the controls panel start hidden; menu_special shows
            // them from update.
            controls_spr.set_visible(false);

            update();
        }

        /// <summary>
        /// Chooses art for each tile by priority. A completed non-infinite tile gets completed art
        /// (secret, all-saved or plain). Otherwise, an unlocked tile, or any tile while the cheat
        /// is on, gets playable art; everything else gets locked art. Only the locked branch sets
        /// any_tile_locked, so after a rebuild with the cheat on the flag stays false and update
        /// does not rebuild again.
        /// </summary>
        private void init_tile_sprs()
        {
            any_tile_locked = false;
            tile_sprs = new sprite_t[all_tile_data.Count];
            int cur_idx = 0;
            foreach (KeyValuePair<string, level_tile_data_t> pair in all_tile_data)
            {
                level_tile_data_t tile_data = pair.Value;

                string tile_spr_name = null;
                if (!tile_data.infinite && tile_data.completed)
                {
                    if (tile_data.secret)
                    {
                        tile_spr_name = "level_select/tile_secret_complete";
                    }
                    else if (tile_data.all_saved)
                    {
                        tile_spr_name = "level_select/tile_allsaved";
                    }
                    else
                    {
                        tile_spr_name = "level_select/tile_complete";
                    }
                }
                else if (tile_data.unlocked || cheat_t.g.get_unlock_all())
                {
                    if (tile_data.infinite)
                    {
                        tile_spr_name = "level_select/tile_infinite";
                    }
                    else if (tile_data.secret)
                    {
                        tile_spr_name = "level_select/tile_secret_enemy";
                    }
                    else
                    {
                        tile_spr_name = "level_select/tile_enemy";
                    }
                }
                else
                {
                    any_tile_locked = true;
                    if (tile_data.secret)
                    {
                        tile_spr_name = "level_select/tile_secret_locked";
                    }
                    else
                    {
                        tile_spr_name = "level_select/tile_locked";
                    }
                }

                // The sprite's index follows the dictionary's enumeration position, not the tile's
                // grid cell.
                tile_sprs[cur_idx] = sprite_t.create(
                    tile_spr_name, depth_base_t.hud, 3, 0, pos_space_t.screen, 0);
                tile_sprs[cur_idx].set_pos(calc_tile_pos(tile_data.column, tile_data.row));

                cur_idx++;
            }
        }

        /// <summary>
        /// Disposes each sprite and text created by the constructor and the latest init_tile_sprs.
        /// </summary>
        public override void dispose()
        {
            bg_spr.dispose();
            bg_spr = null;

            cursor_spr.dispose();
            cursor_spr = null;

            for (int s_idx = 0; s_idx < tile_sprs.Length; s_idx++)
            {
                sprite_t tile_spr = tile_sprs[s_idx];
                tile_spr.dispose();
            }
            tile_sprs = null;

            info_panel_spr.dispose();
            info_panel_spr = null;

            info_high_score_beaten_spr.dispose();
            info_high_score_beaten_spr = null;

            info_worldpic_spr.dispose();
            info_worldpic_spr = null;

            info_level_money.dispose();
            info_level_money = null;

            info_high_money.dispose();
            info_high_money = null;

            info_completed_spr.dispose();
            info_completed_spr = null;

            info_all_saved_spr.dispose();
            info_all_saved_spr = null;

            panel_rect.dispose();
            panel_rect = null;

            controls_spr.dispose();
            controls_spr = null;
        }

        /// <summary>
        /// Per-frame work. It rebuilds tile art if the cheat has just unlocked locked tiles,
        /// handles either the controls overlay or the map, and finally animates the cursor.
        /// </summary>
        public override void update()
        {
            if (cheat_t.g.get_unlock_all() && any_tile_locked)
            {
                // Old tile sprites are disposed before init_tile_sprs replaces the array.
                for (int s_idx = 0; s_idx < tile_sprs.Length; s_idx++)
                {
                    sprite_t tile_spr = tile_sprs[s_idx];
                    tile_spr.dispose();
                }
                init_tile_sprs();
            }

            // While the overlay is up, only menu_back is read and the cursor does not move.
            if (controls_spr.is_visible())
            {
                // update controls
                if (input_t.g.is_pressed(input_t.id_t.menu_back))
                {
                    panel_rect.set_visible(false);
                    controls_spr.set_visible(false);
                    sound_t.g.play_sfx("interface_back", false);
                }
            }
            else
            {
                // update select menu
                if (input_t.g.is_pressed(input_t.id_t.menu_back))
                {
                    // Returning to the main menu swaps the level-select music for the title music.
                    game_t.g.set_next_screen(screen_id_t.main_menu);
                    sound_t.g.play_sfx("interface_back", false);
                    music_t.stop();
                    music_t.play(name: "title_screen_music", looped: true);
                }
                else if (input_t.g.is_pressed(input_t.id_t.menu_special))
                {

                    panel_rect.set_visible(true);
                    controls_spr.set_visible(true);
                    sound_t.g.play_sfx("interface_confirm", false);
                }

                // The cursor and info panel are refreshed only while the overlay is hidden.
                update_cursor();
            }

            cursor_spr.update();
        }

        /// <summary>
        /// Restores a new game. Only start_tile_name stays unlocked, completion flags and best
        /// money are cleared, and the cursor returns to the start tile; high_money targets are
        /// kept. Tile sprites of an existing screen are not rebuilt by this call.
        /// </summary>
        public static void reset_progress()
        {
            foreach (KeyValuePair<string, level_tile_data_t> pair in all_tile_data)
            {
                level_tile_data_t tile_data = pair.Value;
                tile_data.unlocked = (pair.Key == start_tile_name);
                tile_data.completed = false;
                tile_data.all_saved = false;
                tile_data.best_money = 0;
            }
            cur_tile_name = start_tile_name;
        }

        /// <summary>
        /// Handles at most one input per frame, checked in the order left, right, up, down, select.
        /// A move succeeds only onto an unlocked tile or while the cheat is on; a missing link or a
        /// locked tile leaves the cursor in place. Select requests the level screen and stops the
        /// music. init_cur_tile runs every frame, whether or not anything changed.
        /// </summary>
        private void update_cursor()
        {
            level_tile_data_t cur_tile_data = all_tile_data[cur_tile_name];
            string next_tile_name = null;
            if (input_t.g.is_pressed(input_t.id_t.menu_left))
            {
                next_tile_name = cur_tile_data.left;
            }
            else if (input_t.g.is_pressed(input_t.id_t.menu_right))
            {
                next_tile_name = cur_tile_data.right;
            }
            else if (input_t.g.is_pressed(input_t.id_t.menu_up))
            {
                next_tile_name = cur_tile_data.up;
            }
            else if (input_t.g.is_pressed(input_t.id_t.menu_down))
            {
                next_tile_name = cur_tile_data.down;
            }
            else if (input_t.g.is_pressed(input_t.id_t.menu_select))
            {
                game_t.g.set_next_screen(screen_id_t.level);
                music_t.stop();
            }
            if (next_tile_name != null)
            {
                level_tile_data_t next_tile_data = all_tile_data[next_tile_name];
                bool unlocked = next_tile_data.unlocked;
                if (cheat_t.g.get_unlock_all())
                {
                    unlocked = true;
                }
                if (unlocked)
                {
                    cur_tile_name = next_tile_name;
                    sound_t.g.play_sfx("interface_move", false);
                }
            }

            init_cur_tile();
        }

        /// <summary>
        /// Moves the cursor onto the current tile and refreshes the info panel. If best_money is
        /// below high_money, both are shown padded to seven digits, so 2800 and 4400 become 0002800
        /// and 0004400. A best equal to or above the target shows the beaten mark, blanks the level
        /// money line and puts the best on the high line.
        /// </summary>
        private void init_cur_tile()
        {
            level_tile_data_t tile_data = all_tile_data[cur_tile_name];

            cursor_spr.set_pos(calc_tile_pos(tile_data.column, tile_data.row));

            info_worldpic_spr.set_seq_by_idx(tile_data.world);

            if (tile_data.best_money < tile_data.high_money)
            {
                info_high_score_beaten_spr.set_visible(false);
                info_level_money.set_text($"{tile_data.best_money:0000000}");
                info_high_money.set_text($"{tile_data.high_money:0000000}");
            }
            else
            {
                info_high_score_beaten_spr.set_visible(true);
                info_level_money.set_text("");
                info_high_money.set_text($"{tile_data.best_money:0000000}");
            }

            info_completed_spr.set_visible(!tile_data.infinite && tile_data.completed);
            info_all_saved_spr.set_visible(!tile_data.infinite && tile_data.all_saved);
        }

        /// <summary>
        /// Each grid cell is 64 pixels, offset by (128, 256). bay_1 at column 2, row 4 lands at
        /// (256, 512), and depth_boss at column 15, row 3 lands at (1088, 448).
        /// </summary>
        private Vector2 calc_tile_pos(int column, int row)
        {
            return new Vector2(128 + column * 64, 256 + row * 64);
        }
    }
}
