/*
 * A water-surface light beam that alternates between a hidden delay and a shine phase. During the
 * shine, its sprite's scale and alpha swell from their minimums to randomized peaks and shrink
 * back. The constructor can start a beam partway through its cycle, so beams created together do
 * not begin in step. update() must be called once per frame, and init() sets a new horizontal
 * position, duration and set of peaks at the start of every shine.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;

namespace game {
    public class moonbeam_t {
        const float delay_min = 0.0f;
        const float delay_max = 0.01f;

        const float shine_min = 1.5f;
        const float shine_max = 2.5f;

        public const bool size_big   = true;
        public const bool size_small = false;

        bool big;
        float base_x;
        sprite_t spr;

        float delay;

        float shine_total;
        float shine_left;

        float scl_x_min;
        float scl_y_min;
        float alpha_min;

        float scl_x_max;
        float scl_y_max;
        float alpha_max;

        /// <summary>
        /// Big beams use theme beam asset 0 and the big-beam depth, small ones asset 1; the sprite
        /// stays hidden until the first init() and keeps the water top's y for its whole life.
        /// </summary>
        public moonbeam_t( bool i_big, float i_base_x ) {
            big = i_big;
            base_x = i_base_x;
            
            int asset_idx;
            depth_base_t depth;

            if( big ) {
                asset_idx = 0;
                depth = depth_base_t.big_moonbeam;
            }
            else {
                asset_idx = 1;
                depth = depth_base_t.small_moonbeam;
            }
            spr = sprite_t.create( level_t.g.get_theme().beam_names[ asset_idx ], depth, -1, 0, pos_space_t.world, 0 );
            spr.set_visible( false );

            spr.set_pos_y( level_t.g.get_water_top() );

            // d spans up to delay_max + 1, so if d is under delay_max it becomes the initial wait;
            // otherwise the beam starts shining now and the excess d - delay_max is fast-forwarded
            // by running update() once per frame_dt, e.g. d 0.51 plays about 0.5 s of shine at
            // once.
            float d = mh.rand_range_f( delay_min, delay_max + 1.0f );

            if( d < delay_max ) {
                delay = delay_min + d;
            }
            else {
                delay = 0.0f;

                init();

                d -= delay_max;

                while( d > 0.0f ) {
                    d -= game_t.frame_dt;

                    update();
                }
            }
        }
        public void dispose() {
            spr.dispose();
            spr = null;
        }
        void init() {
            spr.set_visible( true );
            spr.set_pos_x( base_x + mh.rand_range_f( -100.0f, 100.0f ) );

            shine_total = mh.rand_range_f( shine_min, shine_max );

            shine_left = shine_total;

            scl_x_min  = mh.rand_range_f( 1.0f, shine_min );
            scl_y_min  = mh.rand_range_f( 1.0f, shine_min );
            alpha_min  = delay_max;

            scl_x_max  = mh.rand_range_f( 1.2f, 1.6f );
            scl_y_max  = mh.rand_range_f( 1.4f, 2.0f );
            alpha_max  = mh.rand_range_f( 0.3f, 0.35f );
            // Small beams peak at three quarters of the big beam's alpha, e.g. 0.3 becomes 0.225.
            if( !big ) {
                alpha_max *= 0.75f;
            }
        }
        public void update() {
            // A beam still waiting only counts down; the update that takes delay to zero or below
            // calls init() and then starts the shine in the same frame.
            if( delay > 0.0f ) {
                delay -= game_t.frame_dt;
                if( delay > 0.0f ) {
                    return;
                }
                init();
            }
            
            shine_left -= game_t.frame_dt;
            // A finished shine hides the sprite and sets a new delay, after which the block above
            // restarts it through init().
            if( shine_left <= 0.0f ) {
                spr.set_visible( false );
                delay = mh.rand_range_f( 0.0f, delay_max );
            }
            else {
                // p is 0 when the shine starts, 1 halfway and back to 0 at the end: with
                // shine_total 2 and shine_left 1, p is sin(pi/2) = 1, so scale and alpha are at
                // their maxima.
                float p = (float)Math.Sin( Math.PI * shine_left / shine_total );

                float scl_x = scl_x_min + ( scl_x_max - scl_x_min ) * p;
                float scl_y = scl_y_min + ( scl_y_max - scl_y_min ) * p;
                float alpha = alpha_min + ( alpha_max - alpha_min ) * p;
    
                spr.set_scale( scl_x, scl_y );
                spr.set_alpha( alpha );
            }
        }
    }
}
