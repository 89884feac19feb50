/*
 * A pump station placed on the water bottom at a given x, drawn with a main sprite and an
 * initially hidden explosion sprite. Callers switch it between states with set_free, set_abducted
 * and set_dead. While the explosion sprite is hidden, update animates the main sprite and plays
 * the pump sound once per pass of its sequence. After set_dead shows the explosion, update
 * animates only the explosion, and its crack helper moves the main sprite to the cracked sequence.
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
	public class pumpstation_t : entity_t
	{
		public enum seq_id_t
		{
			normal = 0,
			abducted,
			unlit,
			cracked
		}

		public enum helper_group_id_t
		{
			pump_sfx = 0
		}

		public enum explosion_helper_group_id_t
		{
			crack = 0
		}


		/// <summary>
		/// Registered with set_seq_ids; the order must match seq_id_t, because sequences are
		/// selected by the enum's integer value.
		/// </summary>
		public static string[] seq_names =
		{
			"normal",
			"abducted",
			"unlit",
			"cracked"
		};

		public static string[] helper_group_names =
		{
			"pump_sfx"
		};

		public static string[] explosion_helper_group_names =
		{
			"crack"
		};


		private sprite_t spr;
		private sprite_t explosion_spr;
		/// <summary>
		/// Latch that plays the pump sound once while the helper stays active; it clears when the
		/// sequence finishes, so the next loop can play it again.
		/// </summary>
		private bool pump_sfx_played;


		public pumpstation_t( float x )
		{
			init();

			spr = sprite_t.create(
				"friends/pumpstation", depth_base_t.pumpstation, 1, 0,
				pos_space_t.world, 0 );
			spr.set_seq_ids( seq_names );
			spr.set_helper_ids( helper_group_names );

			spr.set_pos( x, level_t.g.get_water_bottom() );

			explosion_spr = sprite_t.create(
				"friends/pumpstation_explosion", depth_base_t.pumpstation, 0, 0,
				pos_space_t.world, 0 );
			explosion_spr.set_helper_ids( explosion_helper_group_names );

			explosion_spr.set_pos( x, level_t.g.get_water_bottom() );
			explosion_spr.set_visible( false );

			pump_sfx_played = false;
		}

		public override void dispose()
		{
			spr.dispose();
			spr = null;

			explosion_spr.dispose();
			explosion_spr = null;
		}

		public override void update()
		{
			// The explosion sprite's visibility acts as the dead flag, since set_dead is what
			// makes it visible.
			if ( !explosion_spr.is_visible() )
			{
				spr.update();

				if ( !pump_sfx_played &&
						spr.is_helper_active( (int)helper_group_id_t.pump_sfx,
							0 ) )
				{
					sound_t.g.play_sfx( "milk_pump",
						sfx_falloff_t.short_dist, spr.get_pos(), false );
					pump_sfx_played = true;
				}

				if ( spr.is_seq_finished() )
				{
					pump_sfx_played = false;
				}
			}
			else
			{
				// After the explosion sequence has finished, neither sprite is updated again.
				if ( !explosion_spr.is_seq_finished() )
				{
					explosion_spr.update();

					if ( explosion_spr.is_helper_active(
							(int)explosion_helper_group_id_t.crack, 0 ) )
					{
						// Runs on every update while the crack helper is active, not just once.
						spr.set_seq_by_id( (int)seq_id_t.cracked );
					}
				}
			}
		}

		public void set_abducted()
		{
			spr.set_seq_by_id( (int)seq_id_t.abducted );
		}

		public void set_free()
		{
			spr.set_seq_by_id( (int)seq_id_t.normal );
			// Clears the latch so the pump sound plays again when the normal sequence reaches its
			// helper.
			pump_sfx_played = false;
		}

		public void set_dead()
		{
			spr.set_seq_by_id( (int)seq_id_t.unlit );
			explosion_spr.set_visible( true );
			explosion_spr.set_seq_by_idx( 0 );

			sound_t.g.play_sfx( "milk_pump_death", false );
		}

		public override void on_hit( coll_t coll, coll_t ocoll )
		{
		}
	}
}
