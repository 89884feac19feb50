/*
 * Boss enemy made of ten parts (body, four covers, four turrets and a panel), each with its own
 * sprite, collider, life and flash counter, plus a neon overlay sprite and a separate eye
 * collider. Each update steers a base X toward a point ahead of the player, adds a wandering
 * float, moves the live parts there, and fires turret torpedoes and an eye ring on timers. on_hit
 * routes damage to the struck part. Killing the body through the eye starts a bossplosion, after
 * which update only waits for it to end and then clears the wave.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;

namespace game
{
	public class giant_nautilus_t : enemy_t
	{		
		public giant_nautilus_t(Vector2 i_pos)
		{
			init(type_t.giant_nautilus, false, i_pos);
			push_player = true;
			base_x = i_pos.X;
			
			// Parts are indexed by part_id_t, so parts[(int)part_id_t.body] is the body.
			parts = new part_t[(int)part_id_t.num];
			
			// The first eye ring fires 5 seconds after spawn.
			shoot_delay = red_shoot_delay;
			
			int depth_group = renderable_t.new_depth_group(depth_base_t.boss);
			for (int i=0; i<(int)part_id_t.num; i++)
			{
				parts[i] = new part_t();
				part_t part = parts[i];
				part.life = 200f;
				int anim_id = ( i == (int)part_id_t.body ) ? 2 : 0;
				part.spr = sprite_t.create("giant_nautilus/giant_nautilus", depth_base_t.boss, depth_group, anim_id, pos_space_t.world, 0);
				part.spr.set_seq_ids(xseq_names);
				part.spr.set_helper_ids(xhelper_names);
				// Sequence i*2 is part i's normal look and i*2+1 its hit look, matching the paired
				// order of xseq_names.
				part.spr.set_seq_by_id( i*2 );
				part.spr.set_pos(pos);
				part.spr.set_h_flip(true);
				if ( i == (int)part_id_t.body )
					body_spr = part.spr;
				// The part index is passed as the hit parameter and read back in on_hit to find
				// the struck part.
				part.coll = coll_t.create(this, i, coll_names[i], coll_t.group_t.enemy, coll_t.group_t.player | coll_t.group_t.player_bullet | coll_t.group_t.explosion, part.spr, pos);

				if (i >= (int)part_id_t.turret_a && i <= (int)part_id_t.turret_d)
				{
					// Each turret starts with its own random 3 to 6 second delay, so the four do
					// not fire in step.
					part.shoot_delay = mh.rand_range_f(torpedo_shoot_delay_min, torpedo_shoot_delay_max);
					int tidx = i - (int)part_id_t.turret_a;
					// Helper ids for turrets b to d follow turret a's in xhelper_id_t, so adding
					// tidx selects the turret's own shoot, direction and smoke helpers.
					Vector2 dpos = part.spr.get_helper_pos((int)xhelper_id_t.ta_shoot_pos+tidx, 0) - part.spr.get_helper_pos((int)xhelper_id_t.ta_dir_pos+tidx, 0);
					// The firing angle is fixed once from the direction-to-shoot helper vector in
					// frame 0; a vector of (-1, 0) gives atan2(0, -1) = pi.
					part.shoot_rot = (float)Math.Atan2(dpos.Y, dpos.X);
					part.smoke_eff = new smoke_eff_t(body_spr, (int)xhelper_id_t.ta_smoke_pos+tidx, 0);
				}
			}
			
			neon_spr = sprite_t.create("giant_nautilus/giant_nautilus", depth_base_t.boss, depth_group, 1, pos_space_t.world, 0);
			neon_spr.set_seq_ids(xseq_names);
			neon_spr.set_seq_by_id((int)xseq_id_t.body_neon);
			neon_spr.set_pos(pos);
			neon_spr.set_h_flip(true);
			// The eye uses id -1 so on_hit can tell it from part ids 0 to 9; unlike the part
			// colliders, its mask leaves out the player group.
			coll = coll_t.create(this, eye_coll_id, "e_coll", coll_t.group_t.enemy, coll_t.group_t.player_bullet | coll_t.group_t.explosion, body_spr, pos);
			
			bubble_eff = bubble_eff_t.create(bubble_sprite_set_t.big_enemy, 0.03f, 0.03f);
			bubble_eff2 = bubble_eff_t.create(bubble_sprite_set_t.big_enemy, 0.03f, 0.03f);
			
			// The engine loop starts silent; apply_2d in update sets its level from the boss
			// position.
			engine_sfx = new sfx_t("big_enemy_engine");
			engine_sfx.set_looped();
			engine_sfx.set_volume(0f);
			engine_sfx.start();
			sound_t.g.play_sfx("big_enemy_appear", false);
		}
		
		/// <summary>
		/// Releases each part's sprite, collider and smoke effect, then the engine sound and neon
		/// sprite, after the base enemy cleanup.
		/// </summary>
		public override void dispose()
		{
			base.dispose();
			
			for (int i=0; i<parts.Length; i++)
			{
				part_t part = parts[i];
				part.spr.dispose();
				part.coll.dispose();
				if (part.smoke_eff != null)
					part.smoke_eff.dispose();
			}
			engine_sfx.dispose();
			engine_sfx = null;
			
			neon_spr.dispose();
		}
		
		public override void update ()
		{
			// While dying, nothing moves or fires; when the explosion is nearly over, the boss
			// pays out money, deactivates every enemy and cancels the remaining waves.
			if (bossplosion != null)
			{
				if ( bossplosion.is_almost_over() )
				{
					active = false;
					add_money();
					
					//deactivate all enemies
					List<enemy_t> enemies = entity_man_t.g.get_enemies();
					for (int i=0; i<enemies.Count; i++)
					{
						enemy_t e = enemies[i];
						e.deactivate();
					}
					
					enemy_gen_t.g.cancel_remaining_waves();
				}
				return;
			}
			
			float player_x = player_t.g.get_pos().X;
			// Steers toward 350 units past the player: outside a 20-unit dead zone, velocity
			// shifts 0.05 per frame with the sign of the error, inside it the velocity eases to
			// zero, and it is always clamped to plus or minus 2.
			float x_error = level_t.g.x_dist(player_x + 350f, base_x);
			if (x_error < -20f)
				vel.X -= 0.05f;
			else if (x_error > 20f)
				vel.X += 0.05f;
			else
				vel.X = mh.converge(vel.X, 0f, 0.05f);
			vel.X = mh.limit_f( vel.X, -2f, 2f );
			
			//move
			base_x += vel.X * 60f * 0.033333333f;
			level_t.g.norm_x(ref base_x);
			
			engine_sfx.apply_2d( sfx_falloff_t.long_dist, pos );
			
			// move_time advances 1/30 per update, so float_cycle advances 0.01.
			move_time += 0.033333333f;
			float float_cycle = move_time * 0.3f;
			pos.X = base_x;
			// (sin + cos) / 2 lies in [-1, 1], so X wanders up to 200 either side of base_x and Y
			// up to 150 either side of mid-water.
			pos.X += (float)(Math.Sin(float_cycle*2f) + Math.Cos(float_cycle*3f)) / 2f * 200f;
			
			pos.Y = ( level_t.g.get_water_top() + level_t.g.get_water_bottom() ) / 2;
			pos.Y += (float)(Math.Sin(float_cycle*1.5f) - Math.Cos(float_cycle*2f)) / 2f * 150f;
			
			level_t.g.norm_x(ref pos);
			
			coll.move(pos);

			for (int i=0; i<(int)part_id_t.num; i++)
			{
				part_t part = parts[i];
				
				// Destroyed turrets only update their smoke and are then skipped, so they neither
				// move nor fire; other destroyed parts keep following the body while hidden.
				if (part.life <= 0f)
				{
					if (part.smoke_eff != null)
						part.smoke_eff.update();
					if ( i >= (int)part_id_t.turret_a && i <= (int)part_id_t.turret_d )
						continue;
				}
				
				part.coll.move(pos);
				part.spr.set_pos(pos);
				part.spr.update();
				
				if (i == (int)part_id_t.body)
				{
					neon_spr.set_pos(pos);
					neon_spr.update();
				}
				
				// When the counter reaches zero, the part returns to its normal sequence i*2, and
				// the body also restores its neon overlay.
				if (part.hit_flash_cnt > 0)
				{
					part.hit_flash_cnt--;
					if (part.hit_flash_cnt == 0)
					{
						part.spr.tween_seq_by_idx( i*2 );
						
						if (i == (int)part_id_t.body)
							neon_spr.tween_seq_by_id( (int)xseq_id_t.body_neon );
					}
				}
				
				if (i >= (int)part_id_t.turret_a && i <= (int)part_id_t.turret_d)
				{
					int tidx = i - (int)part_id_t.turret_a;					
					part.shoot_delay -= 0.033333333f;
					if (part.shoot_delay <= 0f)
					{
						part.shoot_delay = mh.rand_range_f(torpedo_shoot_delay_min, torpedo_shoot_delay_max);
						Vector2 gun_pos = part.spr.get_helper_pos((int)xhelper_id_t.ta_shoot_pos+tidx, 0);
						shoot_torpedo(gun_pos, gun_pos, 0f, 0f, part.shoot_rot, 1f);
					}
				}
			}
			
			shoot_delay -= 0.033333333f;
			if (shoot_delay <= 0f)
			{
				// Adding instead of assigning keeps any overshoot, so rings stay on a 5 second
				// period.
				shoot_delay += red_shoot_delay;
				
				// This local pos is the eye shoot helper and shadows the boss position field.
				Vector2 pos = body_spr.get_helper_pos((int)xhelper_id_t.e_shoot_pos, 0);
				
				shoot_ring(pos, 12, 2f);
			}
			
			// The two bubble emitters use frames 0 and 1 of the bubble helper.
			bubble_eff.set_update_params( 0.5f, body_spr.get_helper_pos((int)xhelper_id_t.bubble_pos, 0) );
			bubble_eff2.set_update_params( 0.5f, body_spr.get_helper_pos((int)xhelper_id_t.bubble_pos, 1) );
		}
		
		/// <summary>
		/// Matches the set_h_flip(true) given to every sprite, and is passed to the part explosion
		/// effects.
		/// </summary>
		public override bool get_h_flip()
		{
			return true;
		}
		
		public override void on_hit(coll_t coll, coll_t ocoll)
		{
			if (bossplosion != null)
				return;
			
			entity_t ent = ocoll.get_entity();
			
			float dmg = 0f;
			// Only bullets, with their own damage, and explosions, at 5, do harm; any other
			// contact, such as the player bumping the boss, gives 0 and exits.
			if ( ent is bullet_t )
			{
				bullet_t b = ent as bullet_t;
				dmg = b.get_damage();
			}
			else if ( ocoll.get_my_group() == coll_t.group_t.explosion )
				dmg = 5f;
			
			if (dmg == 0f)
				return;
			
			// The body part's own collider was created with id 0, so hits on it stop here; body
			// life drops only through the eye, which maps to the body part.
			int coll_id = (int)coll.get_hit_param();
			
			//unexpected hit id?
			if (coll_id == 0)
				return;
			
			int part_id;
			if (coll_id == eye_coll_id)
				part_id = (int)part_id_t.body;
			else
				part_id = coll_id;
			
			part_t part = parts[part_id];
			
			part.life -= dmg;
			
			// With 200 life, a part takes 40 explosion hits of 5 before it dies.
			if (part.life > 0f)
			{
				string snd_id = (coll_id == eye_coll_id) ? "big_enemy_eye_hit" : "big_enemy_panel_hit";
				sound_t.g.play_sfx(snd_id, true);
			}
			
			if (part.life <= 0f)
			{
				// Covers, turrets and the panel vanish with an explosion at frame part_id of the
				// explo_pos helper; the eye's death is handled further down.
				if (coll_id != eye_coll_id)
				{
					part.spr.set_visible(false);
					
					Vector2 explo_pos = part.spr.get_helper_pos((int)xhelper_id_t.explo_pos, part_id);
					explo_effect_t.create(null, explo_pos, get_h_flip());
					
					sound_t.g.play_sfx("big_enemy_panel_explosion", true);
				}
				
				// A dead part stops colliding, and a turret starts its smoke.
				part.coll.set_coll_group( coll_t.group_t.none );
				if (part.smoke_eff != null)
					part.smoke_eff.start();
				
				if (coll_id == eye_coll_id)
				{
					neon_spr.set_visible(false);
					
					bossplosion = new bossplosion_t(pos);
					
					// Clearing every collider, the eye's included, stops all further contacts
					// while the bossplosion plays.
					for (int i=0; i<parts.Length; i++)
					{
						part_t other_part = parts[i];
						other_part.coll.set_coll_group( coll_t.group_t.none );
					}
					coll.set_coll_group( coll_t.group_t.none );
					
					sound_t.g.play_sfx("big_enemy_death", false);
				}
			}
			
			// A running flash is not restarted; an eye hit, checked on the body's counter, flashes
			// every part plus the neon, while a part hit flashes only that part.
			if (part.hit_flash_cnt == 0)
			{
				if (coll_id == eye_coll_id)
				{
					for (int i=0; i<(int)part_id_t.num; i++)
					{
						parts[i].hit_flash_cnt = hit_flash_t.cnt_start;
						parts[i].spr.tween_seq_by_idx( i*2 + 1 );
					}
					neon_spr.tween_seq_by_id( (int)xseq_id_t.body_neon_hit );
				}
				else
				{
					part.hit_flash_cnt = hit_flash_t.cnt_start;
					part.spr.tween_seq_by_idx( part_id*2 + 1 );
				}
			}
		}
		
		private const float red_shoot_delay = 5f;
		private const float torpedo_shoot_delay_min = 3f;
		private const float torpedo_shoot_delay_max = 6f;
		
		
		private class part_t
		{
			public float life;
			public sprite_t spr;
			public coll_t coll;
			public int hit_flash_cnt;
			public float shoot_delay;
			public float shoot_rot;
			public smoke_eff_t smoke_eff;
		}
		
		private enum part_id_t
		{
			body,
			cover_a,
			cover_b,
			cover_c,
			cover_d,
			turret_a,
			turret_b,
			turret_c,
			turret_d,
			panel,
			num,
		};
		
		enum xhelper_id_t
		{
			e_shoot_pos,
			ta_shoot_pos,
			tb_shoot_pos,
			tc_shoot_pos,
			td_shoot_pos,
			ta_dir_pos,
			tb_dir_pos,
			tc_dir_pos,
			td_dir_pos,
			ta_smoke_pos,
			tb_smoke_pos,
			tc_smoke_pos,
			td_smoke_pos,
			bubble_pos,
			explo_pos,
		}
		
		enum xseq_id_t
		{
			body,
			body_hit,
			cover_a,
			cover_a_hit,
			cover_b,
			cover_b_hit,
			cover_c,
			cover_c_hit,
			cover_d,
			cover_d_hit,
			turret_a,
			turret_a_hit,
			turret_b,
			turret_b_hit,
			turret_c,
			turret_c_hit,
			turret_d,
			turret_d_hit,
			panel,
			panel_hit,
			body_neon,
			body_neon_hit,
		}

		/// <summary>
		/// Kept apart from part ids 0 to 9.
		/// </summary>
		private const int eye_coll_id = -1;
				
		/// <summary>
		/// Tracked centre X before the floating offset is added.
		/// </summary>
		private float base_x;
		private float move_time;
		private sprite_t body_spr;
		private part_t[] parts;
		private sprite_t neon_spr;
		private bubble_eff_t bubble_eff, bubble_eff2;
		private bossplosion_t bossplosion;
		private sfx_t engine_sfx;
		
		/// <summary>
		/// The order must match xseq_id_t and the normal/hit pairing per part.
		/// </summary>
		private static string[] xseq_names = {
			"body",
			"body_hit",
			"cover_a",
			"cover_a_hit",
			"cover_b",
			"cover_b_hit",
			"cover_c",
			"cover_c_hit",
			"cover_d",
			"cover_d_hit",
			"turret_a",
			"turret_a_hit",
			"turret_b",
			"turret_b_hit",
			"turret_c",
			"turret_c_hit",
			"turret_d",
			"turret_d_hit",
			"panel",
			"panel_hit",
			"body_neon",
			"body_neon_hit",
		};
		
		/// <summary>
		/// Indexed by part id.
		/// </summary>
		static string[] coll_names = {
			"b_coll",
			"ca_coll",
			"cb_coll",
			"cc_coll",
			"cd_coll",
			"ta_coll",
			"tb_coll",
			"tc_coll",
			"td_coll",
			"p_coll",
		};
		
		/// <summary>
		/// The order must match xhelper_id_t.
		/// </summary>
		static string[] xhelper_names = {
			"e_shoot_pos",
			"ta_shoot_pos",
			"tb_shoot_pos",
			"tc_shoot_pos",
			"td_shoot_pos",
			"ta_dir_pos",
			"tb_dir_pos",
			"tc_dir_pos",
			"td_dir_pos",
			"ta_smoke_pos",
			"tb_smoke_pos",
			"tc_smoke_pos",
			"td_smoke_pos",
			"bubble_pos",
			"explo_pos",
		};
	}
}
