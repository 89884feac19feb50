/*
 * Runs a pooled bubble emitter that sprays two kinds of rising, fading bubble sprites around a
 * point that its owner moves each frame. The owner calls set_update_params once per frame with a
 * position and a spawn-rate factor. update spawns only on the update right after such a call, then
 * ages, disposes and drops every child bubble. When the owner stops calling, a 60-update countdown
 * runs out, and once no child remains the emitter marks itself inactive. Emitters, big bubbles and
 * mini bubbles each come from their own free-list pool and go back to it in dispose.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;

namespace game
{
    public class bubble_eff_t : entity_t
    {
        private const float spawn_random_offset = 2.0f;

        private const int update_cnt_max = 60;

        /// <summary>
        /// Each row is a sprite set: column 0 is the big-bubble sprite and column 1 the mini-bubble
        /// sprite. A null in column 0 means update never spawns big bubbles for that set. The
        /// number of rows must match bubble_sprite_set_t.num.
        /// </summary>
        public static string[,] sprite_names = new string[(int)bubble_sprite_set_t.num, 2]
        {
            { "effects/bubble",           "effects/mini_bubble" },
            { "effects/enemy_bubble",     "effects/enemy_mini_bubble" },
            { "effects/enemy_big_bubble", "effects/enemy_bubble" },
            { null,                       "effects/mini_bubble" },
        };

        private static free_list_t<bubble_eff_t> elems = new free_list_t<bubble_eff_t>(32);
        private List<bubble_t>      bubbles      = new List<bubble_t>(32);
        private List<mini_bubble_t> mini_bubbles = new List<mini_bubble_t>(32);

        private bubble_sprite_set_t sprite_set;

        private float bubble_alpha_step;
        private float mini_bubble_alpha_step;
        private float bubble_spawn_wait;
        private float mini_bubble_spawn_wait;
        private int update_cnt;
        private float anim_speed;
        private Vector2 pos;

        /// <summary>
        /// Both alpha steps are fade amounts per frame at 60 frames per second. The big-bubble step
        /// is randomised for each bubble; the mini step is used as given.
        /// </summary>
        public static bubble_eff_t create(bubble_sprite_set_t i_sprite_set,
                                          float i_bubble_alpha_step,
                                          float i_mini_bubble_alpha_step)
        {
            bubble_eff_t bubble_eff = elems.alloc();
            bubble_eff.init(i_sprite_set, i_bubble_alpha_step, i_mini_bubble_alpha_step);
            return bubble_eff;
        }

        private void init(bubble_sprite_set_t i_sprite_set,
                          float i_bubble_alpha_step,
                          float i_mini_bubble_alpha_step)
        {
            base.init();
            sprite_set            = i_sprite_set;
            bubble_alpha_step     = i_bubble_alpha_step;
            mini_bubble_alpha_step = i_mini_bubble_alpha_step;
            bubble_spawn_wait     = 0.0f;
            mini_bubble_spawn_wait = 0.0f;
            anim_speed            = 0.0f;
            pos                   = Vector2.Zero;
            // Starts at the maximum so the first update spawns. Until set_update_params is called,
            // pos is the origin, above the water, where nothing spawns.
            update_cnt            = update_cnt_max;
        }

        /// <summary>
        /// Disposes every child before clearing the lists, so their sprites and pool slots are
        /// returned, and then frees the emitter itself.
        /// </summary>
        public override void dispose()
        {
            for (int i = 0; i < bubbles.Count; i++)
            {
                bubbles[i].dispose();
            }
            bubbles.Clear();

            for (int i = 0; i < mini_bubbles.Count; i++)
            {
                mini_bubbles[i].dispose();
            }
            mini_bubbles.Clear();

            elems.free(this);
        }

        /// <summary>
        /// Resetting update_cnt here is what lets the next update spawn. i_anim_speed scales how
        /// fast the spawn waits run down, so with 0 nothing spawns once a wait is positive.
        /// </summary>
        public void set_update_params(float i_anim_speed, Vector2 i_pos)
        {
            anim_speed = i_anim_speed;
            pos        = i_pos;
            update_cnt = update_cnt_max;
        }

        public override void update()
        {
            // Spawning happens only on the first update after set_update_params or init; the rest
            // of the countdown only ages the existing bubbles.
            if (update_cnt == update_cnt_max)
            {
                // Example: with anim_speed 1 and a frame_dt of 1/60, a wait of 0.15 runs out after
                // about 9 updates, so big bubbles come every 1 to about 9 frames while the owner
                // keeps calling in.
                bubble_spawn_wait -= anim_speed * game_t.frame_dt;
                if (bubble_spawn_wait <= 0.0f && sprite_names[(int)sprite_set, 0] != null)
                {
                    bubble_spawn_wait = mh.rand_range_f(0.01f, 0.15f);
                    Vector2 bubble_pos = pos;
                    bubble_pos.X += mh.rand_range_f(-spawn_random_offset, spawn_random_offset);
                    bubble_pos.Y += mh.rand_range_f(-spawn_random_offset, spawn_random_offset);
                    // Y grows downward here, since bubbles rise by lowering Y. A point less than 2
                    // units below the water top gets no bubble, but the wait is still reset.
                    if (bubble_pos.Y > level_t.g.get_water_top() + 2)
                    {
                        bubbles.Add(bubble_t.create(sprite_set, bubble_pos, bubble_alpha_step));
                    }
                }

                mini_bubble_spawn_wait -= anim_speed * game_t.frame_dt;
                if (mini_bubble_spawn_wait <= 0.0f)
                {
                    // Mini waits range from 0 to 0.05, so a mini can appear on almost every
                    // spawning update, but never more than one per update.
                    mini_bubble_spawn_wait = mh.rand_range_f(0.0f, 0.05f);
                    Vector2 mini_bubble_pos = pos;
                    mini_bubble_pos.X += mh.rand_range_f(-spawn_random_offset, spawn_random_offset);
                    mini_bubble_pos.Y += mh.rand_range_f(-spawn_random_offset, spawn_random_offset);
                    if (mini_bubble_pos.Y > level_t.g.get_water_top() + 2)
                    {
                        mini_bubbles.Add(mini_bubble_t.create(sprite_set, mini_bubble_pos));
                    }
                }
            }

            // Dispose runs before RemoveAll. A disposed child keeps its active flag false, so
            // RemoveAll drops exactly the children just disposed.
            for (int i = 0; i < bubbles.Count; i++)
            {
                bubble_t bubble = bubbles[i];
                if (bubble.is_active())
                {
                    bubble.update();
                }
                if (!bubble.is_active())
                {
                    bubble.dispose();
                }
            }
            bubbles.RemoveAll(bubble => !bubble.is_active());

            for (int i = 0; i < mini_bubbles.Count; i++)
            {
                mini_bubble_t mini_bubble = mini_bubbles[i];
                if (mini_bubble.is_active())
                {
                    mini_bubble.update(mini_bubble_alpha_step);
                }
                if (!mini_bubble.is_active())
                {
                    mini_bubble.dispose();
                }
            }
            mini_bubbles.RemoveAll(mini_bubble => !mini_bubble.is_active());

            // Example: after the last set_update_params call the count is 59 at the end of that
            // update. 59 more updates bring it to 0, and from then on the first update that finds
            // both lists empty makes the emitter inactive.
            update_cnt--;
            if (update_cnt <= 0 && bubbles.Count == 0 && mini_bubbles.Count == 0)
            {
                active = false;
            }
        }

        public override void on_hit(coll_t coll, coll_t ocoll) { }
    }

    /// <summary>
    /// One big bubble: it rises 2 units per update while swinging sideways on a sine, and fades by
    /// its own randomised step.
    /// </summary>
    public class bubble_t
    {
        private bool       active;
        private Vector2    pos;
        private sprite_t   spr;
        private float      amp_x;
        private float      time_x;
        private float      alpha;
        private float      alpha_step;

        private static free_list_t<bubble_t> elems = new free_list_t<bubble_t>(256);

        public static bubble_t create(bubble_sprite_set_t sprite_set, Vector2 i_pos, float i_alpha_step)
        {
            bubble_t bubble = elems.alloc();
            bubble.init(sprite_set, i_pos, i_alpha_step);
            return bubble;
        }

        private void init(bubble_sprite_set_t sprite_set, Vector2 i_pos, float i_alpha_step)
        {
            pos = i_pos;
            level_t.g.norm_x(ref pos);
            spr = sprite_t.create(bubble_eff_t.sprite_names[(int)sprite_set, 0],
                                  depth_base_t.bubble, -1, 0, pos_space_t.world, 0);
            spr.set_seq_by_idx(0);
            spr.set_pos(pos);
            amp_x = mh.rand_range_f(3.0f, 6.0f);
            time_x = 0.0f;
            alpha = 1.0f;
            // Example: a step of 0.05 gives each bubble a step between 0.03 and 0.07. A step of 0
            // keeps alpha at 1, so only the end of the sequence or the water top ends the bubble.
            alpha_step = mh.rand_range_f(i_alpha_step * 0.6f, i_alpha_step * 1.4f);
            active = true;
        }

        public void dispose()
        {
            spr.dispose();
            spr = null;
            elems.free(this);
        }

        public void update()
        {
            spr.update();
            // Movement is counted per update and is not scaled by frame_dt; only the fade is.
            // Example: with amp_x 4 and time_x 1.5, the sprite is drawn about 4 units right of
            // pos.X.
            time_x += 0.3f;
            pos.Y -= 2.0f;
            spr.set_pos(pos.X + amp_x * (float)Math.Sin(time_x), pos.Y);
            alpha -= alpha_step * 60.0f * game_t.frame_dt;
            // Tests the drawn sprite's Y, not pos.Y. The alpha is still applied on the update
            // where the bubble turns inactive.
            if (alpha <= 0.0f || spr.is_seq_finished() || spr.get_pos_y() < level_t.g.get_water_top())
            {
                active = false;
            }
            spr.set_alpha(alpha);
        }

        public bool is_active() { return active; }
    }

    public class mini_bubble_t
    {
        private bool       active;
        private Vector2    pos;
        private float      alpha;
        private float      amp_y;
        private float      time_y;
        private float      amp_x;
        private float      time_x;
        private sprite_t   spr;

        private static free_list_t<mini_bubble_t> elems = new free_list_t<mini_bubble_t>(256);

        public static mini_bubble_t create(bubble_sprite_set_t sprite_set, Vector2 i_pos)
        {
            mini_bubble_t mini_bubble = elems.alloc();
            mini_bubble.init(sprite_set, i_pos);
            return mini_bubble;
        }

        private void init(bubble_sprite_set_t sprite_set, Vector2 i_pos)
        {
            pos = i_pos;
            level_t.g.norm_x(ref pos);
            alpha = 1.0f;
            amp_y = mh.rand_range_f(3.0f, 5.0f);
            // Random start phase for the vertical wobble, so minis spawned together do not bob in
            // step.
            time_y = mh.rand_range_f(-4.0f, 4.0f);
            amp_x = mh.rand_range_f(3.0f, 6.0f);
            time_x = 0.0f;
            spr = sprite_t.create(bubble_eff_t.sprite_names[(int)sprite_set, 1],
                                  depth_base_t.bubble, -1, 1, pos_space_t.world, 0);
            spr.set_pos(pos);
            active = true;
        }

        public void dispose()
        {
            spr.dispose();
            spr = null;
            elems.free(this);
        }

        public void update(float alpha_step)
        {
            // Example: with a mini step of 0.05 at 60 frames per second, alpha drops by 0.05 each
            // update and reaches 0 after 20 updates. On that update the mini is marked inactive
            // before it moves or changes alpha. Minis have no water-top test.
            alpha -= alpha_step * 60.0f * game_t.frame_dt;
            if (alpha <= 0.0f)
            {
                active = false;
                return;
            }
            spr.set_alpha(alpha);
            time_x += 0.3f;
            time_y += 0.2f;
            pos.Y -= 1.4f;
            spr.set_pos(pos.X + amp_x * (float)Math.Sin(time_x),
                        pos.Y + amp_y * (float)Math.Sin(time_y));
        }

        public bool is_active() { return active; }
    }
}
