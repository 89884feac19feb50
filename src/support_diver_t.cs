/*
 * Controls a pooled helper diver that drops in from above the water and then follows a slot
 * position supplied by the player, with a small wobble. It copies the player's facing and fires
 * player bullets while set_shooting has turned shooting on. In its intro phase it ignores shooting
 * requests until it has fallen below the water top. After that it swims for 15 seconds, fades out,
 * tells the player it is leaving and deactivates. reset_timer restarts that countdown and also
 * cancels a fade already under way.
 */
using Sce.PlayStation.Core;
using System;

namespace game
{
    public class support_diver_t : entity_t
    {
        private const float time_left_max = 15f; //before he starts fading out
        private const float water_border = 16;

        /// <summary>
        /// These values index seq_names, and set_spr_seq relies on each shoot sequence being its
        /// idle sequence plus 2.
        /// </summary>
        private enum seq_id_t
        {
            idle_right = 0,
            idle_left = 1,
            shoot_right = 2,
            shoot_left = 3
        }

        private enum helper_id_t
        {
            shoot_pos = 0
        }

        private static free_list_t<support_diver_t> elems = new free_list_t<support_diver_t>(2);

        private string[] seq_names = new string[4]
        {
            "idle_right",
            "idle_left",
            "shoot_right",
            "shoot_left"
        };

        private string[] helper_names = new string[1]
        {
            "shoot_pos"
        };

        private player_t player;
        private int idx;
        private bool intro; //coming in on his own
        private float time_left;
        private float dir_x;
        private Vector2 pos;
        private Vector2 vel;
        private sprite_t spr;
        private float offset_time; //for various noise functions so we can swim relative to player in a more irregular way
        private bool shooting;
        private bool super_bullet;
        private float reload;
        
        public static support_diver_t create( player_t i_player, int i_idx )
        {
            support_diver_t elem = elems.alloc();
            elem.init( i_player, i_idx );
            return elem;
        }

        private void init( player_t i_player, int i_idx )
        {
            init();

            player = i_player;
            idx = i_idx;
            time_left = time_left_max;
            intro = true;

            pos = player.get_support_diver_pos( idx );
            dir_x = player.get_dir_x();
            //start further off or above screen...
            pos.Y = -70 + idx * 50;
            pos.X -= dir_x * 100;

            shooting = false;
            reload = 0;

            spr = sprite_t.create( "support_diver/support_diver", depth_base_t.diver, -1, 0, pos_space_t.world, 0 );
            spr.set_seq_ids( seq_names );
            spr.set_helper_ids( helper_names );
            spr.set_pos( pos );

            set_spr_seq();

            vel.X = dir_x;
            // A random phase, so that two divers wobble out of step.
            offset_time = mh.rand_range_f( 0, 2f*3.14f );
        }

        public override void dispose()
        {
            spr.dispose();
            spr = null;

            elems.free( this );
        }

        public void reset_timer()
        {
            time_left = time_left_max;
            spr.set_alpha( 1 );
        }

        public void set_shooting( bool i_shooting, bool i_super_bullet )
        {
            // Requests during the intro are dropped, and the sequence is only reset when the
            // shooting flag actually changes.
            if( intro ) return;

            if( i_shooting != shooting )
            {
                shooting = i_shooting;

                set_spr_seq();
            }

            super_bullet = i_super_bullet;
        }

        public override void update()
        {
            if( intro )
            {
                update_intro();
            }
            else
            {
                update_swimming();
            }

            spr.update();
        }

        private void update_intro()
        {
            // Falls under a gravity of 0.2 per step while drifting forward at the one unit per
            // step set in vel.X.
            vel.Y += 0.2f;

            pos += vel * 60.0f * game_t.frame_dt;

            if( pos.Y > level_t.g.get_water_top() + water_border )
            {
                intro = false;
            }

            spr.set_pos( pos );
        }

        private void update_swimming()
        {
            time_left -= game_t.frame_dt;

            if( time_left <= 0 )
            {
                // Alpha drops by 0.1 per update, so from full opacity the diver is gone after
                // roughly ten updates.
                float new_alpha = spr.get_alpha();
                new_alpha -= 0.1f;

                if( new_alpha <= 0 )
                {
                    player.on_diver_leave();
                    active = false;
                    return;
                }
                else
                {
                    spr.set_alpha( new_alpha );
                }
            }
           
            offset_time += game_t.frame_dt;       
           
            Vector2 other_pos = player.get_support_diver_pos( idx );
            other_pos.X += (float)Math.Sin( offset_time * 1.5f ) * 10f;
            other_pos.Y += (float)Math.Cos( offset_time * 2.5f ) * 10f;
            Vector2 delta = level_t.g.v_dist( other_pos, pos );
            delta *= 0.1f; //acc -> vel

            // Horizontal speed follows a tenth of the distance, capped at 8 per step.
            vel.X = mh.limit_f( delta.X, -8f, 8f );
            vel.Y *= 0.7f; //damping tail effect looking "under" player

            // Vertical speed decays by 0.7 unless the new pull is stronger. Example: with vel.Y 5
            // and delta.Y 3, the decayed 3.5 is kept; with delta.Y 4, the pull replaces it.
            if( Math.Abs( delta.Y ) > Math.Abs( vel.Y ) ) //so we dont switch jerkily around the player
            {
                vel.Y = delta.Y;
            }

            pos += vel * 60.0f * game_t.frame_dt;
            level_t.g.norm_x( ref pos );
            // Keeps the diver 16 units inside the water band.
            pos.Y = mh.limit_f( pos.Y, level_t.g.get_water_top() + water_border, level_t.g.get_water_bottom() - water_border );

            spr.set_pos( pos );

            if( dir_x != player.get_dir_x() )
            {
                dir_x = player.get_dir_x();
                set_spr_seq();
            }

            // A fading diver no longer shoots. reload stops growing once it reaches 1, and a shot
            // needs more than 0.2 seconds since the last one, so the rate is at most about five
            // shots per second.
            if( time_left > 0 )
            {
                if( reload < 1 )
                {
                    reload += game_t.frame_dt;
                }

                if( shooting && reload > 0.2f )
                {
                    reload = 0f;
                    Vector2 bullet_wpos = spr.get_helper_pos( (int)helper_id_t.shoot_pos, 0 );
                    player_t.gen_bullet( super_bullet, this, bullet_wpos, dir_x );
                }
            }
        }

        private void set_spr_seq()
        {
            // A dir_x of zero counts as facing left.
            int start_seq = dir_x > 0 ? (int)seq_id_t.idle_right : (int)seq_id_t.idle_left;

            if( !shooting )
            {
                spr.set_seq_by_id( start_seq );
            }
            else
            {
                spr.tween_seq_by_id( (int)seq_id_t.shoot_right + start_seq );
            }
        }

        public override void on_hit( coll_t coll, coll_t ocoll )
        {
        }
    } //support_diver_t
} //namespace game
