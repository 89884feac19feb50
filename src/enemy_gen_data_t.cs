using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Audio;

namespace game
{
	public class enemy_gen_data_t
	{
		public int[] enemy_nums;

		/// <summary>
		/// Kinds missing from the dictionary keep a count of zero, and a kind whose int value is num
		/// or more throws IndexOutOfRangeException.
		/// </summary>
		public enemy_gen_data_t(Dictionary<enemy_t.type_t, int> i_enemy_nums){
			enemy_nums = new int[(int)enemy_t.type_t.num];

			foreach (KeyValuePair<enemy_t.type_t, int> pair in i_enemy_nums) {

				enemy_nums[(int)pair.Key] = pair.Value;
			}
		}

		/// <summary>
		/// Copies the counts into a new array, so changing the copy leaves the source untouched.
		/// </summary>
		public enemy_gen_data_t(enemy_gen_data_t o){
			enemy_nums = new int[o.enemy_nums.Length];

			for (int i = 0; i < enemy_nums.Length; ++i) {
				enemy_nums [i] = o.enemy_nums [i];
			}
		}


	}//enemy_gen_data_t

}//game
