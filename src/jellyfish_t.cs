/*
 * A pooled enemy that bobs up and down, periodically looks for a miner within reach, and flies to
 * it. Once it reaches the miner it marks the miner abducted and rises off the top carrying it. If
 * the jellyfish dies while it has a target, the miner is freed. It fires a spread at a fixed
 * interval in every state, unless it has gone inactive earlier in the frame.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
	
using System;
using System.Collections.Generic; 

namespace game  {
	public class jellyfish_t : enemy_t {

		const float shoot_delay_max = 5.0f;

		/// <summary>
		/// Instances come from a pool of 32. create takes one and re-initialises it, and dispose
		/// returns it.
		/// </summary>
		static free_list_t<jellyfish_t> elems = new free_list_t<jellyfish_t>(32);

		enum state_t { up_down, chasing_miner, escaping };
		state_t state;
		float miner_check_delay;
		miner_t target_miner;

		Vector2 up_down_vel;

		public static jellyfish_t create(type_t i_type, bool i_elite, Vector2 i_pos) {
			jellyfish_t element = elems.alloc();
			element.init(i_type, i_elite, i_pos);
			return element;
		}

		void init(type_t i_type, bool i_elite, Vector2 i_pos) {
			base.init(i_type, i_elite, i_pos);

			life = 15;

			init_spr("jellyfish/jellyfish");
			coll = coll_t.create(this, null, "coll", coll_t.group_t.enemy, 
				(coll_t.group_t.player | coll_t.group_t.player_bullet | coll_t.group_t.explosion), spr, pos);

			state = state_t.up_down;
			init_move_up_down();
			// This captures the absolute speeds set by init_move_up_down before vel.Y is doubled
			// below. Chasing and escaping move at these undoubled speeds.
			up_down_vel.X = Math.Abs(vel.X);
			up_down_vel.Y = Math.Abs(vel.Y);

			// A random first delay keeps jellyfish that are created together from all firing on
			// the same frame.
			shoot_delay = mh.rand_range_f(0.0f, shoot_delay_max);

			miner_check_delay = 0.0f;
			target_miner = null;

			vel.Y *= 2.0f;
		}

		public override void dispose() {
			base.dispose();
			elems.free(this);
		}

		public override void update() {

			if(state == state_t.up_down) {
				move_up_down();

				miner_check_delay -= game_t.frame_dt;

				// The scan runs only every 1 to 2 seconds, at random. The distance is a straight
				// difference and does not use the wrapped x_dist. 90000 is 300 squared, so the
				// reach is 300 units.
				if(miner_check_delay < 0.0f) {
					miner_check_delay = mh.rand_range_f(1.0f, 2.0f);

					List<miner_t> miners = entity_man_t.g.get_miners();
				
					for(int i=0; i<miners.Count; i++) {
						miner_t miner = miners[i];
						if(miner.is_abducted()) continue;

						float dist_squared = (pos - miner.get_capture_pos()).LengthSquared();

						if(dist_squared < 90000.0f) {
							// The loop does not stop at the first match, so the last qualifying
							// miner in the list becomes the target. The state change takes effect
							// in this same frame's chase block.
							target_miner = miner;
							state = state_t.chasing_miner;
						}
					}
				}
			} 

			if(state == state_t.chasing_miner) {
				
				// Another abductor got this miner first. The jellyfish goes back to bobbing and
				// starts moving upward.
				if(target_miner.is_abducted()) {
					target_miner = null;
					state = state_t.up_down;
					vel.Y = -up_down_vel.Y;
				} else {
					Vector2 target_pos = target_miner.get_capture_pos();

					float target_dist_x = level_t.g.x_dist(target_pos.X, pos.X);
					float target_dist_y = target_pos.Y - pos.Y;

					bool x_hit = false; 
					bool y_hit = false;

					// Each axis moves by at most one step per frame and snaps onto the target once
					// it is within one step. x uses the wrapped distance and is then renormalised
					// into the level width.
					if(Math.Abs(target_dist_x) <= up_down_vel.X) {
						pos.X = target_pos.X;
						x_hit = true;
					} else if(target_dist_x > 0.0f) {
						pos.X += up_down_vel.X;
					} else {
						pos.X -= up_down_vel.X;
					}
					level_t.g.norm_x(ref pos.X);
					
					if(Math.Abs(target_dist_y) <= up_down_vel.Y) {
						pos.Y = target_pos.Y;
						y_hit = true;
					} else if(target_dist_y > 0.0f) {
						pos.Y += up_down_vel.Y;
					} else { 
						pos.Y -= up_down_vel.Y;
					}

					// The abduction starts only on the frame both axes have snapped onto the
					// target.
					if(x_hit) {
						if(y_hit) {
						state = state_t.escaping;
						target_miner.set_abducted();
						spr.set_seq_by_id((int)seq_id_t.carry);
						}
					}
				}

				coll.move(pos);

				if(!active) return;
			}

			if(state == state_t.escaping) {
				pos.Y -= up_down_vel.Y;
				target_miner.set_capture_pos(pos);

				coll.move(pos);

				if(!active) return;

				// Once the jellyfish is 30 units above the top edge, it and the carried miner are
				// both deactivated.
				if(pos.Y < -30.0f) {
					active = false;
					target_miner.deactivate();
					target_miner = null;
					return;
				}
			}

			shoot_delay -= game_t.frame_dt;
			if(shoot_delay <= 0.0f) {
				// Adding the period instead of resetting keeps the interval at 5 seconds on
				// average.
				shoot_delay += shoot_delay_max;
				Vector2 start = spr.get_helper_pos((int)helper_id_t.shoot_pos, 0);
				shoot_target_in_arc(start, -180.0f, 0.0f, 1, 3, 5);
			}

			update_spr();
		}

		/// <summary>
		/// Releases a miner that was targeted or being carried, so that it is not left marked as
		/// captured.
		/// </summary>
		protected override void on_death() {
			if(target_miner != null) {
				target_miner.set_free();
				target_miner = null;
			}
		}
	}
}
