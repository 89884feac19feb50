/*
 * Tests how a level ends. Winning pays money, records the tile and unlocks its neighbours. Losing
 * offers a replay or a return to the map. The infinite level ends only when the sub dies, and the
 * end sound loops until the screen changes. The level_play helpers read private fields through
 * play.field and drive frames through play.until. Each test enters a tile with play.enter, then
 * checks singletons such as win_t.g and lose_t.g and the records in level_select_t.all_tile_data.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Xunit;

namespace game.tests
{
	/// <summary>Helpers for reaching a level and ending it, shared with save_tests.</summary>
	static class level_play
	{
		/// <summary>
		/// Looks the name up with the dictionary indexer, so a name missing from all_tile_data
		/// throws instead of returning a default.
		/// </summary>
		public static level_tile_data_t tile(string name) { return level_select_t.all_tile_data[name]; }

		/// <summary>Whether spr shows the sprite file name.</summary>
		public static bool shows(sprite_t spr, string name)
		{
			// Passes the type instead of an instance to reach sprite_t's static sprite_data table,
			// then compares it with the sprite's own data field to tell which loaded art the
			// sprite currently uses.
			var data = play.field<Dictionary<string, sprite_t.data_t>>(typeof(sprite_t), "sprite_data");
			return play.field<sprite_t.data_t>(spr, "data") == data[name];
		}


		/// <summary>Hits the sub as an enemy's body would.</summary>
		public static void hit_player()
		{
			// Needs at least one enemy in the list, since it takes index 0.
			enemy_t enemy = entity_man_t.g.get_enemies()[0];
			// Calls the sub's collision handler directly, so the hit still passes through on_hit's
			// own checks: the invincibility cheat and hurt immunity can both turn it away.
			player_t.g.on_hit(play.field<coll_t>(player_t.g, "coll"), play.field<coll_t>(enemy, "coll"));
		}

		/// <summary>Runs frames, taking every enemy out as soon as it appears, until cond holds.</summary>
		public static void clear_enemies_until(System.Func<bool> cond)
		{
			play.until(() => {
				// entity_man_t.g can be null while screens change, so the loop keeps running
				// across a transition.
				if (entity_man_t.g != null)
					foreach (enemy_t e in entity_man_t.g.get_enemies().Where(e => e.is_active()).ToList())
						e.deactivate();
				// The condition is checked only after this frame's enemies have been cleared.
				return cond();
			});
		}

		/// <summary>
		/// With every miner gone the level moves on to the lose panel, which callers wait for
		/// through lose_t.g.
		/// </summary>
		public static void lose_miners()
		{
			foreach (miner_t m in entity_man_t.g.get_miners())
				m.deactivate();
		}
	}

	public class level_end_tests
	{
		[Fact]
		public void win_pays_records_the_tile_and_returns_to_the_map()
		{
			play.enter("bay_1");
			// Waits until the generator is finished and no enemy remains, so the win is reached
			// without any fighting.
			level_play.clear_enemies_until(() => enemy_gen_t.g.gen_finished() && entity_man_t.g.get_enemy_cnt() == 0);
			// The win panel comes 60 frames after the last enemy: still absent after 58 frames,
			// present after 2 more.
			play.frames(58);
			Assert.Null(win_t.g);
			play.frames(2);
			Assert.NotNull(win_t.g);
			Assert.Equal("music: jingle_win", play.music().Last());

			// 10 + 2000 = 2010, the same figure the tile keeps as best_money below.
			Assert.Equal(10 + 2000, player_t.g.get_money());
			level_tile_data_t bay_1 = level_play.tile("bay_1");
			Assert.True(bay_1.completed && bay_1.all_saved);
			Assert.Equal(2010, bay_1.best_money);
			// Winning bay_1 unlocks bay_2 and bay_3 but not bay_4.
			Assert.True(level_play.tile("bay_2").unlocked && level_play.tile("bay_3").unlocked);
			Assert.False(level_play.tile("bay_4").unlocked);

			sprite_t[] miners = play.field<sprite_t[]>(win_t.g, "miner_sprs");
			Assert.True(miners.Length == 1 && level_play.shows(miners[0], "ui/miner_saved"));
			// Money is zero-padded to seven digits: 2010 becomes "0002010".
			Assert.Equal("0002010", play.field<string>(play.field<stext_t>(win_t.g, "money_text"), "text"));
			// The best line shows 2800, not the 2010 just earned.
			Assert.Equal("0002800", play.field<string>(play.field<stext_t>(win_t.g, "best_money_text"), "text"));

			// The first S does not start a fade; only after 30 frames does the prompt appear on
			// the panel, and a second S leads to the map.
			play.keys("s");
			Assert.False(play.field<bool>(game_t.g, "fading"));
			play.frames(30);
			sprite_t prompt = play.field<sprite_t>(win_t.g, "buttons_spr");
			Assert.True(prompt.is_visible());
			Assert.Equal(play.field<sprite_t>(win_t.g, "panel_spr").get_pos(), prompt.get_pos());
			play.keys("s");
			play.until(() => play.screen is level_select_t);
			sprite_t[] tiles = play.field<sprite_t[]>(play.screen, "tile_sprs");
			Assert.True(level_play.shows(tiles[0], "level_select/tile_allsaved"));
			Assert.True(level_play.shows(tiles[2], "level_select/tile_enemy"));
		}

		[Fact]
		public void numbered_outro_shows_on_the_first_win_only()
		{
			// On bay_4 the win key sequence leads first to the outro state and marks
			// outro_shown[1].
			play.enter("bay_4");
			play.keys("weesaw");
			Assert.Equal("outro", play.state());
			Assert.True(level_t.outro_shown[1]);
			sprite_t button = play.field<sprite_t>(level_t.g, "outro_button_spr");
			Assert.False(button.is_visible());
			play.frames(30);
			Assert.True(button.is_visible());
			Assert.Null(win_t.g);
			play.keys("s");
			Assert.NotNull(win_t.g);

			play.frames(30);
			play.keys("s");
			play.until(() => play.screen is level_select_t);
			play.keys("s");
			play.until(() => level_t.g != null);
			// The leading S dismisses the intro. Because outro_shown[1] is now set, this second
			// win goes straight to the win panel.
			play.keys("sweesaw");
			Assert.Equal("win_lose", play.state());
			Assert.NotNull(win_t.g);
		}

		[Fact]
		public void lose_panel_replays_on_s_and_returns_to_the_map_on_d()
		{
			level_t first = play.enter("bay_1");
			level_play.lose_miners();
			play.until(() => lose_t.g != null);
			Assert.Equal("music: jingle_lose", play.music().Last());
			// As on the win panel, the first S only waits; the S pressed after 30 frames replays
			// the level as a new level_t, restarting its music.
			play.keys("s");
			Assert.False(play.field<bool>(game_t.g, "fading"));
			play.frames(30);
			play.keys("s");
			play.until(() => level_t.g != first && level_t.g != null);
			Assert.Equal("music: level_music01", play.music().Last());

			play.keys("s");
			level_play.lose_miners();
			play.until(() => lose_t.g != null);
			play.frames(30);
			// D on the lose panel returns to the map and leaves the tile not completed.
			play.keys("d");
			play.until(() => play.screen is level_select_t);
			Assert.False(level_play.tile("bay_1").completed);
		}

		[Fact]
		public void infinite_level_ends_only_when_the_sub_dies()
		{
			level_t level = play.enter("infinite_special");
			level_play.clear_enemies_until(() => enemy_gen_t.g.get_wave_idx() > enemy_gen_t.g.get_waves_num());
			// Unlike bay_1, where the panel comes 60 frames after the last enemy, 70 frames after
			// the final wave the infinite level is still in play.
			play.frames(70);
			Assert.Equal("play", play.state());

			player_t.g.add_money(1234);
			// Each hit is followed by 31 frames so it lands after the previous hit's immunity has
			// ended.
			while (player_t.g.get_life() > 0) {
				level_play.hit_player();
				play.frames(31);
			}
			play.until(() => win_t.g != null);
			// The infinite end uses win_t with its own panel but plays the lose jingle; the tile
			// counts as completed, the added 1234 becomes best_money, and no new tile is unlocked.
			Assert.Equal("music: jingle_lose", play.music().Last());
			Assert.True(level_play.shows(play.field<sprite_t>(win_t.g, "panel_spr"), "ui/infinite_end_panel"));
			Assert.True(level_play.tile("infinite_special").completed);
			Assert.Equal(1234, level_play.tile("infinite_special").best_money);
			Assert.False(level_play.tile("bay_4").unlocked);

			play.frames(30);
			play.keys("s");
			play.until(() => level_t.g != level && level_t.g != null);
			Assert.True(level_t.g.get_data().infinite);
		}

		[Fact]
		public void count_sound_loops_after_the_end_jingle_until_the_screen_changes()
		{
			play.enter("bay_1");
			level_play.lose_miners();
			play.until(() => lose_t.g != null);
			play.frame();
			// Right after the lose panel appears no count sound exists yet; it starts only once
			// the end jingle has finished.
			Assert.Null(play.field<sfx_t>(level_t.g, "end_sfx"));
			Thread.Sleep(700); // the placeholder jingle lasts about 0.5 s
			play.frame();
			sfx_t count = play.field<sfx_t>(level_t.g, "end_sfx");
			Assert.NotNull(count);
			var player = play.field<splayer_vol_t>(count, "splayer_vol").splayer;
			Thread.Sleep(300);
			play.frames(30);
			// Thirty frames later the same sfx_t is still playing, so it loops and is not
			// recreated.
			Assert.Same(count, play.field<sfx_t>(level_t.g, "end_sfx"));
			Assert.Equal(Sce.PlayStation.Core.Audio.SoundStatus.Playing, player.Status);
			play.keys("d");
			// D alone leaves it playing; it stops only once the map screen has appeared.
			Assert.Equal(Sce.PlayStation.Core.Audio.SoundStatus.Playing, player.Status);
			play.until(() => play.screen is level_select_t);
			Assert.Equal(Sce.PlayStation.Core.Audio.SoundStatus.Stopped, player.Status);

			// One made now and started in a later frame still has its own player.
			sfx_t later = new sfx_t("kitty_count");
			splayer_vol_t held = play.field<splayer_vol_t>(later, "splayer_vol");
			play.frame();
			// A play_sfx with the same name in a later frame returns a different player, so the
			// one held by later is not handed out again.
			Assert.NotSame(held, sound_t.g.play_sfx("kitty_count", false));
			later.start();
			Assert.Equal(Sce.PlayStation.Core.Audio.SoundStatus.Playing, held.splayer.Status);
			later.dispose();
		}

		[Fact]
		public void cheats_toggle_invincibility_and_win_at_once()
		{
			play.enter("bay_1");
			play.keys("weesad");
			// The same key sequence toggles invincibility on and off: the first hit leaves 3
			// lives, the one after the second toggle drops to 2.
			Assert.True(cheat_t.g.get_player_invincible());
			level_play.hit_player();
			Assert.Equal(3, player_t.g.get_life());
			play.keys("weesad");
			level_play.hit_player();
			Assert.Equal(2, player_t.g.get_life());

			// This sequence wins at once, paying the same 2010 as a full win of bay_1.
			play.keys("weesaw");
			Assert.NotNull(win_t.g);
			Assert.True(level_play.tile("bay_1").completed);
			Assert.Equal(2010, player_t.g.get_money());
		}

		[Fact]
		public void completing_unlocks_every_neighbour_and_best_money_only_rises()
		{
			play.enter("bay_4");
			// Losing one miner before the win leaves the tile completed but not all_saved.
			entity_man_t.g.get_miners()[0].deactivate();
			play.frame();
			level_select_t.complete_cur_level(3000);
			level_tile_data_t bay_4 = level_play.tile("bay_4");
			Assert.True(bay_4.completed);
			Assert.False(bay_4.all_saved);
			foreach (string next in new[] { "bay_3", "infinite_special", "cove_1", "bay_2" })
				Assert.True(level_play.tile(next).unlocked, next);
			// Only the neighbours of bay_4 are unlocked; cove_3 stays locked.
			Assert.False(level_play.tile("cove_3").unlocked);

			// best_money keeps the highest amount: 3000, then 1000 leaves it at 3000, then 4000
			// raises it.
			level_select_t.complete_cur_level(1000);
			Assert.Equal(3000, bay_4.best_money);
			level_select_t.complete_cur_level(4000);
			Assert.Equal(4000, bay_4.best_money);
		}
	}
}
