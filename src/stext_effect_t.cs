/*
 * Pooled floating text in world space: create builds a centred stext on a fresh depth group, and
 * update can hold the text, fade its alpha out, then mark the entity inactive. dispose releases
 * the text before returning the object to the pool.
 */
using Sce.PlayStation.Core;

namespace game
{
    public class stext_effect_t : entity_t
    {
        private static free_list_t<stext_effect_t> elems = new free_list_t<stext_effect_t>(128);

        private stext_t stext;
        private bool fade;
        private float fade_wait;
        private float fade_time, fade_time_max;

        public static stext_effect_t create(stext_t.font_id_t font_id, depth_base_t depth_base,
            string text, Vector2 pos)
        {
            stext_effect_t se = elems.alloc();
            se.init(font_id, depth_base, text, pos);
            return se;
        }

        private void init(stext_t.font_id_t font_id, depth_base_t depth_base, string text, Vector2 pos)
        {
            base.init();

            int depth_group = renderable_t.new_depth_group(depth_base);

            // Middle alignment centres the text on pos both horizontally and vertically.
            stext = stext_t.create(font_id, stext_t.alignment_t.middle, depth_base, depth_group, 0,
                                pos_space_t.world, text, pos);
        }

        public override void dispose()
        {
            stext.dispose();
            stext = null;
            elems.free(this);
        }

        public void set_fade(float i_fade_wait, float i_fade_time)
        {
            fade = true;
            fade_wait = i_fade_wait;
            // After fade_wait runs out, fade_time counts down from fade_time_max.
            fade_time_max = fade_time = i_fade_time;
        }

        public override void update()
        {
            if (fade)
            {
                if (fade_wait > 0.0f)
                {
                    fade_wait -= game_t.frame_dt;
                }
                else if (fade_time > 0.0f)
                {
                    // Alpha is the remaining fraction, so fade_time 0.25 of 1.0 gives 0.25. It is
                    // set before the decrement, so the last alpha written is above zero, and
                    // active goes false on the update after fade_time reaches 0.
                    stext.set_alpha(fade_time / fade_time_max);
                    fade_time -= game_t.frame_dt;
                }
                else
                {
                    active = false;
                }
            }
        }

        public override void on_hit(coll_t coll, coll_t ocoll)
        {
        }
    }
}
