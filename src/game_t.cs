/*
 * Runs the game: it builds the global singletons, then loops update and render until an exit is
 * scheduled, and it swaps screens behind a black fade. set_next_screen only records the target
 * screen and starts fading to black. update keeps the old screen frozen until the fade is full,
 * then disposes it, builds the new screen and fades back in.
 */
using System;	
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;

namespace game
{	
	public class game_t
	{
		public const int scr_width = 1280;
    	public const int scr_height = 720;

    	/// <summary>
    	/// Fixed step of 30 frames per second; per-frame timers in other code subtract this once
    	/// per update.
    	/// </summary>
    	public const float frame_dt = 1.0f / 30.0f;
    	public const float fade_step = 0.15f;

		public static game_t g;
		
		bool running;
		bool step_mode;

		bool fading;
		float fade;
		float fade_dir;
		color_rect_t fade_rect;

		screen_id_t screen_id;
		screen_id_t next_screen_id;
		
		screen_t screen;

		long frame_start_time;
			
		/// <summary>
		/// Later code reaches these objects through their static g fields, such as input_t.g and
		/// renderer_t.g, so the locals are not kept. The saved data is loaded last, after sprite
		/// groups 0 to 1 are loaded and the transparent black fade rectangle exists.
		/// </summary>
		public game_t() { g = this;
			
			renderer_t r = new renderer_t();
			dat_file_t df = new dat_file_t();
			input_t input = new input_t();
			sound_t s = new sound_t();
			music_t m = new music_t();
			save_load_t sl = new save_load_t();
			cheat_t cheat = new cheat_t();

			running = true;
			step_mode = false;

			screen_id = screen_id_t.empty;
			next_screen_id = screen_id_t.logo;
			screen = null;
			
			sprite_t.load_data(0, 1);

			fading = false;
			Vector4 c = new Vector4(0.0f, 0.0f, 0.0f, 0.0f);
		 	fade_rect = color_rect_t.create(8, 8, c, -64, -64, scr_width+64, scr_height+64, 
				depth_base_t.debug_shapes, 0, 0, pos_space_t.screen, 0);
		
			save_load_t.g.load();
		}	

		public void run() {
			while(running) {

				// Stored so that other code can read when this frame began through
				// get_frame_start_time; the value is in Stopwatch ticks.
				frame_start_time = System.Diagnostics.Stopwatch.GetTimestamp();

				SystemEvents.CheckEvents();
				
				update();
				render();
			}
		}

		void update() {
			input_t.g.update();
			sound_t.g.update();
			cheat_t.g.update();

			if(fading) {
				// Worked trace with a step of 0.15: fade rises for 9 frames to 1.35, which passes
				// the 1.3 limit. On that frame it is set to 1 and the direction flips, with the
				// alpha clamped to fully black. About 7 more frames take it below zero, and the
				// fade ends.
				fade += fade_dir * fade_step;

				if(fade_dir > 0.0f && fade > 1.0f + fade_step*2) {
					fade = 1.0f;
					fade_dir = -1.0f;
				}

				if(fade_dir < 0.0f && fade < 0.0f) {
					fade = 0.0f;
					fading = false;
				}

				Vector4 c = new Vector4(0.0f, 0.0f, 0.0f, Math.Min(fade, 1.0f));
				fade_rect.set_vert_color(c);

				// While the screen is still darkening, the old screen is neither swapped nor
				// updated.
				if(fade_dir > 0.0f) {
					return;
				}
			}

			// The switch runs in the same frame that the fade peaks, because the direction has
			// just turned negative. The first frame also lands here, since the constructor queues
			// the logo with no fade.
			if(next_screen_id != screen_id_t.empty) {
				if(screen != null) {
					screen.dispose();
					screen = null;
				}

				screen_id = next_screen_id;
				next_screen_id = screen_id_t.empty;
				
				if(screen_id == screen_id_t.logo) {
					screen = new logo_t();
					GC.Collect();
				}
				if(screen_id == screen_id_t.main_menu) {
					screen = new main_menu_t();
					GC.Collect();
				}
				if(screen_id == screen_id_t.level_select) {
					screen = new level_select_t();
					GC.Collect();
				}
				if(screen_id == screen_id_t.level) {
					screen = new level_t();
					GC.Collect();
				}

				renderer_t.g.render_atlases();
			}

			// The screen is updated only while step_mode is false.
			bool step_advance = !step_mode;
			if(step_advance) {
				screen.update();
			}
		}

		public void render() {
			renderer_t.g.render();
		}
		
		public long get_frame_start_time() {
			return frame_start_time;
		}

		/// <summary>
		/// This does not switch screens. update makes the switch once the fade reaches full black.
		/// </summary>
		public void set_next_screen(screen_id_t i_next_screen_id) {
			next_screen_id = i_next_screen_id;
			
			fading = true;
			fade = 0.0f;
			fade_dir = 1.0f;
		}

		public void schedule_exit() {
			running = false;
		}
	}


}
