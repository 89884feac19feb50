/*
 * Flashes a set of sprites after a hit: on_hit sets an 8-frame counter, update keeps each sprite
 * on the odd sequence after its even one while counting, and moves it back to the even one when
 * the counter reaches zero.
 */
using System.Collections.Generic;

namespace game
{
	public class hit_flash_t
	{
		public hit_flash_t()
		{
			sprs = new List<sprite_t>();
			cnt = 0;
		}
		
		public void add_spr(sprite_t spr)
		{
			sprs.Add(spr);
		}
		
		public void on_hit()
		{
			cnt = cnt_start;
		}
		
		public void reset()
		{
			sprs = new List<sprite_t>();
		}
		
		public void update()
		{
			if (cnt > 0)
			{
				cnt--;
				if (cnt > 0)
				{
					for (int i=0; i<sprs.Count; i++)
					{
						sprite_t spr = sprs[i];
						if ( (spr.get_seq_idx() & 1) == 0 )
							spr.tween_seq_by_idx( spr.get_seq_idx()+1 );
					}
				}
				else
				{
					for (int i=0; i<sprs.Count; i++)
					{
						sprite_t spr = sprs[i];
						if ( (spr.get_seq_idx() & 1) == 1 )
							spr.tween_seq_by_idx( spr.get_seq_idx()-1 );
					}
				}
			}
		}
		
		public const int cnt_start = 8;
		
		private List<sprite_t> sprs;
		private int cnt;
	}
}
