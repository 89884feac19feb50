/*
 * Base for each game screen; game_t calls update each frame and dispose before switching.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
	

namespace game  {
	public abstract class screen_t {
		
		public abstract void dispose();
		public abstract void update();
    }
}
