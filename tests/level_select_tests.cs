/*
 * Tests the level select map: the info panel for the tile under the cursor, the controls panel,
 * cursor moves over locked and unlocked tiles, and the cheat codes typed on the map. The text and
 * visible helpers read a named private stext_t or sprite_t field of the map. Tests set up progress
 * by writing level_select_t.all_tile_data directly before or while the map is shown.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace game.tests
{
	public class level_select_tests
	{
		static string text(level_select_t map, string name)
		{
			return play.field<string>(play.field<stext_t>(map, name), "text");
		}

		static bool visible(level_select_t map, string name)
		{
			return play.field<sprite_t>(map, name).is_visible();
		}

		[Fact]
		public void map_shows_the_tile_info_controls_and_leads_to_menu_and_level()
		{
			play.to_main_menu();
			var bay_2 = level_select_t.all_tile_data["bay_2"];
			// The progress is set before the map opens, so the map's first display already
			// reflects it.
			bay_2.unlocked = bay_2.completed = bay_2.all_saved = true;
			bay_2.best_money = 6000;
			play.keys("s");
			play.until(() => play.screen is level_select_t);
			level_select_t map = (level_select_t)play.screen;
			Assert.Equal("0000000", text(map, "info_level_money"));
			Assert.Equal("0002800", text(map, "info_high_money"));
			Assert.False(visible(map, "info_high_score_beaten_spr"));
			Assert.False(visible(map, "info_completed_spr"));

			play.keys(play.right);
			Assert.Equal("bay_2", level_select_t.get_cur_tile_name());
			// For bay_2 the level money line is empty, while bay_1 showed "0000000".
			Assert.Equal("", text(map, "info_level_money"));
			Assert.Equal("0006000", text(map, "info_high_money"));
			Assert.True(visible(map, "info_high_score_beaten_spr"));
			Assert.True(visible(map, "info_completed_spr"));
			Assert.True(visible(map, "info_all_saved_spr"));

			// W opens the controls panel, which holds the cursor: Left leaves it on bay_2 until D
			// closes the panel.
			play.keys("w" + play.left);
			Assert.True(visible(map, "controls_spr"));
			Assert.Equal("bay_2", level_select_t.get_cur_tile_name());
			play.keys("d");
			Assert.False(visible(map, "controls_spr"));

			// A second D on the map, with no panel open, goes back to the main menu.
			play.keys("d");
			play.until(() => play.screen is main_menu_t);
			Assert.Equal("music: title_screen_music", play.music().Last());

			play.frames(12);
			play.keys("s");
			play.until(() => play.screen is level_select_t);
			play.frames(12);
			play.keys("s");
			play.until(() => play.screen is level_t);
			Assert.Same(level_data_t.levels["bay_2"], level_t.g.get_data());
		}

		[Fact]
		public void cursor_refuses_a_locked_neighbour_without_sound()
		{
			play.to_map();
			// Lets earlier sounds end so the sound count starts at zero.
			menu.quiet();
			// Both moves would lead onto locked tiles: the cursor stays on bay_1 and no sound
			// player is made.
			play.keys(play.right + play.up);
			Assert.Equal("bay_1", level_select_t.get_cur_tile_name());
			Assert.Equal(0, menu.sounds());

			level_select_t.all_tile_data["bay_2"].unlocked = true;
			play.keys(play.right);
			Assert.Equal("bay_2", level_select_t.get_cur_tile_name());
			// A move onto an unlocked tile plays exactly one sound.
			Assert.Equal(1, menu.sounds());
		}

		[Fact]
		public void unlock_all_cheat_toggles_playable_tiles_and_free_cursor()
		{
			level_select_t map = play.to_map();
			var sprite_data = play.field<Dictionary<string, sprite_t.data_t>>(typeof(sprite_t), "sprite_data");
			var locked = sprite_data["level_select/tile_locked"];

			// W also opens the controls panel, which holds the cursor until D closes it.
			play.keys("weesas");
			Assert.True(cheat_t.g.get_unlock_all());
			var tiles = play.field<sprite_t[]>(map, "tile_sprs");
			// With unlock_all on, no tile uses the locked art.
			Assert.DoesNotContain(tiles, t => play.field<sprite_t.data_t>(t, "data") == locked);
			play.keys("d" + play.right + play.up);
			Assert.Equal("bay_4", level_select_t.get_cur_tile_name());

			// Turning the cheat off leaves the cursor where it was, even on a tile it could not
			// otherwise reach.
			play.keys("weesasd" + play.up);
			Assert.False(cheat_t.g.get_unlock_all());
			Assert.Equal("bay_4", level_select_t.get_cur_tile_name());
		}

		[Fact]
		public void cheat_progress_is_reset_by_a_wrong_cheat_key_only()
		{
			play.to_map();
			// Right is no cheat key: the code goes on. A where S is due starts it over.
			play.keys("wee" + play.right);
			// code_idxs keeps one progress index per cheat code; after the shared opening keys all
			// three stand at 3.
			Assert.Equal(new[] { 3, 3, 3 }, play.field<int[]>(cheat_t.g, "code_idxs"));
			play.keys("sas");
			Assert.True(cheat_t.g.get_unlock_all());
			play.keys("weea");
			Assert.Equal(new[] { 0, 0, 0 }, play.field<int[]>(cheat_t.g, "code_idxs"));
			play.keys("sas");
			// unlock_all is still on from the earlier code: the broken attempt reset the progress
			// without toggling anything.
			Assert.True(cheat_t.g.get_unlock_all());
		}
	}
}
