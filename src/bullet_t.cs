/*
 * Moves a pooled projectile either in a straight line or, after set_torpedo, as a homing torpedo
 * that turns toward the player and trails a bubble emitter. Each update adjusts speed and heading,
 * moves the position with wrap-around and then moves the collider. Moving the collider can end the
 * bullet through on_hit before the range and water checks run. Leaving the water band or using up
 * the travel distance spawns the optional explosion effect, and a hit spawns the optional impact
 * effect. Either way the bullet ends by clearing active.
 */
using System;
using Sce.PlayStation.Core;

namespace game
{
    public class bullet_t : entity_t
    {
        private enum helper_id_t
        {
            bubble_pos,
        }

        private entity_t   owner;
        private sprite_t   spr;
        private string     exp_name;
        private float      exp_fade_time; // 0 = invalid
        private string     impact_name;
        private float      impact_fade_time;
        private Vector2    pos;
        private Vector2    vel;
        private float      damage;
        private coll_t     coll;
        /// <summary>
        /// Index 0 here must match helper_id_t.bubble_pos, which update uses to read the helper's
        /// position.
        /// </summary>
        private string[]   helper_names = new string[] { "bubble_pos" };
        private bool       homing;
        private float      rot;
        private float      acc;
        private float      speed;
        private float      speed_max;
        private float      dist;
        private bubble_eff_t bubble_eff;

        private static free_list_t<bullet_t> elems = new free_list_t<bullet_t>(1024);

        public static bullet_t create(entity_t i_owner,
                                      coll_t.group_t my_group,
                                      coll_t.group_t coll_group,
                                      string spr_name,
                                      string i_exp_name,
                                      float i_exp_fade_time,
                                      string i_impact_name,
                                      float i_impact_fade_time,
                                      depth_base_t depth_base,
                                      Vector2 i_pos,
                                      Vector2 i_vel,
                                      float i_damage,
                                      float i_dist_max)
        {
            bullet_t bullet = elems.alloc();
            bullet.init(i_owner,
                        my_group,
                        coll_group,
                        spr_name,
                        i_exp_name,
                        i_exp_fade_time,
                        i_impact_name,
                        i_impact_fade_time,
                        depth_base,
                        i_pos,
                        i_vel,
                        i_damage,
                        i_dist_max);
            return bullet;
        }

        private void init(entity_t i_owner,
                          coll_t.group_t my_group,
                          coll_t.group_t coll_group,
                          string spr_name,
                          string i_exp_name,
                          float i_exp_fade_time,
                          string i_impact_name,
                          float i_impact_fade_time,
                          depth_base_t depth_base,
                          Vector2 i_pos,
                          Vector2 i_vel,
                          float i_damage,
                          float i_dist_max)
        {
            base.init();
            owner  = i_owner;
            pos    = i_pos;
            
            level_t.g.norm_x(ref pos);

            // Converts a velocity given per 1/60 second into a step per frame. Example: i_vel (6,
            // 0) at a frame_dt of 1/60 gives 6 units per update, and with i_dist_max 300 the range
            // check ends the bullet after 50 updates.
            vel    = i_vel * 60.0f * game_t.frame_dt;
            speed  = vel.Length();
            speed_max = speed;
            damage = i_damage;
            dist   = i_dist_max;
            // The sprite is created before the collider because coll_t.create reads the "coll"
            // helper group from it to get its hit circles.
            spr    = sprite_t.create(spr_name, depth_base, -1, 0, pos_space_t.world, 0);
            spr.set_helper_ids(helper_names);
            spr.set_pos(pos);
            coll = coll_t.create(this, null, "coll",
                                 my_group,
                                 coll_group,
                                 spr,
                                 pos);
            exp_name        = i_exp_name;
            exp_fade_time   = i_exp_fade_time;
            impact_name     = i_impact_name;
            impact_fade_time = i_impact_fade_time;

            // Plain bullets keep these off: with acc at 0, speed never changes and vel stays
            // fixed.
            homing = false;
            rot    = 0.0f;
            acc    = 0.0f;
            bubble_eff = null;
        }

        /// <summary>
        /// The bubble emitter is only dropped, not disposed. With no more set_update_params calls,
        /// its own countdown makes it inactive once its bubbles are gone.
        /// </summary>
        public override void dispose()
        {
            spr.dispose();
            spr = null;
            coll.dispose();
            coll = null;
            bubble_eff = null;
            elems.free(this);
        }

        /// <summary>
        /// Speeds and acc are given per 1/60 second and scaled the same way as vel. The vel from
        /// create is replaced on the next update by one built from rot and speed. The emitter uses
        /// a big-bubble fade step of 0 and a mini fade step of 0.05.
        /// </summary>
        public void set_torpedo(float i_rot, float i_acc, float speed_base, float i_speed_max)
        {
            homing    = true;
            rot       = i_rot;
            acc       = i_acc * 60.0f * game_t.frame_dt;
            speed     = speed_base * 60.0f * game_t.frame_dt;
            speed_max = i_speed_max * 60.0f * game_t.frame_dt;
            spr.set_rot(rot);
            bubble_eff = bubble_eff_t.create(bubble_sprite_set_t.torpedo, 0.0f, 0.05f);
        }

        public void set_h_flip(bool h_flip)
        {
            spr.set_h_flip(h_flip);
        }

        public float get_damage() { return damage; }

        public entity_t get_owner() { return owner; }

        public Vector2 get_pos() { return pos; }
        public Vector2 get_vel() { return vel; }

        public override void update()
        {
            if (acc > 0.0f)
            {
                // Example: speed 2, acc 0.5 and speed_max 4 reach 4 after 4 updates and then stay
                // there.
                speed = Math.Min(speed + acc, speed_max);
            }

            if (homing)
            {
                Vector2 to_player = player_t.g.get_pos() - pos;
                // Replaces the raw X difference with level_t's wrap-aware X distance before the
                // target angle is taken.
                to_player.X       = level_t.g.x_dist(player_t.g.get_pos().X, pos.X);
                float target_rot = (float)Math.Atan2(to_player.Y, to_player.X);
                float rot_diff = mh.angle_dist(rot, target_rot);
                float rot_speed = 0.02f;
                // Turning is limited to 0.02 radians per update, so a half turn of π takes about
                // 157 updates.
                rot_diff = mh.limit_f(rot_diff, -rot_speed, rot_speed);
                rot += rot_diff;
                rot = mh.norm_angle(rot);
                vel.X = (float)Math.Cos(rot) * speed;
                vel.Y = (float)Math.Sin(rot) * speed;

                int seq_cnt = 8;
                // Picks one of 8 direction sequences, each covering 45 degrees. Adding π/8 makes a
                // heading round to the nearest sequence. Example: rot 0 gives 8.5, which truncates
                // to 8 and wraps to 0; rot −π/2 gives 10.5, which gives index 2.
                int seq_idx = (int)((-rot + (float)Math.PI * 2 + (float)Math.PI / seq_cnt) * seq_cnt / ((float)Math.PI * 2));
                seq_idx %= seq_cnt;
                spr.tween_seq_by_idx(seq_idx);
            }

            pos += vel;
            level_t.g.norm_x(ref pos);
            coll.move(pos);

            // coll.move may have run on_hit, which clears active. In that case the bullet skips
            // the range check and the sprite update for this frame.
            if (!active)
            {
                return;
            }

            dist -= speed;

            // Touching the water top or bottom ends the bullet the same way as running out of
            // range.
            if (pos.Y <= level_t.g.get_water_top() ||
                pos.Y >= level_t.g.get_water_bottom() ||
                dist <= 0.0f)
            {
                if (exp_name != null)
                {
                    effect_t exp_eff = effect_t.create(exp_name,
                                                       depth_base_t.bullet_effect,
                                                       pos,
                                                       1.0f,
                                                       effect_t.deact_t.seq_finished);
                    if (exp_fade_time > 0.0f)
                    {
                        exp_eff.set_fade_time(exp_fade_time);
                    }
                }
                active = false;
            }

            spr.update();
            spr.set_pos(pos);
            spr.set_rot(rot);
            if (bubble_eff != null)
            {
                // Feeding the bubble_pos helper position each update also keeps resetting the
                // emitter's countdown. An anim speed of 1 gives the emitter its base spawn rate.
                bubble_eff.set_update_params(1.0f, spr.get_helper_pos((int)helper_id_t.bubble_pos, 0));
            }
        }

        /// <summary>
        /// Any collision ends the bullet, whatever the other collider is. Which colliders can reach
        /// it is decided by the group masks given to create.
        /// </summary>
        public override void on_hit(coll_t coll, coll_t ocoll)
        {
            if (impact_name != null)
            {
                effect_t impact_eff = effect_t.create(impact_name,
                                                      depth_base_t.bullet_effect,
                                                      pos,
                                                      1.0f,
                                                      effect_t.deact_t.seq_finished);
                if (impact_fade_time > 0.0f)
                {
                    impact_eff.set_fade_time(impact_fade_time);
                }
            }
            active = false;
        }
    }
}
