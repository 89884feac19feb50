// Stand-in for the PlayStation Mobile runtime: namespace Sce.PlayStation.Core.Environment. There
// are no system events here; Ctrl-C ends the program.
namespace Sce.PlayStation.Core.Environment
{
	public static class SystemEvents
	{
		public static void CheckEvents() { }
	}
}
