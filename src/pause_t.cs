/*
 * Runs the in-level pause menu: a panel with four items (continue, retry, settings, exit), two
 * confirmation panels and a settings submenu, all drawn in screen space at the pause depth.
 * update() handles one layer per frame, checked in order: retry confirmation, exit confirmation,
 * settings submenu, then the item list. Input therefore never reaches two layers at once. The
 * static g points at the live instance from construction until dispose(), and get_active() reports
 * whether the menu is open.
 */
using Sce.PlayStation.Core;

namespace game {
    public class pause_t {
        /// <summary>
        /// The value order must match item_spr_names and the top-to-bottom layout; num is the item
        /// count.
        /// </summary>
        enum item_id_t {
            cont,
            retry,
            settings,
            exit,

            num
        }
        public static pause_t g;

        string[] item_spr_names = new string[] {
            "pause/continue",
            "pause/retry",
            "pause/settings",
            "pause/exit"
        };
        sprite_t panel_spr;
        sprite_t[] item_sprs;
        /// <summary>
        /// Highlighted item index; it is not reset when the menu closes, so reopening keeps the
        /// last choice.
        /// </summary>
        int item_idx;

        settings_menu_t settings_menu;

        sprite_t retry_panel_spr;
        sprite_t exit_panel_spr;

        bool active;

        public pause_t() {
            g = this;

            panel_spr = sprite_t.create( "pause/panel", depth_base_t.pause, 1, 2, pos_space_t.screen, 0 );
            panel_spr.set_scale( 2.0f );
            panel_spr.set_visible( false );
            
            item_sprs = new sprite_t[ (int)item_id_t.num ];
            // Items are stacked at x 640 from y 288 in 48-unit steps: 288, 336, 384, 432.
            int y = 288;
            for( int i=0; i<(int)item_id_t.num; i++ ) {
                item_sprs[ i ] = sprite_t.create( item_spr_names[ i ], depth_base_t.pause, 1, 1, pos_space_t.screen, 0 );
                item_sprs[ i ].set_scale( 2.0f );
                item_sprs[ i ].set_pos( 640, y );
                item_sprs[ i ].set_visible( false );
                y += 48;
            }
            item_idx = 0;

            retry_panel_spr = sprite_t.create( "pause/retry_panel", depth_base_t.pause, 1, 0, pos_space_t.screen, 0 );
            retry_panel_spr.set_scale( 2.0f );
            retry_panel_spr.set_visible( false );

            exit_panel_spr = sprite_t.create( "pause/exit_panel", depth_base_t.pause, 1, 0, pos_space_t.screen, 0 );
            exit_panel_spr.set_scale( 2.0f );
            exit_panel_spr.set_visible( false );

            settings_menu = new settings_menu_t();

            active = false;
        }
        public void dispose() {
            panel_spr.dispose();
            panel_spr = null;

            retry_panel_spr.dispose();
            retry_panel_spr = null;

            exit_panel_spr.dispose();
            exit_panel_spr = null;

            for( int i=0; i<(int)item_id_t.num; i++ ) {
                item_sprs[ i ].dispose();
            }
            item_sprs = null;

            settings_menu.dispose();
            settings_menu = null;

            g = null;
        }
        public bool get_active() {
            return active;
        }
        /// <summary>
        /// Covers only the panel and items, not the confirmation panels or the settings menu.
        /// </summary>
        public void set_items_visible( bool visible ) {
            panel_spr.set_visible( visible );
            for( int i=0; i<(int)item_id_t.num; i++ ) {
                item_sprs[ i ].set_visible( visible );
            }
        }
        public void update() {
            // On a confirmation panel, back closes just that panel and returns to the item list,
            // while the special button asks game_t to switch screens: the level again for retry,
            // level select for exit.
            if( retry_panel_spr.is_visible() ) {
                if( input_t.g.is_pressed( input_t.id_t.menu_back ) ) {
                    retry_panel_spr.set_visible( false );
                    sound_t.g.play_sfx( "interface_back", false );
                }
                else if( input_t.g.is_pressed( input_t.id_t.menu_special ) ) {
                    game_t.g.set_next_screen( screen_id_t.level );
                }
            }
            else if( exit_panel_spr.is_visible() ) {
                if( input_t.g.is_pressed( input_t.id_t.menu_back ) ) {
                    exit_panel_spr.set_visible( false );
                    sound_t.g.play_sfx( "interface_back", false );
                }
                else if( input_t.g.is_pressed( input_t.id_t.menu_special ) ) {
                    game_t.g.set_next_screen( screen_id_t.level_select );
                }
            }
            else if( settings_menu.is_active() ) {
                settings_menu.update();
                if( !settings_menu.is_active() ) {
                    set_items_visible( true );
                }
            }
            else {
                bool toggle = false;

                // The pause button only opens the menu; once it is open, it closes through back or
                // by selecting continue.
                if( !active && input_t.g.is_pressed( input_t.id_t.pause ) ) {
                    toggle = true;
                }
                if( active ) {
                    if( input_t.g.is_pressed( input_t.id_t.menu_back ) ||
                        ( item_idx == (int)item_id_t.cont && input_t.g.is_pressed( input_t.id_t.menu_select ) ) ) {
                        toggle = true;
                    }
                }

                // Every open or close also hides both confirmation panels and the settings menu,
                // so the menu always reopens on the item list.
                if( toggle ) {
                    active = !active;
                    set_items_visible( active );
                    retry_panel_spr.set_visible( false );
                    exit_panel_spr.set_visible( false );
                    settings_menu.set_visible( false );
                }

                if( !active ) {
                    return;
                }

                if( input_t.g.is_pressed( input_t.id_t.menu_up ) ) {
                    // Adding num before subtracting keeps the index non-negative, so up from
                    // continue (0) wraps to exit (3), and down from exit wraps to 0.
                    item_idx = ( item_idx + (int)item_id_t.num - 1 ) % (int)item_id_t.num;
                    sound_t.g.play_sfx( "interface_move", false );
                }
                else if( input_t.g.is_pressed( input_t.id_t.menu_down ) ) {
                    item_idx = ( item_idx + 1 ) % (int)item_id_t.num;
                    sound_t.g.play_sfx( "interface_move", false );
                }
                else if( input_t.g.is_pressed( input_t.id_t.menu_select ) ) {
                    if( item_idx == (int)item_id_t.retry ) {
                        retry_panel_spr.set_visible( true );
                        sound_t.g.play_sfx( "interface_confirm", false );
                    }
                    else if( item_idx == (int)item_id_t.settings ) {
                        set_items_visible( false );
                        settings_menu.activate();
                        sound_t.g.play_sfx( "interface_confirm", false );
                    }
                    else if( item_idx == (int)item_id_t.exit ) {
                        exit_panel_spr.set_visible( true );
                        sound_t.g.play_sfx( "interface_confirm", false );
                    }
                }   

                // Sequence 1 draws the highlighted item and 0 draws the others.
                for( int i=0; i<(int)item_id_t.num; i++ ) {
                    int seq_idx = ( i == item_idx ) ? 1 : 0;
                    item_sprs[ i ].set_seq_by_idx( seq_idx );
                }
            }
        }
    }
}
