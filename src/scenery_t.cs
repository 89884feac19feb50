/*
 * Static scenery entity that creates one sprite from scenery_data_t's name, depths, position space
 * and width, and places it at the data's position. It then does nothing on update or on hits until
 * dispose releases the sprite.
 */
using Sce.PlayStation.Core;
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
	public class scenery_t : entity_t
	{
		private sprite_t spr;


		public scenery_t( scenery_data_t data )
		{
			init();

			spr = sprite_t.create(
				data.spr_name, data.depth_base, 0,
				data.depth_item, data.pos_space, data.mod_width );

			spr.set_pos( data.pos );
		}

		public override void dispose()
		{
			spr.dispose();
			spr = null;
		}

		public override void update()
		{
		}

		public override void on_hit( coll_t coll, coll_t ocoll )
		{
		}
	}
}
