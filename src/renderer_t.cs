/*
 * Owns the single graphics context and draws each frame into a centered 16:9 viewport. The
 * constructor picks the widest supported screen, computes the letterboxed viewport, and loads
 * three shader programs. It gives each an orthographic projection in game units, and other code
 * reaches the renderer through the static g. render clears the whole screen and draws every
 * renderable, adding black edge strips on a 960x544 screen. It then waits until more than 30 ms
 * have passed since the frame start before swapping buffers. set_shader_program and set_draw_color
 * cache the last value to skip repeated state changes.
 */
using Sce.PlayStation.Core;
using System;
using System.Diagnostics;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Buffers;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Instrumentation;
using Sce.PlayStation.Core.Net;
using Sce.PlayStation.Core.Network;
using Sce.PlayStation.Core.Physics;
using Sce.PlayStation.Core.Utility;
using Sce.PlayStation.Core.Web;


namespace game
{
	public class renderer_t
	{
		private const int debug_font_char_size = 16;
		private const int debug_font_x_num = 16;


		/// <summary>
		/// Set by the constructor, so only one renderer should be created.
		/// </summary>
		public static renderer_t g = null;


		private GraphicsContext graphics;

		private int graph_scr_width, graph_scr_height;
		/// <summary>
		/// Size of the 16:9 region actually drawn into, centered inside the screen.
		/// </summary>
		private int vp_width, vp_height;

		private ShaderProgram[] shader_programs;
		/// <summary>
		/// Starts at num, which matches no real program, so the first set_shader_program call
		/// always binds.
		/// </summary>
		private shader_program_id_t cur_shader_program_id;
		private Matrix4 proj_mtx;
		private Vector4 draw_color;

		private VertexBuffer top_rect_vert_buf, bottom_rect_vert_buf;


		public renderer_t()
		{
			g = this;

			graph_scr_width = 0;
			graph_scr_height = 0;
			// Keeps the entry with the largest width; on a tie the first one seen stays.
			foreach ( var imageSize in GraphicsContext.ScreenSizes )
			{
				if ( imageSize.Width > graph_scr_width )
				{
					graph_scr_width = imageSize.Width;
					graph_scr_height = imageSize.Height;
				}
			}

			graphics = new GraphicsContext(
				graph_scr_width, graph_scr_height,
				PixelFormat.Rgba, PixelFormat.None, 
				MultiSampleMode.None );

			// Reads back the size the context actually got, which the viewport math below uses.
			graph_scr_width = graphics.Screen.Width;
			graph_scr_height = graphics.Screen.Height;

			// Screens as narrow as 16:9 or narrower fit the width and letterbox vertically; wider
			// ones fit the height. Adding 0.99 rounds any fraction up. At 960x544 the ratio 1.765
			// is below 1.778, so the viewport is 960 by (int)(540 + 0.99) = 540.
			if ( ( (float)graph_scr_width / (float)graph_scr_height ) <=
					( 1280.0f / 720.0f ) )
			{
				vp_width = graph_scr_width;
				vp_height = (int)( ( graph_scr_width * 720.0f / 1280.0f ) +
					0.99f );
			}
			else
			{
				vp_width = (int)( ( graph_scr_height * 1280.0f / 720.0f ) +
					0.99f );
				vp_height = graph_scr_height;
			}

			graphics.Enable( EnableMode.ScissorTest );
			graphics.Disable( EnableMode.CullFace );
			graphics.Disable( EnableMode.DepthTest );

			graphics.Enable( EnableMode.Blend );
			// Adds the source to the destination scaled by one minus source alpha, which expects
			// colors premultiplied by alpha.
			graphics.SetBlendFunc( BlendFuncMode.Add,
				BlendFuncFactor.One, BlendFuncFactor.OneMinusSrcAlpha );

			shader_programs = new ShaderProgram[(int)shader_program_id_t.num];
			shader_programs[(int)shader_program_id_t.colored] =
				new ShaderProgram( "/Application/psm_shaders/colored.cgx" );
			// Slot 0 holds the projection on every program. Only the textured program binds slot
			// 1, which set_draw_color writes.
			shader_programs[(int)shader_program_id_t.colored].SetUniformBinding( 0, "WorldViewProj" );

			shader_programs[(int)shader_program_id_t.textured] =
				new ShaderProgram( "/Application/psm_shaders/textured.cgx" );
			shader_programs[(int)shader_program_id_t.textured].SetUniformBinding( 0, "WorldViewProj" );
			shader_programs[(int)shader_program_id_t.textured].SetUniformBinding( 1, "VertexColor" );

			shader_programs[(int)shader_program_id_t.colored_textured] = new ShaderProgram(
				"/Application/psm_shaders/colored_textured.cgx" );
			shader_programs[(int)shader_program_id_t.colored_textured].SetUniformBinding( 0, "Proj" );

			cur_shader_program_id = shader_program_id_t.num;

			graphics.SetClearColor( 0.0f, 0.0f, 0.0f, 0.0f );
			graphics.Clear();

			// Centers the viewport: at 960x544 with a 540-row viewport the offset is (0, 2),
			// leaving two rows above and below.
			graphics.SetViewport(
				( graph_scr_width - vp_width ) / 2,
				( graph_scr_height - vp_height ) / 2, vp_width, vp_height );
			graphics.SetScissor(
				( graph_scr_width - vp_width ) / 2,
				( graph_scr_height - vp_height ) / 2, vp_width, vp_height );

			// Maps scr_width by scr_height game units onto the viewport with y growing downward,
			// whatever the physical resolution.
			proj_mtx = Matrix4.Ortho( 0.0f, game_t.scr_width, game_t.scr_height, 0.0f,
				-2.0f, 2.0f );
			shader_programs[(int)shader_program_id_t.colored].SetUniformValue( 0, ref proj_mtx );
			shader_programs[(int)shader_program_id_t.textured].SetUniformValue( 0, ref proj_mtx );
			shader_programs[(int)shader_program_id_t.colored_textured].SetUniformValue( 0, ref proj_mtx );

			draw_color = new Vector4( 0.0f, 0.0f, 0.0f, 0.0f );

			// The strip buffers exist only at this exact resolution, and render checks the same
			// condition before drawing them.
			if ( ( graph_scr_width == 960 ) && ( graph_scr_height == 544 ) )
			{
				top_rect_vert_buf = create_rect_vert_buf(
					0.0f, 960.0f, -1.0f, 1.0f,
					new Vector4( 0.0f, 0.0f, 0.0f, 1.0f ) );
				bottom_rect_vert_buf = create_rect_vert_buf(
					0.0f, 960.0f, 543.0f, 545.0f,
					new Vector4( 0.0f, 0.0f, 0.0f, 1.0f ) );
			}
		}

		private VertexBuffer create_rect_vert_buf(
				float x0, float x1, float y0, float y1, Vector4 c )
		{
			// Four corners in triangle-strip order: (x0,y0), (x1,y0), (x0,y1), (x1,y1).
			float[] verts = new float[]
			{
				x0, y0, 0.0f,
				x1, y0, 0.0f,
				x0, y1, 0.0f,
				x1, y1, 0.0f,
			};

			var vert_buf = new VertexBuffer( 4,
				VertexFormat.Float3, VertexFormat.Float4 );
			vert_buf.SetVertices( 0, verts );
			var colors = new float[]
			{
				c.R, c.G, c.B, c.A,
				c.R, c.G, c.B, c.A,
				c.R, c.G, c.B, c.A,
				c.R, c.G, c.B, c.A,
			};
			vert_buf.SetVertices( 1, colors );

			return vert_buf;
		}

		private void render_rect_vert_buf( VertexBuffer vert_buf )
		{
			// Binds the colored program through the cache, so later set_draw_color calls apply to
			// it.
			g.set_shader_program( shader_program_id_t.colored );
			graphics.SetVertexBuffer( 0, vert_buf );
			graphics.DrawArrays( DrawMode.TriangleStrip, 0, 4 );
		}

		public GraphicsContext get_graphics() { return graphics; }

		public Matrix4 get_proj_mtx() { return proj_mtx; }

		public void set_shader_program( shader_program_id_t shader_program_id )
		{
			if ( cur_shader_program_id == shader_program_id )
			{
				return;
			}

			cur_shader_program_id = shader_program_id;
			graphics.SetShaderProgram(
				shader_programs[(int)shader_program_id] );
		}

		public void set_draw_color( Vector4 i_draw_color )
		{
			// The cached color is compared before any upload. It is written to slot 1 of whichever
			// program is bound now, so bind the program first.
			if ( draw_color.Equals( i_draw_color ) )
			{
				return;
			}

			draw_color = i_draw_color;
			var shader_program = graphics.GetShaderProgram();
			shader_program.SetUniformValue( 1, ref draw_color );
		}

		public void render()
		{
			// Widens the scissor to the full screen so Clear also blanks the border outside the
			// viewport, then narrows it back before drawing.
			graphics.SetScissor( 0, 0, graph_scr_width, graph_scr_height );
			graphics.Clear();
			graphics.SetScissor(
				( graph_scr_width - vp_width ) / 2,
				( graph_scr_height - vp_height ) / 2, vp_width, vp_height );

			renderable_t.render_all();

			if ( ( graph_scr_width == 960 ) && ( graph_scr_height == 544 ) )
			{
				// Temporarily projects the colored program in 960x544 units, so the strips at y
				// -1..1 and 543..545 land along the viewport's top and bottom edges. proj_mtx is
				// restored afterwards.
				var mtx = Matrix4.Ortho( 0.0f, 960.0f,
					544.0f, 0.0f, -2.0f, 2.0f );
				shader_programs[(int)shader_program_id_t.colored].SetUniformValue( 0, ref mtx );

				render_rect_vert_buf( top_rect_vert_buf );
				render_rect_vert_buf( bottom_rect_vert_buf );

				shader_programs[(int)shader_program_id_t.colored].SetUniformValue( 0, ref proj_mtx );
			}

			// Sleeps in 1 ms steps until more than 30 ms have passed since game_t's frame start,
			// so swaps are spaced at least 30 ms apart.
			var frame_start_time = game_t.g.get_frame_start_time();
			while ( true )
			{
				var cur_time = Stopwatch.GetTimestamp();
				var dt = ( (double)cur_time - (double)frame_start_time ) * 1000.0 /
					(double)Stopwatch.Frequency;
				if ( dt > 30 )
				{
					break;
				}

				System.Threading.Thread.Sleep( 1 );
			}

			graphics.SwapBuffers();
		}

		public void render_atlases()
		{
			// Renders the sprite atlases, then clears and swaps, presenting an empty frame.
			sprite_t.render_atlases();

			graphics.Clear();
			graphics.SwapBuffers();
		}
	}
}
