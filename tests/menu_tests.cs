/*
 * Tests the main menu and its settings overlay: item highlighting, wrap-around, volume bounds,
 * settings kept through a save, and the reset-progress panel. The menu helpers count the live
 * sound players and wait for short clips to end; the map tests use them too. Tests reach the menu
 * with play.to_main_menu and restart with play.start(keep_save: true) to check what the save
 * holds.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace game.tests
{
	/// <summary>What the menu tests share: the sound players.</summary>
	static class menu
	{
		/// <summary>Sound players alive in sound_t.</summary>
		public static int sounds()
		{
			var lists = play.field<List<splayer_vol_t>[]>(sound_t.g, "sound_players");
			// Adds the counts of the first two lists in sound_t's sound_players array.
			return lists[0].Count + lists[1].Count;
		}

		/// <summary>Lets the sounds playing end (each clip is 0.1 s long).</summary>
		public static void quiet()
		{
			// Sleeps longer than a 0.1 s clip, then runs a frame so the game sees the clips end
			// before anything is counted.
			Thread.Sleep(150);
			play.frame();
		}
	}

	public class menu_tests
	{
		/// <summary>
		/// The highlighted item uses sequence 1 and the others 0, so {1, 0, 0} means the first item
		/// is selected.
		/// </summary>
		static int[] item_seqs(main_menu_t mm)
		{
			return play.field<sprite_t[]>(mm, "main_item_sprs").Select(s => s.get_seq_idx()).ToArray();
		}

		static sprite_t[] settings_items(main_menu_t mm)
		{
			return play.field<sprite_t[]>(play.field<settings_menu_t>(mm, "settings_menu"), "item_sprs");
		}

		[Fact]
		public void main_menu_highlights_the_item_and_play_opens_the_map()
		{
			main_menu_t mm = play.to_main_menu();
			Assert.Equal(new[] { 1, 0, 0 }, item_seqs(mm));
			play.keys(play.down);
			Assert.Equal(new[] { 0, 1, 0 }, item_seqs(mm));
			play.keys(play.up);
			Assert.Equal(new[] { 1, 0, 0 }, item_seqs(mm));

			play.keys("s");
			play.until(() => play.screen is level_select_t);
			Assert.Equal("music: level_select", play.music().Last());
		}

		[Fact]
		public void main_menu_and_settings_wrap_around()
		{
			main_menu_t mm = play.to_main_menu();
			play.keys(play.up);
			// Up from the first of three items wraps to index 2, and Down from there wraps back to
			// 0.
			Assert.Equal(2, play.field<int>(mm, "main_item_idx"));
			play.keys(play.down);
			Assert.Equal(0, play.field<int>(mm, "main_item_idx"));

			// Down then S opens the settings, the second item.
			play.keys(play.down + "s");
			var settings = play.field<settings_menu_t>(mm, "settings_menu");
			play.keys(play.up);
			Assert.Equal(2, play.field<int>(settings, "item_idx"));
			Assert.Equal(1, settings_items(mm)[2].get_seq_idx());
			play.keys(play.down);
			Assert.Equal(0, play.field<int>(settings, "item_idx"));
		}

		[Fact]
		public void settings_change_values_close_and_go_to_the_next_save()
		{
			main_menu_t mm = play.to_main_menu();
			play.keys(play.down + "s");
			var settings = play.field<settings_menu_t>(mm, "settings_menu");
			var items = settings_items(mm);
			Assert.True(settings.is_active());
			Assert.False(play.field<sprite_t>(mm, "main_panel_spr").is_visible());
			Assert.True(items[0].is_visible());

			play.keys(play.right + play.down + play.left + play.down + play.left + play.left);
			Assert.True(player_t.get_auto_fire());
			Assert.Equal(4, music_t.get_vol_idx());
			Assert.Equal(3, sound_t.g.get_sfx_vol_idx());
			// Each item's frame index mirrors its value: autofire on is 1, music volume 4, sound
			// volume 3.
			Assert.Equal(new uint[] { 1, 4, 3 }, items.Select(s => s.get_frame_idx()).ToArray());

			play.keys("d");
			Assert.False(settings.is_active());
			Assert.False(items[0].is_visible());
			Assert.True(play.field<sprite_t>(mm, "main_panel_spr").is_visible());

			// The reset saves; a new start loads what it saved.
			play.keys(play.down + "sw");
			play.until(() => File.Exists(play.save_path));
			play.start(keep_save: true);
			Assert.True(player_t.get_auto_fire());
			Assert.Equal(4, music_t.get_vol_idx());
			Assert.Equal(3, sound_t.g.get_sfx_vol_idx());
		}

		[Fact]
		public void volumes_stay_within_0_to_5()
		{
			main_menu_t mm = play.to_main_menu();
			play.keys(play.down + "s" + play.down);
			var items = settings_items(mm);

			// Each bound holds: one step back from it moves one step.
			string six_left = string.Concat(Enumerable.Repeat(play.left, 6));
			// Right at the top volume stays at 5, so one Left lands on 4.
			play.keys(play.right + play.left);
			Assert.Equal(4, music_t.get_vol_idx());
			// Six Lefts pin the volume at 0, and one Right then gives 1.
			play.keys(six_left + play.right);
			Assert.Equal(1, music_t.get_vol_idx());
			Assert.Equal(1u, items[1].get_frame_idx());

			play.keys(play.down + play.right + play.left);
			Assert.Equal(4, sound_t.g.get_sfx_vol_idx());
			play.keys(six_left + play.right);
			Assert.Equal(1, sound_t.g.get_sfx_vol_idx());
			Assert.Equal(1u, items[2].get_frame_idx());
		}

		[Fact]
		public void reset_cancels_or_clears_progress_saves_and_shows_done()
		{
			main_menu_t mm = play.to_main_menu();
			var bay_2 = level_select_t.all_tile_data["bay_2"];
			bay_2.unlocked = bay_2.completed = bay_2.all_saved = true;
			bay_2.best_money = 6000;
			level_select_t.set_cur_tile_name("bay_2");
			level_t.outro_shown[1] = true;
			var panel = play.field<sprite_t>(mm, "reset_panel_spr");
			var warning = play.field<sprite_t>(mm, "reset_warning_spr");
			var done = play.field<sprite_t>(mm, "reset_done_spr");
			// Up from Play wraps to Reset, and S opens its panel with the warning.
			play.keys(play.up + "s");
			Assert.True(warning.is_visible());
			// D cancels the reset and leaves progress untouched.
			play.keys("d");
			Assert.False(panel.is_visible());
			Assert.True(bay_2.completed);

			play.keys("sw");
			Assert.False(warning.is_visible());
			play.until(() => done.is_visible());
			Assert.False(play.field<sprite_t>(mm, "reset_progress_spr").is_visible());
			// After the reset only bay_1 is unlocked, every tile's progress is cleared, and the
			// cursor and outro flags are reset.
			Assert.Equal(new[] { "bay_1" },
				level_select_t.all_tile_data.Where(p => p.Value.unlocked).Select(p => p.Key).ToArray());
			Assert.All(level_select_t.all_tile_data.Values,
				t => Assert.False(t.completed || t.all_saved || t.best_money != 0));
			// high_money is not cleared by the reset and keeps 5000.
			Assert.Equal(5000, bay_2.high_money);
			Assert.Equal("bay_1", level_select_t.get_cur_tile_name());
			Assert.DoesNotContain(true, level_t.outro_shown);

			play.keys("s");
			Assert.False(panel.is_visible());
			Assert.False(done.is_visible());

			// What was saved is the cleared progress.
			bay_2.completed = true;
			level_select_t.set_cur_tile_name("bay_2");
			level_t.outro_shown[1] = true;
			play.start(keep_save: true);
			Assert.False(bay_2.completed);
			Assert.Equal("bay_1", level_select_t.get_cur_tile_name());
			Assert.False(level_t.outro_shown[1]);
		}
	}
}
