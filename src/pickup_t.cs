/*
 * A pooled collectible drawn from a free list of 64, of one of seven types. Gems sink toward the
 * water bottom and deactivate there, while other types hover in place with a small wobble. Its
 * collider only tests against the player, and any hit deactivates it; the player applies the
 * reward using get_type() and get_pos().
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;

namespace game {
    public class pickup_t : entity_t {
        static free_list_t< pickup_t > elems = new free_list_t< pickup_t >( 64 );

        /// <summary>
        /// The four gem values must stay contiguous from gem_red to gem_blue, because is_gem(), the
        /// init range test and the gem sprite sequence index all depend on it.
        /// </summary>
        public enum type_t {
            support_diver,
            superbomb,
            health,
            gem_red,
            gem_green,
            gem_yellow,
            gem_blue,

            num
        }
        type_t type;
        bool falling;

        Vector2 pos;
        float vel_y;
        sprite_t spr;
        coll_t coll;

        float bob_time;
        Vector2 bob_pos;

        public static pickup_t create( type_t gen_type, Vector2 i_pos ) {
            pickup_t s = elems.alloc();
            s.init( gen_type, i_pos );
            return s;
        }
        void init( type_t gen_type, Vector2 i_pos ) {
            init();

            type = gen_type;
            pos = i_pos;
            falling = false;

            if( type == pickup_t.type_t.health ) {
                spr = sprite_t.create( "pickups/health", depth_base_t.pickup, -1, 0, pos_space_t.world, 0 );
            }
            else if( type == pickup_t.type_t.superbomb ) {
                spr = sprite_t.create( "pickups/superbomb", depth_base_t.pickup, -1, 0, pos_space_t.world, 0 );
            }
            else if( type == pickup_t.type_t.support_diver ) {
                spr = sprite_t.create( "pickups/support_diver", depth_base_t.pickup, -1, 0, pos_space_t.world, 0 );
            }
            else if( type >= pickup_t.type_t.gem_red && type <= pickup_t.type_t.gem_blue ) {
                spr = sprite_t.create( "pickups/gem", depth_base_t.pickup, -1, 0, pos_space_t.world, 0 );
                // The gem colour is chosen by sequence index: gem_red gives 0, and gem_blue (6)
                // minus gem_red (3) gives 3.
                spr.set_seq_by_idx( (int)type - (int)pickup_t.type_t.gem_red );
                falling = true;
            }
            spr.set_pos( pos );
            coll = coll_t.create( this, null, "coll",
                                  coll_t.group_t.pickup,
                                  coll_t.group_t.player,
                                  spr, pos );

            vel_y = 0.0f;

            // A random starting phase keeps neighbouring pickups from wobbling in step.
            bob_time = mh.rand_range_f( 0.0f, 10.0f );
            bob_pos = new Vector2();
        }
        public override void dispose() {
            spr.dispose();
            spr = null;

            coll.dispose();
            coll = null;

            elems.free( this );
        }
        public type_t get_type() {
            return type;
        }
        public bool is_gem() {
            return ( type >= type_t.gem_red ) && ( type <= type_t.gem_blue );
        }
        public Vector2 get_pos() {
            return pos;
        }
        public override void update() {
            if( falling ) {
                // The stored speed grows by 0.002 per step up to 0.5 and is then scaled by 60 *
                // frame_dt; at a frame_dt of 1/60 the factor is 1, so a gem falls 0.002, 0.004,
                // 0.006 units per frame and so on.
                vel_y = Math.Min( vel_y + 0.002f, 0.5f ) * 60.0f * game_t.frame_dt;
                pos.Y += vel_y;
                // Past the water bottom, the gem deactivates and returns before moving its
                // collider or sprite.
                if( pos.Y > level_t.g.get_water_bottom() ) {
                    active = false;
                    return;
                }
                coll.move( pos );
                spr.set_pos( pos );
            }
            else {
                bob_time += game_t.frame_dt;
                // The wobble moves only the sprite, within 4 units on each axis at different
                // frequencies; the collider stays at pos.
                bob_pos.X = (float)Math.Sin( bob_time * 2.9 ) * 4.0f;
                bob_pos.Y = (float)Math.Cos( bob_time * 3.8 ) * 4.0f;
                spr.set_pos( pos + bob_pos );
            }

            spr.update();
        }
        /// <summary>
        /// Any contact ends the pickup; the reward is handled in player_t.on_hit.
        /// </summary>
        public override void on_hit( coll_t coll, coll_t ocoll ) {
            active = false;
        }
    }
}
