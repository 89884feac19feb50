/*
 * Spawns enemies in waves from a table of wave data and keeps a jellyfish present in finite
 * levels. update counts down a wave timer and starts the next wave when the timer runs out or no
 * enemies remain. gen_unit places each enemy at a random depth, far from the player horizontally.
 */
using Sce.PlayStation.Core;

using System;

namespace game
{
	public class enemy_gen_t
	{
		const int gen_tick = 60*15;
		const int jelly_gen_tick = 60*5;

		public static enemy_gen_t g;

		enemy_gen_data_t[] gen_waves;
		int gen_tick_left;
		int jelly_gen_tick_left;
		int wave_idx;
		int gen_wave_idx;

		public enemy_gen_t(enemy_gen_data_t[] i_gen_waves) {
			g = this;

			gen_waves = new enemy_gen_data_t[i_gen_waves.Length];
			for (int i = 0; i < gen_waves.Length; i++) {
				gen_waves[i] = new enemy_gen_data_t(i_gen_waves[i]);
			}
			gen_tick_left = gen_tick;
			jelly_gen_tick_left = jelly_gen_tick;
			wave_idx = 0;
			gen_wave_idx = 0;
			// The first wave spawns as soon as the generator is constructed.
			gen_wave();
		}
		public void dispose() {
			g = null;
		}
		public int get_wave_idx() {
			return wave_idx;
		}
		public int get_waves_num() {
			return gen_waves.Length;
		}
		public void cancel_remaining_waves() {
			wave_idx = gen_waves.Length - 1;
		}
		public bool gen_finished() {
			return wave_idx == gen_waves.Length - 1;
		}

		public void update() {
			level_data_t level_data = level_t.g.get_data();

			if (!level_data.infinite) {
				if (entity_man_t.g.get_jellyfish_cnt() > 0) {
					jelly_gen_tick_left = jelly_gen_tick;
				}
				else {
					// Counts down by two per update from 300, so a jellyfish appears 150 updates
					// after the last one is gone, provided at least one other enemy exists.
					if (jelly_gen_tick_left > 0) {
						jelly_gen_tick_left--;
						jelly_gen_tick_left--;
					}
					if (jelly_gen_tick_left == 0 && entity_man_t.g.get_enemy_cnt() >= 1) {
						jelly_gen_tick_left = jelly_gen_tick;
						gen_unit((int)enemy_t.type_t.jellyfish);
					}
				}
			}

			gen_tick_left--;
			gen_tick_left--;
			if (gen_tick_left <= 0 || entity_man_t.g.get_enemy_cnt() == 0) {
				gen_tick_left = gen_tick;
				if (wave_idx < gen_waves.Length-1 || level_data.infinite) {
					wave_idx++;
					gen_wave_idx++;
					if (gen_wave_idx == gen_waves.Length) {
						// Past the last entry, gen_wave_idx restarts at 10 rather than 0, while
						// wave_idx keeps growing in infinite levels.
						gen_wave_idx = 10;
					}
					gen_wave();
				}
			}
		}

		public void gen_wave() {
			enemy_gen_data_t gen_wave = gen_waves[gen_wave_idx];
			for (int i = 0; i < (int)enemy_t.type_t.num; i++) {
				int num = gen_wave.enemy_nums[i];
				for (int j = 0; j < num; j++) {
					gen_unit(i);
				}
			}
		}
		public void gen_unit(int type) {
			Vector2 pos;
			pos.Y = mh.rand_range_f(level_t.g.get_water_top() + 50, level_t.g.get_water_bottom() - 50);
			float dist;
			do {
				pos.X = mh.rand_range_f(0.0f, level_t.g.get_width());
				dist = level_t.g.x_dist(pos.X, player_t.g.get_pos().X);
			} while (!(Math.Abs(dist) > 800.0f));
			enemy_t.create((enemy_t.type_t)type, pos);
		}
	}
}
