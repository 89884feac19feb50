/*
 * A pooled torpedo-firing enemy. create() takes an instance from a shared free list of 32 and
 * initializes it, and dispose() hands it back after the base cleanup. Each update moves the fish
 * with the avoid behaviour, refreshes its sprite and fires a torpedo every shoot_delay_max
 * seconds.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;

namespace game {
    public class mouthfish_t : enemy_t {
        const float shoot_delay_max = 6.0f;

        static free_list_t< mouthfish_t > elems = new free_list_t< mouthfish_t >( 32 );

        public static mouthfish_t create( enemy_t.type_t i_type, bool i_elite, Vector2 i_pos ) {
            mouthfish_t s = elems.alloc();
            s.init( i_type, i_elite, i_pos );
            return s;
        }
        void init( enemy_t.type_t i_type, bool i_elite, Vector2 i_pos ) {
            base.init( i_type, i_elite, i_pos );

            life = 30.0f;

            init_spr( "mouthfish/mouthfish" );
            coll = coll_t.create( this, null, "coll", coll_t.group_t.enemy, coll_t.group_t.player | coll_t.group_t.player_bullet | coll_t.group_t.wall | coll_t.group_t.explosion, spr, pos );

            // Starting the timer anywhere between 0 and shoot_delay_max keeps fish spawned
            // together from firing in unison.
            shoot_delay = mh.rand_range_f( 0.0f, shoot_delay_max );

            init_move_avoid();

            init_bubble( bubble_sprite_set_t.enemy, (int)helper_id_t.bubble_pos );
        }
        public override void dispose() {
            base.dispose();
            elems.free( this );
        }
        public override void update() {
            move_avoid();
            update_spr();

            shoot_delay -= game_t.frame_dt;
            if( shoot_delay <= 0.0f ) {
                // Adding the period instead of resetting to it keeps any overshoot, so shots stay
                // 6 s apart on average.
                shoot_delay += shoot_delay_max;

                Vector2 muzzle_pos = spr.get_helper_pos( (int)helper_id_t.shoot_pos, 0 );

                // A flipped sprite gets a rotation of pi and an unflipped one 0; the fish's
                // horizontal speed is passed along with the muzzle and effect helper positions.
                float rot = spr.get_h_flip() ? mh.pi : 0.0f;
                Vector2 effect_pos = spr.get_helper_pos( (int)helper_id_t.shoot_effect_pos, 0 );
                shoot_torpedo( muzzle_pos, effect_pos, -60.0f, 60.0f, rot, Math.Abs( vel.X ) );
            }
        }
    }
}
