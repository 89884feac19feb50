/*
 * Runs a fish enemy that moves toward the player in bursts. After a short wait it picks an
 * acceleration toward the player, accelerates, coasts, then brakes by the same acceleration until
 * it has nearly stopped, and repeats. It bounces vertically off the water bounds, inset by
 * move_border, and faces its horizontal direction of travel.
 */
using Sce.PlayStation.Core;

using System;

namespace game
{
	public class darkfish_t : enemy_t
	{
		private static free_list_t<darkfish_t> elems = new free_list_t<darkfish_t>(32);

		private float wait_timer;
		private float accel_timer;
		private float sustain_timer;
		private Vector2 acc;

		public static darkfish_t create(type_t i_type, Vector2 i_pos) {
			darkfish_t elem = elems.alloc();
			elem.init(i_type, i_pos);
			return elem;
		}

		private void init(type_t i_type, Vector2 i_pos) {
			init(i_type, false, i_pos);
			life = 10.0f;
			init_spr("darkfish/darkfish");

			coll = coll_t.create(this,
				null, "coll",
				coll_t.group_t.enemy,
				coll_t.group_t.player|coll_t.group_t.player_bullet|coll_t.group_t.explosion,
				spr, pos);

			vel.X = vel.Y = 0.0f;
			wait_timer = mh.rand_range_f(0.0f, 0.2f);
			accel_timer = 0.0f;

			init_bubble(bubble_sprite_set_t.enemy, (int)helper_id_t.bubble_pos);
		}
		public override void dispose() {
			base.dispose();
			elems.free(this);
		}

		public override void update() {
			if (wait_timer > 0.0f) {
				wait_timer -= game_t.frame_dt;
			}
			else {
				accel_timer -= game_t.frame_dt;
				// A new burst starts only once both velocity components are below 0.5, that is,
				// after braking has nearly stopped the fish.
				if (accel_timer <= 0.0f && Math.Abs(vel.X) < 0.5f &&
					Math.Abs(vel.Y) < 0.5f)
				{
					var p_pos = player_t.g.get_pos();
					acc = level_t.g.v_dist(p_pos, pos);
					acc = acc.Normalize();
					// acc is the unit direction from level_t.g.v_dist, scaled to 0.2 per 1/60
					// second.
					acc *= 0.2f;
					wait_timer = mh.rand_range_f(0.0f, 0.0f);
					accel_timer = mh.rand_range_f(0.25f, 0.5f);
					sustain_timer = mh.rand_range_f(0.25f, 0.75f);
				}

				if (accel_timer >= 0.0f) {
					vel += acc*60.0f*game_t.frame_dt;
				}
				else if (sustain_timer >= 0.0f) {
					sustain_timer -= game_t.frame_dt;
				}
				else {
					float org_vel_x = vel.X;
					vel -= acc*60.0f*game_t.frame_dt;
					// Braking can overshoot; when X changes sign it is set to zero, while Y keeps
					// whatever remains.
					if (Math.Sign(org_vel_x) != Math.Sign(vel.X)) {
						vel.X = 0.0f;
					}
				}
				
				pos += vel*60.0f*game_t.frame_dt;
				level_t.g.norm_x(ref pos);
				if (pos.Y < level_t.g.get_water_top() + move_border || pos.Y > level_t.g.get_water_bottom() - move_border) {
					// Reversing both acc.Y and vel.Y turns the fish back inside the bounds.
					acc.Y = -acc.Y;
					vel.Y = -vel.Y;
					pos.Y += vel.Y;
				}
				pos.Y = mh.limit_f(pos.Y, level_t.g.get_water_top() + move_border, level_t.g.get_water_bottom() - move_border);
			}

			if (vel.X != 0.0f) {
				spr.set_h_flip(vel.X < 0.0f);
			}

			coll.move(pos);
			update_spr();
		}
	}
}
