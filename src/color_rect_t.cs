/*
 * Builds one solid-colored quad and draws it through renderable_t's depth-sorted pass. create
 * takes an instance from a shared pool, and init rebuilds its vertex buffer. dispose releases the
 * buffer, removes the quad from the render lists and returns the instance to the pool.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;


namespace game
{
	public class color_rect_t : renderable_t
	{
		private static free_list_t<color_rect_t> elems = new free_list_t<color_rect_t>(4);

		VertexBuffer vert_buf;
		/// <summary>
		/// Holds four vertices times RGBA; set_vert_color writes the same color into each vertex's
		/// slot.
		/// </summary>
		float[] colors = new float[16];

		public static color_rect_t create(
			int w,
			int h,
			Vector4 c,
			int x0,
			int y0,
			int x1,
			int y1,
			depth_base_t depth_base,
			int depth_group,
			int depth_item,
			pos_space_t pos_space,
			int mod_width)
		{
			color_rect_t elem = elems.alloc();
			elem.init(w, h, c, x0, y0, x1, y1, depth_base, depth_group, depth_item, pos_space, mod_width);
			return elem;
		}
		void init(
			int w,
			int h,
			Vector4 c,
			int x0,
			int y0,
			int x1,
			int y1,
			depth_base_t depth_base,
			int depth_group,
			int depth_item,
			pos_space_t pos_space,
			int mod_width)
		{
			init(depth_base, depth_group, depth_item, pos_space, mod_width);

			// The corner order suits the triangle strip drawn in render: the first three and the
			// last three vertices each form one half of the rectangle.
			float[] verts = {
				x0, y0, 0.0f,
				x1, y0, 0.0f,
				x0, y1, 0.0f,
				x1, y1, 0.0f,
			};
			// Stream 0 holds the positions and stream 1 the per-vertex colors written by
			// set_vert_color.
			vert_buf = new VertexBuffer(4, VertexFormat.Float3, VertexFormat.Float4);
			vert_buf.SetVertices(0, verts);
			set_vert_color(c);
		}
		public override void dispose() {
			vert_buf.Dispose();
			vert_buf = null;

			base.dispose();
			elems.free(this);
		}

		public void set_vert_color(Vector4 c) {
			colors[0] = colors[4] = colors[8] = colors[12] = c.R;
			colors[1] = colors[5] = colors[9] = colors[13] = c.G;
			colors[2] = colors[6] = colors[10] = colors[14] = c.B;
			colors[3] = colors[7] = colors[11] = colors[15] = c.A;
			vert_buf.SetVertices(1, colors);
		}
		
		public override bool need_render() {
			return visible;
		}
		public override void render() {
			// Flushes batched sprite drawing before the shader program is switched to the colored
			// one.
			sprite_t.render_flush();
			
			renderer_t.g.set_shader_program(shader_program_id_t.colored);

			GraphicsContext graphics = renderer_t.g.get_graphics();
			graphics.SetVertexBuffer(0, vert_buf);
			graphics.DrawArrays(DrawMode.TriangleStrip, 0, 4);
		}
	}
}
