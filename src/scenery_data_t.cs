/*
 * Plain record of one scenery item. The constructor copies each argument into its public field
 * without checking, so any value is kept as given, including a null name.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

namespace game
{
	public class scenery_data_t
	{
		public string spr_name;
		public Vector2 pos;
		public depth_base_t depth_base;
		public int depth_item;
		public pos_space_t pos_space;
		public int mod_width;

		public scenery_data_t(string i_spr_name, Vector2 i_pos, depth_base_t i_depth_base, int i_depth_item, pos_space_t i_pos_space, int i_mod_width){
			spr_name = i_spr_name;
			pos = i_pos;
			depth_base = i_depth_base;
			depth_item = i_depth_item;
			pos_space = i_pos_space;
			mod_width = i_mod_width;
		}
	}

}
