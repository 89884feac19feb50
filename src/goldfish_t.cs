/*
 * Pooled small enemy that bounces diagonally between margins at the water's top and bottom and, on
 * death, drops a pickup whose type depends on which third of the water column it died in.
 */
using Sce.PlayStation.Core;

namespace game
{		
	public class goldfish_t : enemy_t
	{
		private static free_list_t<goldfish_t> elems = new free_list_t<goldfish_t>(32);
		
		public static goldfish_t create(enemy_t.type_t i_type, Vector2 i_pos)
		{
			// Objects come from a 32-slot pool and are reinitialised on every create, with dispose
			// returning them.
			goldfish_t elem = elems.alloc();
			elem.init(i_type, i_pos);
			return elem;
		}
		
		private void init(enemy_t.type_t i_type, Vector2 i_pos)
		{
			init(i_type, false, i_pos);
			life = 5f;
			init_spr("goldfish/goldfish");
			coll = coll_t.create(this, null, "coll", coll_t.group_t.enemy, coll_t.group_t.player_bullet | coll_t.group_t.explosion, spr, pos);
						
			// Each axis gets a speed of 2 to 3 with a random sign, and the doubling gives 4 to 6
			// units per frame.
			vel.X = mh.rand_range_f(2f, 3f);
			if ( mh.rand_range_f(0f, 1f) < 0.5f )
			{
				vel.X = -vel.X;
				spr.set_h_flip(true);
			}
			vel.Y = mh.rand_range_f(2f, 3f);
			if ( mh.rand_range_f(0f, 1f) < 0.5f )
			{
				vel.Y = -vel.Y;
			}
			vel *= 2f;
			
			init_bubble(bubble_sprite_set_t.enemy, (int)helper_id_t.bubble_pos);
		}
				
		public override void dispose()
		{
			base.dispose();
			elems.free(this);
		}
		
		public override void update()
		{
			pos += vel;
			level_t.g.norm_x(ref pos);
			
			// Past a margin, the vertical direction flips and the fish steps back once, then is
			// clamped inside the band.
			if ( pos.Y < level_t.g.get_water_top() + move_border || pos.Y > level_t.g.get_water_bottom() - move_border )
			{
				vel.Y = -vel.Y;
				pos.Y += vel.Y;
			}
			pos.Y = mh.limit_f( pos.Y, level_t.g.get_water_top() + move_border, level_t.g.get_water_bottom() - move_border );
			spr.set_new_seq_by_idx( calc_y_idx() );
			
			coll.move(pos);
			
			update_spr();
		}
		
		protected override void on_death()
		{
			pickup_t.type_t type = (pickup_t.type_t)calc_y_idx();
			
			pickup_t.create(type, pos);
		}
		
		private int calc_y_idx()
		{
			// Gives 0, 1 or 2 by third of the water; with top 100 and bottom 700, y = 400 gives
			// 300*3/601 = 1, and the +1 keeps the bottom edge below 3.
			return (int)(
				( pos.Y - level_t.g.get_water_top() ) * 3f
				/
				( level_t.g.get_water_bottom() - level_t.g.get_water_top() + 1 )
				);
		}
	}
}
