/*
 * A pooled enemy drawn from a free list of 128 that moves with the sine pattern and fires a ring
 * of shots from its centre every 8 s. It uses the same create, init and dispose pooling as the
 * other enemies.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;

namespace game {
    public class nautilus_t : enemy_t {
        const float shoot_delay_max = 8.0f;

        static free_list_t< nautilus_t > elems = new free_list_t< nautilus_t >( 128 );

        public static nautilus_t create( enemy_t.type_t i_type, bool i_elite, Vector2 i_pos ) {
            nautilus_t s = elems.alloc();
            s.init( i_type, i_elite, i_pos );
            return s;
        }
        void init( enemy_t.type_t i_type, bool i_elite, Vector2 i_pos ) {
            base.init( i_type, i_elite, i_pos );

            life = 15.0f;

            init_spr( "nautilus/nautilus" );
            coll = coll_t.create( this, null, "coll",
                                   coll_t.group_t.enemy,
                                   coll_t.group_t.player | coll_t.group_t.player_bullet | coll_t.group_t.wall | coll_t.group_t.explosion,
                                   spr, pos );

            // A random first delay between 0 and 8 s spreads out the first volleys of nautiluses
            // spawned together.
            shoot_delay = mh.rand_range_f( 0.0f, shoot_delay_max );

            init_move_sin();

            init_bubble( bubble_sprite_set_t.enemy, (int)helper_id_t.bubble_pos );
        }

        public override void dispose() {
            base.dispose();
            elems.free( this );
        }
        public override void update() {
            move_sin();
            update_spr();

            shoot_delay -= game_t.frame_dt;
            if( shoot_delay <= 0.0f ) {
                // Carrying over the overshoot keeps the 8 s period exact; elite ones pass 5 to
                // shoot_ring instead of 3.
                shoot_delay += shoot_delay_max;

                shoot_ring( pos, elite ? 5 : 3, 2.0f );
            }
        }
    }
}
