/*
 * Builds and animates the level's water backdrop from level_t.g's data and theme. The parts are a
 * sky and a stretched deep background pinned to the water top in screen space, four layers of
 * randomly chosen background tiles, four rows of scrolling wave tiles, and two sets of moonbeams.
 * update scrolls each wave row by moving its first tile and placing the rest relative to it,
 * wrapping at the level width, then updates every moonbeam. The constructor calls update once so
 * everything starts in place.
 */
using Sce.PlayStation.Core;
using System;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Buffers;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Instrumentation;
using Sce.PlayStation.Core.Net;
using Sce.PlayStation.Core.Network;
using Sce.PlayStation.Core.Physics;
using Sce.PlayStation.Core.Utility;
using Sce.PlayStation.Core.Web;


namespace game
{
	public class sea_t
	{
		public const float moonbeam_dist = 200.0f;

		private const int bg_tile_layer_num = 4;
		private const int bg_tile_width = 256;

		private const int wave_layer_num = 4;
		private const int wave_tile_width = 128;


		// private data
		private System.Random gen_random;

		private sprite_t sky_spr;
		private sprite_t bg_4_spr;
		private sprite_t[][] bg_sprs;

		private int wave_spr_num;
		private sprite_t[,] wave_sprs;

		private moonbeam_t[] moonbeams;


		private static float[] bg_tile_y_offsets =
		{
			0.0f, 60.0f, 32.0f, 80.0f
		};

		private static float[] wave_y_offsets =
		{
			-18.0f, -18.0f, -24.0f, -26.0f
		};

		private static depth_base_t[] bg_depths =
		{
			depth_base_t.bg_0,
			depth_base_t.bg_1,
			depth_base_t.bg_2,
			depth_base_t.bg_3
		};


		// constructor
		public sea_t()
		{
			// A fixed seed gives the same tile choices every time the same level is built.
			gen_random = new System.Random( 0 );

			var data = level_t.g.get_data();
			var theme = level_t.g.get_theme();

			sky_spr = sprite_t.create(
				theme.sky_name, depth_base_t.bg_4, 0, 0,
				pos_space_t.screen, 0 );
			// Places the sky so its bottom edge meets the water top.
			sky_spr.set_pos( 0.0f, level_t.g.get_water_top() -
				sky_spr.get_frame_height() );

			bg_4_spr = sprite_t.create(
				theme.deep_bg_name, depth_base_t.bg_4, 0, 0,
				pos_space_t.screen, 0 );
			// Stretches the deep background across 1282 pixels, slightly wider than the 1280
			// screen, so no edge gap shows.
			bg_4_spr.set_scale( 1282.0f / bg_4_spr.get_frame_width(), 1.0f );
			bg_4_spr.set_pos( 0.0f, level_t.g.get_water_top() );

			bg_sprs = new sprite_t[bg_tile_layer_num][];
			for ( int i = 0; i < bg_tile_layer_num; i++ )
			{
				var num = data.bg_tile_nums[i];
				bg_sprs[i] = new sprite_t[num];
				for ( int j = 0; j < num; j++ )
				{
					var tile_names = theme.bg_tile_names[i];
					// NextDouble is below 1, so the index always stays inside tile_names.
					var tile_idx = (int)( gen_random.NextDouble() *
						tile_names.Length );
					var name = tile_names[tile_idx];

					bg_sprs[i][j] = sprite_t.create(
						name, bg_depths[i],
						0, 0,
						pos_space_t.mod_world,
						data.bg_tile_nums[i] * bg_tile_width );

					// Tiles sit side by side from x 0, with y at 720 minus the layer's offset.
					bg_sprs[i][j].set_pos(
						bg_tile_width * j,
						720.0f - bg_tile_y_offsets[i] );
				}
			}

			// Integer division: a level 1000 wide gets 7 tiles per row, covering 896.
			wave_spr_num = data.width / wave_tile_width;

			wave_sprs = new sprite_t[wave_layer_num, wave_spr_num];
			for ( int i = 0; i < wave_layer_num; i++ )
			{
				depth_base_t depth_base;
				if ( ( i == 0 ) || ( i == 1 ) )
				{
					depth_base = depth_base_t.wave_near;
				}
				else
				{
					depth_base = depth_base_t.wave_far;
				}

				for ( int j = 0; j < wave_spr_num; j++)
				{
					wave_sprs[i, j] = sprite_t.create(
						theme.wave_names[i],
						depth_base, i,
						0,
						pos_space_t.world, 0 );

					wave_sprs[i, j].set_pos(
						( wave_tile_width * j ) + ( i * wave_tile_width / 3 ),
						level_t.g.get_water_top() + wave_y_offsets[i] );
				}
			}
			
			// Three beams per 200 units. A width of 2000 gives 30 positions spaced 66.7 apart, and
			// each position gets one big and one small beam, 60 in all.
			int moonbeam_num = (int)( data.width / moonbeam_dist ) * 3;
			float moonbeam_interval = (float)data.width / moonbeam_num;
			moonbeams = new moonbeam_t[moonbeam_num * 2];
			for ( int i = 0; i < moonbeam_num; i++ )
			{
				moonbeams[i] = new moonbeam_t(
					moonbeam_t.size_big, i * moonbeam_interval );
			}
			for ( int i = 0; i < moonbeam_num; i++ )
			{
				moonbeams[moonbeam_num + i] = new moonbeam_t(
					moonbeam_t.size_small, i * moonbeam_interval );
			}

			update();
		}

		// dispose function
		public void dispose()
		{
			bg_4_spr.dispose();
			bg_4_spr = null;

			sky_spr.dispose();
			sky_spr = null;

			for ( int i = 0; i < bg_sprs.Length; i++ )
			{
				foreach ( var bg_spr in bg_sprs[i] )
				{
					bg_spr.dispose();
				}
			}
			bg_sprs = null;

			for ( int i = 0; i < wave_layer_num; i++ )
			{
				for ( int j = 0; j < wave_spr_num; j++ )
				{
					var wave_spr = wave_sprs[i, j];
					wave_spr.dispose();
				}
			}
			wave_sprs = null;

			for( int i = 0; i < moonbeams.Length; i++ )
			{
				var moonbeam = moonbeams[i];
				moonbeam.dispose();
			}
			moonbeams = null;
		}

		public void update()
		{
			var data = level_t.g.get_data();

			for ( int i = 0; i < wave_layer_num; i++ )
			{
				float speed_x;
				if ( i == 0 )
				{
					speed_x = 0.5f;
				}
				else
				{
					speed_x = 0.3f;
				}
				// Layer 0 moves 1.0 and the other layers 0.6 per update.
				speed_x *= 2.0f;

				var wave_spr = wave_sprs[i, 0];
				wave_spr.update();
				var spr_pos_x = wave_spr.get_pos_x() + speed_x;
				// Wraps by one level width once the tile passes the right edge.
				if ( spr_pos_x > data.width )
				{
					spr_pos_x -= data.width;
				}
				wave_spr.set_pos_x( spr_pos_x );

				for ( int j = 1; j < wave_spr_num; j++ )
				{
					wave_spr = wave_sprs[i, j];
					wave_spr.update();
					// Later tiles are placed from the already moved first tile, so the row keeps
					// its 128-unit spacing and only the first tile's motion accumulates.
					spr_pos_x = wave_sprs[i, 0].get_pos_x() +
						( j * wave_tile_width );
					if ( spr_pos_x > data.width )
					{
						spr_pos_x -= data.width;
					}
					wave_spr.set_pos_x( spr_pos_x );
				}

			}

			for( int i = 0; i < moonbeams.Length; i++ )
			{
				var moonbeam = moonbeams[i];
				moonbeam.update();
			}
		}
	}
}
