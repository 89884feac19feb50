/*
 * Loads packed sprite groups into a shared table keyed by sprite name, then animates pooled sprite
 * instances and batches them for drawing. load_data reads each group entry into one atlas texture
 * plus per-sprite frame, sequence and helper tables, and unload_data disposes groups by range.
 * Each instance points at its shared data_t, advances seq_time in update and picks a frame from
 * it. A drawing pass needs a fixed order: render_begin resets the batch, need_render caches the
 * frame and draw position, render appends six vertices per sprite and flushes when the atlas
 * changes or the buffer fills, and render_flush draws what remains.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Environment;

namespace game
{
    public class sprite_t : renderable_t
    {
        /// <summary>
        /// One atlas rectangle: its pixel size, the offset applied against the sprite origin when
        /// placing the quad, and the UV corners u0,v0 to u1,v1 written to the quad's corners.
        /// </summary>
        public class frame_t
        {
            public int width;
            public int height;
            public int offs_x;
            public int offs_y;
            public float u0, v0;
            public float u1, v1;
        }

        /// <summary>
        /// frames holds references into data_t.frames and a slot may be null; frame_rate is scaled
        /// by anim_speed and game_t.frame_dt in update.
        /// </summary>
        public class seq_t
        {
            public string name;
            public bool looped;
            public float frame_rate;
            public frame_t[] frames;
        }

        public enum helper_shape_t                      { tag, pos, circle }
        public enum helper_level_t                      { sprite, seq, frame }

        /// <summary>
        /// Value of one helper for one sequence and frame: whether it is active, its offset from
        /// the sprite position, and a radius.
        /// </summary>
        public class helper_param_t
        {
            public bool active;
            public Vector2 pos;
            public float radius;
        }

        public class helper_group_t
        {
            public string name;
            public helper_level_t level;
            public helper_t[] helpers;
        }

        /// <summary>
        /// hparams is indexed [sequence][frame]; which indices are actually read depends on level,
        /// as chosen in get_helper_param.
        /// </summary>
        public class helper_t
        {
            public helper_level_t level;
            public helper_shape_t shape;
            public helper_param_t[][] hparams;
        }

        public class atlas_t
        {
            public int tex_width;
            public int tex_height;
            public Texture2D tex;

            /// <summary>
            /// Reads width and height, then RGBA pixel data (4 bytes per pixel) in bands of at most
            /// 16 rows, each uploaded at its own row offset. For a 40-row texture the bands are 16,
            /// 16 and 8 rows.
            /// </summary>
            public atlas_t(BinaryReader br)
            {
                tex_width = br.ReadInt32();
                tex_height = br.ReadInt32();

                tex = new Texture2D(tex_width, tex_height, false, PixelFormat.Rgba);
                tex.SetFilter(TextureFilterMode.Linear);

                int pixels_to_copy;
                for (int line_start = 0; line_start < tex_height; line_start += pixels_to_copy)
                {
                    pixels_to_copy = Math.Min(16, tex_height - line_start);
                    byte[] pixels = br.ReadBytes(tex_width * 4 * pixels_to_copy);
                    tex.SetPixels(0, pixels, 0, line_start, tex_width, pixels_to_copy);
                }
            }

            public void dispose()
            {
                if (tex != null)
                {
                    tex.Dispose();
                    tex = null;
                }
            }
        }

        public class data_t
        {
            public int group;
            public atlas_t atlas;
            public int frame_width;
            public int frame_height;
            public Vector2 origin;
            public seq_t[] seqs;
            public int[] seq_id_to_idx;
            public helper_group_t[] helper_groups;
            public int[] helper_id_to_idx;
            public frame_t[] frames;

            /// <summary>
            /// Reads one sprite's record in stream order: frame size, origin, the frame table,
            /// sequences whose entries index that frame table, then helper groups. Every field is
            /// read positionally, so the order of these reads must match the data exactly.
            /// </summary>
            public data_t(int i_group, atlas_t i_atlas, BinaryReader br)
            {
                group = i_group;
                atlas = i_atlas;
                frame_width = br.ReadInt32();
                frame_height = br.ReadInt32();
                origin.X = br.ReadSingle();
                origin.Y = br.ReadSingle();
                int num_frames = br.ReadInt32();
                frames = new frame_t[num_frames];
                for (int i = 0; i < num_frames; i++)
                {
                    frames[i] = new frame_t();
                    frame_t f = frames[i];
                    f.width = br.ReadInt32();
                    f.height = br.ReadInt32();
                    f.offs_x = br.ReadInt32();
                    f.offs_y = br.ReadInt32();
                    f.u0 = br.ReadSingle();
                    f.v0 = br.ReadSingle();
                    f.u1 = br.ReadSingle();
                    f.v1 = br.ReadSingle();
                }

                int num_seqs = br.ReadInt32();
                seqs = new seq_t[num_seqs];
                for (int i = 0; i < num_seqs; i++)
                {
                    seq_t seq = seqs[i] = new seq_t();
                    seq.name = br.ReadString();
                    seq.looped = br.ReadBoolean();
                    seq.frame_rate = br.ReadSingle();
                    int num_seq_frames = br.ReadInt32();
                    seq.frames = new frame_t[num_seq_frames];
                    for (int j = 0; j < num_seq_frames; j++)
                    {
                        int frame_idx = br.ReadInt32();
                        // A negative index leaves the slot null, and need_render refuses to draw a
                        // null frame.
                        if (frame_idx >= 0)
                            seq.frames[j] = frames[frame_idx];
                        // else this is a helper frame
                    }
                }

                int num_helper_groups = br.ReadInt32();
                // helper_groups stays null when the count is zero.
                if (num_helper_groups > 0)
                {
                    helper_groups = new helper_group_t[num_helper_groups];
                    for (int i = 0; i < num_helper_groups; ++i)
                    {
                        helper_group_t hg = helper_groups[i] = new helper_group_t();
                        hg.name = br.ReadString();
                        hg.level = (helper_level_t)br.ReadInt32();
                        int num_helpers = br.ReadInt32();
                        hg.helpers = new helper_t[num_helpers];
                        for (int j = 0; j < num_helpers; ++j)
                        {
                            helper_t h = hg.helpers[j] = new helper_t();
                            // Each helper copies its group's level, which get_helper_param later
                            // uses to choose indices into hparams.
                            h.level = hg.level;
                            h.shape = (helper_shape_t)br.ReadInt32();
                            int num_param_seqs = br.ReadInt32();
                            h.hparams = new helper_param_t[num_param_seqs][];
                            for (int k = 0; k < num_param_seqs; ++k)
                            {
                                int num_param_frames = br.ReadInt32();
                                h.hparams[k] = new helper_param_t[num_param_frames];
                                for (int l = 0; l < num_param_frames; ++l)
                                {
                                    helper_param_t hp = h.hparams[k][l] = new helper_param_t();
                                    hp.active = br.ReadBoolean();
                                    hp.pos.X = br.ReadSingle();
                                    hp.pos.Y = br.ReadSingle();
                                    hp.radius = br.ReadSingle();
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// All data_t built from one group entry share the same atlas, so this runs once per
            /// sprite of the group; the null check in atlas_t.dispose turns the repeated calls into
            /// no-ops.
            /// </summary>
            public void dispose()
            {
                atlas.dispose();
                atlas = null;
            }
        }

        /// <summary>
        /// Keyed by sprite name; a later load that reads the same name replaces the earlier entry.
        /// </summary>
        private static Dictionary<string, data_t> sprite_data = new Dictionary<string, data_t>();

        /// <summary>
        /// Batch capacity: 256 quads of 6 vertices gives 1536 vertices, and render_verts holds 8
        /// floats per vertex (x, y, r, g, b, a, u, v), matching the Float2, Float4, Float2 buffer
        /// format.
        /// </summary>
        private const int render_sprite_max = 256;
        private const int render_vertex_max = render_sprite_max * 6;

		/// <summary>
		/// Batch state shared by all sprites: the atlas bound to the queued vertices and how many
		/// vertices are queued.
		/// </summary>
		private static atlas_t	render_atlas = null;
        private static float[]  render_verts = new float[render_vertex_max * 8];
		private static int      vertex_num = 0;
        private static VertexBuffer render_vb =
            new VertexBuffer(render_vertex_max,
                             VertexFormat.Float2, VertexFormat.Float4, VertexFormat.Float2);

        private data_t data;
        /// <summary>
        /// seq_id is the caller's id mapped through data.seq_id_to_idx, while seq_idx indexes
        /// data.seqs directly; init sets seq_id to -1 so the first set_new_seq_by_id call always
        /// switches.
        /// </summary>
        private int seq_id, seq_idx;
		private seq_t seq;
        private float anim_speed;
        private bool anim_reversed;

		/// <summary>
		/// seq_time counts frames as a float; its integer part selects the frame in seq.frames and,
		/// for frame-level helpers, the helper entry.
		/// </summary>
		private float seq_time;
        private bool seq_finished;

		private frame_t render_frame;
		private Vector2 render_pos;

        /// <summary>
        /// Scans every .grp entry, reads a three-character header and a version byte, then keeps
        /// only groups in the inclusive range group_start to group_end. All sprites read from one
        /// entry share the single atlas that follows the group number.
        /// </summary>
        public static void load_data(int group_start, int group_end)
        {
            dat_entry_t[] entries = dat_file_t.g.get_entries();
            foreach (dat_entry_t entry in entries)
            {
                if (Path.GetExtension(entry.name) != ".grp")
                    continue;

                Stream stream = dat_file_t.g.get_stream_at(entry.name);
                BinaryReader br = new BinaryReader(stream);
                string header = br.ReadChar().ToString() + br.ReadChar() + br.ReadChar(); // GRP header
                br.ReadByte(); // version
                int group = br.ReadInt32();
                // For a range of 1 to 3, entries of group 0 or 4 are skipped right after their
                // group number is read.
                if (group < group_start || group > group_end)
                    continue;

                atlas_t atlas = new atlas_t(br);

                int num_sprites = br.ReadInt32();
                for (int i = 0; i < num_sprites; i++)
                {
                    string name = br.ReadString();
                    sprite_data[name] = new data_t(group, atlas, br);
                }
            }
        }

        /// <summary>
        /// Builds a new dictionary of the surviving entries instead of removing inside the foreach,
        /// because changing a Dictionary while enumerating it throws.
        /// </summary>
        public static void unload_data(int group_start, int group_end)
        {
            Dictionary<string, data_t> temp = new Dictionary<string, data_t>();

            foreach (KeyValuePair<string, data_t> pair in sprite_data)
            {
                data_t data = pair.Value;
                if (data.group >= group_start && data.group <= group_end)
                    data.dispose();
                else
                    temp[pair.Key] = pair.Value;
            }

            sprite_data = temp;
        }

        /// <summary>
        /// Linear scan; true as soon as any loaded sprite belongs to the group.
        /// </summary>
        public static bool is_data_loaded(int group)
        {
            foreach (KeyValuePair<string, data_t> pair in sprite_data)
            {
                data_t data = pair.Value;
                if (data.group == group)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Uploads three zeroed vertices, then issues one draw per loaded sprite with that sprite's
        /// atlas bound, using the colored_textured shader. It leaves vertex_num at 3, so
        /// render_begin must run before the next batch, since render only claims an atlas when
        /// vertex_num is 0.
        /// </summary>
        public static void render_atlases()
        {
			vertex_num = 3; // FullScreenTriangle
			
			// clear
            for (int i = 0; i < vertex_num * 8; i++)
            {
                render_verts[i] = 0.0f;
            }
            render_vb.SetVertices(render_verts, 0, 0, vertex_num);

            renderer_t.g.set_shader_program(shader_program_id_t.colored_textured);
            GraphicsContext gr = renderer_t.g.get_graphics();

            foreach (data_t data in sprite_data.Values)
            {
				gr.SetTexture(0, data.atlas.tex);
				gr.SetVertexBuffer(0, render_vb);
				gr.DrawArrays(DrawMode.Triangles, 0, vertex_num);
            }
        }

        // -- Instance --

        private static free_list_t<sprite_t> elems = new free_list_t<sprite_t>(4096);

        /// <summary>
        /// Takes an instance from the 4096-slot pool and initialises it; the name must already be
        /// loaded, because init indexes sprite_data directly and a missing key throws
        /// KeyNotFoundException.
        /// </summary>
        public static sprite_t create(
            string file_name, depth_base_t depth_base, int depth_group, int depth_item,
            pos_space_t pos_space, int mod_width)
        {
            sprite_t spr = elems.alloc();
            spr.init(file_name, depth_base, depth_group, depth_item, pos_space, mod_width);
            return spr;
        }

        private void init(string file_name, depth_base_t depth_base,
            int depth_group, int depth_item, pos_space_t pos_space, int mod_width)
        {
            base.init(depth_base, depth_group, depth_item, pos_space, mod_width);

            data = sprite_data[file_name];

            seq_id = -1;
            seq_idx = 0;
            // Starts on the first sequence, so data.seqs must not be empty.
            seq = data.seqs[0];
            anim_speed = 1.0f;
            anim_reversed = false;
            seq_time = 0.0f;
            seq_finished = false;
        }

        /// <summary>
        /// Runs the base cleanup before handing the instance back to the pool.
        /// </summary>
        public override void dispose()
        {
            base.dispose();
			elems.free(this);
        }

        // -- Frame --

        public int get_frame_width()
        {
            return data.frame_width;
        }

        public int get_frame_height()
        {
            return data.frame_height;
        }

        private Vector2 get_origin()
        {
            return data.origin;
        }

        public int get_seq_id()
        {
            return seq_id;
        }

        public int get_seq_idx()
        {
            return seq_idx;
        }

        public bool is_seq_finished()
        {
            return seq_finished;
        }

        /// <summary>
        /// Writes the float frame position directly, so the value must be below seq.frames.Length;
        /// the next update advances from it.
        /// </summary>
        public void set_frame_idx(int frame_idx)
        {
            this.seq_time = frame_idx;
        }

        public void set_random_frame_idx()
        {
            this.seq_time = mh.rand_range_f(0, seq.frames.Length - 1);
        }

        public void set_anim_speed(float i_anim_speed)
        {
            anim_speed = i_anim_speed;
        }

        public void set_anim_reversed(bool i_anim_reversed)
        {
            anim_reversed = i_anim_reversed;
        }

        /// <summary>
        /// Fraction of the sequence played: seq_time 2.5 in a 10-frame sequence gives 0.25.
        /// </summary>
        public float get_frame_percentage()
        {
            return seq_time / seq.frames.Length;
        }

        public uint get_frame_idx()
        {
            return (uint)seq_time;
        }

        // -- Sequence --

        public void set_seq_ids(string[] seq_names)
        {
            // The id-to-index table is built once per data_t and shared by every sprite with that
            // name, so the first caller's name list wins and later calls return here. Names not
            // found map to -1; for example names {"idle","run"} against seqs [run, idle] give [1,
            // 0].
            if (data.seq_id_to_idx != null)
                return;

            data.seq_id_to_idx = new int[seq_names.Length];

            for (int i = 0; i < seq_names.Length; ++i)
            {
                int j = 0;
                for (; j < data.seqs.Length; ++j)
                {
                    if (seq_names[i] == data.seqs[j].name)
                        break;
                }
                if (j == data.seqs.Length)
                    j = -1;
                data.seq_id_to_idx[i] = j;
            }
        }

        /// <summary>
        /// Only usable after set_seq_ids has built the table for this sprite's data.
        /// </summary>
        public bool is_seq_id_valid(int i_seq_id)
        {
            return data.seq_id_to_idx[i_seq_id] > -1;
        }

        public void set_new_seq_by_id(int i_seq_id)
        {
            // The set_new and tween_new variants act only on a change, so calling them every frame
            // with the same value keeps the animation running instead of restarting it.
            if (seq_id != i_seq_id)
                set_seq_by_id(i_seq_id);
        }

        public void set_new_seq_by_idx(int i_seq_idx)
        {
            if (seq_idx != i_seq_idx)
                set_seq_by_idx(i_seq_idx);
        }

        /// <summary>
        /// Ids should pass is_seq_id_valid first, since an unmatched id maps to -1, which is not a
        /// valid index into data.seqs.
        /// </summary>
        public void set_seq_by_id(int i_seq_id)
        {
            this.seq_id = i_seq_id;
            this.seq_idx = data.seq_id_to_idx[this.seq_id];

            this.set_seq_by_idx(this.seq_idx);
        }

        public void set_seq_by_idx(int i_seq_idx)
        {
            this.tween_seq_by_idx(i_seq_idx);
            // Unlike the tween calls, this resets seq_time to 0 so the new sequence starts from
            // its first frame.
            this.seq_time = 0.0f;
        }

        public void tween_new_seq_by_id(int i_seq_id)
        {
            if (seq_id != i_seq_id)
                tween_seq_by_id(i_seq_id);
        }

        public void tween_seq_by_id(int i_seq_id)
        {
            this.seq_id = i_seq_id;
            this.seq_idx = data.seq_id_to_idx[this.seq_id];

            this.tween_seq_by_idx(this.seq_idx);
        }

        /// <summary>
        /// Switches sequence but keeps seq_time, so playback continues at the same position:
        /// seq_time 3.4 stays 3.4 and frame 3 of the new sequence shows, which must therefore
        /// exist.
        /// </summary>
        public void tween_seq_by_idx(int i_seq_idx)
        {
            this.seq_idx = i_seq_idx;
            this.seq = data.seqs[this.seq_idx];
            // Clears the finished flag so an end reached in the previous sequence is not reported
            // for the new one.
            this.seq_finished = false;
        }

        // -- Helpers --

        public void set_helper_ids(string[] helper_group_names)
        {
            // Same once-per-data_t mapping as set_seq_ids, over helper group names; it reads
            // data.helper_groups.Length, so the sprite needs at least one helper group.
            if (data.helper_id_to_idx != null)
                return;

            data.helper_id_to_idx = new int[helper_group_names.Length];

            for (int i = 0; i < helper_group_names.Length; ++i)
            {
                int j = 0;
                for (; j < data.helper_groups.Length; ++j)
                {
                    if (helper_group_names[i] == data.helper_groups[j].name)
                        break;
                }
                if (j == data.helper_groups.Length)
                    j = -1;
                data.helper_id_to_idx[i] = j;
            }
        }

        /// <summary>
        /// Linear search by name; returns null when no group matches.
        /// </summary>
        public helper_group_t get_helper_group(string helper_group_name)
        {
            foreach (helper_group_t hg in data.helper_groups)
            {
                if (hg.name == helper_group_name)
                    return hg;
            }

            return null;
        }

        public bool is_helper_active(int helper_group_id, int helper_idx)
        {
            // Resolves the entry for the current sequence and frame, so the result changes as the
            // animation runs.
            helper_param_t par = get_helper_param(helper_group_id, helper_idx);
            return par.active;
        }

        public Vector2 get_helper_pos(int helper_group_id, int helper_idx)
        {
            // World position is the flipped or rotated offset plus the sprite's pos.
            Vector2 pos = get_helper_rel_pos(helper_group_id, helper_idx);
            pos += this.pos;
            return pos;
        }

        public Vector2 get_helper_pos(helper_t hdata)
        {
            Vector2 pos = get_helper_rel_pos(hdata);
            pos += this.pos;
            return pos;
        }

        public Vector2 get_helper_pos(helper_param_t hparam)
        {
            Vector2 pos = get_helper_rel_pos(hparam);
            pos += this.pos;
            return pos;
        }

        public float get_helper_radius(int helper_group_id, int helper_idx)
        {
            helper_param_t par = get_helper_param(helper_group_id, helper_idx);
            return par.radius;
        }

        public float get_helper_radius(helper_t hdata)
        {
            helper_param_t par = get_helper_param(hdata);
            return par.radius;
        }

        public Vector2 get_helper_rel_pos(int helper_group_id, int helper_idx)
        {
            helper_param_t par = get_helper_param(helper_group_id, helper_idx);
            return get_helper_rel_pos(par);
        }

        public Vector2 get_helper_rel_pos(helper_t hdata)
        {
            helper_param_t par = get_helper_param(hdata);
            return get_helper_rel_pos(par);
        }

        /// <summary>
        /// A horizontal flip only mirrors X and skips rotation entirely; otherwise the offset is
        /// rotated by rot radians, so offset (10, 0) with rot of pi/2 becomes (0, 10).
        /// </summary>
        public Vector2 get_helper_rel_pos(helper_param_t hparam)
        {
            Vector2 pos = hparam.pos;
            if (h_flip)
            {
                pos.X = -pos.X;
            }
            else if (rot != 0.0f)
            {
                float sin = (float)Math.Sin(rot);
                float cos = (float)Math.Cos(rot);
                // Both lines read hparam.pos rather than pos, so the new X does not feed into the
                // Y calculation.
                pos.X = cos * hparam.pos.X - sin * hparam.pos.Y;
                pos.Y = sin * hparam.pos.X + cos * hparam.pos.Y;
            }
            return pos;
        }

        public helper_param_t get_helper_param(int helper_group_id, int helper_idx)
        {
            // Lookup chain: the caller's group id goes through helper_id_to_idx to helper_groups,
            // then helpers[helper_idx]; set_helper_ids must have run first.
            int hg_idx = data.helper_id_to_idx[helper_group_id];
            helper_group_t helper_group = data.helper_groups[hg_idx];
            helper_t helper = helper_group.helpers[helper_idx];
            return get_helper_param(helper);
        }

        public helper_param_t get_helper_param(helper_t hdata)
        {
            // Index choice by level: sprite reads [0][0], seq reads [seq_idx][0], frame reads
            // [seq_idx][(int)seq_time]. A frame-level helper at seq_idx 2 and seq_time 4.7 reads
            // hparams[2][4].
            int h_seq_idx = 0;
            if (hdata.level != helper_level_t.sprite)
                h_seq_idx = seq_idx;

            int h_frame_idx = 0;
            if (hdata.level == helper_level_t.frame)
                h_frame_idx = (int)seq_time;

            return hdata.hparams[h_seq_idx][h_frame_idx];
        }

        public helper_param_t try_get_seq_frame_helper_param(helper_t helper, int seq_idx, int frame_idx)
        {
            // Reads any sequence and frame pair and returns null when either index is past the end
            // of its array.
            if (seq_idx >= helper.hparams.Length || frame_idx >= helper.hparams[seq_idx].Length)
                return null;

            return helper.hparams[seq_idx][frame_idx];
        }

        // --

        public void update()
        {
            // seq_finished is true only on the update where an end is crossed, so callers must
            // check it every frame to see it.
            seq_finished = false;

            if (anim_reversed == false)
            {
                // The step is frame_rate times anim_speed times frame_dt: with 10, 2 and 0.05,
                // seq_time grows by one frame per update.
                seq_time += seq.frame_rate * anim_speed * game_t.frame_dt;
                // A looped sequence wraps by subtracting the length and keeps the overshoot, while
                // a non-looped one clamps just below the end. For 8 frames, 8.3 wraps to 0.3, or
                // clamps to 7.9667, whose integer part still selects frame 7.
                if (seq_time >= seq.frames.Length)
                {
                    seq_finished = true;
                    if (seq.looped == true)
                        seq_time -= seq.frames.Length;
                    else
                        seq_time = seq.frames.Length - 0.033333335f;
                }
            }
            else
            {
                seq_time -= seq.frame_rate * anim_speed * game_t.frame_dt;
                // The end test allows a small negative seq_time, because values down to -0.0333
                // still truncate to frame 0 when cast to int. Looping adds the length, so -0.5 in
                // an 8-frame sequence becomes 7.5.
                if (seq_time <= -0.033333335f)
                {
                    seq_finished = true;
                    if (seq.looped == true)
                        seq_time += seq.frames.Length;
                    else
                        seq_time = 0;
                }
            }
        }

        public override bool need_render()
        {
			// Also caches render_frame and render_pos, which render reads, so it must run for a
			// sprite before that sprite's render.
			if (!visible)
				return false;
			
            int frame_idx = (int)seq_time;
            // A null frame, a helper slot in the data, is never drawn.
            render_frame = seq.frames[frame_idx];
			
            if (render_frame == null)
                return false;

			render_pos = calc_draw_pos();

			// Horizontal culling only: computes the frame's X extent, mirrored around render_pos
			// when flipped. With render_pos.X 100, origin.X 16, offs_x 0 and width 24, the extent
			// is 84 to 108 unflipped; flipped, x_min first becomes 116 and the pair is reordered
			// to 92 to 116.
			float hfs = h_flip ? -1.0f : 1.0f;
			float x_min = render_pos.X + (-data.origin.X + render_frame.offs_x) * hfs;
			float x_max;
			if(!h_flip)
				x_max = x_min + render_frame.width;
			else
			{
				x_max = x_min;
				x_min = x_max - render_frame.width;
			}

			// Rejects frames lying entirely outside X from -1 to 1281; the extent uses the
			// unscaled, unrotated frame width.
			if (x_min > 1281.0f || x_max < -1)
            	return false;

            return true;
        }

        public override void render()
        {
			// The first sprite of a batch claims the atlas.
			if(vertex_num == 0)
				render_atlas = data.atlas;
			
			// A different atlas or a full buffer flushes the queued quads first; since each sprite
			// adds 6 vertices starting from 0, vertex_num lands exactly on 1536 when the buffer is
			// full.
			if(render_atlas != data.atlas || vertex_num == render_vertex_max)
			{
				render_flush();
				render_atlas = data.atlas;
			}
			
	        // The local matrix shifts the frame by its offset minus the sprite origin, rotation
	        // and scale or flip are multiplied onto it, and world_mat moves the result to
	        // render_pos.
	        Matrix4 local_mat = Matrix4.Identity;
            local_mat.M41 = -(data.origin.X - render_frame.offs_x);
            local_mat.M42 = -(data.origin.Y - render_frame.offs_y);
	
	        if (rot != 0.0f)
	        {
				Matrix4 rot_mat = Matrix4.RotationZ(rot);
				local_mat = rot_mat * local_mat;
			}
	
	        if (h_flip || scale.X != 1 || scale.Y != 1)
	        {
				Matrix4 scale_mat = Matrix4.Identity;
				if (h_flip)
		        	scale_mat.M11 = -1.0f;
				// Flip sets -1 first and scale.X then multiplies it, so the two combine: scale.X 2
				// with h_flip gives -2.
				scale_mat.M11 = scale_mat.M11 * scale.X;
				scale_mat.M22 = scale.Y;
				local_mat = scale_mat * local_mat;
            }
	
	        Matrix4 world_mat = Matrix4.Identity;
	        world_mat.M41 = render_pos.X;
	        world_mat.M42 = render_pos.Y;
	
	        Matrix4 local_to_world = world_mat * local_mat;

            // The four frame corners in pixels, (0,0), (w,0), (w,h) and (0,h), each mapped through
            // the combined matrix.
            Vector2 p0 = local_to_world.TransformPoint(new Vector2(0.0f, 0.0f));
			Vector2 p1 = local_to_world.TransformPoint(new Vector2(render_frame.width, 0.0f));
			Vector2 p2 = local_to_world.TransformPoint(new Vector2(render_frame.width, render_frame.height));
			Vector2 p3 = local_to_world.TransformPoint(new Vector2(0.0f, render_frame.height));

			// Premultiplies RGB by alpha: (1, 0.5, 0, 0.5) becomes (0.5, 0.25, 0, 0.5).
			Vector4 c = color;
	        c.R *= c.A;
	        c.G *= c.A;
	        c.B *= c.A;

			float u0 = render_frame.u0;
	        float u1 = render_frame.u1;
	        float v0 = render_frame.v0;
	        float v1 = render_frame.v1;
			
			// Writes two triangles, p0-p1-p3 and p1-p3-p2, each vertex as x, y, r, g, b, a, u, v,
			// with u0,v0 at p0 and u1,v1 at p2.
			int idx = vertex_num * 8;
            render_verts[idx++] = p0.X;
			render_verts[idx++] = p0.Y;
			render_verts[idx++] = c.R;
			render_verts[idx++] = c.G;
			render_verts[idx++] = c.B;
			render_verts[idx++] = c.A;
			render_verts[idx++] = u0;
			render_verts[idx++] = v0;
			
            render_verts[idx++] = p1.X;
			render_verts[idx++] = p1.Y;
			render_verts[idx++] = c.R;
			render_verts[idx++] = c.G;
			render_verts[idx++] = c.B;
			render_verts[idx++] = c.A;
			render_verts[idx++] = u1;
			render_verts[idx++] = v0;
			
            render_verts[idx++] = p3.X;
			render_verts[idx++] = p3.Y;
			render_verts[idx++] = c.R;
			render_verts[idx++] = c.G;
			render_verts[idx++] = c.B;
			render_verts[idx++] = c.A;
			render_verts[idx++] = u0;
			render_verts[idx++] = v1;
			
            render_verts[idx++] = p1.X;
			render_verts[idx++] = p1.Y;
			render_verts[idx++] = c.R;
			render_verts[idx++] = c.G;
			render_verts[idx++] = c.B;
			render_verts[idx++] = c.A;
			render_verts[idx++] = u1;
			render_verts[idx++] = v0;
			
            render_verts[idx++] = p3.X;
			render_verts[idx++] = p3.Y;
			render_verts[idx++] = c.R;
			render_verts[idx++] = c.G;
			render_verts[idx++] = c.B;
			render_verts[idx++] = c.A;
			render_verts[idx++] = u0;
			render_verts[idx++] = v1;
			
            render_verts[idx++] = p2.X;
			render_verts[idx++] = p2.Y;
			render_verts[idx++] = c.R;
			render_verts[idx++] = c.G;
			render_verts[idx++] = c.B;
			render_verts[idx++] = c.A;
			render_verts[idx++] = u1;
			render_verts[idx++] = v1;
			
			vertex_num += 6;
        }
		
		/// <summary>
		/// Call at the start of each sprite pass, because render relies on vertex_num starting at 0
		/// to claim the first atlas.
		/// </summary>
		public static void render_begin()
		{
			render_atlas = null;
			vertex_num = 0;
		}
		
		/// <summary>
		/// Uploads only the queued vertices, draws them with render_atlas bound, then empties the
		/// batch. It must also run after the last render of a pass, or the final queued quads are
		/// never drawn.
		/// </summary>
		public static void render_flush()
        {
			if(vertex_num == 0)
				return;
			
        	render_vb.SetVertices(render_verts, 0, 0, vertex_num);
            renderer_t.g.set_shader_program(shader_program_id_t.colored_textured);
            GraphicsContext gr = renderer_t.g.get_graphics();
			gr.SetTexture(0, render_atlas.tex);
			gr.SetVertexBuffer(0, render_vb);
			gr.DrawArrays(DrawMode.Triangles, 0, vertex_num);
			
			render_atlas = null;
			vertex_num = 0;
        }
    }
}
