/*
 * Settings overlay with three rows (auto fire, music volume, sfx volume) drawn over a panel.
 * activate makes it visible and active. Each update handles one menu press, applies changes
 * straight to player_t, music_t and sound_t, and redraws the rows from those values, so the menu
 * keeps no copy of the settings. The back press clears active and hides it. update does not check
 * active itself, so the caller decides when to run it.
 */
using Sce.PlayStation.Core;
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
	public class settings_menu_t
	{
		private enum settings_item_id_t
		{
			autofire = 0,
			music_vol,
			sfx_vol,

			num
		}

		/// <summary>
		/// The order must follow settings_item_id_t, since item_sprs is indexed by its values.
		/// </summary>
		private static string[] item_spr_names =
		{
			"settings_menu/autofire",
			"settings_menu/music_vol",
			"settings_menu/sfx_vol"
		};

		private bool active;

		private sprite_t panel_spr;
		private sprite_t[] item_sprs;
		private int item_idx;


		public settings_menu_t()
		{
			active = false;
			panel_spr = sprite_t.create(
				"settings_menu/panel", depth_base_t.hud, 4,
				0, pos_space_t.screen, 0 );
			panel_spr.set_scale( 2.0f );
			panel_spr.set_pos( 0.0f, 0.0f );
			panel_spr.set_visible( false );

			item_sprs = new sprite_t[(int)settings_item_id_t.num];
			// Rows are stacked 48 units apart starting at y 288: 288, 336 and 384.
			var y = 288;
			for ( int i = 0; i < (int)settings_item_id_t.num; i++ )
			{
				item_sprs[i] = sprite_t.create( item_spr_names[i], depth_base_t.hud,
					3, 0,
					pos_space_t.screen, 0 );
				item_sprs[i].set_scale( 2.0f );
				item_sprs[i].set_pos( 640.0f, y );
				item_sprs[i].set_visible( false );

				y += 48;
			}

			item_idx = 0;
		}

		public void dispose()
		{
			panel_spr.dispose();
			panel_spr = null;

			for ( int i = 0; i < (int)settings_item_id_t.num; i++ )
			{
				item_sprs[i].dispose();
			}
			item_sprs = null;
		}

		public bool is_active()
		{
			return active;
		}

		public void activate()
		{
			active = true;
			set_visible( true );
		}

		public void set_visible( bool visible )
		{
			panel_spr.set_visible( visible );
			for ( int i = 0; i < (int)settings_item_id_t.num; i++ )
			{
				item_sprs[i].set_visible( visible );
			}
		}

		public void update()
		{
			var input = input_t.g;

			if ( input.is_pressed( input_t.id_t.menu_up ) )
			{
				// Adding num before subtracting keeps the result non-negative: from row 0, (0 + 3
				// - 1) % 3 = 2 wraps to the last row.
				item_idx = ( item_idx + (int)settings_item_id_t.num - 1 ) %
					(int)settings_item_id_t.num;

				sound_t.g.play_sfx( "interface_move", false );
			}
			else if ( input.is_pressed( input_t.id_t.menu_down ) )
			{
				item_idx = ( item_idx + 1 ) %
					(int)settings_item_id_t.num;

				sound_t.g.play_sfx( "interface_move", false );
			}
			else if ( input.is_pressed( input_t.id_t.menu_left ) ||
					input.is_pressed( input_t.id_t.menu_right ) )
			{
				bool is_increase = input.is_pressed( input_t.id_t.menu_right );
				// Auto fire is a toggle, so left and right both flip it; only the volume rows use
				// the direction.
				if ( item_idx == (int)settings_item_id_t.autofire )
				{
					player_t.toggle_auto_fire();
				}
				else if ( item_idx == (int)settings_item_id_t.music_vol )
				{
					music_t.change_vol( is_increase );
				}
				else if ( item_idx == (int)settings_item_id_t.sfx_vol )
				{
					sound_t.g.change_sfx_vol( is_increase );
				}

				sound_t.g.play_sfx( "interface_move", false );
			}
			else if ( input.is_pressed( input_t.id_t.menu_back ) )
			{
				active = false;
				set_visible( false );

				sound_t.g.play_sfx( "interface_back", false );
			}

			int seq_idx;
			for ( int i = 0; i < (int)settings_item_id_t.num; i++ )
			{
				if ( i == item_idx )
				{
					// Sequence 1 marks the selected row and sequence 0 the others.
					seq_idx = 1;
				}
				else
				{
					seq_idx = 0;
				}
				item_sprs[i].set_seq_by_idx( seq_idx );
			}

			// Frames show the live values. Auto fire picks frame 0 or 1, and the volume rows use
			// the volume index directly as the frame, so each index needs a matching frame.
			item_sprs[(int)settings_item_id_t.autofire].set_frame_idx(
				player_t.get_auto_fire() ? 1 : 0 );
			item_sprs[(int)settings_item_id_t.music_vol].set_frame_idx(
				music_t.get_vol_idx() );
			item_sprs[(int)settings_item_id_t.sfx_vol].set_frame_idx(
				sound_t.g.get_sfx_vol_idx() );
		}
	}
}
