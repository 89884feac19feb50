using System;
using System.Collections.Generic;
using System.Linq;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Audio;
using Xunit;

namespace game.tests
{
	public class boss_tests
	{
		/// <summary>
		/// depth_boss, invincible unless asked: the first wave is cleared away, so the second brings
		/// the giant nautilus; the darkfish that come with it are let go.
		/// </summary>
		static giant_nautilus_t to_boss(bool invincible = true)
		{
			fight.to_level("depth_boss", invincible);
			Assert.DoesNotContain(entity_man_t.g.get_enemies(), e => e is giant_nautilus_t);
			fight.clear_field();
			play.frame();
			Assert.Equal(1, enemy_gen_t.g.get_wave_idx());
			giant_nautilus_t boss = entity_man_t.g.get_enemies().OfType<giant_nautilus_t>().Single();
			foreach (enemy_t e in entity_man_t.g.get_enemies().Where(e => e != boss).ToList())
				e.deactivate();
			return boss;
		}

		static SoundPlayer engine(giant_nautilus_t boss)
		{
			sfx_t sfx = play.field<sfx_t>(boss, "engine_sfx");
			return play.field<splayer_vol_t>(sfx, "splayer_vol").splayer;
		}

		static object part(giant_nautilus_t boss, int id)
		{
			return play.field<Array>(boss, "parts").GetValue(id);
		}

		/// <summary>Where a collider's circle sits in the world now.</summary>
		static Vector2 circle(sprite_t spr, coll_t coll)
		{
			return spr.get_helper_pos(play.field<sprite_t.helper_group_t>(coll, "helper_group").helpers[0]);
		}

		/// <summary>
		/// Puts the sub on one boss part's circle for a frame: the sub is shoved away from the
		/// boss's centre, and moves off that way.
		/// </summary>
		static void touch(giant_nautilus_t boss, int id)
		{
			Vector2 at = circle(play.field<sprite_t>(part(boss, id), "spr"), play.field<coll_t>(part(boss, id), "coll"));
			Vector2 away = level_t.g.v_dist(at, boss.get_pos());
			play.set(player_t.g, "pos", at);
			play.frame();
			Vector2 push = play.field<Vector2>(player_t.g, "push");
			Assert.True(push.X * away.X + push.Y * away.Y > 0);
			play.frames(3);
			Vector2 moved = level_t.g.v_dist(fight.sub, at);
			Assert.True(moved.X * away.X + moved.Y * away.Y > 0);
		}

		/// <summary>
		/// Shoots the circle of one boss collider until cond holds, aiming where it will be when
		/// the shot first moves (the boss drifts several units a frame).
		/// </summary>
		static void shoot_until(sprite_t spr, coll_t coll, Func<bool> cond)
		{
			for (int shots = 0; !cond(); shots++) {
				Assert.True(shots < 200, "the boss takes no damage");
				Vector2 was = circle(spr, coll);
				play.frame();
				Vector2 at = circle(spr, coll);
				bullet_t b = fight.shoot(at + (at - was) * 2);
				play.until(() => !b.is_active(), 30);
			}
		}

		[Fact]
		public void boss_comes_with_its_engine_steers_ahead_of_the_sub_and_fires_rings_and_torpedoes()
		{
			giant_nautilus_t boss = to_boss();
			SoundPlayer sound = engine(boss);
			Assert.Equal(SoundStatus.Playing, sound.Status);
			Assert.True(sound.Loop);

			// Its eye fires a ring of 12 every 5 s, its four turrets torpedoes every 3 to 6 s.
			// Bullets are pooled: a new one is one that was not flying the frame before.
			var last = new List<bullet_t>();
			List<bullet_t> ring = null;
			int torpedoes = 0, ring_frame = -1;
			float err0 = Math.Abs(level_t.g.x_dist(fight.sub.X + 350, play.field<float>(boss, "base_x")));
			for (int i = 0; i < 6 * 30; i++) {
				play.frame();
				var now = fight.all<bullet_t>().Where(b => b.get_owner() == boss).ToList();
				var fresh = now.Except(last).ToList();
				torpedoes += fresh.Count(b => play.field<bool>(b, "homing"));
				if (fresh.Any(b => !play.field<bool>(b, "homing"))) {
					Assert.Null(ring);
					ring = fresh.Where(b => !play.field<bool>(b, "homing")).ToList();
					ring_frame = i;
				}
				// It flies out whole.
				if (ring != null && i == ring_frame + 5)
					Assert.All(ring, b => Assert.True(b.is_active()));
				last = now;
			}
			Assert.Equal(12, ring.Count);
			Assert.InRange(torpedoes, 4, 8);
			Assert.Equal(SoundStatus.Playing, sound.Status);
			Assert.True(Math.Abs(level_t.g.x_dist(fight.sub.X + 350, play.field<float>(boss, "base_x"))) < err0 - 300);
		}

		[Fact]
		public void boss_parts_break_with_smoke_and_its_eye_kill_ends_the_fight()
		{
			giant_nautilus_t boss = to_boss();
			SoundPlayer sound = engine(boss);

			// Turret a (part 5) takes the sub's shots, breaks, smokes and fires no more.
			object turret = part(boss, 5);
			sprite_t turret_spr = play.field<sprite_t>(turret, "spr");
			coll_t turret_coll = play.field<coll_t>(turret, "coll");
			shoot_until(turret_spr, turret_coll, () => play.field<float>(turret, "life") <= 0);
			Assert.False(turret_spr.is_visible());
			Assert.Single(fight.all<explo_effect_t>());
			smoke_eff_t smoke = play.field<smoke_eff_t>(turret, "smoke_eff");
			play.frames(10);
			Assert.NotEmpty(play.field<System.Collections.IList>(smoke, "smokes"));
			float delay = play.field<float>(turret, "shoot_delay");
			Assert.Equal(200f, play.field<float>(part(boss, 0), "life"));

			// The eye: when the body's life is shot away the big explosion runs for 4 s, then
			// the boss pays 1000 (times the combo), every enemy and wave ends, the engine stops.
			sprite_t body_spr = play.field<sprite_t>(part(boss, 0), "spr");
			coll_t eye = play.field<coll_t>(boss, "coll");
			shoot_until(body_spr, eye, () => play.field<float>(part(boss, 0), "life") <= 0);
			Assert.Single(fight.all<bossplosion_t>());
			enemy_t jelly = fight.spawn(enemy_t.type_t.jellyfish, fight.sub.X + 1000, 500);
			int money = 0, frames = 0;
			play.until(() => {
				if (!boss.is_active())
					return true;
				money = player_t.g.get_money() + 1000 * player_t.g.get_combo_mul();
				frames++;
				return false;
			}, 4 * 30 + 5);
			Assert.InRange(frames, 4 * 30 - 2, 4 * 30 + 2);
			Assert.False(jelly.is_active());
			Assert.Equal(money, player_t.g.get_money());
			Assert.Equal(delay, play.field<float>(turret, "shoot_delay"));
			Assert.Equal(0, entity_man_t.g.get_enemy_cnt());
			Assert.True(enemy_gen_t.g.gen_finished());
			Assert.Equal(SoundStatus.Stopped, sound.Status);
		}

		[Fact]
		public void boss_parts_shove_the_sub_away_and_hurt_it_once_a_second()
		{
			giant_nautilus_t boss = to_boss(invincible: false);
			// Its parts first move with it on its first update.
			play.frame();
			int life = player_t.g.get_life();
			touch(boss, 3);  // cover c, at its front
			Assert.Equal(life - 1, player_t.g.get_life());

			// Inside the hurt second, across the level's wrap seam: once the sub is away from the
			// boss and the push has died down, the boss is put where its drift, 102 units one
			// update after it restarts, brings its centre 28 units short of the seam and its panel
			// (part 9, 60 units behind it) past it.
			play.set(player_t.g, "pos", new Vector2(level_t.g.get_width() / 2, fight.sub.Y));
			play.set(boss, "base_x", level_t.g.get_width() - 130f);
			play.until(() => play.field<Vector2>(player_t.g, "push").Length() <= 0.1f, 20);
			play.set(boss, "move_time", 0f);
			play.set(boss, "base_x", level_t.g.get_width() - 130f);
			play.frame();
			touch(boss, 9);
			Assert.Equal(life - 1, player_t.g.get_life());
			Assert.True(player_t.g.get_hurt());
		}
	}
}
