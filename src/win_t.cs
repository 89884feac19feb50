/*
 * Shows the end-of-level panel, choosing win or infinite-mode art. It lays out one icon per miner
 * in the level, marked saved or lost, and prints the player's money and the value from
 * level_select_t.get_best_or_high_money. A static g points at the live instance from construction
 * until dispose. update waits one second before revealing the button prompt and accepting input,
 * then hands the chosen next screen to game_t.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;

namespace game
{
    public class win_t
    {
        public static win_t g;
 
        private sprite_t panel_spr;
        private sprite_t buttons_spr;
        private sprite_t[] miner_sprs;
        private stext_t money_text;
        private stext_t best_money_text;

        private float wait_timer = 0;

        public win_t()
        {
            g = this;
            bool is_infinite = level_t.g.get_data().infinite;
            string panel_spr_name = is_infinite ? "ui/infinite_end_panel" : "ui/win_panel";
            string buttons_spr_name = is_infinite ? "ui/infinite_end_panel_text" : "ui/a_cont";

            panel_spr = sprite_t.create( panel_spr_name, depth_base_t.hud,
                                         9, 0, pos_space_t.screen, 0 );
            panel_spr.set_scale( 2 );
            panel_spr.set_pos( 640, 360 );

            buttons_spr = sprite_t.create( buttons_spr_name, depth_base_t.hud,
                                           8, 0, pos_space_t.screen, 0 );
            buttons_spr.set_scale( 2 );
            buttons_spr.set_pos( 640, 360 );
            buttons_spr.set_visible( false );

            wait_timer = 0;

            // A level with no miner_xs array gets no icons and miner_sprs stays null, which both
            // dispose and update check for.
            if( level_t.g.get_data().miner_xs != null )
            {
                int miner_num = level_t.g.get_data().miner_xs.Length;
                int miner_saved = entity_man_t.g.get_miners().Count;

                miner_sprs = new sprite_t[miner_num];
                for( int i=0; i<miner_num; i++ )
                {
                    string spr_name;
                    // The first miner_saved icons show as saved and the rest as lost. Example:
                    // three miners with two saved puts saved icons at x 400 and 496 and a lost one
                    // at 592.
                    if( i < miner_saved )
                        spr_name = "ui/miner_saved";
                    else
                        spr_name = "ui/miner_lost";

                    miner_sprs[i] = sprite_t.create( spr_name, depth_base_t.hud,
                                                     8, 0, pos_space_t.screen, 0 ); 
                    miner_sprs[i].set_scale( 2 );
                    miner_sprs[i].set_pos( 400 + i * 96, 304 );
                }
            }

            // set texts
            string money_str = string.Format( "{0:0000000}", player_t.g.get_money() );
            // Money is zero-padded to seven digits, so 1234 shows as 0001234. The two values are
            // right-aligned at x 884, one 32 units below the other.
            Vector2 money_pos = new Vector2( 640+244, 408 );
            money_text = stext_t.create( stext_t.font_id_t.medium_white, stext_t.alignment_t.top_right,
                                         depth_base_t.hud, 8, 0, pos_space_t.screen, money_str, money_pos );

            money_pos.Y += 32;
            money_str = string.Format( "{0:0000000}", level_select_t.get_best_or_high_money() );
            best_money_text = stext_t.create( stext_t.font_id_t.medium_white, stext_t.alignment_t.top_right,
                                              depth_base_t.hud, 8, 0, pos_space_t.screen, money_str, money_pos );
        }

        public void dispose()
        {
            panel_spr.dispose();
            panel_spr = null;

            buttons_spr.dispose();
            buttons_spr = null;

            if( miner_sprs != null )
            {
                foreach( sprite_t spr in miner_sprs )
                {
                    spr.dispose();
                }

                miner_sprs = null;
            }

            money_text.dispose();
            money_text = null;

            best_money_text.dispose();
            best_money_text = null;

            // Clearing g last leaves the static empty once the panel is gone.
            g = null;
        }

        public void update()
        {
            if( miner_sprs != null )
            {
                foreach( sprite_t spr in miner_sprs )
                {
                    spr.update();
                }
            }

            // Input is ignored until wait_timer reaches one second; the frame on which it crosses
            // that mark also reveals the buttons and falls through to the input checks.
            if( wait_timer < 1 )
            {
                wait_timer += game_t.frame_dt;
                if( wait_timer < 1 ) return;

                buttons_spr.set_visible( true );
            }

            {
               bool is_infinite = level_t.g.get_data().infinite;
               if( is_infinite && input_t.g.is_pressed( input_t.id_t.menu_select ) )
                {
                    game_t.g.set_next_screen( screen_id_t.level );
                }

                // && binds tighter than ||. In normal levels, select goes to level select; in
                // infinite mode, select replays the level and back goes to level select.
                if( !is_infinite && input_t.g.is_pressed( input_t.id_t.menu_select ) ||
                     is_infinite && input_t.g.is_pressed( input_t.id_t.menu_back ) )
                {
                    game_t.g.set_next_screen( screen_id_t.level_select );
                }
            }
        }
    }
}
