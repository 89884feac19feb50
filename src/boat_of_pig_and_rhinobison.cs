/*
 * Two world entities are defined here. The first is a boat that sits at the water top and bobs in
 * a slow sway, carrying eight rider sprites that are pinned each update to helper points on the
 * boat sprite. The second is a boss explosion that rotates and scales three additive layers and
 * flashes a full-screen white rect near its end. After four seconds it reports that it is almost
 * over, and it deactivates on the update after that. Both register with the entity manager through
 * init() before their sprites are built, and both run update() once at construction so their
 * sprites start in place.
 */
using System;
using Sce.PlayStation.Core;

namespace game
{

public class boat_t : entity_t
{
	/// <summary>
	/// Each value is the index of a helper name in helper_names, so the enum order must match that
	/// array's order.
	/// </summary>
	private enum helper_id_t {
		captain_pos = 0,
		music_cat_pos,
		engineer_pos,
		fish_pos,
		flag_pos,
		octo_pos,
		worm1_pos,
		worm2_pos,
	};

	Vector2 pos;
	float bob_time;
	Vector2 bob_pos;
	sprite_t boat_spr;
	sprite_t captain_spr;
	sprite_t music_cat_spr;
	sprite_t engineer_spr;
	sprite_t fish_spr;
	sprite_t flag_spr;
	sprite_t octo_spr;
	sprite_t worm1_spr;
	sprite_t worm2_spr;
	/// <summary>
	/// Registered on boat_spr in the constructor, and position i is the helper read back with
	/// helper_id_t value i.
	/// </summary>
	string[] helper_names = {"captain_pos","music_cat_pos","engineer_pos","fish_pos","flag_pos","octo_pos","worm1_pos","worm2_pos"};
	public boat_t(int x)
	{
		init();
		boat_spr = sprite_t.create("friends/boat",depth_base_t.boat,1,0,pos_space_t.world,0);
		// Helper ids must be set before the constructor's final update() call reads rider
		// positions from boat_spr.
		boat_spr.set_helper_ids(helper_names);
		captain_spr = sprite_t.create("friends/boat_captain",depth_base_t.boat,0,0,pos_space_t.world,0);
		music_cat_spr = sprite_t.create("friends/boat_music_cat",depth_base_t.boat,0,0,pos_space_t.world,0);
		engineer_spr = sprite_t.create("friends/boat_engineer",depth_base_t.boat,0,0,pos_space_t.world,0);
		fish_spr = sprite_t.create("friends/boat_fish",depth_base_t.boat,0,0,pos_space_t.world,0);
		flag_spr = sprite_t.create("friends/boat_flag",depth_base_t.boat,0,0,pos_space_t.world,0);
		octo_spr = sprite_t.create("friends/boat_octo",depth_base_t.boat,0,0,pos_space_t.world,0);
		worm1_spr = sprite_t.create("friends/boat_worm1",depth_base_t.boat,0,0,pos_space_t.world,0);
		worm2_spr = sprite_t.create("friends/boat_worm2",depth_base_t.boat,0,0,pos_space_t.world,0);
		// Base position is horizontal x at the water top and is never changed afterwards, because
		// bobbing is added on top in update().
		pos = new Vector2(x,level_t.g.get_water_top());
		// A random starting phase in 0..10 means boats built together do not bob in step.
		bob_time = mh.rand_range_f(0.0f, 10.0f);
		bob_pos = new Vector2();
		update();
	}
	public override void dispose()
	{
		boat_spr.dispose();
		boat_spr = null;
		captain_spr.dispose();
		captain_spr = null;
		music_cat_spr.dispose();
		music_cat_spr = null;
		engineer_spr.dispose();
		engineer_spr = null;
		fish_spr.dispose();
		fish_spr = null;
		flag_spr.dispose();
		flag_spr = null;
		octo_spr.dispose();
		octo_spr = null;
		worm1_spr.dispose();
		worm1_spr = null;
		worm2_spr.dispose();
		worm2_spr = null;
	}
	public override void update()
	{
		// Horizontal sway is ±8 units at 0.9 rad per unit of bob_time (period about 7.0). Vertical
		// bob is ±3 units at 3.0 rad (period about 2.1).
		bob_time += game_t.frame_dt;
		bob_pos.X = (float)Math.Sin(bob_time*0.9) * 8.0f;
		bob_pos.Y = (float)Math.Cos(bob_time*3.0) * 3.0f;
		boat_spr.set_pos(pos+bob_pos);
		// Every rider is placed at its matching boat helper with frame argument 0, after the boat
		// position is set, so the riders follow the bob.
		captain_spr.set_pos(boat_spr.get_helper_pos((int)helper_id_t.captain_pos, 0));
		captain_spr.update();
		music_cat_spr.set_pos(boat_spr.get_helper_pos((int)helper_id_t.music_cat_pos, 0));
		music_cat_spr.update();
		engineer_spr.set_pos(boat_spr.get_helper_pos((int)helper_id_t.engineer_pos, 0));
		engineer_spr.update();
		fish_spr.set_pos(boat_spr.get_helper_pos((int)helper_id_t.fish_pos, 0));
		fish_spr.update();
		flag_spr.set_pos(boat_spr.get_helper_pos((int)helper_id_t.flag_pos, 0));
		flag_spr.update();
		octo_spr.set_pos(boat_spr.get_helper_pos((int)helper_id_t.octo_pos, 0));
		octo_spr.update();
		worm1_spr.set_pos(boat_spr.get_helper_pos((int)helper_id_t.worm1_pos, 0));
		worm1_spr.update();
		worm2_spr.set_pos(boat_spr.get_helper_pos((int)helper_id_t.worm2_pos, 0));
		worm2_spr.update();
	}
	public override void on_hit(coll_t coll, coll_t ocoll)
	{
	}
}

/// <summary>
/// Timed explosion: three sprite layers at the given position are animated from time, and a white
/// screen rect is shown from 3.5 until 4.0.
/// </summary>
public class bossplosion_t : entity_t
{
	private float time;
	private sprite_t a_spr;
	private float a_rot;
	private sprite_t b_spr;
	private float b_rot;
	private sprite_t c_spr;
	color_rect_t white_rect;
	/// <summary>
	/// Set on the first update at or after 4.0. active is cleared only on the next update, so
	/// is_almost_over() reads true for one update while the entity is still active.
	/// </summary>
	private	bool almost_over;
	public bossplosion_t(Vector2 i_pos)
	{
		init();
		time = 0.0f;
		almost_over = false;
		a_spr = sprite_t.create("giant_nautilus/bossplosion_A",depth_base_t.additive_explosion,0,3,pos_space_t.world,0);
		a_spr.set_pos(i_pos);
		a_rot = 0;
		b_spr = sprite_t.create("giant_nautilus/bossplosion_B",depth_base_t.additive_explosion,0,2,pos_space_t.world,0);
		b_spr.set_pos(i_pos);
		c_spr = sprite_t.create("giant_nautilus/bossplosion_C",depth_base_t.additive_explosion,0,1,pos_space_t.world,0);
		c_spr.set_pos(i_pos);
		Vector4 white = new Vector4(1,1,1,1);
		// Screen-space rect covering the whole screen, hidden until time reaches 3.5.
		white_rect = color_rect_t.create(8,8, white, 0,0,game_t.scr_width,game_t.scr_height, depth_base_t.bossplosion, 0, 0, pos_space_t.screen, 0);
		white_rect.set_visible(false);
		update();
	}
	public override void dispose()
	{
		a_spr.dispose();
		a_spr = null;
		b_spr.dispose();
		b_spr = null;
		c_spr.dispose();
		c_spr = null;
		white_rect.dispose();
		white_rect = null;
	}
	public override void update()
	{
		time += game_t.frame_dt;
		// From here on nothing is changed, so the layers and the rect keep their last state until
		// dispose().
		if (time >= 4.0f)
		{
			if (!almost_over)
			{
				almost_over = true;
			}
			else
			{
				active = false;
			}
			return;
		}
		// A turns by +0.01 and B by -0.01 per update, so they counter-rotate. The step is per
		// update and is not scaled by frame_dt.
		a_rot += 0.01f;
		a_spr.set_rot(a_rot);
		a_spr.set_alpha(mh.linear_limit(0.0f, 0.4f, time, 0.5f, 1.0f));
		a_spr.set_scale(mh.linear_limit(0.0f, 1.5f, time, 0.25f, 1.0f)*2.0f);

		b_rot -= 0.01f;
		b_spr.set_rot(b_rot);
		b_spr.set_alpha(mh.linear_limit(0.3f, 0.5f, time, 0.5f, 1.0f));
		b_spr.set_scale(mh.linear_limit(0.0f, 2.5f, time, 0.25f, 1.0f)*2.0f);

		c_spr.set_alpha(mh.linear_limit(1.5f, 2.5f, time, 0.0f, 1.0f));
		c_spr.set_scale(mh.linear_limit(1.5f, 3.5f, time, 0.0f, 1.0f)*2.0f);
		// Between 3.5 and 4.0 the screen shows white. Updates after 4.0 return early, so the rect
		// stays visible until dispose().
		white_rect.set_visible(time >= 3.5f);
	}
	public override void on_hit(coll_t coll, coll_t ocoll)
	{
	}
	/// <summary>
	/// Lets an owner react during the single update between the 4.0 mark and deactivation.
	/// </summary>
	public bool is_almost_over()
	{
		return almost_over;
	}
}

}
