/*
 * Runs a bottom-dwelling enemy that crawls sideways and jumps, and after each landing fires a
 * three-shot volley from a separate gun sprite aimed at the player. create pulls a pooled
 * instance, and init sets up the body sprite, the gun sprite and one collider for each. update
 * moves the body, then repositions the gun sprite and its collider from the body's gun helper
 * every frame.
 */
using Sce.PlayStation.Core;

using System;

namespace game
{
	public class crab_t : enemy_t
	{
		private static free_list_t<crab_t> elems = new free_list_t<crab_t>(128);

		const float shoot_delay_max = 3.0f;
		const float shoot_delay_volley = 0.2f;
		float org_pos_y;
		float crawl_time;
		bool jumping;

		sprite_t gun_spr;
		coll_t gun_coll;
		int volley_cnt;

		public static crab_t create(type_t i_type, bool i_elite, Vector2 i_pos) {
			crab_t elem = elems.alloc();
			elem.init(i_type, i_elite, i_pos);
			return elem;
		}

		void init(type_t i_type, bool i_elite, Vector2 i_pos) {
			base.init(i_type, i_elite, i_pos);
			life = elite ? 20 : 5;

			int crab_group = renderable_t.new_depth_group(depth_base_t.enemy);
			init_spr("crab/crab");
			spr.set_h_flip(true);
			// Rests the floor helper on the water bottom; org_pos_y is the resting height that
			// ends a jump and bounds the Y clamp in update.
			org_pos_y = pos.Y = level_t.g.get_water_bottom() - spr.get_helper_rel_pos((int)helper_id_t.floor_pos, 0).Y;

			gun_spr = sprite_t.create("crab/crab_gun",
				depth_base_t.enemy,
				crab_group, 0,
				pos_space_t.world, 0);
			gun_spr.set_helper_ids(enemy_t.helper_names);
			gun_spr.set_frame_idx(4);
			gun_spr.set_h_flip(true);
			hit_flash.add_spr(gun_spr);

			coll = coll_t.create(this,
				null, "coll",
				coll_t.group_t.enemy,
				coll_t.group_t.player|coll_t.group_t.player_bullet|coll_t.group_t.explosion,
				spr, pos);
			Vector2 gun_pos = spr.get_helper_pos((int)helper_id_t.gun_pos, 0);
			level_t.g.norm_x(ref gun_pos);
			gun_coll = coll_t.create(this,
				null, "coll",
				coll_t.group_t.enemy,
				coll_t.group_t.player|coll_t.group_t.player_bullet|coll_t.group_t.explosion,
				gun_spr, gun_pos);

			// start_crawl's crawl time is replaced right after by a 1 to 6 range for the first
			// crawl; volley_cnt of 0 means the crab does not shoot until its first landing.
			start_crawl();
			crawl_time = mh.rand_range_f(1.0f, 6.0f);
			shoot_delay = mh.rand_range_f(0.0f, shoot_delay_max);
			volley_cnt = 0;
		}
		public override void dispose() {
			base.dispose();
			gun_spr.dispose();
			gun_spr = null;
			gun_coll.dispose();
			gun_coll = null;

			elems.free(this);
		}

		public override void update() {
			// Velocity is per 1/60 second, so scaling by 60*frame_dt keeps speed independent of
			// frame time.
			pos += vel*60.0f*game_t.frame_dt;

			if (jumping) {
				// Gravity is added once per update and is not scaled by frame_dt.
				vel.Y += 0.1f;

				if (pos.Y >= org_pos_y) {
					start_crawl();
					volley_cnt = 3;
				}
			}
			else {
				crawl_time -= game_t.frame_dt;
				if (crawl_time <= 0.0f && volley_cnt == 0) {
					jumping = true;
					vel.Y = -mh.rand_range_f(4.0f, 4.5f);
					spr.set_seq_by_id((int)seq_id_t.jump);
					sound_t.g.play_sfx("enemy_crab_jump", sfx_falloff_t.short_dist, pos, true);
				}

				var p_pos = player_t.g.get_pos();
				var gun_pos = spr.get_helper_pos((int)helper_id_t.gun_pos, 0);
				var px = level_t.g.x_dist(p_pos.X, gun_pos.X);
				var py = p_pos.Y - gun_pos.Y;
				// Trace of the frame loop: an angle of 0 subtracts 22.5 degrees eight times and
				// ends at frame 8; -90 degrees reaches -180 after four steps and stops at frame 4;
				// angles above 90 degrees use frame 0.
				float origin_p_angle = (float)Math.Atan2(py, px);
				float p_angle = origin_p_angle;
				int f;
				if (p_angle > mh.deg_to_rad(90.0f)) {
					f = 0;
				}
				else {
					f = 0;
					while (f < 8) {
						if (p_angle < mh.deg_to_rad(-168.75f)) {
							break;
						}
						p_angle -= mh.deg_to_rad(360.0f/16.0f);
						f++;
					}
				}
				gun_spr.set_frame_idx(f);

				// shoot
				shoot_delay -= game_t.frame_dt;
				var dist_squared = (gun_pos - p_pos).LengthSquared();
				// Fires only within 500 units, after a landing, once the delay has run out: three
				// shots spaced by shoot_delay_volley, then shoot_delay_max is added before the
				// next volley.
				if (dist_squared < 500.0f*500.0f && volley_cnt > 0 && shoot_delay <= 0.0f) {
					volley_cnt--;
					if (volley_cnt > 0) {
						shoot_delay = shoot_delay_volley;
					}
					else {
						shoot_delay += shoot_delay_max;
					}
					Vector2 shoot_pos = gun_spr.get_helper_pos((int)helper_id_t.shoot_pos, 0);
					shoot_angle(shoot_pos, origin_p_angle, 3.0f);
				}
			}

			level_t.g.norm_x(ref pos);
			// Keeps the crab between the water top and its resting height.
			pos.Y = mh.limit_f(pos.Y, level_t.g.get_water_top(), org_pos_y);

			coll.move(pos);
			Vector2 gun_pos_ = spr.get_helper_pos((int)helper_id_t.gun_pos, 0);
			level_t.g.norm_x(ref gun_pos_);
			gun_coll.move(gun_pos_);
			
			update_spr();

			gun_spr.set_pos(gun_pos_);
		}

		void start_crawl() {
			jumping = false;
			crawl_time = mh.rand_range_f(1.0f, 3.0f);
			vel.X = mh.rand_range_f(1.0f, 1.5f);
			vel.Y = 0.0f;
			if (mh.rand_range_f(0.0f, 1.0f) < 0.5f) {
				vel.X = -vel.X;
			}
			spr.set_seq_by_id((int)seq_id_t.crawl);
			spr.set_anim_reversed(vel.X < 0.0f);
		}
	}
}
