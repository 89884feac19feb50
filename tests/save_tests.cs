/*
 * Checks the save file across game restarts: leaving a level or calling start_save writes it,
 * statics are then changed, and a keep_save start must load them back. A file of another version
 * or size must be ignored, and a lone temp file must be taken as the save.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace game.tests
{
	public class save_tests
	{
		[Fact]
		public void leaving_a_level_and_the_progress_reset_save_and_the_next_start_loads()
		{
			play.enter("bay_1");
			play.keys("weesaw");
			play.frames(30);
			play.keys("s");
			play.until(() => play.screen is level_select_t);
			// Leaving the level wrote the save, with no temp file left behind.
			Assert.True(File.Exists(play.save_path));
			Assert.False(File.Exists(play.temp_path));

			// Cleared first, so only a load from the file can pass the asserts below.
			level_select_t.reset_progress();
			play.to_main_menu(keep_save: true);
			Assert.True(level_play.tile("bay_1").completed);
			Assert.Equal(2010, level_play.tile("bay_1").best_money);
			Assert.True(level_play.tile("bay_2").unlocked);

			// These menu keys should reset and save progress; bay_2 is unlocked by hand so the
			// restart must overwrite it.
			play.keys(play.up + "sw");
			play.frames(2);
			level_play.tile("bay_2").unlocked = true;
			play.start(keep_save: true);
			Assert.False(level_play.tile("bay_1").completed || level_play.tile("bay_2").unlocked);
		}

		[Fact]
		public void save_round_trip_keeps_every_field()
		{
			play.start();
			player_t.set_auto_fire(true);
			music_t.set_vol_idx(2);
			sound_t.g.set_sfx_vol_idx(4);
			var tiles = level_select_t.all_tile_data.Values.ToArray();
			// Each tile gets its own mix, e.g. tile 1: locked, not completed, all saved, 1007
			// money, so misplaced fields fail.
			for (int i = 0; i < tiles.Length; i++) {
				tiles[i].unlocked = i % 2 == 0;
				tiles[i].completed = i % 3 == 0;
				tiles[i].all_saved = i % 4 == 1;
				tiles[i].best_money = 1000 * i + 7;
			}
			level_select_t.set_cur_tile_name("coast_5");
			for (int i = 0; i < level_t.outro_shown.Length; i++)
				level_t.outro_shown[i] = i % 3 == 1;
			save_load_t.g.start_save();

			// Undone in memory so every assert checks what the file gave back.
			player_t.set_auto_fire(false);
			music_t.set_vol_idx(5);
			level_select_t.reset_progress();
			level_t.reset_progress();
			play.start(keep_save: true);

			Assert.True(player_t.get_auto_fire());
			Assert.Equal(2, music_t.get_vol_idx());
			Assert.Equal(4, sound_t.g.get_sfx_vol_idx());
			for (int i = 0; i < tiles.Length; i++) {
				Assert.Equal(i % 2 == 0, tiles[i].unlocked);
				Assert.Equal(i % 3 == 0, tiles[i].completed);
				Assert.Equal(i % 4 == 1, tiles[i].all_saved);
				Assert.Equal(1000 * i + 7, tiles[i].best_money);
			}
			Assert.Equal("coast_5", level_select_t.get_cur_tile_name());
			for (int i = 0; i < level_t.outro_shown.Length; i++)
				Assert.Equal(i % 3 == 1, level_t.outro_shown[i]);
		}

		[Theory]
		[InlineData("version")]
		[InlineData("size")]
		public void a_file_of_another_version_or_size_is_ignored(string fault)
		{
			play.start();
			level_select_t.reset_progress();
			level_play.tile("bay_2").unlocked = true;
			save_load_t.g.start_save();
			var data = File.ReadAllBytes(play.save_path).ToList();
			// The first byte is taken as the version here; one extra byte breaks the size.
			if (fault == "version")
				data[0]++;
			else
				data.Add(0);
			File.WriteAllBytes(play.save_path, data.ToArray());

			level_play.tile("bay_2").unlocked = false;
			play.start(keep_save: true);
			Assert.False(level_play.tile("bay_2").unlocked);
		}

		[Fact]
		public void a_temp_file_left_between_delete_and_move_is_taken_as_the_save()
		{
			play.start();
			level_select_t.reset_progress();
			level_play.tile("bay_2").unlocked = true;
			save_load_t.g.start_save();
			// Only the temp file is left, as after a save stopped between delete and move; the
			// start must load it and rename it.
			File.Move(play.save_path, play.temp_path);

			level_play.tile("bay_2").unlocked = false;
			play.start(keep_save: true);
			Assert.True(level_play.tile("bay_2").unlocked);
			Assert.True(File.Exists(play.save_path));
			Assert.False(File.Exists(play.temp_path));
		}
	}
}
