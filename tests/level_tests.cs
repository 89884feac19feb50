using System.Collections.Generic;
using System.Linq;
using Sce.PlayStation.Core;
using Xunit;

namespace game.tests
{
	/// <summary>Level play: level start, the submarine, lives, the HUD and the pause menu.</summary>
	public class level_tests
	{
		/// <summary>Into bay_1, the first tile, past its intro.</summary>
		static void to_level()
		{
			play.enter("bay_1");
			play.frames(6); // the reload starts empty
		}

		/// <summary>Pause, Exit, W: back to the map.</summary>
		static void exit_to_map()
		{
			play.keys("\n" + play.up + "sw");
			play.until(() => play.screen is level_select_t);
			play.frames(12);
		}

		static sprite_t intro() { return play.field<sprite_t>(level_t.g, "intro_spr"); }
		static sprite_t sub() { return play.field<sprite_t>(player_t.g, "spr"); }
		static int energy() { return play.field<int>(player_t.g, "energy"); }
		static string text(string hud_field) { return play.field<string>(play.field<stext_t>(hud_t.g, hud_field), "text"); }

		static List<bullet_t> player_bullets()
		{
			return fight.all<bullet_t>().Where(b => b.get_owner() == player_t.g).ToList();
		}

		/// <summary>An enemy bullet that flies into the sub from 20 units to its right.</summary>
		static bullet_t shoot_at_sub()
		{
			Vector2 p = player_t.g.get_pos();
			return bullet_t.create(null, coll_t.group_t.enemy_bullet, coll_t.group_t.player,
				"enemy_bullets/small_red_bullet", null, 0.0f, null, 0.0f, depth_base_t.enemy_bullet,
				new Vector2(p.X + 20.0f, p.Y), new Vector2(-3.0f, 0.0f), 1.0f, 100.0f);
		}

		/// <summary>Puts the sub at x: no key moves it further than a few units a frame.</summary>
		static void place_sub(float x)
		{
			play.set(player_t.g, "pos", new Vector2(x, player_t.g.get_pos().Y));
		}

		[Fact]
		public void level_start_builds_the_tiles_level_and_waits_on_the_intro()
		{
			play.to_map();
			Assert.False(sprite_t.is_data_loaded(90));
			play.keys("s");
			play.until(() => play.screen is level_t && intro() != null);
			level_data_t data = level_t.g.get_data();
			Assert.Same(level_data_t.levels["bay_1"], data);
			Assert.True(sprite_t.is_data_loaded(90));

			List<entity_t> ents = fight.all<entity_t>();
			Assert.Equal(data.scenery_datas.Length, ents.OfType<scenery_t>().Count());
			Assert.Equal(data.miner_xs, ents.OfType<miner_t>().Select(m => (int)m.get_pos().X));
			Assert.Equal(data.miner_xs.Length, ents.OfType<pumpstation_t>().Count());
			Assert.Single(ents.OfType<boat_t>());
			Assert.Equal(new Vector2(1536.0f, level_t.g.get_water_top() + 70.0f), player_t.g.get_pos());
			Assert.Equal(1536.0f, camera_t.g.get_pos_x());
			Assert.NotEmpty(play.field<moonbeam_t[]>(play.field<sea_t>(level_t.g, "sea"), "moonbeams"));
			Assert.Equal(6, entity_man_t.g.get_enemy_cnt()); // bay_1's first wave: 6 paleofish
			Assert.NotNull(hud_t.g);
			Assert.NotNull(pause_t.g);
			Assert.True(music_t.is_playing());
			Assert.Equal("music: level_music01", play.music().Last());

			// The intro panel holds the level until S.
			play.frames(30);
			Assert.Equal("intro", play.state());
			Assert.Equal(0, level_t.g.get_tick());
			Assert.True(intro().is_visible());
			play.keys("s");
			Assert.Equal("play", play.state());
			Assert.Null(intro());
			Assert.True(level_t.g.get_tick() > 0);

			// A tile of another world swaps in its theme's group; cove_3 has a tanker and no intro.
			exit_to_map();
			level_select_t.set_cur_tile_name("cove_3");
			try {
				play.keys("s");
				play.until(() => play.screen is level_t);
				play.frame();
				Assert.True(sprite_t.is_data_loaded(91));
				Assert.False(sprite_t.is_data_loaded(90));
				Assert.Equal(level_t.g.get_data().tanker_xs.Length, fight.all<tanker_t>().Count());
				Assert.Equal("play", play.state());
			} finally {
				level_select_t.set_cur_tile_name("bay_1");
			}
		}

		[Fact]
		public void sub_moves_turns_fires_and_trails_bubbles()
		{
			to_level();
			Vector2 start = player_t.g.get_pos();
			play.keys(play.left + play.left + play.left + play.down + play.down);
			Assert.True(player_t.g.get_pos().X < start.X);
			Assert.True(player_t.g.get_pos().Y > start.Y);

			// The facing flips when the turn animation ends, and no shot leaves while turning.
			play.keys("q");
			Assert.True(play.field<bool>(player_t.g, "turning"));
			Assert.Equal(1.0f, player_t.g.get_dir_x());
			play.keys("s");
			Assert.Empty(player_bullets());
			play.until(() => !play.field<bool>(player_t.g, "turning"));
			Assert.Equal(-1.0f, player_t.g.get_dir_x());
			Assert.True(sub().get_h_flip());

			// Three presses inside one 0.2 s reload fire one shot, leftwards.
			play.keys("sss");
			Assert.Single(player_bullets());
			Assert.True(player_bullets()[0].get_vel().X < 0.0f);
			play.keys("s");
			Assert.Equal(2, player_bullets().Count);

			// D fires an energy shot (damage 15) and uses one energy.
			int e = energy();
			play.frames(4);
			play.keys("d");
			Assert.Equal(e - 1, energy());
			Assert.Equal(15.0f, player_bullets().Last().get_damage());

			bubble_eff_t bubbles = play.field<bubble_eff_t>(player_t.g, "bubble_eff");
			Assert.True(bubbles.is_active());
			Assert.NotEmpty(play.field<System.Collections.IList>(bubbles, "mini_bubbles"));
		}

		[Fact]
		public void energy_shots_use_energy_that_refills_after_a_wait()
		{
			to_level();
			int max = energy();
			Assert.Equal(10, max); // nothing past bay unlocked
			for (int i = 0; i < max; i++) {
				play.keys("d");
				play.frames(2); // the energy shot's reload is 0.12 s
			}
			Assert.Equal(0, energy());
			List<bullet_t> before = player_bullets();
			play.keys("d"); // no energy: no shot
			Assert.Empty(player_bullets().Except(before));

			// 3.5 s (105 frames) after the last shot one energy comes back, then one every 0.25 s.
			play.frames(96);
			Assert.Equal(0, energy());
			play.frames(8);
			Assert.Equal(1, energy());
			play.frames(8);
			Assert.Equal(2, energy());
			play.frames(80);
			Assert.Equal(max, energy());
		}

		[Fact]
		public void wrap_around_and_camera_catch_up()
		{
			to_level();
			play.keys("weesad"); // cheat: the sub takes no hits among the fish
			Assert.True(cheat_t.g.get_player_invincible());
			level_t l = level_t.g;
			Assert.Equal(3072, l.get_width());
			Assert.Equal(100.0f, l.x_dist(50.0f, 3022.0f));
			Assert.Equal(-100.0f, l.x_dist(3022.0f, 50.0f));
			Assert.Equal(800.0f, l.x_dist(1000.0f, 200.0f));
			float x = -2.5f;
			l.norm_x(ref x);
			Assert.Equal(3069.5f, x);
			x = 3072.0f;
			l.norm_x(ref x);
			Assert.Equal(0.0f, x);

			// The camera closes a gap by 2 steps of 4..8 a frame, up to 50 units behind the sub.
			place_sub(1836.0f);
			float cam = camera_t.g.get_pos_x();
			play.frame();
			Assert.Equal(cam + 16.0f, camera_t.g.get_pos_x(), 3);
			play.until(() => camera_t.g.get_pos_x() >= 1836.0f - 50.0f, 40);
			Assert.InRange(camera_t.g.get_pos_x(), 1836.0f - 50.0f, 1836.0f - 46.0f);
			play.frames(5);
			Assert.InRange(camera_t.g.get_pos_x(), 1836.0f - 50.0f, 1836.0f - 46.0f);

			// Across the seam the camera takes the short way, and the sub wraps at the width.
			place_sub(3060.0f);
			play.until(() => l.x_dist(player_t.g.get_pos().X, camera_t.g.get_pos_x()) <= 50.0f, 200);
			bool wrapped = false;
			for (int i = 0; i < 30; i++) {
				float before = player_t.g.get_pos().X;
				play.keys(play.right);
				wrapped |= player_t.g.get_pos().X < before;
				Assert.InRange(l.x_dist(player_t.g.get_pos().X, camera_t.g.get_pos_x()), -50.0f, 50.0f);
			}
			Assert.True(wrapped);
			Assert.InRange(player_t.g.get_pos().X, 0.0f, 100.0f);
			Assert.InRange(camera_t.g.get_pos_x(), 0.0f, 100.0f);
		}

		[Fact]
		public void a_hit_costs_a_heart_and_the_last_one_cracks_the_sub()
		{
			to_level();
			Assert.Equal(3, player_t.g.get_life());
			for (int life = 2; life >= 0; life--) {
				shoot_at_sub();
				play.frames(3);
				Assert.Equal(life, player_t.g.get_life());
				play.frames(31);
			}
			sprite_t crack = play.field<sprite_t>(player_t.g, "crack_spr");
			Assert.True(crack.is_visible());
			Assert.False(sub().is_visible());
			coll_t coll = play.field<coll_t>(player_t.g, "coll");
			Assert.Equal(coll_t.group_t.none, coll.get_my_group());
			Assert.Null(play.field<bubble_eff_t>(player_t.g, "bubble_eff"));
			Assert.Equal(5, crack.get_seq_id()); // paddle, once the crack has played

			// The wreck takes no more hits: the bullet flies on.
			bullet_t b = shoot_at_sub();
			play.frames(5);
			Assert.True(b.is_active());
			Assert.Equal(0, player_t.g.get_life());
		}

		[Fact]
		public void hurt_immunity_lasts_a_second_and_blinks()
		{
			to_level();
			shoot_at_sub();
			play.frames(3);
			Assert.Equal(2, player_t.g.get_life());
			Assert.True(player_t.g.get_hurt());

			// Blinking: visible 5 frames of every 8.
			int shown = 0;
			for (int i = 0; i < 8; i++) {
				play.frame();
				if (sub().is_visible())
					shown++;
			}
			Assert.Equal(5, shown);

			// A hit inside the second passes through.
			bullet_t b = shoot_at_sub();
			play.frames(5);
			Assert.Equal(2, player_t.g.get_life());
			Assert.True(b.is_active());

			play.frames(20);
			Assert.False(player_t.g.get_hurt());
			Assert.True(sub().is_visible());
			shoot_at_sub();
			play.frames(3);
			Assert.Equal(1, player_t.g.get_life());
		}

		[Fact]
		public void hud_shows_hearts_energy_money_waves_and_minimap()
		{
			to_level();
			sprite_t[] hearts = play.field<sprite_t[]>(hud_t.g, "health_units");
			sprite_t bar = play.field<sprite_t>(hud_t.g, "gun_energy");
			Assert.Equal(3, hearts.Count(h => h.is_visible()));
			Assert.Equal(4, play.field<sprite_t[]>(hud_t.g, "gun_blocks").Length); // 10 of 50 energy
			Assert.Equal(10.0f / 50.0f * 10.0f, play.field<Vector2>(bar, "scale").X, 4);
			Assert.Equal("0000000", text("money_text"));
			Assert.Equal("01", text("money_mul_text"));
			Assert.Equal("01/04", text("waves_text"));
			Assert.Equal(entity_man_t.g.get_enemy_cnt().ToString(), text("enemy_left_text"));

			shoot_at_sub();
			play.keys("d");
			Assert.Equal(2, hearts.Count(h => h.is_visible()));
			Assert.Equal(1, play.field<sprite_t>(hud_t.g, "pilot_icon").get_seq_idx());
			Assert.Equal(9.0f / 50.0f * 10.0f, play.field<Vector2>(bar, "scale").X, 4);

			// Minimap: the player's dot first, then miners, then enemies; x is scaled into 270.
			List<sprite_t> dots = play.field<List<sprite_t>>(hud_t.g, "map_dots");
			Assert.Equal(1 + 1 + entity_man_t.g.get_enemy_cnt(), dots.Count(d => d.is_visible()));
			Assert.Equal(505.0f + player_t.g.get_pos().X / 3072.0f * 270.0f, dots[0].get_pos_x(), 3);
			Assert.Equal(2, dots[1].get_seq_idx());
			Assert.All(dots.Skip(2).Where(d => d.is_visible()), d => Assert.Equal(3, d.get_seq_idx()));

			// The miner's dot animates only while the miner is carried off.
			miner_t miner = entity_man_t.g.get_miners()[0];
			HashSet<uint> frames = new HashSet<uint>();
			for (int i = 0; i < 20; i++) {
				play.frame();
				frames.Add(dots[1].get_frame_idx());
			}
			Assert.Equal(new uint[] { 0 }, frames);
			miner.set_abducted();
			for (int i = 0; i < 20; i++) {
				play.frame();
				frames.Add(dots[1].get_frame_idx());
			}
			Assert.Equal(2, frames.Count);

			// The infinite level counts waves in six digits.
			exit_to_map();
			level_select_t.set_cur_tile_name("infinite_special");
			try {
				play.keys("s");
				play.until(() => play.screen is level_t);
				Assert.Equal("000001", text("waves_text"));
			} finally {
				level_select_t.set_cur_tile_name("bay_1");
			}
		}

		[Fact]
		public void pause_stops_play_continues_and_opens_settings()
		{
			to_level();
			try {
				play.keys("\n");
				Assert.True(pause_t.g.get_active());
				Assert.True(play.field<sprite_t>(pause_t.g, "panel_spr").is_visible());
				Vector2 pos = player_t.g.get_pos();
				int tick = level_t.g.get_tick();
				play.keys(play.left + play.left);
				Assert.Equal(pos, player_t.g.get_pos());
				Assert.Equal(tick, level_t.g.get_tick());

				// Up from Continue wraps to Exit; S on Continue closes, and so does D.
				play.keys(play.up);
				Assert.Equal(3, play.field<int>(pause_t.g, "item_idx"));
				Assert.Equal(1, play.field<sprite_t[]>(pause_t.g, "item_sprs")[3].get_seq_idx());
				play.keys(play.down + "s");
				Assert.False(pause_t.g.get_active());
				Assert.False(play.field<sprite_t>(pause_t.g, "panel_spr").is_visible());
				Assert.True(level_t.g.get_tick() > tick);
				play.keys("\n");
				Assert.True(pause_t.g.get_active());
				play.keys("d");
				Assert.False(pause_t.g.get_active());

				// Settings: the overlay replaces the items; Right there turns autofire on, D goes back.
				play.keys("\n" + play.down + play.down + "s");
				settings_menu_t settings = play.field<settings_menu_t>(pause_t.g, "settings_menu");
				Assert.True(settings.is_active());
				Assert.False(play.field<sprite_t>(pause_t.g, "panel_spr").is_visible());
				play.keys(play.right);
				Assert.True(player_t.get_auto_fire());
				play.keys("d");
				Assert.False(settings.is_active());
				Assert.True(pause_t.g.get_active());
				Assert.True(play.field<sprite_t>(pause_t.g, "panel_spr").is_visible());
				play.keys("d");
				Assert.False(pause_t.g.get_active());

				// Autofire: shots leave without S, one per 0.2 s reload (a shot empties the reload).
				int shots = 0;
				for (int i = 0; i < 30; i++) {
					float reload = play.field<float>(player_t.g, "reload");
					play.frame();
					if (play.field<float>(player_t.g, "reload") < reload)
						shots++;
				}
				Assert.Equal(5, shots);
			} finally {
				player_t.set_auto_fire(false);
			}
		}

		[Fact]
		public void pause_retry_restarts_and_exit_returns_to_map()
		{
			to_level();
			play.keys("\n" + play.down + "s");
			sprite_t retry_panel = play.field<sprite_t>(pause_t.g, "retry_panel_spr");
			Assert.True(retry_panel.is_visible());
			play.keys("d");
			Assert.False(retry_panel.is_visible());
			Assert.True(pause_t.g.get_active());
			play.keys("s");
			level_t old = level_t.g;
			play.keys("w");
			play.until(() => level_t.g != null && level_t.g != old);
			play.until(() => intro() != null);
			Assert.Equal("intro", play.state());
			Assert.False(pause_t.g.get_active());
			Assert.Equal(2, play.music().Count(line => line == "music: level_music01"));

			play.keys("s\n" + play.up + "s");
			sprite_t exit_panel = play.field<sprite_t>(pause_t.g, "exit_panel_spr");
			Assert.True(exit_panel.is_visible());
			play.keys("d");
			Assert.False(exit_panel.is_visible());
			play.keys("sw");
			play.until(() => play.screen is level_select_t);
			Assert.Null(level_t.g);
			Assert.Equal("music: level_select", play.music().Last());
		}
	}
}
