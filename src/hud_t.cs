/*
 * Builds and refreshes the in-game HUD: a panel with pilot icon, hearts, gun energy bar and
 * blocks, money and multiplier texts, wave and enemies-left counters, and a minimap. The
 * constructor places elements from helper points on the panel sprite, reads player and level
 * state, and calls update once. update reads player_t.g, level_t.g, enemy_gen_t.g and
 * entity_man_t.g. hud_t.g points at the live instance until dispose. Minimap dots are pooled in a
 * list that only grows, reused in order on each update and hidden when unused.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;

namespace game
{
	public class hud_t
	{
		public hud_t()
		{
			g = this;
			
			panel = sprite_t.create("hud/panel", depth_base_t.hud, 10, 9, pos_space_t.screen, 0);
			panel.set_helper_ids(panel_helper_names);
			panel.set_pos(panel_x, panel_y);
						
			pilot_icon = sprite_t.create("hud/pilot_icon", depth_base_t.hud, 10, 0, pos_space_t.screen, 0);
			pilot_icon.set_pos(panel_x, panel_y);
			
			health_units = new sprite_t[player_t.life_max];
			Vector2 start = panel.get_helper_pos((int)panel_helper_id_t.heart_pos, 0);
			Vector2 end = panel.get_helper_pos((int)panel_helper_id_t.heart_pos, 1);
			for (int i=0; i<player_t.life_max; i++)
			{
				health_units[i] = sprite_t.create("hud/healthunit", depth_base_t.hud, 10, 0, pos_space_t.screen, 0);
				// Heart i sits i steps along the gap between helper frames 0 and 1.
				health_units[i].set_pos( start.X + i*(end.X-start.X), start.Y );
			}
			
			int gun_block_cnt;
			// At gun energy level 2 there are 3 blocks, at steps 4, 3 and 2, filling the rightmost
			// slots; at level 5 there are none and gun_blocks stays null, which dispose checks.
			gun_block_cnt = 5 - player_t.g.get_gun_energy_level();
			start = panel.get_helper_pos((int)panel_helper_id_t.gun_energy_pos, 0);
			end = panel.get_helper_pos((int)panel_helper_id_t.gun_energy_pos, 1);
			if (gun_block_cnt == 0)
				gun_blocks = null;
			else
			{
				gun_blocks = new sprite_t[gun_block_cnt];
				for (int i=0; i<gun_block_cnt; i++)
				{
					gun_blocks[i] = sprite_t.create("hud/gun_block", depth_base_t.hud, 10, 0, pos_space_t.screen, 0);
					gun_blocks[i].set_pos( start.X + (4-i)*(end.X-start.X), start.Y );
				}
			}
			
			gun_energy = sprite_t.create("hud/gun_energy", depth_base_t.hud, 10, 0, pos_space_t.screen, 0);
			// The bar starts at the first gun-energy helper and is stretched by set_scale in
			// update.
			gun_energy.set_pos(start.X, start.Y);
			
			start = panel.get_helper_pos((int)panel_helper_id_t.money_pos, 0);
			money_text = stext_t.create(stext_t.font_id_t.small_orange, stext_t.alignment_t.left, depth_base_t.hud, 10, 0, pos_space_t.screen, "", start);
			
			start = panel.get_helper_pos((int)panel_helper_id_t.multiplier_pos, 0);
			money_mul_text = stext_t.create(stext_t.font_id_t.chain_white, stext_t.alignment_t.top_left, depth_base_t.hud, 10, 0, pos_space_t.screen, "", start);
			
			level_data_t d = level_t.g.get_data();
			string map_bg_name;
			// Any water level other than low or medium uses the high background.
			if (d.water_level == water_level_t.low)
				map_bg_name = "minimap/map_background_low";
			else if (d.water_level == water_level_t.medium)
				map_bg_name = "minimap/map_background_medium";
			else
				map_bg_name = "minimap/map_background_high";
			
			map_bg = sprite_t.create(map_bg_name, depth_base_t.hud, 11, 5, pos_space_t.screen, 0);
			map_bg.set_pos(minimap_x, minimap_y);
			
			map_dots = new List<sprite_t>(256);
		
			// Fixed screen coordinates, not panel helpers.
			Vector2 pos = new Vector2(581, 125);
			waves_text = stext_t.create(stext_t.font_id_t.small_white, stext_t.alignment_t.top_left, depth_base_t.hud, 10, 0, pos_space_t.screen, "", pos);
			pos.X = 730f;
			enemy_left_text = stext_t.create(stext_t.font_id_t.small_white, stext_t.alignment_t.top_left, depth_base_t.hud, 10, 0, pos_space_t.screen, "", pos);
			
			update();
		}
					
		public void dispose()
		{
			panel.dispose();
			panel = null;

			pilot_icon.dispose();
			pilot_icon = null;

			for (int i=0; i<player_t.life_max; i++)
			{
				health_units[i].dispose();
				health_units[i] = null;
			}
			
			if (gun_blocks != null)
			{
				for (int i=0; i<gun_blocks.Length; i++)
				{
					gun_blocks[i].dispose();
				}
				gun_blocks = null;
			}

			gun_energy.dispose();
			gun_energy = null;
			
			waves_text.dispose();
			waves_text = null;

			money_text.dispose();
			money_text = null;
			
			money_mul_text.dispose();
			money_mul_text = null;
			
			enemy_left_text.dispose();
			enemy_left_text = null;
			
			map_bg.dispose();
			map_bg = null;
			
			for (int i=0; i<map_dots.Count; i++)
			{
				map_dots[i].dispose();
			}
			map_dots = null;
			
			g = null;
		}
		
		public void set_pilot_icon_hurt()
		{
			pilot_icon.set_seq_by_idx(1);
		}
		
		public void update()
		{
			int num_hearts = player_t.g.get_life();
			// The hurt animation plays to its end and returns to the normal icon only while the
			// player still has life.
			if ( pilot_icon.get_seq_idx() == 1 )
			{
				pilot_icon.update();
				if ( num_hearts > 0 && pilot_icon.is_seq_finished() )
					pilot_icon.set_seq_by_idx( 0 );
			}
			else
				pilot_icon.update();
			
			for (int i=0; i<player_t.life_max; i++)
				health_units[i].set_visible( i < num_hearts );
			
			
			float energy = player_t.g.get_energy_percent();
			// The bar width is scaled from the energy percent; full energy (1.0) gives a scale of 10.
			gun_energy.set_scale(energy/8f*80f, 1f);
			
			level_data_t d = level_t.g.get_data();
			//waves starting at 1, no starting with the idx because reload doesn't change number
			if (!d.infinite)
				waves_text.set_text( string.Format("{0:00}/{1:00}", enemy_gen_t.g.get_wave_idx()+1, enemy_gen_t.g.get_waves_num()) );
			else
				waves_text.set_text( string.Format("{0:000000}", enemy_gen_t.g.get_wave_idx()+1) );
			
			money_text.set_text( string.Format("{0:0000000}", player_t.g.get_money()) );
						
			money_mul_text.set_text( string.Format("{0:00}", player_t.g.get_combo_mul()) );
			
			enemy_left_text.set_text( string.Format("{0}", entity_man_t.g.get_enemy_cnt()) );
			
			// Restarts the dot pool so dots are reused from the front each frame.
			map_dot_idx = 0;
			add_map_dot(player_t.g.get_pos(), 0);
			
			List<miner_t> miners = entity_man_t.g.get_miners();
			for (int i=0; i<miners.Count; i++)
			{
				miner_t miner = miners[i];
				// Dot sequences: player 0, jellyfish 1, miner 2, other enemies 3, boss 4; only
				// abducted miners animate, and the rest stay on frame 0.
				sprite_t spr = add_map_dot(miner.get_pos(), 2);
				if ( miner.is_abducted() )
				{
					spr.update();
				}
				else
				{
					spr.set_frame_idx( 0 );
				}
			}
			
			List<enemy_t> enemies = entity_man_t.g.get_enemies();
			for (int i=0; i<enemies.Count; i++)
			{
				enemy_t e = enemies[i];
				
				if ( e is giant_nautilus_t )
				{
					add_map_dot( e.get_pos(), 4 );
				}
				else if ( e is jellyfish_t )
				{
					add_map_dot( e.get_pos(), 1 );
				}
				else
				{
					add_map_dot( e.get_pos(), 3 );
				}
			}
			
			// Hides dots left over from frames with more entities.
			while (map_dot_idx < map_dots.Count)
			{
				map_dots[map_dot_idx].set_visible(false);
				map_dot_idx++;
			}
		}
		
		public const float money_fade_wait = 0.1f;
		public const float money_fade_time = 0.6f;
		
		public static hud_t g;
		
		private sprite_t panel;
		private sprite_t pilot_icon;
		private sprite_t[] health_units;
		private sprite_t[] gun_blocks;
		private sprite_t gun_energy;
		private stext_t waves_text;
		private stext_t money_text;
		private stext_t money_mul_text;
		private stext_t enemy_left_text;
		private sprite_t map_bg;
		private List<sprite_t> map_dots;
		private int map_dot_idx;
		
		private const int panel_x = 64+48;
		private const int panel_y = 480-424;
		
		private sprite_t add_map_dot(Vector2 pos, int seq)
		{
			sprite_t spr;
			// Grows the pool when every dot is in use; the new sprite then goes through the same
			// reuse path.
			if (map_dot_idx >= map_dots.Count)
			{
				spr = sprite_t.create("minimap/map_dot", depth_base_t.hud, 11, seq, pos_space_t.screen, 0);
				map_dots.Add(spr);
			}
			sprite_t sprite = map_dots[map_dot_idx];
			sprite.set_visible(true);
			map_dot_idx++;
			
			// Maps the world into a 270x60 area offset 20 into the minimap; with a level width of
			// 4000, x = 2000 gives 505 + 135 = 640, and y = 360 of 720 gives 66 + 30 = 96.
			pos.X = minimap_dot_x + pos.X / level_t.g.get_width() * minimap_dot_w;
			pos.Y = minimap_dot_y + pos.Y / 720 * minimap_dot_h;
			sprite.set_pos(pos);
			
			// A reused dot may have shown another entity type, so its sequence and depth are reset
			// to this seq.
			sprite.set_new_seq_by_idx(seq);
			sprite.set_depth(depth_base_t.hud, 11, seq);
			
			return sprite;
		}
		
		/// <summary>
		/// The order must match panel_helper_id_t.
		/// </summary>
		private static string[] panel_helper_names = {
			"heart_pos",
			"gun_energy_pos",
			"money_pos",
			"multiplier_pos",
		};
		
		private enum panel_helper_id_t
		{
			heart_pos,
			gun_energy_pos,
			money_pos,
			multiplier_pos,
		};
		
		private const int minimap_w = 310;
		private const int minimap_h = 100;
		private const int minimap_x = 485;
		private const int minimap_y = 46;
		private const int minimap_border = 18;
		
		private const int minimap_dot_size = 4;
		private const int minimap_dot_x = minimap_x+20;
		private const int minimap_dot_y = minimap_y+20;
		private const int minimap_dot_w = 270;
		private const int minimap_dot_h = 60;
	}
}
