/*
 * Watches the cheat keys for three fixed key sequences. When one is completed, it toggles
 * unlock-all, toggles player invincibility or makes the level call win. Each sequence has its own
 * progress index, and all three are advanced or reset on the same key press.
 */
using Sce.PlayStation.Core;

namespace game
{
    public class cheat_t
    {
        public static cheat_t g;

        private bool unlock_all;
        private bool player_invincible;

        private const int code_num = 3;
        private int[] code_idxs;
        /// <summary>
        /// Each sequence ends with cheat_num as a terminator, which update checks for after
        /// advancing. The first five keys are the same in all three, so one press can advance every
        /// sequence.
        /// </summary>
        private static input_t.id_t[][] codes = new input_t.id_t[code_num][]
        {
            new input_t.id_t[]
            {
                input_t.id_t.cheat_w,
                input_t.id_t.cheat_e,
                input_t.id_t.cheat_e,
                input_t.id_t.cheat_s,
                input_t.id_t.cheat_a,
                input_t.id_t.cheat_s,
                input_t.id_t.cheat_num
            },
            new input_t.id_t[]
            {
                input_t.id_t.cheat_w,
                input_t.id_t.cheat_e,
                input_t.id_t.cheat_e,
                input_t.id_t.cheat_s,
                input_t.id_t.cheat_a,
                input_t.id_t.cheat_d,
                input_t.id_t.cheat_num
            },
            new input_t.id_t[]
            {
                input_t.id_t.cheat_w,
                input_t.id_t.cheat_e,
                input_t.id_t.cheat_e,
                input_t.id_t.cheat_s,
                input_t.id_t.cheat_a,
                input_t.id_t.cheat_w,
                input_t.id_t.cheat_num
            }

        };

        public cheat_t()
        {
            g = this;
            unlock_all = false;
            player_invincible = false;
            code_idxs = new int[code_num];
            for (int i = 0; i < code_num; i++)
            {
                code_idxs[i] = 0;
            }
        }

        public void update()
        {
            // Counting stops at two. A frame with no cheat key, or with two or more, leaves every
            // index unchanged.
            int pressed_cnt = 0;
            input_t.id_t pressed_code = input_t.id_t.cheat_num;
            for (input_t.id_t code = input_t.id_t.cheat_w; code < input_t.id_t.cheat_num; code++)
            {
                if (input_t.g.is_pressed(code))
                {
                    pressed_cnt++;
                    pressed_code = code;
                    if (pressed_cnt > 1)
                    {
                        break;
                    }
                }    
            }
            if (pressed_cnt != 1)
            {
                return;
            }
            for (int i = 0; i < code_num; i++)
            {
                // A wrong key sets that index back to 0 without testing the key as a new first
                // key. Example: after w, e, e, s, a, pressing d resets sequence 0 (which expects
                // s), while sequence 1 completes and invincibility flips.
                if (codes[i][code_idxs[i]] == pressed_code)
                {
                    code_idxs[i]++;
                    if (codes[i][code_idxs[i]] == input_t.id_t.cheat_num)
                    {
                        // The index is reset before acting, so the same sequence can be entered
                        // again right away; sequence 2 calls win on every completion.
                        code_idxs[i] = 0;
                        if (i == 0)
                        {
                            unlock_all = !unlock_all;
                        }
                        else
                        if (i == 1)
                        {
                            player_invincible = !player_invincible;
                        }
                        else
                        if (i == 2)
                        {
                            level_t.g.win();
                        }
                    }
                }
                else
                {
                    code_idxs[i] = 0;
                }
            }
        }

        public bool get_unlock_all() { return unlock_all; }

        public bool get_player_invincible() { return player_invincible; }
    }
}
