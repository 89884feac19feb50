using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;

namespace game
{
    public enum sfx_falloff_t
    {
        short_dist,
        long_dist,
        long_dist_yelp
    }

    /// <summary>
    /// Listed front to back. The order decides the draw layering, and num must stay last as the
    /// count.
    /// </summary>
    public enum depth_base_t
    {
        //front
        debmenu,
        loading,
        debug_shapes,
        pause,

        bossplosion,

        hud,
        money,

        wave_near,

        frame_darken,

        //behind frame
        big_moonbeam,

        bg_0,	//close cliff
        plant,
        explosion, //close but behind plants

        bubble, //behind divers bcs use a mask
        diver,
        player,
        player_bullet, 
        enemy_bullet,
        bullet_effect,
        pickup,

        enemy,	//fish and mine

        tanker,	//bcs float around beyond plants

        miner, //nevermind bcs of the transparent quad

        additive_explosion,	//high up

        boss,	
        boss_smoke, //for intro, supposed to be on the ground

        pumpstation, //pretending its still part of background..."is foreground, honest"

        boat,

        small_moonbeam,
        wave_far,
        bg_1,	//cliff
        bg_2, 	//furthest cliff
        bg_3, 	//furthest bg, directly above water
        bg_4,	//furthest gradient bg, outside screen. don't draw through frame.

        num
    }

    /// <summary>
    /// num must stay last, as the count.
    /// </summary>
    public enum shader_program_id_t
    {
        colored,
        textured,
        colored_textured,

        num
    }

    /// <summary>
    /// Vertex buffer streams: position, then colour.
    /// </summary>
    public enum vattr_t
    {
        position,
        col
    }

    public enum pos_space_t
    {
        world,//rot, skew, scale is determined here
        mod_world, //but then it might be modded screen side?
        screen
    }

    public enum bubble_sprite_set_t
    {
        player,
        enemy,
        big_enemy,
        torpedo,
        num
    }

    public enum screen_id_t
    {
        empty,
        logo,
        main_menu,
        level_select,
        level
    }

    public enum water_level_t
    {
        low,
        medium,
        high,

        ocean = low,
        depths = medium,
        entertainment = high
    }

    /// <summary>
    /// Times start/stop pairs in Stopwatch ticks and logs them as a percent of one step. It holds
    /// at most 50000 samples before reset.
    /// </summary>
    public class perf_cnt_t
    {
        public perf_cnt_t()
        {
            reset();
        }

        public void reset()
        {
            cnt = 0;
            times_idx = 0;
        }

        public void start()
        {
            start_time = System.Diagnostics.Stopwatch.GetTimestamp();
        }

        public void stop()
        {
            cnt++;
            long d = System.Diagnostics.Stopwatch.GetTimestamp() - start_time;
            // Each sample is truncated to int ticks.
            times[times_idx++] = (int)d;
        }

        public void log( string name, int frame_cnt )
        {
            //find min/max
            int min_t = times[0];
            int max_t = times[0];
            int sum_t = 0;

            for( int i=0; i<times_idx; i++ )
            {
                int t = times[i];
                sum_t += t;
                min_t = Math.Min( min_t, t );
                max_t = Math.Max( max_t, t );
            }

            //find buckets
            int num_under = 0;
            int num_low = 0;
            int num_med = 0;
            int num_high = 0;
            int num_over = 0;

            int diff_t = max_t - min_t;
            // Splits min..max into five equal bands. Integer division can leave the top band
            // wider. For example, min 100 and max 112 give a width of 2, and the last band covers
            // 109 to 112.
            int threshold_t = diff_t / 5;

            for( int i=0; i<times_idx; i++ )
            {
                int t = times[i];

                if( t <= min_t + threshold_t )
                {
                    num_under++;
                }
                else if( t <= min_t + threshold_t*2 )
                {
                    num_low++;
                }
                else if( t <= min_t + threshold_t*3 )
                {
                    num_med++;
                }
                else if( t <= min_t + threshold_t*4 )
                {
                    num_high++;
                }
                else
                {
                    num_over++;
                }
            }

            // Ticks per frame are converted to seconds, then expressed as a percent of one step.
            // frame_cnt must be non-zero.
            double avg_t_frame_percent = (double)sum_t / (double)frame_cnt / (double)System.Diagnostics.Stopwatch.Frequency / game_t.frame_dt * 100;
            double min_t_percent = (double)min_t / (double)System.Diagnostics.Stopwatch.Frequency / game_t.frame_dt * 100;
            double max_t_percent = (double)max_t / (double)System.Diagnostics.Stopwatch.Frequency / game_t.frame_dt * 100;

            Console.WriteLine( "{0}  cnt {1}  avg cnt {2}  frame avg {3}  one call range {4} - {5}   call distrib {6} {7} {8} {9} {10}",
                name, cnt, cnt/frame_cnt, avg_t_frame_percent, min_t_percent, max_t_percent, num_under, num_low, num_med, num_high, num_over );
        }

        private int cnt;
        private long start_time;
        private int times_idx;
        private int[] times = new int[50000];
    }


}
