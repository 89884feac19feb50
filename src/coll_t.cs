/*
 * Describes one collider: a set of circular hit helpers on a sprite, a group mask for what it is
 * and a mask for what it reacts to. Creating one registers it with coll_sys_t. Each move asks
 * coll_sys_t to sweep it from its stored position to the new one. coll_sys_t calls check_collide
 * on nearby colliders and do_collide on the earliest hit, which forwards on_hit to both entities.
 * check_collide treats the other collider as standing still and solves for the first moment two
 * helper circles touch.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;

namespace game
{
    public class coll_t
    {
        /// <summary>
        /// Flags combine bitwise. Two colliders interact only if each one's my_group shares a bit
        /// with the other's coll_group.
        /// </summary>
        public enum group_t
        {
            none         = 0,
            player       = 0x0001,
            player_bullet = 0x0002,
            pickup       = 0x0004,
            friendly     = 0x0008,
            enemy        = 0x0010,
            enemy_mine   = 0x0020,
            enemy_bullet = 0x0040,
            explosion    = 0x0080,
            wall         = 0x0100,
            ground       = 0x0200,
        }

        private entity_t       entity;
        private object         hit_param;
        private group_t        my_group;
        private group_t        coll_group;
        private sprite_t       spr;
        private sprite_t.helper_group_t helper_group;
        private Vector2        pos;
        private float          bound_radius;
        private List<coll_t>   cur_grid;
        private bool           disposed;

        private static free_list_t<coll_t> elems = new free_list_t<coll_t>(1024);

        public static coll_t create(entity_t i_entity,
                                    object i_hit_param,
                                    string helper_group_name,
                                    group_t i_my_group,
                                    group_t i_coll_group,
                                    sprite_t i_spr,
                                    Vector2 i_pos)
        {
            coll_t coll = elems.alloc();
            coll.init(i_entity, i_hit_param, helper_group_name, i_my_group, i_coll_group, i_spr, i_pos);
            return coll;
        }

        private void init(entity_t i_entity,
                          object i_hit_param,
                          string helper_group_name,
                          group_t i_my_group,
                          group_t i_coll_group,
                          sprite_t i_spr,
                          Vector2 i_pos)
        {
            entity       = i_entity;
            hit_param    = i_hit_param;
            my_group     = i_my_group;
            coll_group   = i_coll_group;
            spr          = i_spr;
            pos          = i_pos;
            // bound_radius becomes the largest distance any helper circle reaches from the origin,
            // over every frame of every sequence. It is a cheap outer bound used before the exact
            // test.
            helper_group = spr.get_helper_group(helper_group_name);
            bound_radius = 0.0f;
            for (int helper_idx = 0; helper_idx < helper_group.helpers.Length; helper_idx++)
            {
                sprite_t.helper_t helper = helper_group.helpers[helper_idx];
                // Sequences are walked until one returns no helper data at frame 0, which ends the
                // search for that helper.
                for (int seq_idx = 0; ; seq_idx++)
                {
                    int frame_idx;
                    for (frame_idx = 0; ; frame_idx++)
                    {
                        sprite_t.helper_param_t hp = spr.try_get_seq_frame_helper_param(helper, seq_idx, frame_idx);
                        if (hp == null)
                        {
                            break;
                        }
                        bound_radius = Math.Max(bound_radius, hp.pos.Length() + hp.radius);
                    }
                    if (frame_idx == 0)
                    {
                        break;
                    }
                }
            }
            cur_grid = null;
            disposed = false;
            // Registered last, once every field is set. Inside a collision response this goes to
            // coll_sys_t's pending list instead of a cell.
            coll_sys_t.g.add_coll(this, pos);
        }

        /// <summary>
        /// disposed is set after the slot goes back to the pool, and only init clears it again.
        /// move_coll relies on this together with its pending-list check.
        /// </summary>
        public void dispose() 
        {
            coll_sys_t.g.remove_coll(this);
            cur_grid = null;
            elems.free(this);
            disposed = true;
        }

        public bool is_disposed() { return disposed; }

        public void set_coll_group(group_t i_coll_group) { coll_group = i_coll_group; }

        public void set_my_group(group_t i_my_group) { my_group = i_my_group; }

        public group_t get_my_group() { return my_group; }

        public entity_t get_entity() { return entity; }

        public object get_hit_param() { return hit_param; }

        public Vector2 get_pos() { return pos; }

        public void set_cur_grid(List<coll_t> i_cur_grid) { cur_grid = i_cur_grid; }

        public List<coll_t> get_cur_grid() { return cur_grid; }

        public void move(Vector2 npos)
        {
            // Moves shorter than 0.1 units (a squared length under 0.01) skip the sweep but still
            // update pos.
            float sl = (npos.X - pos.X) * (npos.X - pos.X) + (npos.Y - pos.Y) * (npos.Y - pos.Y);
            if (sl >= 0.01f)
            {
                // move_coll reads the old position from pos, so pos must be assigned only after
                // this call.
                coll_sys_t.g.move_coll(this, pos, npos);
            }
            pos = npos;
        }

        public void set_circle_sprs() { }

        public float calc_dist(ref Vector2 cpos)
        {
            return (pos - cpos).Length();
        }

        public float check_collide(Vector2 npos, coll_t ocoll)
        {
            // Returns 1, meaning no contact, when the groups do not match in both directions or
            // the other entity is inactive.
            if ((my_group & ocoll.coll_group) == 0 ||
                (ocoll.my_group & coll_group) == 0 ||
                !ocoll.entity.is_active())
            {
                return 1.0f;
            }

            float level_width = level_t.g.get_width();
            Vector2 cur_pos = pos;
            // Shifts each end of the sweep by a level width when it is more than half a width from
            // the other collider, so the test works across the wrap. Example: with width 2048, the
            // other collider at X 10 and npos at X 2040, the difference is −2030, so npos.X
            // becomes −8.
            float x_diff = ocoll.pos.X - cur_pos.X;
            if (x_diff < -level_width / 2)
            {
                cur_pos.X -= level_width;
            }
            else
            if (x_diff > level_width / 2)
            {
                cur_pos.X += level_width;
            }
            x_diff = ocoll.pos.X - npos.X;
            if (x_diff < -level_width / 2)
            {
                npos.X -= level_width;
            }
            else
            if (x_diff > level_width / 2)
            {
                npos.X += level_width;
            }

            // 大円による簡易判定
            Vector2 tmp;
            // The coarse test uses only the end point: if the two bound circles do not overlap at
            // npos, the move counts as a miss.
            tmp.X = npos.X - ocoll.pos.X;
            tmp.Y = npos.Y - ocoll.pos.Y;
            float dist_squared = tmp.LengthSquared();
            float bound = bound_radius + ocoll.bound_radius;
            if (dist_squared > bound * bound)
            {
                return 1;
            }

            float lxsa = npos.X - cur_pos.X;
            float lysa = npos.Y - cur_pos.Y;

            float lxsa2 = lxsa * lxsa;
            float lysa2 = lysa * lysa;
            
            float time = 1;
            for (int my_helper_idx = 0; my_helper_idx < helper_group.helpers.Length; my_helper_idx++)
            {
                sprite_t.helper_t my_helper = helper_group.helpers[my_helper_idx];
                sprite_t.helper_param_t my_hp = spr.get_helper_param(my_helper);
                if (!my_hp.active)
                {
                    continue;
                }
                // Both helper positions use the sprites' current helper state; only this
                // collider's origin moves along the sweep.
                Vector2 my_helper_pos = cur_pos + spr.get_helper_rel_pos(my_hp);
                for (int ot_helper_idx = 0; ot_helper_idx < ocoll.helper_group.helpers.Length; ot_helper_idx++)
                {
                    sprite_t.helper_t ot_helper = ocoll.helper_group.helpers[ot_helper_idx];
                    sprite_t.helper_param_t ot_hp = ocoll.spr.get_helper_param(ot_helper);
                    if (!ot_hp.active)
                    {
                        continue;
                    }
                    Vector2 ot_helper_pos = ocoll.pos + ocoll.spr.get_helper_rel_pos(ot_hp);

                    float ct = my_hp.radius + ot_hp.radius;
                    // Solves |M + tL − O|² = ct² for t, where M is this helper at the start, L is
                    // the move and O is the other helper. Here a = |L|², b = 2L·(M − O) and c = |M
                    // − O|² − ct², and txsa2 is the discriminant. Example: M (0,0), L (10,0), O
                    // (8,0) and ct 3 give b −160, a discriminant of 3600 and roots 1.1 and 0.5, so
                    // contact comes halfway, at X 5.
                    float b = (2.0f * my_helper_pos.X * lxsa - 2.0f * lxsa * ot_helper_pos.X + 2.0f * my_helper_pos.Y * lysa - 2.0f * lysa * ot_helper_pos.Y);
                    float txsa2 = b * b - 4.0f * (lxsa2 + lysa2) * ((my_helper_pos.X * my_helper_pos.X) - 2.0f * my_helper_pos.X * ot_helper_pos.X + (ot_helper_pos.X * ot_helper_pos.X) + (my_helper_pos.Y * my_helper_pos.Y) - 2.0f * my_helper_pos.Y * ot_helper_pos.Y + (ot_helper_pos.Y * ot_helper_pos.Y) - ct * ct);
                    if (txsa2 < 0) {
                        // 虚数解
                        continue;
                    }
                    float sq = (float)Math.Sqrt(txsa2);
                    float denom = (lxsa2 + lysa2) * 2.0f;
                    float time1 = (-b + sq) / denom;
                    float time2 = (-b - sq) / denom;
                    
                    // A negative root means the contact lies before the start of the move, or the
                    // circles already overlap at the start. If they overlap at the end point, the
                    // hit time is 0; otherwise negative roots become 1 and are ignored.
                    if (time1 < 0 || time2 < 0) {
                        Vector2 op = my_helper_pos + new Vector2(lxsa, lysa) - ot_helper_pos;
                        if (op.LengthSquared() < ct * ct) {
                            time1 = time2 = 0;
                        } else {
                            if (time1 < 0) {
                                time1 = 1;
                            }
                            if (time2 < 0) {
                                time2 = 1;
                            }
                        }
                    }
                    // Roots above 1 do not lower time, so contacts past the end of the move are
                    // ignored. The result is the earliest contact over all helper pairs.
                    time = Math.Min(time, time1);
                    time = Math.Min(time, time2);
                }
            }
            return time;
        }

        /// <summary>
        /// The mover's entity is told first. Each side gets its own collider as the first argument,
        /// and a null entity is skipped.
        /// </summary>
        public void do_collide(coll_t ocoll)
        {
            if (entity != null)
            {
                entity.on_hit(this, ocoll);
            }
            if (ocoll.entity != null)
            {
                ocoll.entity.on_hit(ocoll, this);
            }
        }
    }
}
