/*
 * Plays a layered explosion: an optional crack animation, a ring, up to four boom sprites added
 * one at a time, and five burst sprites flying outward. All of them share one depth group, with
 * item order crack 0, ring 1, booms 2 to 5 and bursts 6. update keeps the effect active while the
 * ring, any boom or any burst is still playing; the crack is hidden when it finishes but does not
 * keep the effect alive.
 */
using Sce.PlayStation.Core;

using System;

namespace game
{
	public class explo_effect_t : entity_t
	{
		private static free_list_t<explo_effect_t> elems = new free_list_t<explo_effect_t>(128);
		/// <summary>
		/// Each boom after the first is offset on each axis by one of these values, so it never
		/// lands within 6 units of the center on either axis.
		/// </summary>
		private static float[] boom_rand_offset = {
			-12.0f,
			-9.0f,
			-6.0f,
			+6.0f,
			+9.0f,
			+12.0f,
		};

		private const int boom_spr_num = 4;
		sprite_t[] boom_sprs = new sprite_t[boom_spr_num];

		private const int burst_spr_num = 5;
		Vector2[] burst_vels = new Vector2[burst_spr_num];
		sprite_t[] burst_sprs = new sprite_t[burst_spr_num];

		Vector2 pos;
		depth_base_t depth_base;
		int depth_group;
		sprite_t crack_spr;
		sprite_t ring_spr;
		int boom_spr_idx;
		int boom_delay;
		
		public static explo_effect_t create(string spr_name, Vector2 i_pos, bool h_flip) {
			explo_effect_t elem = elems.alloc();
			elem.init(spr_name, i_pos, h_flip);
			return elem;
		}
		private void init(string spr_name, Vector2 i_pos, bool h_flip) {
			init();
			pos = i_pos;
			depth_base = depth_base_t.explosion;
			depth_group = renderable_t.new_depth_group(depth_base);

			if (spr_name == null) {
				crack_spr = null;
			}
			else {
				crack_spr = sprite_t.create(spr_name,
					depth_base,
					depth_group, 0,
					pos_space_t.world, 0);
				crack_spr.set_seq_ids(enemy_t.seq_names);
				crack_spr.set_seq_by_id((int)enemy_t.seq_id_t.crack);
				crack_spr.set_pos(pos);
				crack_spr.set_h_flip(h_flip);
			}
			
			ring_spr = sprite_t.create("effects/explo_bigring",
				depth_base,
				depth_group, 1,
				pos_space_t.world, 0);
			ring_spr.set_pos(pos);

			boom_sprs[0] = sprite_t.create("effects/explo_boom",
					depth_base,
					depth_group, 2,
					pos_space_t.world, 0);
			boom_sprs[0].set_pos(pos);
			// Only the first boom exists at the start; update creates the rest later.
			boom_spr_idx = 1;
			boom_delay = 0;

			// The five bursts are spaced 72 degrees apart from a random start, each jittered by up
			// to 10 degrees and given a speed of 1 to 1.3 per 1/60 second.
			float angle = mh.rand_range_f(0.0f, mh.two_pi);
			for (int i = 0; i < burst_spr_num; i++) {
				float vel_len = mh.rand_range_f(1.0f, 1.3f);
				float vel_angle = angle + mh.rand_range_f(-mh.deg_to_rad(10.0f), mh.deg_to_rad(10.0f));
				float vel_x = (float)Math.Sin(vel_angle)*vel_len;
				// With X from sine and Y from negative cosine, an angle of 0 moves toward negative
				// Y, and the same angle rotates the sprite to match.
				float vel_y = -(float)Math.Cos(vel_angle)*vel_len;
				burst_vels[i] = new Vector2(vel_x, vel_y);
				burst_sprs[i] = sprite_t.create("effects/explo_burst",
					depth_base,
					depth_group, 6,
					pos_space_t.world, 0);
				burst_sprs[i].set_pos(pos);
				burst_sprs[i].set_alpha(0.5f);
				burst_sprs[i].set_rot(vel_angle);
				
				angle += mh.two_pi/burst_spr_num;
			}
		}
		public override void dispose() {
			if (crack_spr != null) {
				crack_spr.dispose();
				crack_spr = null;
			}
			ring_spr.dispose();
			ring_spr = null;
			for (int i = 0; i < boom_sprs.Length; i++) {
				if (boom_sprs[i] != null) {
					boom_sprs[i].dispose();
					boom_sprs[i] = null;
				}
			}
			for (int i = 0; i < burst_sprs.Length; i++) {
				burst_sprs[i].dispose();
				burst_sprs[i] = null;
			}
			elems.free(this);
		}
		public override void update() {
			// Starts false and is set back to true by any sprite that is still playing.
			active = false;

			if (crack_spr != null) {
				crack_spr.update();
				if (crack_spr.is_seq_finished()) {
					crack_spr.set_visible(false);
				}
			}

			ring_spr.update();
			if (ring_spr.is_seq_finished()) {
				ring_spr.set_visible(false);
			}
			else {
				active = true;
			}

			if (boom_spr_idx < boom_spr_num) {
				boom_delay++;
				// Adds one more boom every four updates: the second appears on update 4, the third
				// on update 8 and the fourth on update 12.
				if (boom_delay == 4) {
					boom_sprs[boom_spr_idx] = sprite_t.create("effects/explo_boom",
						depth_base,
						depth_group, 2+boom_spr_idx,
						pos_space_t.world, 0);
					Vector2 boom_pos;
					boom_pos.X = pos.X + mh.rand_choice_f(boom_rand_offset);
					boom_pos.Y = pos.Y + mh.rand_choice_f(boom_rand_offset);
					boom_sprs[boom_spr_idx].set_pos(boom_pos);
					boom_spr_idx++;
					boom_delay = 0;
				}
			}
			for (int i = 0; i < boom_sprs.Length; i++) {
				sprite_t spr = boom_sprs[i];
				if (spr == null) {
					continue;
				}

				spr.update();
				if (spr.is_seq_finished()) {
					spr.set_visible(false);
				}
				else {
					active = true;
				}
			}

			for (int i = 0; i < burst_spr_num; i++) {
				var spr = burst_sprs[i];
				spr.set_pos(spr.get_pos() + burst_vels[i]*60.0f*game_t.frame_dt);
				spr.update();
				if (spr.is_seq_finished()) {
					spr.set_visible(false);
				}
				else {
					active = true;
				}
			}
		}
		public override void on_hit(coll_t coll, coll_t ocoll) {
		}
	}
}
