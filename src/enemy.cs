/*
 * Enemy base class that maps each type to its bounty and flags, builds the right subclass, and
 * supplies shared movement, shooting and damage handling. create() dispatches on the type to a
 * subclass builder and then calls post_init(). Each subclass init calls the base init, then
 * init_spr, then creates coll, then calls one move init. Each subclass update calls the matching
 * move method and then update_spr(). Collisions arrive in on_hit, which lowers life and then
 * either ends the enemy with a sound, an explosion effect, a bounty and on_death, or passes
 * special deaths to on_last_hit. The shoot helpers aim at player_t.g through angle_in_arc, which
 * mirrors its arc when the sprite is flipped.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;

namespace game
{

public abstract class enemy_t : entity_t
{
	/// <summary>
	/// Values index seq_names, which init_spr registers on the sprite, so the order must match.
	/// </summary>
	public enum seq_id_t {
		move,
		hit,
		crawl,
		jump,
		crack,
		carry,
		carry_hit,
		explode,
	};

	/// <summary>
	/// Values index helper_names, which init_spr registers, so the order must match.
	/// </summary>
	protected enum helper_id_t {
		shoot_pos = 0,
		bubble_pos,
		floor_pos,
		gun_pos,
		shoot_effect_pos,
	};

	/// <summary>
	/// num only counts the real types and has no entry in all_data.
	/// </summary>
	public enum type_t
	{
		paleofish,
		nautilus,
		jellyfish,
		pointyfish,
		mouthfish,
		puffafish,
		angelfish,
		crab,
		goldfish,
		darkfish,
		giant_nautilus,
		mine,
		num,
	}

	/// <summary>
	/// bounty is the money paid on a normal death, and 0 skips the payout. change_sprite_h_flip
	/// lets the move code flip the sprite to match direction. special_death sends the fatal hit to
	/// on_last_hit instead of the normal death.
	/// </summary>
	protected class data_t
	{
		public data_t(int i_bounty, bool i_change_sprite_h_flip, bool i_special_death)
		{
			bounty = i_bounty;
			change_sprite_h_flip = i_change_sprite_h_flip;
			special_death = i_special_death;
		}
		public int bounty;
		public bool change_sprite_h_flip;
		public bool special_death;
	}
	/// <summary>
	/// Read by init with the indexer, so a type without an entry throws KeyNotFoundException.
	/// </summary>
	protected static Dictionary<type_t,data_t> all_data = new Dictionary<type_t,data_t>()
	{
		{type_t.paleofish,			new data_t(1, true,false)},
		{type_t.nautilus,			new data_t(1, true,false)},
		{type_t.jellyfish,			new data_t(0,false,false)},
		{type_t.pointyfish,			new data_t(1, true,false)},
		{type_t.mouthfish,			new data_t(1, true,false)},
		{type_t.puffafish,			new data_t(1, true, true)},
		{type_t.angelfish,			new data_t(1, true,false)},
		{type_t.crab,				new data_t(1, true,false)},
		{type_t.goldfish,			new data_t(10, true,false)},
		{type_t.darkfish,			new data_t(1, true,false)},
		{type_t.giant_nautilus,		new data_t(1000, true, false)},
		{type_t.mine,				new data_t(0, true, false)},
	};
	public static string[] seq_names = {"move","hit","crawl","jump","crack","carry","carry_hit","explode"};
	protected static string[] helper_names = {"shoot_pos","bubble_pos","floor_pos","gun_pos","shoot_effect_pos"};

	protected type_t type;
	protected data_t data;
	protected bool elite;
	protected float life;
	protected Vector2 pos;
	protected Vector2 vel;
	protected float move_sin_a;
	protected float move_sin_a_step;
	protected float move_sin_r;
	protected string spr_name;
	protected sprite_t spr;
	protected float shoot_delay;
	protected coll_t coll;
	protected hit_flash_t hit_flash;
	protected float lay_mine_delay;
	protected float avoid_delay;
	protected float avoid_time;
	protected float mine_time;
	protected bool push_player;
	protected bool back_hit_turn;
	protected float back_hit_turn_vel_x;
	protected int bubble_helper_id;
	protected bubble_eff_t bubble_eff;
	
	/// <summary>
	/// Vertical margin kept from the water top and bottom by every move method.
	/// </summary>
	protected const float move_border = 18;
	/// <summary>
	/// Enemy bodies collide with player bullets, the player, ground and explosions. Enemy bullets
	/// use the same groups without ground.
	/// </summary>
	protected const coll_t.group_t enemy_coll_group = coll_t.group_t.player_bullet | coll_t.group_t.player | coll_t.group_t.ground | coll_t.group_t.explosion;
	protected const coll_t.group_t enemy_bullet_coll_group = coll_t.group_t.player_bullet | coll_t.group_t.player | coll_t.group_t.explosion;

	// Builder method
	public static void create(type_t i_type, Vector2 i_pos)
	{
		enemy_t enemy = null;
		// The builder always passes false for elite. goldfish and darkfish take no elite flag.
		const bool elite = false;
		switch (i_type)
		{
			case type_t.paleofish:
				enemy = paleofish_t.create(i_type, elite, i_pos);
				break;
			case type_t.nautilus:
				enemy = nautilus_t.create(i_type, elite, i_pos);
				break;
			case type_t.jellyfish:
				enemy = jellyfish_t.create(i_type, elite, i_pos);
				break;
			case type_t.pointyfish:
				enemy = pointyfish_t.create(i_type, elite, i_pos);
				break;
			case type_t.mouthfish:
				enemy = mouthfish_t.create(i_type, elite, i_pos);
				break;
			case type_t.puffafish:
				enemy = puffafish_t.create(i_type, elite, i_pos);
				break;
			case type_t.angelfish:
				enemy = angelfish_t.create(i_type, elite, i_pos);
				break;
			case type_t.crab:
				enemy = crab_t.create(i_type, elite, i_pos);
				break;
			case type_t.goldfish:
				enemy = goldfish_t.create(i_type, i_pos);
				break;
			case type_t.darkfish:
				enemy = darkfish_t.create(i_type, i_pos);
				break;
			case type_t.giant_nautilus:
				enemy = new giant_nautilus_t(i_pos);
				break;
		}
		// Runs after the subclass init, because it needs spr and hit_flash, which only exist once
		// init_spr and the base init have run. No type builds a mine, so none is made.
		if (enemy != null)
			enemy.post_init();
	}

	protected void init(type_t i_type, bool i_elite, Vector2 i_pos)
	{
		// Registers the entity and marks it active before any type field is filled.
		init();
		type = i_type;
		data = all_data[type];
		elite = i_elite;
		pos = i_pos;
		vel = Vector2.Zero;
		push_player = false;
		back_hit_turn = false;
		hit_flash = new hit_flash_t();
		lay_mine_delay = mh.rand_range_f(0.0f, 20.0f);
	}

	protected void init_spr(string i_spr_name)
	{
		spr_name = i_spr_name;
		spr = sprite_t.create(spr_name, depth_base_t.enemy, -1, 0, pos_space_t.world, 0);
		spr.set_seq_ids(seq_names);
		spr.set_helper_ids(helper_names);
		spr.set_pos(pos);
	}
	
	protected void init_bubble(bubble_sprite_set_t sprite_set, int i_bubble_helper_id)
	{
		bubble_helper_id = i_bubble_helper_id;
		bubble_eff = bubble_eff_t.create(sprite_set, 0.03f, 0.03f);
	}

	private void post_init()
	{
		// Types that do not flip with direction are flipped once here. The move inits flip only
		// when change_sprite_h_flip is true, so these types keep this facing.
		if (!data.change_sprite_h_flip)
		{
			spr.set_h_flip(true);
		}
		if (spr != null)
		{
			// Only sprites that have a hit sequence are driven by hit_flash.
			if (spr.is_seq_id_valid((int)seq_id_t.hit))
			{
				hit_flash.add_spr(spr);
			}
		}
	}
	
	//entity_t i/f
	public void deactivate()
	{
		// Ends the enemy without the death sound, effect or bounty that on_hit gives, but still
		// runs on_death.
		active = false;
		on_death();
	}

	//entity_t i/f
	public override void dispose()
	{
		if (spr != null)
		{
			spr.dispose();
			spr = null;
		}
		if (coll != null)
		{
			coll.dispose();
			coll = null;
		}
		bubble_eff = null;
	}

	public virtual bool get_h_flip()
	{
		return spr.get_h_flip();
	}
	
	public bool get_push_player()
	{
		return push_player;
	}

	/// <summary>
	/// Called by subclass update after movement: it sets position, steps the hit flash, updates the
	/// sprite, then moves the bubble emitter to the sprite's bubble helper.
	/// </summary>
	protected void update_spr()
	{
		spr.set_pos(pos);
		hit_flash.update();
		spr.update();
		if (bubble_eff != null)
		{
			bubble_eff.set_update_params(0.5f, spr.get_helper_pos(bubble_helper_id, 0));
		}
	}

	protected void init_move_left_right()
	{
		// Speed 1..2, direction by coin flip, then doubled, so the final horizontal speed is 2..4
		// per update. For example, 1.5 gives 3 or -3.
		vel.X = mh.rand_range_f(1.0f, 2.0f);
		if (mh.rand_range_f(0.0f, 1.0f) < 0.5f)
		{
			vel.X = -vel.X;
			if (data.change_sprite_h_flip)
			{
				spr.set_h_flip(true);
			}
		}
		vel.Y = 0.0f;
		vel = vel*2.0f;
	}
	protected void move_left_right()
	{
		pos += vel;
		level_t.g.norm_x(ref pos);
		// Keeps Y between water top + 18 and water bottom - 18.
		pos.Y = mh.limit_f(pos.Y, level_t.g.get_water_top()+move_border, level_t.g.get_water_bottom()-move_border);
		coll.move(pos);
	}

	protected void init_move_up_down()
	{
		// Horizontal speed is fixed at 2 and vertical is 0.5..0.7, both doubled to 4 and 1..1.4.
		vel.X = 2.0f;
		if (mh.rand_range_f(0.0f, 1.0f) < 0.5f)
		{
			vel.X = -vel.X;
			if (data.change_sprite_h_flip)
			{
				spr.set_h_flip(true);
			}
		}
		vel.Y = mh.rand_range_f(0.5f,0.7f);
		vel = vel*2.0f;
	}
	protected void move_up_down()
	{
		pos += vel;
		level_t.g.norm_x(ref pos);
		// Leaving the band clamps Y back and reverses vertical velocity, so the enemy bounces
		// between the borders.
		if (pos.Y < level_t.g.get_water_top() + move_border || pos.Y > level_t.g.get_water_bottom() - move_border)
		{
			pos.Y = mh.limit_f(pos.Y, level_t.g.get_water_top()+move_border, level_t.g.get_water_bottom()-move_border);
			vel.Y = -vel.Y;
		}
		coll.move(pos);
	}

	protected void init_move_sin()
	{
		init_move_left_right();
		move_sin_a = mh.rand_range_f(0.0f, 6.28f);
		// Phase step per tick is scaled by 60*frame_dt, so the wave period stays the same at
		// any tick rate. At 60 ticks per second this gives 0.01 to 0.015 rad per tick.
		move_sin_a_step = mh.rand_range_f(0.01f, 0.015f) * 60.0f * game_t.frame_dt;
		move_sin_r = mh.rand_range_f(0.5f, 0.8f);
	}
	protected void move_sin()
	{
		// vel.Y is recomputed every tick as sine times move_sin_r, so the vertical step oscillates
		// while X keeps its speed.
		move_sin_a += move_sin_a_step;
		vel.Y = (float)Math.Sin(move_sin_a) * move_sin_r;
		pos += vel;
		level_t.g.norm_x(ref pos);
		pos.Y = mh.limit_f(pos.Y, level_t.g.get_water_top()+move_border, level_t.g.get_water_bottom()-move_border);
		coll.move(pos);
	}

	protected void init_move_avoid()
	{
		vel.X = mh.rand_range_f(1.0f, 2.0f);
		if (mh.rand_range_f(0.0f, 1.0f) < 0.5f)
		{
			vel.X = -vel.X;
			if (data.change_sprite_h_flip)
			{
				spr.set_h_flip(true);
			}
		}
		vel.Y = 0.0f;
		vel = vel*2.0f;
	}
	protected void move_avoid()
	{
		// Three states. While avoid_time runs, the dodge velocity is kept. When it expires, vel.Y
		// is zeroed and a 0.5 cooldown starts. Otherwise a player within 500 horizontally and 60
		// vertically starts a 0.75 dodge.
		Vector2 epos = player_t.g.get_pos();
		if (avoid_time > 0)
		{
			avoid_time -= game_t.frame_dt;
			if (avoid_time <= 0)
			{
				avoid_delay = 0.5f;
				vel.Y = 0;
			}
		}
		else if (avoid_delay > 0)
		{
			avoid_delay -= game_t.frame_dt;
		}
		else if (Math.Abs(epos.X - pos.X) < 500 && Math.Abs(epos.Y - pos.Y) < 60)
		{
			avoid_time = 0.75f;
			// Within 80 of the top or bottom, the dodge moves away from that edge. Otherwise vel.Y
			// is +4 when the player's Y is smaller and -4 when it is not, which moves away from
			// the player in Y.
			if (pos.Y < (level_t.g.get_water_top() + 80))
			{
				vel.Y = 4.0f;
			}
			else if (pos.Y > (level_t.g.get_water_bottom() - 80))
			{
				vel.Y = -4.0f;
			}
			else if (epos.Y < pos.Y)
			{
				vel.Y = 4.0f;
			}
			else
			{
				vel.Y = -4.0f;
			}
		}
		pos += vel;
		level_t.g.norm_x(ref pos);
		pos.Y = mh.limit_f(pos.Y, level_t.g.get_water_top()+move_border, level_t.g.get_water_bottom()-move_border);
		coll.move(pos);
	}

	protected void shoot_ring(Vector2 bpos, int bullet_cnt, float bullet_speed)
	{
		// Random start inside one spacing step, then bullets spaced two_pi/bullet_cnt apart. With
		// 8 bullets the spacing is about 0.785 rad, and one sound is played per ring.
		float angle = mh.rand_range_f(0, mh.two_pi/bullet_cnt);
		for (int i = 0; i < bullet_cnt; ++i)
		{
			Vector2 bvel = new Vector2((float)Math.Cos(angle) * bullet_speed,
									   (float)Math.Sin(angle) * bullet_speed);
			angle += mh.two_pi/bullet_cnt;
			bullet_t.create(this,
				coll_t.group_t.enemy_bullet, enemy_bullet_coll_group,
				"enemy_bullets/big_red_bullet",
				"enemy_bullets/small_bullet_expire", 0.0f,
				"enemy_bullets/small_bullet_expire", 0.0f,
				depth_base_t.enemy_bullet,
				bpos, bvel, 1.0f, 500.0f);
		}
		sound_t.g.play_sfx("big_enemy_shoot", sfx_falloff_t.long_dist, bpos, true);
	}
	protected void shoot_target_in_arc(Vector2 bpos, float angle_min, float angle_max, int bullet_cnt, float bullet_speed, float target_error)
	{
		float angle;
		if (!angle_in_arc(bpos, angle_min, angle_max, out angle))
		{
			return;
		}

		// target_error is a full width in degrees. For example, 10 gives a random offset of ±5
		// degrees converted to radians.
		float half_target_error = mh.deg_to_rad(target_error)/2.0f;
		angle += mh.rand_range_f(-half_target_error,half_target_error);
		const float bullet_angle_delta = 0.1f;
		// Centres the fan on the aim. With 3 bullets it starts 0.1 rad early and steps 0.1, giving
		// -0.1, 0 and +0.1.
		angle -= bullet_angle_delta*(bullet_cnt-1)/2.0f;
		for (int i = 0; i < bullet_cnt; ++i)
		{
			Vector2 bvel = new Vector2((float)Math.Cos(angle) * bullet_speed,
									   (float)Math.Sin(angle) * bullet_speed);
			angle += bullet_angle_delta;
			bullet_t.create(this,
				coll_t.group_t.enemy_bullet, enemy_bullet_coll_group,
				"enemy_bullets/small_red_bullet",
				"enemy_bullets/small_bullet_expire", 0.0f,
				"enemy_bullets/small_bullet_expire", 0.0f,
				depth_base_t.enemy_bullet,
				bpos, bvel, 1.0f, 500.0f);
		}
		sound_t.g.play_sfx("enemy_shoot", sfx_falloff_t.long_dist, bpos, true);
	}
	/// <summary>
	/// Like shoot_target_in_arc with a fixed -90..90 arc, plus a box test around pos. It plays no
	/// sound, so the caller does.
	/// </summary>
	protected void shoot_target_in_rect(Vector2 bpos, float rect_width, float rect_height_half, int bullet_cnt, float bullet_speed, float target_error)
	{
		float angle;
		if (!angle_in_arc(bpos, -90.0f, 90.0f, out angle))
		{
			return;
		}

		Vector2 ppos = player_t.g.get_pos();
		// The box is centred on the enemy's pos, not on bpos, and is 2*rect_width wide and
		// 2*rect_height_half tall.
		if (Math.Abs(ppos.X-pos.X) > rect_width || Math.Abs(ppos.Y-pos.Y) > rect_height_half)
		{
			return;
		}

		float half_target_error = mh.deg_to_rad(target_error)/2.0f;
		angle += mh.rand_range_f(-half_target_error,half_target_error);
		const float bullet_angle_delta = 0.1f;
		angle -= bullet_angle_delta*(bullet_cnt-1)/2.0f;
		for (int i = 0; i < bullet_cnt; ++i)
		{
			Vector2 bvel = new Vector2((float)Math.Cos(angle) * bullet_speed,
									   (float)Math.Sin(angle) * bullet_speed);
			angle += bullet_angle_delta;
			bullet_t.create(this,
				coll_t.group_t.enemy_bullet, enemy_bullet_coll_group,
				"enemy_bullets/small_red_bullet",
				"enemy_bullets/small_bullet_expire", 0.0f,
				"enemy_bullets/small_bullet_expire", 0.0f,
				depth_base_t.enemy_bullet,
				bpos, bvel, 1.0f, 500.0f);
		}
	}

	protected void shoot_angle(Vector2 bpos, float angle, float bullet_speed)
	{
		Vector2 bvel = new Vector2((float)Math.Cos(angle) * bullet_speed,
								   (float)Math.Sin(angle) * bullet_speed);
		bullet_t.create(this,
			coll_t.group_t.enemy_bullet, enemy_bullet_coll_group,
			"enemy_bullets/small_red_bullet",
			"enemy_bullets/small_bullet_expire", 0.0f,
			"enemy_bullets/small_bullet_expire", 0.0f,
			depth_base_t.enemy_bullet,
			bpos, bvel, 1.0f, 500.0f);
		sound_t.g.play_sfx("enemy_shoot", sfx_falloff_t.long_dist, bpos, true);
	}

	protected void shoot_torpedo(Vector2 bpos, Vector2 bepos, float angle_min, float angle_max, float rot, float speed)
	{
		float angle;
		if (!angle_in_arc(bpos, angle_min, angle_max, out angle))
		{
			return;
		}

		// The torpedo starts with zero velocity. rot and speed are handed to set_torpedo, and the
		// launch effect appears at bepos while the torpedo starts at bpos.
		bullet_t torpedo = bullet_t.create(this,
			coll_t.group_t.enemy_bullet, enemy_bullet_coll_group,
			"enemy_bullets/torpedo",
			"effects/torpedo_launch", 0.0f,
			"effects/torpedo_launch", 0.0f,
			depth_base_t.enemy_bullet,
			bpos, new Vector2(0,0), 1.0f, 1200.0f);
		torpedo.set_torpedo(rot, 0.01f, speed, 4.5f);
		effect_t.create("effects/torpedo_launch",
			depth_base_t.explosion,
			bepos,
			1.0f,
			effect_t.deact_t.seq_finished);
		sound_t.g.play_sfx("enemy_missile", sfx_falloff_t.long_dist, bpos, true);
	}

	/// <summary>
	/// Sets angle to the direction from bpos to the player in radians, using level x_dist for the
	/// horizontal part; angle is set even when false is returned. Equal bounds skip the arc test.
	/// When the sprite is flipped the arc is mirrored: min -30 and max 30 accept -30..30 degrees
	/// unflipped, but only up to -150 or from 150 when flipped.
	/// </summary>
	private bool angle_in_arc(Vector2 bpos, float angle_min, float angle_max, out float angle)
	{
		Vector2 ppos = player_t.g.get_pos();
		Vector2 dpos = new Vector2(level_t.g.x_dist(ppos.X,bpos.X), ppos.Y-bpos.Y);
		angle = (float)Math.Atan2(dpos.Y, dpos.X);
		if (angle_max == angle_min)
		{
			return true;
		}
		if (!get_h_flip())
		{
			return angle >= mh.deg_to_rad(angle_min) && angle <= mh.deg_to_rad(angle_max);
		}
		return angle <= mh.deg_to_rad(-180-angle_min) || angle >= mh.deg_to_rad(180-angle_max);
	}
	
	protected void turn_on_back_hit()
	{
		if (!back_hit_turn)
		{
			return;
		}
		// vel.X converges toward the stored reversed speed in steps of 0.1 through mh.converge,
		// and the turn ends once it is within 0.01 of it.
		vel.X = mh.converge(vel.X, back_hit_turn_vel_x, 0.1f);
		if (data.change_sprite_h_flip)
		{
			spr.set_h_flip(vel.X<0);
		}
		if (Math.Abs(vel.X-back_hit_turn_vel_x)<0.01f)
		{
			back_hit_turn = false;
		}
	}

	public Vector2 get_pos()
	{
		return pos;
	}
	public override void on_hit(coll_t coll, coll_t ocoll)
	{
		// Player contact or an explosion sets life to 0. A bullet subtracts its damage.
		entity_t oentity = ocoll.get_entity();
		if (oentity is player_t)
		{
			life = 0;
		}
		else if (oentity is bullet_t)
		{
			bullet_t bullet = oentity as bullet_t;
			life -= bullet.get_damage();
			// A positive product means the bullet moves the same horizontal way as the enemy, so
			// the enemy was hit from behind. For example, vel.X 3 and bullet 5 give 15, which
			// starts a turn toward -3.
			if (0 < vel.X * bullet.get_vel().X &&
				!back_hit_turn)
			{
				back_hit_turn = true;
				back_hit_turn_vel_x = -vel.X;
			}
			player_t.g.reset_combo_time_left();
		}
		else if (ocoll.get_my_group() == coll_t.group_t.explosion)
		{
			life = 0;
		}
		// Flashes on every hit, including the fatal one.
		hit_flash.on_hit();
		if (life > 0)
		{
			sound_t.g.play_sfx("enemy_hit", true);
		}
		else
		{
			// Special deaths leave everything to on_last_hit. active is not cleared here and no
			// bounty is paid.
			if (data.special_death)
			{
				on_last_hit();
			}
			else
			{
				if (this is pointyfish_t ||
					this is angelfish_t)
				{
					sound_t.g.play_sfx("enemy_death_alt", true);
				}
				else
				{
					sound_t.g.play_sfx("enemy_death", true);
				}
				active = false;
				// Only sprites with a crack sequence spawn the explosion effect, which uses the
				// sprite name and facing.
				if (spr.is_seq_id_valid((int)seq_id_t.crack))
				{
					explo_effect_t.create(spr_name, pos, get_h_flip());
				}
				add_money();
				on_death();
			}
		}
	}

	protected virtual void on_last_hit()
	{
	}

	protected virtual void on_death()
	{
	}

	/// <summary>
	/// Pays the bounty through the player's combo and shows the amount add_combo_money returns, 35
	/// units above the enemy. For example, a goldfish's 10 may show a different value.
	/// </summary>
	protected void add_money()
	{
		if (data.bounty != 0)
		{
			int money = player_t.g.add_combo_money(data.bounty);
			Vector2 pos = new Vector2(this.pos.X, this.pos.Y - 35);
			stext_effect_t st = stext_effect_t.create(
				stext_t.font_id_t.small_green,
				depth_base_t.money,
				String.Format("+{0}",money),
				pos
			);
			st.set_fade(0.1f, 0.6f);
		}
	}
}

/// <summary>
/// Pooled enemy with 75 life (100 when elite) that moves left and right and fires one bullet from
/// each of two shoot helper frames at a player inside its box.
/// </summary>
public class angelfish_t : enemy_t
{
	private const float shoot_delay_max = 2.0f;
	/// <summary>
	/// Up to 128 pooled instances. create allocates and init must reset whatever update reads,
	/// because dispose returns the instance for reuse.
	/// </summary>
	private static free_list_t<angelfish_t> elems = new free_list_t<angelfish_t>(128);
	public static angelfish_t create(type_t i_type, bool i_elite, Vector2 i_pos)
	{
		angelfish_t enemy = elems.alloc();
		enemy.init(i_type, i_elite, i_pos);
		return enemy;
	}
	private void init(type_t i_type, bool i_elite, Vector2 i_pos)
	{
		base.init(i_type, i_elite, i_pos);
		life = elite ? 100 : 75;
		init_spr("angelfish/angelfish");
		coll = coll_t.create(this,
			null, "coll",
			coll_t.group_t.enemy, enemy_coll_group,
			spr, pos);
		init_move_left_right();
		shoot_delay = mh.rand_range_f(0.0f, shoot_delay_max);
		init_bubble(bubble_sprite_set_t.enemy, (int)helper_id_t.bubble_pos);
	}
	public override void dispose()
	{
		base.dispose();
		elems.free(this);
	}
	public override void update()
	{
		move_left_right();
		// A flip caused by the back-hit turn zeroes shoot_delay, so both guns fire at once toward
		// the new facing.
		bool pre_h_flip = spr.get_h_flip();
		turn_on_back_hit();
		update_spr();
		if (pre_h_flip != spr.get_h_flip())
		{
			shoot_delay = 0;
		}
		shoot_delay -= game_t.frame_dt;
		if (shoot_delay <= 0)
		{
			// Adding instead of assigning keeps the overshoot, so -0.016 becomes 1.984.
			shoot_delay += shoot_delay_max;
			Vector2 bpos = spr.get_helper_pos((int)helper_id_t.shoot_pos, 0);
			// The box is 400 horizontally and 50 vertically, with one bullet at speed 3 and no
			// spread, fired from frames 0 and 1 of the shoot helper.
			shoot_target_in_rect(bpos, 400, 50, 1, 3.0f, 0);
			bpos = spr.get_helper_pos((int)helper_id_t.shoot_pos, 1);
			shoot_target_in_rect(bpos, 400, 50, 1, 3.0f, 0);
			// This sound plays whether or not either shot passed its checks.
			sound_t.g.play_sfx("enemy_shoot", sfx_falloff_t.long_dist, bpos, true);
		}
	}
}
}
