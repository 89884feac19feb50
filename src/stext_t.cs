/*
 * Draws short strings with digit-font sprites, one pooled sprite per character. Static font tables
 * are built once by creating and disposing a sample sprite of each font to learn its frame size,
 * and they map each character code to a frame index. set_text rebuilds the sprite array and
 * set_pos lays the characters side by side from an aligned start point. init must set the font and
 * alignment before set_text runs.
 */
using Sce.PlayStation.Core;

namespace game
{
    public class stext_t
    {
        public enum font_id_t                           { big_gold, small_green, small_red, small_white, small_orange, chain_white, medium_white }
        public enum alignment_t                         { middle = 0, left = 1, right = 2, top = 4, bottom = 8, top_left = 5, top_right = 6 }

        class font_data_t
        {
            public string spr_name;
            public int char_width, char_height;
            public int[] char_to_frm_idx;

            public font_data_t(string i_spr_name, string chars)
            {
                spr_name = i_spr_name;
                // The sample sprite only supplies frame_width and frame_height; every glyph in a
                // font shares that size.
                sprite_t spr = sprite_t.create(spr_name, depth_base_t.hud, 0, 0, pos_space_t.screen, 0);
                char_width = spr.get_frame_width();
                char_height = spr.get_frame_height();
                spr.dispose();

                // Indexed by character code; characters absent from chars map to 0, the first
                // glyph. In "0123456789:x/", ':' maps to 10 and '/' to 12.
                char_to_frm_idx = new int[256];
                for (int i = 0; i < chars.Length; ++i)
                    char_to_frm_idx[chars[i]] = i;
            }
        }

        // --

        private static free_list_t<stext_t> elems = new free_list_t<stext_t>(128);

        /// <summary>
        /// Order must match font_id_t, because init indexes this array with the enum value. It is
        /// built in the static initializer, so every font sprite must already be loaded in sprite_t
        /// before stext_t is first used.
        /// </summary>
        private static font_data_t[] fonts_data =
        {
            new font_data_t("fonts/digits_big_gold", "0123456789:x/"),
            new font_data_t("fonts/small_green_digits", "0123456789:+/"),
            new font_data_t("fonts/small_red_digits", "0123456789:-/"),
            new font_data_t("fonts/small_white_digits", "0123456789:+/"),
            new font_data_t("fonts/small_orange_digits", "0123456789:-/"),
            new font_data_t("fonts/chain_white", "0123456789:+/"),
            new font_data_t("fonts/medium_white_digits", "0123456789:+/")
        };

        private font_data_t font_data;
        private alignment_t alignment;
        private depth_base_t depth_base;
        private int depth_group, depth_item;
        private pos_space_t pos_space;
        private string text;
        private sprite_t[] sprs;
        private Vector2 pos;

        public static stext_t create(font_id_t font_id, alignment_t i_alignment,
                                     depth_base_t i_depth_base, int i_depth_group, int i_depth_item,
                                     pos_space_t i_pos_space, string i_text, Vector2 i_pos)
        {
            stext_t stext = elems.alloc();
            stext.init(font_id, i_alignment, i_depth_base, i_depth_group,
                       i_depth_item, i_pos_space, i_text, i_pos);
            return stext;
        }

        private void init(font_id_t font_id, alignment_t i_alignment,
                          depth_base_t i_depth_base, int i_depth_group, int i_depth_item,
                          pos_space_t i_pos_space, string i_text, Vector2 i_pos)
        {
            font_data = fonts_data[(int)font_id];
            alignment = i_alignment;
            depth_base = i_depth_base;
            depth_group = i_depth_group;
            depth_item = i_depth_item;
            pos_space = i_pos_space;
            // Reset to "" so the equality check in set_text only skips the incoming text when that
            // text is empty too.
            text = "";
            pos = i_pos;
            set_text(i_text);
        }

        public void dispose()
        {
            if (sprs != null)
            {
                foreach (sprite_t spr in sprs)
                    spr.dispose();
                sprs = null;
            }
            elems.free(this);
        }

        public void set_text(string i_text)
        {
            if (text == i_text)
                return;

            text = i_text;

            // clear old text
            if (sprs != null)
            {
                foreach (sprite_t spr in sprs)
                    spr.dispose();
                sprs = null;
            }

            if (text.Length == 0)
                return;

            // create new text
			sprs = new sprite_t[text.Length];
			for (int i = 0; i < text.Length; ++i)
			{
				sprs[i] = sprite_t.create(font_data.spr_name,
					depth_base, depth_group, depth_item, pos_space, 0);
				// The glyph index becomes the sprite's seq_time, which selects from its first
				// sequence, so that sequence must list the glyph frames in the same order as
				// chars.
				sprs[i].set_frame_idx(font_data.char_to_frm_idx[text[i]]);
			}

            // Places the new sprites at the stored pos.
            set_pos(pos);
        }

        public void set_pos(Vector2 i_pos)
        {
            pos = i_pos;

            // get starting sprite position
            float x = pos.X;
            float y = pos.Y;

            // align horizontally
            if ((alignment & alignment_t.left) == 0)
            {
                // Without left, right shifts by the full text width and neither flag centres: 5
                // chars of width 20 move x by 100 when right-aligned or by 50 when centred.
                // Integer division rounds down, so 3 chars of width 15 centre by 22.
                if ((alignment & alignment_t.right) != 0)
					x -= text.Length * font_data.char_width;
                else
					x -= text.Length * font_data.char_width / 2;
            }

            // align vertically
            if ((alignment & alignment_t.top) == 0)
            {
                // Same for vertical: bottom shifts y by one character height, middle by half of
                // it, and top leaves y unchanged.
                if ((alignment & alignment_t.bottom) != 0)
                    y -= font_data.char_height;
                else
                    y -= font_data.char_height / 2;
            }

            // update sprite positions
            foreach (sprite_t spr in sprs)
            {
                // Each character advances by char_width, with no extra spacing.
                spr.set_pos(x, y);
                x += font_data.char_width;
            }
        }

        public void set_alpha(float alpha)
        {
            // Applies the same alpha to every glyph sprite.
            foreach (sprite_t spr in sprs)
                spr.set_alpha(alpha);
        }
    }
}
