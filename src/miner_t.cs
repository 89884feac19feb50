/*
 * A miner that patrols back and forth around its start point near the water bottom until abducted.
 * While abducted, it is moved only through set_capture_pos, and when freed it falls back down.
 * update moves it only while it is walking or falling. Each miner owns a pumpstation_t built at
 * the same x and forwards abduct, free and death events to it.
 */
using System;
using Sce.PlayStation.Core;

namespace game
{
    public class miner_t : entity_t
    {
        /// <summary>
        /// Order must match seq_id_t, and helper_names must match helper_id_t, since enum values
        /// are used as indices.
        /// </summary>
        public static string[] seq_names = new string[]
        {
            "left",
            "right",
            "struggle",
        };

        public enum seq_id_t
        {
            left,
            right,
            struggle,
        }

        private enum state_t
        {
            walking,
            abducted,
            falling,
        }

        private enum helper_id_t
        {
            capture_pos,
        }

        private Vector2 pos;
        private Vector2 start_pos;
        private float lim_x;
        private string[] helper_names = new string[]
        {
            "capture_pos",
        };
        private float vel_x;
        private sprite_t spr;

        private state_t state;

        private pumpstation_t pumpstation;

        public miner_t(float x)
        {
            init();

            pos = new Vector2(x, level_t.g.get_water_bottom() - 10);
            start_pos = pos;

            // Random starting direction. turn() below flips it and sets the real speed, so -1
            // becomes +0.4 heading right.
            vel_x = (mh.rand_range_i(0, 2) == 0) ? -1 : 1;

            spr = sprite_t.create("miner/miner", depth_base_t.miner, -1, 0, pos_space_t.world, 0);
            spr.set_seq_ids(seq_names);
            spr.set_helper_ids(helper_names);
            spr.set_pos(pos);

            state = state_t.walking;
            turn();

            pumpstation = new pumpstation_t(x);
        }

        public override void dispose()
        {
            spr.dispose();
            spr = null;
            pumpstation = null;
        }

        public override void update()
        {
            spr.update();

            if (state == state_t.walking)
            {
                float old_x = pos.X;
                pos.X += vel_x;
                level_t.g.norm_x(ref pos);

                // Turns when this step crosses lim_x in the direction of travel. Both old and new
                // x are checked, so a step that jumps past the limit still triggers the turn.
                if ((vel_x > 0) && (old_x <= lim_x) && (pos.X >= lim_x)) {
                    turn();
                } else if ((vel_x < 0) && (old_x >= lim_x) && (pos.X <= lim_x)) {
                    turn();
                }
            }
            else if (state == state_t.falling)
            {
                // Falls 1 unit per update until reaching start_pos.Y, then walks on in its last
                // direction.
                pos.Y += 1;
                if (pos.Y > start_pos.Y) {
                    pos.Y = start_pos.Y;
                    state = state_t.walking;
                    spr.set_seq_by_id((vel_x < 0) ? ((int)seq_id_t.left) : ((int)seq_id_t.right));
                }
            }

            spr.set_pos(pos);
        }

        private void turn()
        {
            // Reverses direction at a fixed speed of 0.4 and sets the next limit 50 to 90 units
            // from start_pos.X on the new side. Example: starting at 200 and heading left gives a
            // limit of roughly 110 to 150, before norm_x wraps it.
            vel_x = -Math.Sign(vel_x) * 0.4f;
            lim_x = start_pos.X + (Math.Sign(vel_x) * mh.rand_range_f(50, 90));
            level_t.g.norm_x(ref lim_x);
            spr.set_seq_by_id((vel_x < 0) ? ((int)seq_id_t.left) : ((int)seq_id_t.right));
        }

        // Needed to fill in a virtual, but not for miners
        public override void on_hit(coll_t coll, coll_t ocoll)
        {
        }

        public Vector2 get_pos()
        {
            return pos;
        }

        public Vector2 get_capture_pos()
        {
            return spr.get_helper_pos((int)helper_id_t.capture_pos, 0);
        }

        /// <summary>
        /// Places the miner so its capture_pos helper lands on cpos, by subtracting the helper's
        /// offset relative to the sprite.
        /// </summary>
        public void set_capture_pos(Vector2 cpos)
        {
            Vector2 hpos = spr.get_helper_rel_pos((int)helper_id_t.capture_pos, 0);
            pos = cpos - hpos;
        }

        public bool is_abducted()
        {
            return state == state_t.abducted;
        }

        public void set_abducted()
        {
            state = state_t.abducted;
            spr.set_seq_by_id((int)seq_id_t.struggle);
            pumpstation.set_abducted( );
            sound_t.g.play_sfx("miner_yelp", sfx_falloff_t.long_dist_yelp, pos, true);
        }

        /// <summary>
        /// Moves down one unit. If that already passes start_pos.Y, the miner snaps back and walks;
        /// otherwise it starts falling and plays the save sound.
        /// </summary>
        public void set_free()
        {
            pos.Y += 1;
            if (pos.Y > start_pos.Y)
            {
                pos.Y = start_pos.Y;
                state = state_t.walking;
                spr.set_seq_by_id((vel_x < 0) ? ((int)seq_id_t.left) : ((int)seq_id_t.right));
            }
            else
            {
                state = state_t.falling;
                sound_t.g.play_sfx("miner_save", true);
            }

            pumpstation.set_free();
        }

        public void deactivate()
        {
            active = false;
            pumpstation.set_dead();
        }
    }
}
