// Stand-in for the PlayStation Mobile runtime: namespace Sce.PlayStation.Core.Imaging.
namespace Sce.PlayStation.Core.Imaging
{
	public struct ImageSize
	{
		public int Width;
		public int Height;

		public ImageSize(int width, int height) { Width = width; Height = height; }
	}
}
