/*
 * Plays one pooled sprite as a short-lived effect, optionally with a collider. The effect
 * deactivates itself when its animation sequence ends, or after a timed hold and fade.
 */
using Sce.PlayStation.Core;

namespace game
{
	public class effect_t : entity_t
	{
		public enum deact_t {
			seq_finished,
			time,
		};

		private static free_list_t<effect_t> elems = new free_list_t<effect_t>(128);

		sprite_t spr;
		deact_t deact;
		float deact_time;
		float fade_time;
		float fade_time_max;
		coll_t coll;

		public static effect_t create(
			string spr_name,
			depth_base_t depth_base,
			Vector2 pos,
			float scale,
			deact_t i_deact)
		{
			effect_t elem = elems.alloc();
			elem.init(spr_name, depth_base, pos, scale, i_deact);
			return elem;
		}

		private void init(
			string spr_name,
			depth_base_t depth_base,
			Vector2 pos,
			float scale,
			deact_t i_deact)
		{
			init();
			spr = sprite_t.create(spr_name, depth_base, -1, 0, pos_space_t.world, 0);
			spr.set_scale(scale);
			spr.set_pos(pos);
			deact = i_deact;
		}
		
		public override void dispose() {
			// coll is null unless set_coll was called.
			spr.dispose();
			spr = null;
			if (coll != null) {
				coll.dispose();
				coll = null;
			}
			elems.free(this);
		}

		public void set_deact_time(float i_deact_time) {
			deact_time = i_deact_time;
			deact = deact_t.time;
		}
		public void set_fade_time(float i_fade_time) {
			fade_time_max = fade_time = i_fade_time;
			deact = deact_t.time;
		}
		
		public void set_coll(coll_t.group_t my_group, coll_t.group_t coll_group) {
			// The collider is placed at the sprite's position at this moment; update never moves
			// it.
			coll = coll_t.create(this, null, "coll", my_group, coll_group, spr, spr.get_pos());
		}
		
		public sprite_t get_spr() {
			return spr;
		}

		public override void update() {
			spr.update();
			if (deact == deact_t.seq_finished) {
				if (spr.is_seq_finished()) {
					active = false;
				}
			}
			else if (deact == deact_t.time) {
				// In timed mode deact_time is used up first, then alpha falls linearly from 1
				// toward 0 over fade_time; with a fade_time of 0.5, alpha is 0.5 after 0.25 has
				// elapsed. Either setter switches the effect to this mode.
				if (deact_time > 0.0f) {
					deact_time -= game_t.frame_dt;
				}
				else if (fade_time > 0.0f) {
					spr.set_alpha(fade_time/fade_time_max);
					fade_time -= game_t.frame_dt;
				}
				else {
					active = false;
				}
			}
		}

		/// <summary>
		/// Hits are ignored.
		/// </summary>
		public override void on_hit(coll_t coll, coll_t ocoll) {
		}
	}
}
