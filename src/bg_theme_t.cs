/*
 * Holds a fixed table of five background themes. Each theme pairs a group number with the names of
 * its deep background, sky, beams, layered tiles and waves. The static constructor builds the
 * table once, before themes or the constructor is first used, and callers then read themes by
 * index.
 */
using Sce.PlayStation.Core;

namespace game
{
	public class bg_theme_t {
		public int group;
		public string deep_bg_name;
		public string sky_name;
		public string[] beam_names;
		/// <summary>
		/// This array is jagged. Each theme has four rows whose lengths differ: row 3 has six names
		/// in theme 0 but only three in theme 4, so readers must use each row's own Length.
		/// </summary>
		public string[][] bg_tile_names;
		public string[] wave_names;

		/// <summary>
		/// Index i holds the theme whose group is 90 + i, so themes[2].group is 92. It is assigned
		/// only at the end of the static constructor and is never left holding a partly filled
		/// table.
		/// </summary>
		public static bg_theme_t[] themes;

		/// <summary>
		/// Stores the given arrays by reference without copying or checking them, so changing one
		/// of those arrays later also changes this theme.
		/// </summary>
		public bg_theme_t(int i_group, string i_deep_bg_name, string i_sky_name, string[] i_beam_names, string[][] i_bg_tile_names, string[] i_wave_names){
			group = i_group;
			deep_bg_name = i_deep_bg_name;
			sky_name = i_sky_name;
			beam_names = i_beam_names;
			bg_tile_names = i_bg_tile_names;
			wave_names = i_wave_names;
		}

		/// <summary>
		/// Fills a local array first and assigns themes last, so the shared field is only ever set
		/// to the complete five-entry table.
		/// </summary>
		static bg_theme_t(){
			bg_theme_t [] _themes = new bg_theme_t[5];

			// Every theme follows one layout: two beam names, four tile rows and four wave names,
			// all under a folder named after the theme's letter.
			_themes [0] = new bg_theme_t (90, "bg_a/a_background", "bg_a/a_sky", new string[]{ "bg_a/a_moonbeam", "bg_a/a_moonbeam2" }, new string[][] {
				new string[]{"bg_a/a_back0_a", "bg_a/a_back0_b", "bg_a/a_back0_c", "bg_a/a_back0_d", "bg_a/a_back0_e"},
				new string[]{"bg_a/a_back1_a", "bg_a/a_back1_b", "bg_a/a_back1_c", "bg_a/a_back1_d"},
				new string[]{"bg_a/a_back2_a", "bg_a/a_back2_b", "bg_a/a_back2_c", "bg_a/a_back2_d", "bg_a/a_back2_e", "bg_a/a_back2_f"},
				new string[]{"bg_a/a_back3_a", "bg_a/a_back3_b", "bg_a/a_back3_c", "bg_a/a_back3_d", "bg_a/a_back3_e", "bg_a/a_back3_f"}
			}, new string[]{"bg_a/wave_0", "bg_a/wave_1", "bg_a/wave_2", "bg_a/wave_3"});

			_themes [1] = new bg_theme_t (91, "bg_b/b_background", "bg_b/b_sky", new string[]{ "bg_b/b_moonbeam", "bg_b/b_moonbeam2" }, new string[][] {
				new string[]{"bg_b/b_back0_a", "bg_b/b_back0_b", "bg_b/b_back0_c", "bg_b/b_back0_d", "bg_b/b_back0_e"},
				new string[]{"bg_b/b_back1_a", "bg_b/b_back1_b", "bg_b/b_back1_c", "bg_b/b_back1_d"},
				new string[]{"bg_b/b_back2_a", "bg_b/b_back2_b", "bg_b/b_back2_c", "bg_b/b_back2_d", "bg_b/b_back2_e", "bg_b/b_back2_f"},
				new string[]{"bg_b/b_back3_a", "bg_b/b_back3_b", "bg_b/b_back3_c", "bg_b/b_back3_d"}
			}, new string[]{"bg_b/wave_0", "bg_b/wave_1", "bg_b/wave_2", "bg_b/wave_3"});

			_themes [2] = new bg_theme_t (92, "bg_c/c_background", "bg_c/c_sky", new string[]{ "bg_c/c_moonbeam", "bg_c/c_moonbeam2" }, new string[][] {
				new string[]{"bg_c/c_back0_a", "bg_c/c_back0_b", "bg_c/c_back0_c", "bg_c/c_back0_d", "bg_c/c_back0_e"},
				new string[]{"bg_c/c_back1_a", "bg_c/c_back1_b", "bg_c/c_back1_c", "bg_c/c_back1_d"},
				new string[]{"bg_c/c_back2_a", "bg_c/c_back2_b", "bg_c/c_back2_c", "bg_c/c_back2_d", "bg_c/c_back2_e", "bg_c/c_back2_f"},
				new string[]{"bg_c/c_back3_a", "bg_c/c_back3_b", "bg_c/c_back3_c", "bg_c/c_back3_d"}
			}, new string[]{"bg_c/wave_0", "bg_c/wave_1", "bg_c/wave_2", "bg_c/wave_3"});

			_themes [3] = new bg_theme_t (93, "bg_d/d_background", "bg_d/d_sky", new string[]{ "bg_d/d_moonbeam", "bg_d/d_moonbeam2" }, new string[][] {
				new string[]{"bg_d/d_back0_a", "bg_d/d_back0_b", "bg_d/d_back0_c", "bg_d/d_back0_d", "bg_d/d_back0_e"},
				new string[]{"bg_d/d_back1_a", "bg_d/d_back1_b", "bg_d/d_back1_c", "bg_d/d_back1_d"},
				new string[]{"bg_d/d_back2_a", "bg_d/d_back2_b", "bg_d/d_back2_c", "bg_d/d_back2_d", "bg_d/d_back2_e", "bg_d/d_back2_f"},
				new string[]{"bg_d/d_back3_a", "bg_d/d_back3_b", "bg_d/d_back3_c", "bg_d/d_back3_d"}
			}, new string[]{"bg_d/wave_0", "bg_d/wave_1", "bg_d/wave_2", "bg_d/wave_3"});

			_themes [4] = new bg_theme_t (94, "bg_e/e_background", "bg_e/e_sky", new string[]{ "bg_e/e_moonbeam", "bg_e/e_moonbeam2" }, new string[][] {
				new string[]{"bg_e/e_back0_a", "bg_e/e_back0_b", "bg_e/e_back0_c", "bg_e/e_back0_d", "bg_e/e_back0_e"},
				new string[]{"bg_e/e_back1_a", "bg_e/e_back1_b", "bg_e/e_back1_c", "bg_e/e_back1_d"},
				new string[]{"bg_e/e_back2_a", "bg_e/e_back2_b", "bg_e/e_back2_c", "bg_e/e_back2_d", "bg_e/e_back2_e", "bg_e/e_back2_f"},
				new string[]{"bg_e/e_back3_a", "bg_e/e_back3_b", "bg_e/e_back3_c"}
			}, new string[]{"bg_e/wave_0", "bg_e/wave_1", "bg_e/wave_2", "bg_e/wave_3"});

			themes = _themes;
		}

	}

}
