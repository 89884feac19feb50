/*
 * One gameplay level as a screen. The constructor loads the theme's sprite group when it is
 * missing, then builds the collision system, the entity manager and every entity and subsystem
 * from the current tile's level data. update runs a small state machine: an optional intro image,
 * play until a win or lose condition holds for 2 seconds, an optional outro image, then the win or
 * lose screen. It also owns the horizontal wrap-around maths that other entities use through
 * level_t.g.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
	

namespace game {	
	public class level_t : screen_t {
		enum state_t { intro, play, outro, win_lose };
		
		const int water_bottom = 640;
		/// <summary>
		/// The water top is indexed by data.water_level. For level 0 the water runs from 328 to
		/// 640, so get_water_middle gives (640+328)/2 = 484.
		/// </summary>
		static int[] water_tops = new int[] { 328, 258, 188 };
		/// <summary>
		/// One flag per numbered outro, cleared only by reset_progress.
		/// </summary>
		public static bool[] outro_shown = new bool[8];
		static bool do_intro_outro = true;

		public static level_t g;

		level_data_t data;
		bg_theme_t theme;
		state_t state;
		sea_t sea;
		int tick;
		float end_timer;

		sprite_t intro_spr;
		sprite_t outro_spr;
		sprite_t outro_button_spr;
		float outro_button_timer;

		darkness_t darkness;
		sfx_t end_sfx;

		public level_t() { g = this;

			string tile_name = level_select_t.get_cur_tile_name();

			int world = level_select_t.all_tile_data[tile_name].world;
			theme = bg_theme_t.themes[world];
			data = level_data_t.levels[tile_name];
            
            // When the theme's group is missing, a loading image is rendered before the load so it
            // shows while loading. Any data in groups 90 to 99 is unloaded first.
            if(!sprite_t.is_data_loaded(theme.group)) {
				sprite_t loading_spr = sprite_t.create("level/loading", depth_base_t.loading, 0, 0, pos_space_t.screen, 0);
				loading_spr.set_scale(2.0f);
				loading_spr.set_pos(640.0f, 360.0f);
				renderer_t.g.render();
				renderer_t.g.render();
				loading_spr.dispose();
            	
                sprite_t.unload_data(90, 99);
                sprite_t.load_data(theme.group, theme.group);
            }
			
			// These two are created before any entity. Later code reaches them as coll_sys_t.g and
			// entity_man_t.g.
			coll_sys_t cs = new coll_sys_t();
			entity_man_t em = new entity_man_t();

            
			if(data.scenery_datas != null) {
				for(int i=0; i<data.scenery_datas.Length; i++) {
					scenery_data_t scenery_data = data.scenery_datas[i];
					scenery_t s = new scenery_t(scenery_data);
				}
			}
			    			
			if(data.tanker_xs != null) {
				for(int i=0; i<data.tanker_xs.Length; i++) {
					int x = data.tanker_xs[i];
					tanker_t tanker = new tanker_t(x);
				}
			}

			if(data.miner_xs != null) {
				for(int i=0; i<data.miner_xs.Length; i++) {
					int x = data.miner_xs[i];
					miner_t miner = new miner_t(x);
				}
			}

			// The boat and the player both start at x 1536.
			boat_t boat = new boat_t(1536);
			
			player_t player = new player_t(1536);
		
			camera_t camera = new camera_t();
			
			sea = new sea_t();

			enemy_gen_t eg = new enemy_gen_t(data.enemy_gens);

			hud_t hud = new hud_t();
			pause_t pause = new pause_t();

			tick = 0;
			end_timer = 0.0f;

			darkness = new darkness_t(depth_base_t.frame_darken, 0, 0, pos_space_t.screen, 0);

			sound_t.g.play_sfx("start_level", false);
			music_t.play(data.music_name, true);
        	
        	
        	state = state_t.intro;
		}

		/// <summary>
		/// Tears down every subsystem the constructor built, including a win or lose screen if one
		/// was opened. It then stops all audio, starts a save and clears g.
		/// </summary>
		public override void dispose() {
			
			if(win_t.g != null) {
				win_t.g.dispose();
			}

			if(lose_t.g != null) {
				lose_t.g.dispose();
			}

			darkness.dispose(); darkness = null;

			sea.dispose(); sea = null;
			enemy_gen_t.g.dispose();
			pause_t.g.dispose();
			hud_t.g.dispose();
			camera_t.g.dispose();
			entity_man_t.g.dispose();
				
			sound_t.g.stop_sfxs();
			music_t.stop();

			save_load_t.g.start_save();

			if(end_sfx != null) end_sfx.dispose();
			end_sfx = null;

			g = null;
		}

		public level_data_t get_data() {
			return data;
		}

		public bg_theme_t get_theme() {
			return theme;
		}

		public int get_water_top() {
			return water_tops[(int) data.water_level];
		}

		public int get_water_bottom() {
			return water_bottom;
		}

		public int get_water_middle() {
			return (get_water_bottom() + get_water_top()) / 2;
		}

		public int get_width() {
			return data.width;
		}
		
		public int get_tick() {
			return tick;
		}

		public Vector2 v_dist(Vector2 target_v, Vector2 v) {
			return new Vector2(x_dist(target_v.X, v.X), target_v.Y - v.Y);
		}

		/// <summary>
		/// Returns the shorter signed distance on the wrapped level. For example, with a width of
		/// 3072, a target at 100 and x at 3000, the raw -2900 is below -1536, so 3072 is added to
		/// give 172.
		/// </summary>
		public float x_dist(float target_x, float x) {
			
			float dist = target_x - x;

			if(dist < -data.width/2) {
				dist += data.width;
			} else if(dist > data.width/2) {
				dist -= data.width;
			}

			return dist;
		}

		public void norm_x(ref Vector2 pos) {
			norm_x(ref pos.X);
		}

		/// <summary>
		/// Corrects by only one width, so a value must lie within [-width, 2*width) to end up
		/// inside [0, width).
		/// </summary>
		public void norm_x(ref float pos_x) { 
			if(pos_x < 0.0f)  {
			 	pos_x += get_width(); 
			} else if(pos_x >= data.width) {
			 	pos_x -= get_width();
			}
		}

		public void win() {
			
			// A level won with no money still pays 10. Each surviving miner then adds 2000; for
			// example, 3 miners add 6000.
			if(player_t.g.get_money() == 0)
				player_t.g.add_money(10);
			player_t.g.add_money(entity_man_t.g.get_miners().Count * 2000);
			
			hud_t.g.update(); // be sure it gets update with max amount of collected money
			level_select_t.complete_cur_level(player_t.g.get_money());
			init_outro();
		}

		public override void update() {
			if(state != state_t.play) {
				// Outside play, once the music has finished, a looping sound starts. It is created
				// only once, and dispose releases it.
				if(!music_t.is_playing() && end_sfx == null) {
					end_sfx = new sfx_t("kitty_count");
					end_sfx.set_looped();
					end_sfx.start();
				}
			}

			if(state == state_t.intro) {
				update_intro();
			} else if(state == state_t.play) {
				update_play();
			}
			// This is a separate if, not an else. A switch to outro or win_lose made during
			// update_play is therefore also updated in the same frame.
			if(state == state_t.outro) {
				update_outro();
			} else if(state == state_t.win_lose) {
				update_win_lose();
			}
		}

		void update_intro() {
			if(data.intro_name == null || !do_intro_outro) {
				state = state_t.play;
				return;
			}

			// The first frame only creates the image. menu_select is checked from the next frame
			// on.
			if(intro_spr == null) {
				intro_spr = sprite_t.create(data.intro_name, depth_base_t.hud, 0, 0, pos_space_t.screen, 0);
				intro_spr.set_scale(2.0f);
			} else {
				if(input_t.g.is_pressed(input_t.id_t.menu_select)) {
					intro_spr.dispose(); intro_spr = null;
					state = state_t.play;
				}
			}
		}
		
		void update_play() {
			pause_t.g.update();
			// While paused, nothing else in the level advances, including tick and the end timer.
			if(pause_t.g.get_active()) return;

			tick++;
			enemy_gen_t.g.update();
			entity_man_t.g.update();
			camera_t.g.update();
			sea.update();
			hud_t.g.update();
			coll_sys_t.g.update();

			// Losing takes priority when both conditions hold. An infinite level can end only
			// through the player's life reaching zero.
			bool player_lose = player_t.g.get_life() == 0 
				|| (data.infinite == false && entity_man_t.g.get_miners().Count == 0);
			bool player_win = data.infinite == false && enemy_gen_t.g.gen_finished() 
				&& entity_man_t.g.get_enemy_cnt()==0 && entity_man_t.g.get_gem_cnt()==0;
				
			if(player_lose || player_win) {
				// The end condition must add up to 2 seconds (60 frames) before the result is
				// applied, so final effects can play out.
				end_timer += game_t.frame_dt;

				if(end_timer >= 2.0f) {
					sound_t.g.stop_sfxs();
					music_t.stop();
					
					// An infinite level always plays the losing jingle. It still records the money
					// and goes through the outro path rather than to the lose screen.
					if(data.infinite) {
						music_t.play("jingle_lose", false);
						level_select_t.complete_cur_level(player_t.g.get_money());
						init_outro();
					} else {
						if(player_lose) {
							music_t.play("jingle_lose", false);
							new lose_t();
							state = state_t.win_lose;
						} else {
							music_t.play("jingle_win", false);
							win();
						}
					}
				}
			}
		}

		void init_outro() {
			
			bool success = true;
			
            if(data.outro_name == null || !do_intro_outro) {
				success = false;
			}
			
			if(success) {
				// A trailing digit in the outro name picks its outro_shown slot. The array, and
				// the save, hold 8, so only 0..7 have one. Each numbered outro is shown once
				// until reset_progress.
				char c = data.outro_name[data.outro_name.Length - 1];
				if(c >= '0' && c < '0' + outro_shown.Length) {
					int i = c - '0';
					if(outro_shown[i]) {
						success = false;
					} else {
						outro_shown[i] = true;
					}
				}
			}

     		// The outro button stays hidden for 1 second, so a held select cannot skip the outro
     		// at once. Without an outro, the win screen opens straight away.
     		if(success) {
				state = state_t.outro;
				outro_spr = sprite_t.create(data.outro_name, depth_base_t.hud, 0, 1, pos_space_t.screen, 0);
				outro_spr.set_scale(2.0f);

				outro_button_spr = sprite_t.create("ui/outro_button", depth_base_t.hud, 0, 0, pos_space_t.screen, 0);
				outro_button_spr.set_scale(2.0f);
				outro_button_spr.set_visible(false);
				outro_button_timer = 1.0f;
				
            } else {
				new win_t();
				state = state_t.win_lose;
			}
		}

		void update_outro() {
			if(outro_button_timer > 0.0f) {
				outro_button_timer -= game_t.frame_dt;
			} else {
				outro_button_spr.set_visible(true);

				if(input_t.g.is_pressed(input_t.id_t.menu_select)) {
					outro_spr.dispose(); outro_spr = null;
					outro_button_spr.dispose(); outro_button_spr = null;

					new win_t();
					state = state_t.win_lose;
				}
			}
		}
			
		/// <summary>
		/// win_t.g is checked first, so if the win screen exists it is the one updated; otherwise
		/// the lose screen is.
		/// </summary>
		void update_win_lose() {
			if(win_t.g != null) {
				win_t.g.update();
			} else {
				lose_t.g.update();
			}
		}
		
		/// <summary>
		/// Clears every outro flag so that each numbered outro can be shown again.
		/// </summary>
		public static void reset_progress() {
			
			for(int i=0; i<outro_shown.Length; i++) {
				outro_shown[i] = false;
			}
		}
	}
}
