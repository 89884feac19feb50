/*
 * Defines a pooled enemy with two phases. While alive it follows a sine path and fires within an
 * arc on an eight-second timer. Once on_last_hit switches the sprite to the explode sequence,
 * update only plays that animation. When the animation finishes, update spawns a colliding blast
 * effect, deactivates the fish and adds money. on_last_hit also drops the collision at the switch,
 * so the fish cannot be hit while exploding.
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
	public class puffafish_t : enemy_t
	{
		private const float shoot_delay_max = 8.0f;


		private static free_list_t<puffafish_t> elems =
			new free_list_t<puffafish_t>( 128 );


		public static puffafish_t create(
				type_t i_type, bool i_elite, Vector2 i_pos )
		{
			var elem = elems.alloc();
			elem.init( i_type, i_elite, i_pos );
			return elem;
		}

		private void init( type_t i_type, bool i_elite, Vector2 i_pos )
		{
			base.init( i_type, i_elite, i_pos );

			life = 5.0f;

			init_spr( "puffafish/puffafish" );
			init_bubble( bubble_sprite_set_t.enemy, (int)helper_id_t.bubble_pos );

			coll = coll_t.create(
				this, null, "coll", coll_t.group_t.enemy,
				coll_t.group_t.player_bullet | coll_t.group_t.player | coll_t.group_t.explosion,
				spr, pos );

			// Random start in [0, 8) seconds, so fish created together do not all fire on the same
			// frame.
			shoot_delay = mh.rand_range_f( 0.0f, shoot_delay_max );

			init_move_sin();

			// Scales the horizontal speed set up by init_move_sin by 1.5, so it must follow that
			// call.
			vel.X *= 1.5f;
		}

		public override void dispose()
		{
			base.dispose();

			elems.free( this );
		}

		public override void update()
		{
			// Only on_last_hit sets the explode sequence, so that is the only way into the second
			// branch.
			if ( spr.get_seq_id() != (int)seq_id_t.explode )
			{
				move_sin();

				update_spr();

				shoot_delay -= game_t.frame_dt;
				if ( shoot_delay <= 0.0f )
				{
					shoot_delay += shoot_delay_max;

					var helper_pos = spr.get_helper_pos( (int)helper_id_t.shoot_pos, 0 );
					// Fires within -70 to 70 degrees from the shoot helper's position.
					shoot_target_in_arc( helper_pos, -70.0f, 70.0f, 3, 3.0f, 10.0f );
				}
			}
			else
			{
				update_spr();

				if ( spr.is_seq_finished() )
				{
					var snap_eff =
						effect_t.create(
							"effects/puffa_kaboom",
							depth_base_t.additive_explosion, pos, 2.0f,
							effect_t.deact_t.seq_finished );
					// The blast's collision also targets the enemy group, which the fish's own
					// collision does not.
					snap_eff.set_coll(
						coll_t.group_t.explosion,
						coll_t.group_t.player_bullet |
							coll_t.group_t.player |
							coll_t.group_t.enemy );

					// Reached once, when the explode animation has finished, and after the blast
					// effect exists.
					active = false;
					add_money();
				}
			}
		}

		protected override void on_last_hit()
		{
			spr.set_seq_by_id( (int)seq_id_t.explode );
			hit_flash.reset();
			// coll is disposed and nulled here, so any code that touches coll after the last hit
			// must allow for null.
			coll.dispose();
			coll = null;
			sound_t.g.play_sfx( "enemy_puffa_death", false );
		}
	}
}
