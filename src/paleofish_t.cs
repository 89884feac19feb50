/*
 * A pooled enemy drawn from a free list of 128 that swims left and right and, every 15 s, fires
 * through shoot_target_in_arc from its muzzle helper. Elite fish get twice the life and twice the
 * horizontal speed.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;

namespace game {
    public class paleofish_t : enemy_t {
        const float shoot_delay_max = 15.0f;

        static free_list_t< paleofish_t > elems = new free_list_t< paleofish_t >( 128 );

        public static paleofish_t create( enemy_t.type_t i_type, bool i_elite, Vector2 i_pos ) {
            paleofish_t s = elems.alloc();
            s.init( i_type, i_elite, i_pos );
            return s;
        }
        void init( enemy_t.type_t i_type, bool i_elite, Vector2 i_pos ) {
            base.init( i_type, i_elite, i_pos );

            // Elite life is 10 against 5 for normal fish; the ints convert to the float life
            // field.
            life = elite ? 10 : 5;

            init_spr( "paleofish/paleofish" );
            coll = coll_t.create( this, null, "coll",
                                   coll_t.group_t.enemy,
                                   coll_t.group_t.player | coll_t.group_t.player_bullet | coll_t.group_t.wall | coll_t.group_t.explosion,
                                   spr, pos );

            // A random start between 0 and 15 s staggers the first shots.
            shoot_delay = mh.rand_range_f( 0.0f, shoot_delay_max );

            init_move_left_right();
            // The doubling comes after init_move_left_right(), so it scales the velocity that call
            // leaves in vel.
            if( elite ) {
                vel.X *= 2.0f;
            }

            init_bubble( bubble_sprite_set_t.enemy, (int)helper_id_t.bubble_pos );
        }

        public override void dispose() {
            base.dispose();
            elems.free( this );
        }
        public override void update() {
            move_left_right();
            update_spr();

            shoot_delay -= game_t.frame_dt;
            if( shoot_delay <= 0.0f ) {
                // Adding the period back keeps the overshoot, so shots stay 15 s apart.
                shoot_delay += shoot_delay_max;

                Vector2 muzzle_pos = spr.get_helper_pos( (int)helper_id_t.shoot_pos, 0 );
                shoot_target_in_arc( muzzle_pos, -179.0f, 179.0f, 1, 3.0f, 3.0f );
            }
        }
    }
}
