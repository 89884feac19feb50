/*
 * The player's submarine, reached through the static g while it exists. Each update() turns stick
 * input into velocity, moves the sub and clamps it to the water band, and fires normal or
 * energy-costing super bullets. It also regenerates energy, plays the turn, movement, hurt-blink
 * and death animations, and lets the money combo decay. Enemies' push overrides velocity while it
 * is stronger. on_hit() applies damage, knockback and pickup rewards. The two support divers are
 * created as a pair and cleared together through on_diver_leave().
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;

namespace game {
    public class player_t : entity_t {

        enum seq_id_t {
            move_forward,
            move_up,
            move_down,
            turn,
            crack,
            paddle,
        }
        string[] seq_names = new string[] {
            "move_forward",
            "move_up",
            "move_down",
            "turn",
            "crack",
            "paddle",
        };

        enum helper_id_t {
            shoot_pos,
            bubble_pos,
            support_diver,
            kaboom_pos
        }
        string[] helper_names = new string[] {
            "shoot_pos",
            "bubble_pos",
            "support_diver",
            "kaboom_pos"
        };

        /// <summary>
        /// Cap for health pickups; the sub starts with 3 lives.
        /// </summary>
        public const int life_max = 5;
        /// <summary>
        /// Highest super-shot energy capacity, reached once depth_boss is unlocked; also the
        /// divisor in get_energy_percent().
        /// </summary>
        const int energy_max = 50;

        static int[] gem_cash = new int[] {
            100,
            200,
            300,
            2000
        };

        /// <summary>
        /// Static, so the setting outlives each player instance; when on, normal shots fire without
        /// the shoot button held.
        /// </summary>
        static bool auto_fire = false;
        public static void toggle_auto_fire() {
            auto_fire = !auto_fire;
        }
        public static void set_auto_fire( bool i_auto_fire ) {
            auto_fire = i_auto_fire;
        }
        public static bool get_auto_fire() {
            return auto_fire;
        }

        /// <summary>
        /// Everything the sub reacts to while healthy; a non-fatal hit narrows it until hurt_timer
        /// runs out, and update() then restores it.
        /// </summary>
        const coll_t.group_t normal_coll_group = ( coll_t.group_t.pickup |
                                                   coll_t.group_t.enemy |
                                                   coll_t.group_t.enemy_bullet |
                                                   coll_t.group_t.wall |
                                                   coll_t.group_t.explosion );
        public static player_t g;

        Vector2 pos;
        Vector2 vel;
        /// <summary>
        /// Knockback added by pushing enemies; on each axis it replaces vel while it is stronger in
        /// its own direction, and it decays by 0.8 per update.
        /// </summary>
        Vector2 push;
        bool turning;

        sprite_t spr;
        sprite_t crack_spr;
        sprite_t gun_flash_spr;

        coll_t coll;

        /// <summary>
        /// Seconds since the last shot; super shots need 0.12 and normal ones 0.2.
        /// </summary>
        float reload;

        int life;
        int cur_energy_max;
        int energy;
        /// <summary>
        /// Seconds of hit immunity left, which also drive the blink.
        /// </summary>
        float hurt_timer;

        /// <summary>
        /// 1 when facing right and -1 when facing left; it flips only when a turn sequence ends.
        /// </summary>
        float dir_x;

        /// <summary>
        /// energy_wait_time is the pause before regeneration after a super shot, and
        /// energy_gen_time counts down to the next single energy unit.
        /// </summary>
        float energy_wait_time;
        float energy_gen_time;

        float move_anim_speed;
        bubble_eff_t bubble_eff;

        support_diver_t[] divers;

        int money;
        /// <summary>
        /// The multiplier for combo money (1 to 99) and the time before it drops one step.
        /// </summary>
        float combo_time_left;
        int combo_mul;

        /// <summary>
        /// Spawns one player bullet at bpos moving along dir_x: normal bullets deal 5 damage over
        /// 400 units, super bullets 15 over 500. Either kind can hit enemies, enemy bullets and
        /// walls, and the sprite is mirrored for leftward shots.
        /// </summary>
        public static void gen_bullet( bool super_bullet, entity_t owner, Vector2 bpos, float dir_x ) {
            string spr_name;
            string expire_spr_name;
            string impact_spr_name;

            float dmg;
            float dist_max;

            if( !super_bullet ) {
                spr_name = "player/bullet";
                expire_spr_name = "player/bullet_expire";
                impact_spr_name = "player/bullet_impact";
                dmg = 5.0f;
                dist_max = 400.0f;
            }
            else {
                spr_name = "player/super_bullet";
                expire_spr_name = "player/super_bullet_expire";
                impact_spr_name = "player/super_bullet_impact";
                dmg = 15.0f;
                dist_max = 500.0f;
            }
            coll_t.group_t coll_group = ( coll_t.group_t.enemy |
                                          coll_t.group_t.enemy_bullet |
                                          coll_t.group_t.wall );

            // dir_x is 1 or -1, so the bullet moves 10 units per 1/60 s to the left or right.
            Vector2 vel = new Vector2( 10.0f * dir_x, 0.0f );
            
            bullet_t s = bullet_t.create( owner, coll_t.group_t.player_bullet, coll_group,
                                          spr_name, expire_spr_name, 0.0f, impact_spr_name, 0.1f, depth_base_t.player_bullet,
                                          bpos, vel, dmg, dist_max );
            s.set_h_flip( dir_x < 0 );
        }

        public player_t( int x ) {
            init();

            g = this;

            // Starts 70 units below the water top, facing right.
            pos = new Vector2( x, level_t.g.get_water_top() + 70.0f );
            vel = new Vector2( 0.0f, 0.0f );
            turning = false;

            dir_x = 1.0f;
            
            spr = sprite_t.create( "player/sub", depth_base_t.player, 0, 1, pos_space_t.world, 0 );
            spr.set_seq_ids( seq_names );
            spr.set_helper_ids( helper_names );
            spr.set_pos( pos );
            spr.set_seq_by_id( (int)seq_id_t.move_forward );

            crack_spr = sprite_t.create( "player/sub_crack", depth_base_t.player, 0, 1, pos_space_t.world, 0 );
            crack_spr.set_seq_ids( seq_names );
            crack_spr.set_helper_ids( helper_names );
            crack_spr.set_visible( false );

            gun_flash_spr = sprite_t.create( "player/gun_flash", depth_base_t.player, 0, 0, pos_space_t.world, 0 );
            gun_flash_spr.set_seq_ids( seq_names );
            gun_flash_spr.set_visible( false );

            coll = coll_t.create( this, null, "coll", coll_t.group_t.player, normal_coll_group, spr, pos );

            reload = 0.0f;

            life = 3;

            // Super energy capacity grows with progress: 10 by default, then 20, 30, 40 and 50 as
            // cove_1, coast_1, depth_1 and depth_boss are unlocked. The furthest unlock decides,
            // and energy starts full.
            if( level_select_t.is_level_unlocked( "depth_boss" ) ) {
                cur_energy_max = energy_max;
            }
            else if( level_select_t.is_level_unlocked( "depth_1" ) ) {
                cur_energy_max = 40;
            }
            else if( level_select_t.is_level_unlocked( "coast_1" ) ) {
                cur_energy_max = 30;
            }
            else if( level_select_t.is_level_unlocked( "cove_1" ) ) {
                cur_energy_max = 20;
            }
            else {
                cur_energy_max = 10;
            }
            energy = cur_energy_max;

            energy_wait_time = 0.0f;
            energy_gen_time = 0.0f;
            
            hurt_timer = 0.0f;

            bubble_eff = bubble_eff_t.create( bubble_sprite_set_t.player, 0.015f, 0.02f );

            // Two diver slots, filled together by a support diver pickup.
            divers = new support_diver_t[ 2 ];
            
            money = 0;
            combo_time_left = 0.0f;
            combo_mul = 1;
        }
        public override void dispose() {
            spr.dispose();
            spr = null;

            crack_spr.dispose();
            crack_spr = null;

            gun_flash_spr.dispose();
            gun_flash_spr = null;

            coll.dispose();
            coll = null;

            bubble_eff = null;

            g = null;
        }
        /// <summary>
        /// A capacity of 10 to 50 gives a level of 1 to 5.
        /// </summary>
        public int get_gun_energy_level() {
            return cur_energy_max / 10;
        }
        public Vector2 get_pos() {
            return pos;
        }
        public float get_dir_x() {
            return dir_x;
        }
        public bool get_hurt() {
            return hurt_timer > 0.0f;
        }
        public int get_life() {
            return life;
        }
        /// <summary>
        /// Measured against energy_max rather than the current capacity, so a full 20-unit gun
        /// reports 0.4.
        /// </summary>
        public float get_energy_percent() {
            return (float)energy / (float)energy_max;
        }
        /// <summary>
        /// idx 0 and 1 select the support_diver helper position for each diver.
        /// </summary>
        public Vector2 get_support_diver_pos( int idx ) {
            return spr.get_helper_pos( (int)helper_id_t.support_diver, idx );
        }

        public override void update() {
            // The full collision set returns when hit immunity ends.
            if( hurt_timer > 0.0f ) {
                hurt_timer -= game_t.frame_dt;
                if( hurt_timer <= 0.0f ) {
                    coll.set_coll_group( normal_coll_group );
                }
            }

            // A turn can start only when not already turning and while alive; shooting is blocked
            // until the turn finishes.
            if( !turning && life > 0 && input_t.g.is_pressed( input_t.id_t.player_turn ) ) {
                turning = true;
                spr.set_seq_by_id( (int)seq_id_t.turn );
                gun_flash_spr.set_visible( false );
                sound_t.g.play_sfx( "player_turn", true );
            }

            float max_vel_x = 7.0f;
            // h_flip means facing left, so moving against the facing direction halves the top
            // horizontal speed to 3.5.
            if( ( vel.X > 0.0f && spr.get_h_flip() ) || ( vel.X < 0.0f && !spr.get_h_flip() ) ) {
                max_vel_x /= 2;
            }

            Vector2 target_vel = new Vector2( 0.0f, 0.0f );
            if( life > 0 ) {
                target_vel.X = input_t.g.get_value( input_t.id_t.player_move_left_right );
                target_vel.Y = input_t.g.get_value( input_t.id_t.player_move_up_down );

                // Input longer than 1 is normalized so diagonals are no faster: (1, 1) becomes
                // about (0.707, 0.707), then it is scaled to 7 horizontally and 5 vertically. With
                // no life left, the target stays zero.
                float len_sq = target_vel.X * target_vel.X + target_vel.Y * target_vel.Y;
                if( len_sq > 1.0f ) {
                    float len = (float)Math.Sqrt( len_sq );
                    target_vel.X = target_vel.X / len;
                    target_vel.Y = target_vel.Y / len;
                }

                target_vel.X *= max_vel_x;
                target_vel.Y *= 5.0f;
            }
            vel.X = mh.converge( vel.X, target_vel.X, 0.6f );
            vel.Y = mh.converge( vel.Y, target_vel.Y, 3.0f / max_vel_x );

            vel.X = mh.converge( vel.X, target_vel.X, 0.6f );
            vel.Y = mh.converge( vel.Y, target_vel.Y, 3.0f / max_vel_x );

            // Push shorter than 0.1 is neither applied nor decayed and waits for the next hit to
            // add to it. Above that, e.g. push.X 0.25 against vel.X 0.1 sets vel.X to 0.25, and
            // after about five updates of decay it drops below the threshold.
            float push_len = push.Length();
            if( push_len > 0.1f ) {
                if( ( push.X > 0.0f && push.X > vel.X ) ||
                    ( push.X < 0.0f && push.X < vel.X ) ) {
                    vel.X = push.X;
                }
                if( ( push.Y > 0.0f && push.Y > vel.Y ) ||
                    ( push.Y < 0.0f && push.Y < vel.Y ) ) {
                    vel.Y = push.Y;
                }
                push *= 0.8f;
            }

            // vel is in units per 1/60 s, so this scales it to the actual frame length.
            pos += vel * 60.0f * game_t.frame_dt;

            level_t.g.norm_x( ref pos );

            // The sub is kept 14 units inside the water top and bottom, and vertical speed is
            // zeroed at either edge.
            if( pos.Y < ( level_t.g.get_water_top() + 14.0f ) ) {
                vel.Y = 0.0f;
                pos.Y = level_t.g.get_water_top() + 14.0f;
            }
            if( pos.Y > ( level_t.g.get_water_bottom() - 14.0f ) ) {
                vel.Y = 0.0f;
                pos.Y = level_t.g.get_water_bottom() - 14.0f;
            }

            coll.move( pos );

            // reload stops growing once it passes 1, which is above both firing thresholds.
            if( reload < 1.0f ) {
                reload += game_t.frame_dt;
            }

            // fire_held flags mean a fire button is held; shoot flags mean a shot is fired this
            // update. Divers use the former.
            bool fire_held_a = false;
            bool fire_held_b = false;
            bool shootA = false;
            bool shootB = false;
            
            // Super fire wins when both fire inputs are on; it needs energy left, and each super
            // shot holds off regeneration for 3.5 s.
            if( !turning && life > 0 && pos.Y > level_t.g.get_water_top() ) {
                if( input_t.g.is_on( input_t.id_t.player_shoot_super ) && energy > 0 ) {
                    fire_held_b = true;
                    if( reload >= 0.12f ) {
                        shootB = true;
                        energy_wait_time = 3.5f;
                        energy_gen_time = 0.0f;
                        sound_t.g.play_sfx( "player_shoot_b", true );
                    }
                }
                else if( input_t.g.is_on( input_t.id_t.player_shoot ) || auto_fire ) {
                    fire_held_a = true;
                    if( reload >= 0.2f ) {
                        shootA = true;
                        sound_t.g.play_sfx( "player_shoot_a", true );
                    }
                }
            }
            // Regeneration runs while alive and below capacity: after the wait, one unit is added
            // at once and then one every 0.25 s, so refilling 20 units takes about 5 s after the
            // wait.
            if( life > 0 && energy < cur_energy_max ) {
                if( energy_wait_time > 0.0f ) {
                    energy_wait_time -= game_t.frame_dt;
                }
                else {
                    if( energy_gen_time > 0.0f ) {
                        energy_gen_time -= game_t.frame_dt;
                    }
                    else {
                        energy_gen_time += 0.25f;
                        energy++;
                    }
                }
            }

            // The sprite is updated and moved before the shoot helper is read, so bullets leave
            // from this update's position.
            spr.update();
            spr.set_pos( pos );

            if( shootA || shootB ) {
                reload = 0.0f;
                if( shootB ) {
                    energy--;
                }

                Vector2 bpos = spr.get_helper_pos( (int)helper_id_t.shoot_pos, 0 );

                gen_bullet( shootB, this, bpos, dir_x );

                gun_flash_spr.set_visible( true );
                gun_flash_spr.set_frame_idx( 0 );
            }

            // Divers are always set as a pair, so checking slot 0 covers both; they get the held
            // state rather than the fired state, and the second flag marks super fire.
            if( divers[ 0 ] != null ) {
                divers[ 0 ].set_shooting( fire_held_a || fire_held_b, fire_held_b );
                divers[ 1 ].set_shooting( fire_held_a || fire_held_b, fire_held_b );
            }

            if( turning ) {
                spr.set_anim_speed( 1.0f );

                // The direction and mirroring change only when the turn sequence finishes, so
                // dir_x never changes mid-animation.
                if( spr.is_seq_finished() ) {
                    turning = false;
                    dir_x *= -1.0f;
                    bool h_flip = dir_x < 0.0f;
                    spr.set_h_flip( h_flip );
                    gun_flash_spr.set_h_flip( h_flip );
                }
            }
            if( !turning ) {
                seq_id_t seq_id;
                // Vertical speed beyond 1.25 in either direction picks the up or down sequence.
                if( vel.Y < -1.25f ) {
                    seq_id = seq_id_t.move_up;
                }
                else if( vel.Y > 1.25f ) {
                    seq_id = seq_id_t.move_down;
                }
                else {
                    seq_id = seq_id_t.move_forward;
                }
                spr.set_new_seq_by_id( (int)seq_id );
                gun_flash_spr.tween_new_seq_by_id( (int)seq_id );

                // Animation runs at 0.25 when still and reaches 1 at full speed on either axis,
                // e.g. vel.X 3.5 of 7 gives 0.625; the same value drives the bubble effect below.
                float anim_speed_factor = Math.Max( Math.Abs( vel.X / max_vel_x ), Math.Abs( vel.Y / 5.0f ) );
                move_anim_speed = 0.25f + anim_speed_factor * 0.75f;
                spr.set_anim_speed( move_anim_speed );
            }

            if( bubble_eff != null ) {
                Vector2 bpos = spr.get_helper_pos( (int)helper_id_t.bubble_pos, 0 );
                bubble_eff.set_update_params( move_anim_speed, bpos );
            }

            // A visible crack sprite means the sub is dead, so the normal sprite stays hidden.
            if( crack_spr.is_visible() ) {
                spr.set_visible( false );
            }
            else if( hurt_timer > 0.0f ) {
                // Frames of immunity left, modulo 8, decide visibility: 0 to 4 show the sprite and
                // 5 to 7 hide it, so a 60-frame hurt time starts at 60 % 8 = 4, visible.
                int blink_count = (int)( hurt_timer / game_t.frame_dt );
                blink_count %= 8;
                spr.set_visible( blink_count <= 4 );
            }
            else {
                spr.set_visible( true );
            }

            
            // The gun flash follows the sub and hides itself once its sequence ends.
            if( gun_flash_spr.is_visible() ) {
                gun_flash_spr.update();
                gun_flash_spr.set_pos( pos );
                if( gun_flash_spr.is_seq_finished() ) {
                    gun_flash_spr.set_visible( false );
                }
            }
            
            if( crack_spr.is_visible() ) {
                crack_spr.update();
                // After the crack sequence has played once, the wreck switches to the paddle
                // sequence.
                if( crack_spr.get_seq_id() == (int)seq_id_t.crack ) {
                    if( crack_spr.is_seq_finished() ) {
                        crack_spr.set_seq_by_id( (int)seq_id_t.paddle );
                    }
                }
            }

            // When the combo window expires, the multiplier drops by one rather than to 1 and a
            // new window starts, so a high multiplier decays one step per window.
            combo_time_left -= game_t.frame_dt;
            if( combo_time_left < 0.0f ) {
                reset_combo_time_left();
                combo_mul = Math.Max( combo_mul - 1, 1 );
            }
        }
        /// <summary>
        /// Effects, enemies and bullets can hurt; pickups apply their reward. Losing a life needs
        /// the invincibility cheat off, life left and no running hit immunity.
        /// </summary>
        public override void on_hit( coll_t coll, coll_t ocoll ) {
            entity_t oent = ocoll.get_entity();
            if( ( oent as effect_t ) != null || 
                ( oent as enemy_t ) != null ||
                ( oent as bullet_t ) != null ) {
                bool invincible = false;
                invincible |= cheat_t.g.get_player_invincible();

                if( !invincible && life > 0 && hurt_timer <= 0.0f ) {
                    life--;
                    hurt_timer = 1.0f;
                    hud_t.g.set_pilot_icon_hurt();

                    // A surviving sub collides only with walls and enemies for the next second, so
                    // bullets, effects and pickups pass through while it blinks.
                    if( life > 0 ) {
                        coll.set_coll_group( coll_t.group_t.wall | coll_t.group_t.enemy ); // wall takes precedence over everything else
                        sound_t.g.play_sfx( "player_hit", true );
                    }
                    else {
                        // On death all collision is switched off and the crack sprite replaces the
                        // sub at the same place and facing; dropping bubble_eff stops the bubble
                        // updates in update().
                        coll.set_my_group( coll_t.group_t.none );
                        coll.set_coll_group( coll_t.group_t.none );
                        
                        spr.set_visible( false );

                        crack_spr.set_visible( true );
                        crack_spr.set_h_flip( spr.get_h_flip() );
                        crack_spr.set_pos( spr.get_pos() );
                        crack_spr.set_seq_by_id( (int)seq_id_t.crack );
                        bubble_eff = null;

                        Vector2 kpos = crack_spr.get_helper_pos( (int)helper_id_t.kaboom_pos, 0 );
                        effect_t.create( "effects/puffa_kaboom", depth_base_t.additive_explosion, kpos, 2.0f, effect_t.deact_t.seq_finished );

                        sound_t.g.play_sfx( "player_death", false );
                    }
                }

                // Pushing enemies add 0.25 of the normalized level_t.g.v_dist(pos, enemy pos) to
                // push on every contact, even when no life is lost.
                if( ocoll.get_my_group() == coll_t.group_t.enemy ) {
                    enemy_t et = oent as enemy_t;
                    if( et.get_push_player() ) {
                        Vector2 pvel = level_t.g.v_dist( pos, et.get_pos() );
                        pvel = pvel.Normalize();
                        pvel *= 0.25f;
                        push += pvel;
                    }
                }
            }
            else if( oent as pickup_t != null ) {
                pickup_t pt = oent as pickup_t;
                // Health counts only below life_max; at 5 lives the pickup is still used up with
                // no effect.
                if( pt.get_type() == pickup_t.type_t.health ) {
                    if( life < life_max ) {
                        life++;
                        sound_t.g.play_sfx( "pickup_health", false );
                    }
                }
                else if( pt.get_type() == pickup_t.type_t.superbomb ) {
                    super_bomb_t.create( pt.get_pos() );
                    sound_t.g.play_sfx( "pickup_bomb", false );
                }
                else if( pt.get_type() == pickup_t.type_t.support_diver ) {
                    // The first support pickup creates both divers; later ones while the divers
                    // are present only reset their timers.
                    if( divers[ 0 ] == null ) {
                        divers[ 0 ] = support_diver_t.create( this, 0 );
                        divers[ 1 ] = support_diver_t.create( this, 1 );
                    }
                    else {
                        divers[ 0 ].reset_timer();
                        divers[ 1 ].reset_timer();
                    }
                    sound_t.g.play_sfx( "pickup_support", false );
                }
            }
        }
        /// <summary>
        /// Clearing both slots lets the next support pickup create a fresh pair.
        /// </summary>
        public void on_diver_leave() {
            divers[ 0 ] = null;
            divers[ 1 ] = null;
        }
        /// <summary>
        /// The payout uses the multiplier before it rises: 100 at multiplier 3 pays 300, leaves the
        /// multiplier at 4 and starts a fresh window.
        /// </summary>
        public int add_combo_money( int amount ) {
            int cash = amount * combo_mul;
            
            combo_mul = Math.Min( combo_mul + 1, 99 );
            reset_combo_time_left();

            money += cash;

            return cash;
        }
        public void add_money( int amount ) {
            money += amount;
        }
        /// <summary>
        /// Unlike add_money, the total is kept at 0 or above: 50 plus -80 gives 0.
        /// </summary>
        public void change_money( int i_money ) {
            money = Math.Max( money + i_money, 0 );
        }
        public int get_money() {
            return money;
        }

        /// <summary>
        /// The window shrinks by 0.01 s per multiplier step, with a floor of 0.25 s: multiplier 10
        /// gives 1.4 s and 99 gives 0.51 s.
        /// </summary>
        public void reset_combo_time_left() {
            combo_time_left = 1.5f;
            combo_time_left -= (float)combo_mul / 100.0f;
            combo_time_left = Math.Max( combo_time_left, 0.25f );
        }
        public int get_combo_mul() {
            return combo_mul;
        }
    }
}
