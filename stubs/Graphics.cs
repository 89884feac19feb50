// Stand-in for the PlayStation Mobile runtime: namespace Sce.PlayStation.Core.Graphics. It keeps
// the state it is given and shows nothing: no renderer is rebuilt here.
using System;
using Sce.PlayStation.Core.Imaging;

namespace Sce.PlayStation.Core.Graphics
{
	public enum PixelFormat { None, Rgba }
	public enum MultiSampleMode { None }
	public enum EnableMode { Blend, CullFace, DepthTest, ScissorTest }
	public enum BlendFuncMode { Add }
	public enum BlendFuncFactor { One, OneMinusSrcAlpha }
	public enum DrawMode { Triangles, TriangleStrip }
	public enum VertexFormat { Float2, Float3, Float4 }
	public enum TextureFilterMode { Linear }

	public class FrameBuffer
	{
		public int Width { get; internal set; }
		public int Height { get; internal set; }
	}

	/// <summary>The device's one screen, 960x544.</summary>
	public class GraphicsContext
	{
		public static ImageSize[] ScreenSizes { get { return new[] { new ImageSize(960, 544) }; } }

		public FrameBuffer Screen { get; private set; }

		bool[] enabled = new bool[4];
		ShaderProgram shader;
		VertexBuffer[] vertex_buffers = new VertexBuffer[4];
		Texture2D[] textures = new Texture2D[4];
		int[] viewport = new int[4], scissor = new int[4];
		Vector4 clear_color;

		public GraphicsContext(int width, int height, PixelFormat color_format, PixelFormat depth_format, MultiSampleMode multi_sample_mode)
		{
			Screen = new FrameBuffer { Width = 960, Height = 544 };
		}

		public void Enable(EnableMode mode) { enabled[(int)mode] = true; }
		public void Disable(EnableMode mode) { enabled[(int)mode] = false; }
		/// <summary>
		/// The blend mode and factors are dropped here, while the real context uses them to blend
		/// later draws.
		/// </summary>
		public void SetBlendFunc(BlendFuncMode mode, BlendFuncFactor src, BlendFuncFactor dst) { }
		public void SetClearColor(float r, float g, float b, float a) { clear_color = new Vector4(r, g, b, a); }
		/// <summary>
		/// Clear, DrawArrays and SwapBuffers are empty here, so nothing is cleared, drawn or shown,
		/// where the real context clears the frame buffer, draws the bound vertices and presents
		/// the frame.
		/// </summary>
		public void Clear() { }
		public void SetViewport(int x, int y, int w, int h) { viewport = new[] { x, y, w, h }; }
		public void SetScissor(int x, int y, int w, int h) { scissor = new[] { x, y, w, h }; }
		public void SetShaderProgram(ShaderProgram program) { shader = program; }
		public ShaderProgram GetShaderProgram() { return shader; }
		public void SetVertexBuffer(int index, VertexBuffer buffer) { vertex_buffers[index] = buffer; }
		public void SetTexture(int index, Texture2D texture) { textures[index] = texture; }
		public void DrawArrays(DrawMode mode, int first, int count) { }
		public void SwapBuffers() { }
	}

	public class ShaderProgram
	{
		public readonly string Path;
		readonly string[] bindings = new string[8];
		readonly object[] values = new object[8];

		public ShaderProgram(string path) { Path = path; }

		public void SetUniformBinding(int index, string name) { bindings[index] = name; }
		public void SetUniformValue(int index, ref Matrix4 value) { values[index] = value; }
		public void SetUniformValue(int index, ref Vector4 value) { values[index] = value; }
	}

	public class VertexBuffer : IDisposable
	{
		readonly int vertex_count;
		readonly Array[] streams;

		public VertexBuffer(int vertex_count, params VertexFormat[] formats)
		{
			this.vertex_count = vertex_count;
			streams = new Array[formats.Length];
		}

		public void SetVertices(int stream, Array vertices) { streams[stream] = vertices; }
		public void SetVertices(Array vertices, int offset, int first, int count) { streams[0] = vertices; }
		public void Dispose() { }
	}

	public class Texture2D : IDisposable
	{
		public readonly int Width, Height;
		readonly byte[] pixels;

		public Texture2D(int width, int height, bool mipmap, PixelFormat format)
		{
			Width = width;
			Height = height;
			pixels = new byte[width * height * 4];
		}

		public void SetFilter(TextureFilterMode mode) { }

		public void SetPixels(int level, Array source, int x, int y, int w, int h)
		{
			byte[] src = (byte[])source;
			for (int row = 0; row < h; row++)
				Array.Copy(src, row * w * 4, pixels, ((y + row) * Width + x) * 4, w * 4);
		}

		public void Dispose() { }
	}
}
