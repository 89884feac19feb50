/*
 * Defines a pooled enemy. create takes an instance from a shared 128-entry free list and runs
 * init. update steers it with the avoid movement and fires on a repeating three-second timer.
 * dispose returns it to the list after the base cleanup.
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
	public class pointyfish_t : enemy_t
	{
		private const float shoot_delay_max = 3.0f;


		/// <summary>
		/// Shared pool of up to 128 instances; every alloc in create must be matched by the free in
		/// dispose.
		/// </summary>
		private static free_list_t<pointyfish_t> elems =
			new free_list_t<pointyfish_t>( 128 );


		public static pointyfish_t create(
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

			init_spr( "pointyfish/pointyfish" );

			coll = coll_t.create(
				this, null, "coll", coll_t.group_t.enemy,
				coll_t.group_t.player_bullet | coll_t.group_t.player | coll_t.group_t.explosion,
				spr, pos );

			// A random start in [0, 3) seconds staggers the first shots of fish spawned together.
			shoot_delay = mh.rand_range_f( 0.0f, shoot_delay_max );

			init_move_avoid();
			init_bubble( bubble_sprite_set_t.enemy, (int)helper_id_t.bubble_pos );

			// Doubles the horizontal speed left in vel by the avoid-movement setup, so this has to
			// come after init_move_avoid.
			vel.X *= 2.0f;
		}

		public override void dispose()
		{
			base.dispose();

			elems.free( this );
		}

		public override void update()
		{
			move_avoid();

			update_spr();

			shoot_delay -= game_t.frame_dt;
			if ( shoot_delay <= 0.0f )
			{
				// Adding the period instead of resetting keeps any overshoot: at -0.02 the next
				// shot comes 2.98 seconds later.
				shoot_delay += shoot_delay_max;

				var helper_pos = spr.get_helper_pos( (int)helper_id_t.shoot_pos, 0 );
				shoot_target_in_arc( helper_pos, -179.0f, 179.0f, 1, 3.0f, 3.0f );
			}
		}
	}
}
