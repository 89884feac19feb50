// Stand-in for the PlayStation Mobile runtime: the namespaces the game names in `using` lines but
// takes nothing from. Each needs one type to exist.
namespace Sce.PlayStation.Core.Buffers { static class none_t { } }
namespace Sce.PlayStation.Core.Instrumentation { static class none_t { } }
namespace Sce.PlayStation.Core.Net { static class none_t { } }
namespace Sce.PlayStation.Core.Network { static class none_t { } }
namespace Sce.PlayStation.Core.Physics { static class none_t { } }
namespace Sce.PlayStation.Core.Utility { static class none_t { } }
namespace Sce.PlayStation.Core.Web { static class none_t { } }
