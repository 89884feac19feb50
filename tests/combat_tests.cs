using System;
using System.Collections.Generic;
using System.Linq;
using Sce.PlayStation.Core;
using Xunit;

namespace game.tests
{
	/// <summary>
	/// Helpers for the fight tests (combat_tests, boss_tests): reach a level through the map, and
	/// find, make and shoot what the level holds with the game's own builders.
	/// </summary>
	static class fight
	{
		/// <summary>
		/// Into the tile's level; invincible types the W E E S A D cheat and turns the sub back to
		/// face right, where the cheat's E left it facing.
		/// </summary>
		public static void to_level(string tile, bool invincible = true)
		{
			play.enter(tile);
			if (invincible) {
				play.keys("weesad");
				Assert.True(cheat_t.g.get_player_invincible());
				play.until(() => !play.field<bool>(player_t.g, "turning"));
				if (player_t.g.get_dir_x() < 0) {
					play.keys("e");
					play.until(() => !play.field<bool>(player_t.g, "turning"));
				}
			}
		}

		public static Vector2 sub { get { return player_t.g.get_pos(); } }

		/// <summary>Every entity of the level, those made this frame too.</summary>
		public static List<entity_t> entities()
		{
			return play.field<List<entity_t>>(entity_man_t.g, "entities")
				.Concat(play.field<List<entity_t>>(entity_man_t.g, "new_entities")).ToList();
		}

		public static List<T> all<T>() where T : entity_t
		{
			return entities().OfType<T>().Where(e => e.is_active()).ToList();
		}

		/// <summary>Builds an enemy as enemy_gen_t does and returns it.</summary>
		public static enemy_t spawn(enemy_t.type_t type, float x, float y)
		{
			enemy_t.create(type, new Vector2(x, y));
			List<enemy_t> enemies = entity_man_t.g.get_enemies();
			return enemies[enemies.Count - 1];
		}

		/// <summary>A normal sub shot (damage 5) fired from just left of pos towards it.</summary>
		public static bullet_t shoot(Vector2 pos)
		{
			player_t.gen_bullet(false, player_t.g, pos - new Vector2(12, 0), 1.0f);
			return all<bullet_t>().Last();
		}

		/// <summary>Shoots the enemy to zero life and runs on until it is gone (the puffafish
		/// plays its burst first).</summary>
		public static void kill(enemy_t enemy)
		{
			for (int shots = 0; life(enemy) > 0; shots++) {
				Assert.True(shots < 100, "enemy does not die");
				bullet_t b = shoot(enemy.get_pos());
				play.until(() => !b.is_active(), 60);
			}
			play.until(() => !enemy.is_active(), 60);
		}

		/// <summary>Deactivates every enemy, as the boss's death does; the field is clear.</summary>
		public static void clear_field()
		{
			foreach (enemy_t e in entity_man_t.g.get_enemies().ToList())
				e.deactivate();
			play.frame();
		}

		/// <summary>
		/// Lets the wave's fish go, so none strays into the sub or its money, and keeps a crab
		/// on the floor at the far side of the level so the field is not clear.
		/// </summary>
		public static void quiet()
		{
			foreach (enemy_t e in entity_man_t.g.get_enemies().ToList())
				e.deactivate();
			spawn(enemy_t.type_t.crab, sub.X + level_t.g.get_width() / 2, 0);
			play.frame();
		}

		public static float x_dist(Vector2 a, Vector2 b)
		{
			return level_t.g.x_dist(a.X, b.X);
		}

		/// <summary>The colliders of the super bomb's clusters that have gone off.</summary>
		public static List<coll_t> bomb_blasts()
		{
			return all<super_bomb_t>().SelectMany(b => play.field<System.Collections.IList>(b, "clusters").Cast<object>())
				.Select(c => play.field<coll_t>(c, "coll")).Where(c => c != null).ToList();
		}

		public static float life(enemy_t e)
		{
			return play.field<float>(e, "life");
		}
	}

	public class combat_tests
	{
		static readonly enemy_t.type_t[] small_types = {
			enemy_t.type_t.paleofish, enemy_t.type_t.nautilus, enemy_t.type_t.jellyfish,
			enemy_t.type_t.pointyfish, enemy_t.type_t.mouthfish, enemy_t.type_t.puffafish,
			enemy_t.type_t.angelfish, enemy_t.type_t.crab, enemy_t.type_t.goldfish,
			enemy_t.type_t.darkfish,
		};

		static Dictionary<string, int> census()
		{
			return entity_man_t.g.get_enemies().GroupBy(e => e.GetType().Name)
				.ToDictionary(g => g.Key, g => g.Count());
		}

		static Dictionary<string, int> wave_census(string tile, int wave)
		{
			int[] nums = level_data_t.levels[tile].enemy_gens[wave].enemy_nums;
			var d = new Dictionary<string, int>();
			for (int i = 0; i < nums.Length; i++)
				if (nums[i] > 0)
					d[((enemy_t.type_t)i).ToString() + "_t"] = nums[i];
			return d;
		}

		[Fact]
		public void waves_spawn_away_from_the_sub_on_the_timer_or_a_clear_field_and_jellyfish_are_topped_up()
		{
			fight.to_level("bay_1");
			enemy_gen_t eg = enemy_gen_t.g;
			Assert.Equal(0, eg.get_wave_idx());
			Assert.Equal(wave_census("bay_1", 0), census());

			// With no jellyfish about for 5 s (150 frames) a finite level adds one.
			play.until(() => level_t.g.get_tick() == 149);
			Assert.Equal(0, entity_man_t.g.get_jellyfish_cnt());
			play.frame();
			Assert.Equal(1, entity_man_t.g.get_jellyfish_cnt());
			Assert.Equal(0, eg.get_wave_idx());

			// 15 s of play (450 frames) brings wave 1 while wave 0 still swims.
			play.until(() => level_t.g.get_tick() == 449);
			Assert.Equal(0, eg.get_wave_idx());
			List<enemy_t> before = entity_man_t.g.get_enemies().ToList();
			Assert.NotEmpty(before);
			play.frame();
			Assert.Equal(1, eg.get_wave_idx());
			List<enemy_t> fresh = entity_man_t.g.get_enemies().Except(before).ToList();
			Assert.Equal(11, fresh.Count);
			Assert.All(fresh, e => Assert.True(Math.Abs(fight.x_dist(e.get_pos(), fight.sub)) > 800));

			// A clear field brings the next wave at once, up to the last one, which stays.
			fight.clear_field();
			play.frame();
			Assert.Equal(2, eg.get_wave_idx());
			Assert.Equal(wave_census("bay_1", 2), census());
			fight.clear_field();
			play.frame();
			Assert.Equal(3, eg.get_wave_idx());
			Assert.True(eg.gen_finished());
			fight.clear_field();
			play.frames(2);
			Assert.Equal(3, eg.get_wave_idx());
			Assert.Equal(0, entity_man_t.g.get_enemy_cnt());

			// A wave's mine count builds nothing: no enemy type makes a mine.
			eg.gen_unit((int)enemy_t.type_t.mine);
			Assert.Equal(0, entity_man_t.g.get_enemy_cnt());
		}

		[Fact]
		public void infinite_level_loops_back_to_wave_10_after_its_last()
		{
			fight.to_level("infinite_special");
			int n = level_data_t.levels["infinite_special"].enemy_gens.Length;
			Assert.Equal(16, n);
			int[] expect = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 10, 11, 12 };
			for (int i = 0; i < expect.Length; i++) {
				fight.clear_field();
				play.frame();
				Assert.Equal(i + 1, enemy_gen_t.g.get_wave_idx());
				Assert.Equal(wave_census("infinite_special", expect[i]), census());
			}
			Assert.False(enemy_gen_t.g.gen_finished());
		}

		[Fact]
		public void every_enemy_type_swims_fires_and_trails_bubbles()
		{
			fight.to_level("infinite_special");
			Vector2 s = fight.sub;
			// Spots around the sub; the angelfish shoots only at its own height (within 50).
			var spots = new Dictionary<enemy_t.type_t, Vector2> {
				{ enemy_t.type_t.paleofish, new Vector2(s.X + 300, 600) },
				{ enemy_t.type_t.nautilus, new Vector2(s.X - 300, 560) },
				{ enemy_t.type_t.jellyfish, new Vector2(s.X + 600, 500) },
				{ enemy_t.type_t.pointyfish, new Vector2(s.X - 600, 600) },
				{ enemy_t.type_t.mouthfish, new Vector2(s.X + 900, 600) },
				{ enemy_t.type_t.puffafish, new Vector2(s.X - 900, 560) },
				{ enemy_t.type_t.angelfish, new Vector2(s.X + 300, s.Y + 40) },
				{ enemy_t.type_t.crab, new Vector2(s.X, 600) },
				{ enemy_t.type_t.goldfish, new Vector2(s.X + 1200, 500) },
				{ enemy_t.type_t.darkfish, new Vector2(s.X - 1200, 500) },
			};
			var cur = spots.ToDictionary(p => p.Key, p => fight.spawn(p.Key, p.Value.X, p.Value.Y));
			var first = cur.Values.ToList();
			var starts = first.Select(e => e.get_pos()).ToList();
			// Shots per volley: a ring of 3, a fan of 3, one from each of the angelfish's two guns.
			var volley_size = new Dictionary<enemy_t.type_t, int> {
				{ enemy_t.type_t.paleofish, 1 }, { enemy_t.type_t.nautilus, 3 },
				{ enemy_t.type_t.jellyfish, 1 }, { enemy_t.type_t.pointyfish, 1 },
				{ enemy_t.type_t.mouthfish, 1 }, { enemy_t.type_t.puffafish, 3 },
				{ enemy_t.type_t.angelfish, 2 }, { enemy_t.type_t.crab, 1 },
			};
			var volleys = new Dictionary<enemy_t.type_t, List<bullet_t>>();
			var volley_frame = new Dictionary<enemy_t.type_t, int>();
			var whole = new HashSet<enemy_t.type_t>();
			var trailed = new HashSet<enemy_t.type_t>();
			var last = new List<bullet_t>();

			for (int f = 0; f < 2700 && whole.Count < volley_size.Count; f++) {
				play.frame();
				// Bullets are pooled: a new one is one that was not flying the frame before.
				List<bullet_t> now = fight.all<bullet_t>();
				foreach (var p in cur) {
					List<bullet_t> fresh = now.Except(last).Where(b => b.get_owner() == p.Value).ToList();
					if (fresh.Count > 0 && !volleys.ContainsKey(p.Key)) {
						volleys[p.Key] = fresh;
						volley_frame[p.Key] = f;
					}
					// A few frames on, the volley still flies whole.
					if (volley_frame.ContainsKey(p.Key) && volley_frame[p.Key] == f - 3) {
						Assert.All(volleys[p.Key], b => Assert.True(b.is_active(), p.Key + " volley"));
						whole.Add(p.Key);
					}
				}
				last = now;
				foreach (var p in cur.ToList()) {
					bubble_eff_t eff = play.field<bubble_eff_t>(p.Value, "bubble_eff");
					if (eff != null && eff.is_active() &&
						play.field<List<bubble_t>>(eff, "bubbles").Count + play.field<List<mini_bubble_t>>(eff, "mini_bubbles").Count > 0)
						trailed.Add(p.Key);
					// One that touched the sub before it fired is built again at its spot.
					if (!p.Value.is_active() && volley_size.ContainsKey(p.Key) && !volleys.ContainsKey(p.Key))
						cur[p.Key] = fight.spawn(p.Key, spots[p.Key].X, spots[p.Key].Y);
				}
			}
			Assert.Equal(volley_size.Keys.OrderBy(t => t), whole.OrderBy(t => t));
			Assert.All(volley_size, v => Assert.Equal(v.Value, volleys[v.Key].Count));
			for (int i = 0; i < first.Count; i++)
				Assert.NotEqual(starts[i], first[i].get_pos());
			Assert.Equal(small_types.Where(t => t != enemy_t.type_t.jellyfish && t != enemy_t.type_t.crab).OrderBy(t => t),
				trailed.OrderBy(t => t));
		}

		[Fact]
		public void shots_kill_every_type_paying_bounty_times_combo_with_text_and_explosion()
		{
			fight.to_level("infinite_special");
			var bounty = new Dictionary<enemy_t.type_t, int> {
				{ enemy_t.type_t.paleofish, 1 }, { enemy_t.type_t.nautilus, 1 },
				{ enemy_t.type_t.jellyfish, 0 }, { enemy_t.type_t.pointyfish, 1 },
				{ enemy_t.type_t.mouthfish, 1 }, { enemy_t.type_t.puffafish, 1 },
				{ enemy_t.type_t.angelfish, 1 }, { enemy_t.type_t.crab, 1 },
				{ enemy_t.type_t.goldfish, 10 }, { enemy_t.type_t.darkfish, 1 },
			};
			Func<effect_t, bool> blast = fx => play.field<coll_t>(fx, "coll") != null;
			foreach (enemy_t.type_t type in small_types) {
				// The waves go on: the fish they brought meanwhile are let go, so none takes a
				// shot. Effects are pooled: the last kill's text and explosion are let go first.
				fight.quiet();
				play.until(() => fight.all<stext_effect_t>().Count == 0 &&
					fight.all<explo_effect_t>().Count == 0 && !fight.all<effect_t>().Any(blast));
				enemy_t e = fight.spawn(type, fight.sub.X + 1000, 600);
				float life = fight.life(e);
				int mul = player_t.g.get_combo_mul();
				int money = player_t.g.get_money();

				// Each normal shot takes 5; the last one kills.
				int shots = 0;
				while (fight.life(e) > 0) {
					bullet_t b = fight.shoot(e.get_pos());
					shots++;
					play.until(() => !b.is_active(), 60);
					Assert.Equal(life - 5 * shots, fight.life(e));
				}
				Assert.Equal((int)Math.Ceiling(life / 5), shots);
				play.until(() => !e.is_active(), 30);

				int pay = bounty[type] * mul;
				Assert.Equal(money + pay, player_t.g.get_money());
				var new_texts = fight.all<stext_effect_t>();
				if (pay > 0) {
					Assert.Equal(Math.Min(mul + 1, 99), player_t.g.get_combo_mul());
					Assert.Equal("+" + pay, play.field<string>(play.field<stext_t>(new_texts.Single(), "stext"), "text"));
				}
				else {
					Assert.Equal(mul, player_t.g.get_combo_mul());
					Assert.Empty(new_texts);
				}
				// The death explosion; the puffafish bursts into its blast instead.
				if (type == enemy_t.type_t.puffafish)
					Assert.Contains(fight.all<effect_t>(), fx => blast(fx));
				else
					Assert.Single(fight.all<explo_effect_t>());
			}
		}

		[Fact]
		public void combo_multiplier_steps_down_one_a_window_when_no_kill_comes()
		{
			fight.to_level("infinite_special");
			fight.quiet();
			for (int i = 0; i < 3; i++)
				fight.kill(fight.spawn(enemy_t.type_t.paleofish, fight.sub.X + 1000, 600));
			Assert.Equal(1 + 2 + 3, player_t.g.get_money());
			Assert.Equal(4, player_t.g.get_combo_mul());
			// The window is 1.5 s less a hundredth per step (1.46 s at 4, 44 frames); each time it
			// runs out the multiplier drops by one, down to 1.
			play.frames(40);
			Assert.Equal(4, player_t.g.get_combo_mul());
			play.frames(10);
			Assert.Equal(3, player_t.g.get_combo_mul());
			play.frames(45);
			Assert.Equal(2, player_t.g.get_combo_mul());
			play.frames(45);
			Assert.Equal(1, player_t.g.get_combo_mul());
			fight.kill(fight.spawn(enemy_t.type_t.goldfish, fight.sub.X + 1000, 600));
			Assert.Equal(6 + 10, player_t.g.get_money());
		}

		/// <summary>The ring of enemy bullets the nautilus fires, once it has fired it.</summary>
		static List<bullet_t> ring_of(enemy_t nautilus)
		{
			play.until(() => fight.all<bullet_t>().Count(b => b.get_owner() == nautilus) == 3, 300);
			return fight.all<bullet_t>().Where(b => b.get_owner() == nautilus).ToList();
		}

		static coll_t coll(object o)
		{
			return play.field<coll_t>(o, "coll");
		}

		/// <summary>Whether a, moved onto b, touches it, and b, moved onto a, touches a.</summary>
		static bool[] hits(coll_t a, coll_t b)
		{
			return new[] { a.check_collide(b.get_pos(), b) < 1, b.check_collide(a.get_pos(), a) < 1 };
		}

		[Fact]
		public void a_pair_collides_only_with_each_group_in_the_others_mask()
		{
			fight.to_level("infinite_special");
			float x = fight.sub.X + 700;
			coll_t sub = coll(player_t.g);
			coll_t angel = coll(fight.spawn(enemy_t.type_t.angelfish, x, 500));
			coll_t angel2 = coll(fight.spawn(enemy_t.type_t.angelfish, x, 520));
			coll_t gold = coll(fight.spawn(enemy_t.type_t.goldfish, x, 540));
			coll_t pale = coll(fight.spawn(enemy_t.type_t.paleofish, x, 560));
			// Far enough off that it fires before it can swim into the sub.
			List<bullet_t> ring = ring_of(fight.spawn(enemy_t.type_t.nautilus, x + 500, 490));
			coll_t shot = coll(fight.shoot(new Vector2(x - 300, 400)));
			var yes = new[] { true, true };
			var no = new[] { false, false };
			Assert.Equal(yes, hits(sub, pale));               // touching hurts the sub, kills the fish
			Assert.Equal(no, hits(sub, gold));                // the goldfish names no player
			Assert.Equal(yes, hits(shot, angel));             // angelfish can be shot
			Assert.Equal(no, hits(angel, angel2));            // and pass through each other
			Assert.Equal(no, hits(coll(ring[0]), coll(ring[1])));   // a ring flies out whole
			Assert.Equal(yes, hits(sub, coll(ring[2])));      // enemy shots hurt the sub
			Assert.Equal(yes, hits(shot, coll(ring[0])));     // and can be shot down
			Assert.Equal(no, hits(shot, sub));

			// Blasts kill enemies; the puffafish's the sub too, the bomb's enemy shots.
			fight.kill(fight.spawn(enemy_t.type_t.puffafish, x + 300, 600));
			coll_t puffa_blast = coll(fight.all<effect_t>().Single(fx => coll(fx) != null));
			Assert.Equal(yes, hits(puffa_blast, angel));
			Assert.Equal(yes, hits(puffa_blast, pale));
			Assert.Equal(yes, hits(puffa_blast, sub));
			super_bomb_t.create(new Vector2(x - 600, 500));
			play.until(() => fight.bomb_blasts().Count > 0, 60);
			coll_t bomb_blast = fight.bomb_blasts()[0];
			// A new goldfish: the first may have swum into the puffafish's blast meanwhile.
			Assert.Equal(yes, hits(bomb_blast, coll(fight.spawn(enemy_t.type_t.goldfish, x, 540))));
			// The live ring shot nearest the blast, so the check is a short move, as in play.
			bullet_t near = ring.Where(b => b.is_active()).OrderBy(b => Math.Abs(fight.x_dist(b.get_pos(), bomb_blast.get_pos()))).First();
			Assert.Equal(yes, hits(bomb_blast, coll(near)));
			Assert.Equal(no, hits(bomb_blast, sub));
		}

		[Fact]
		public void swept_circle_test_finds_the_first_touch_along_a_move()
		{
			fight.to_level("infinite_special");
			enemy_t pale = fight.spawn(enemy_t.type_t.paleofish, fight.sub.X + 700, 500);
			Vector2 p = pale.get_pos();
			// A shot (circle 4) 40 left of the fish (circle 16): they touch 20 apart.
			player_t.gen_bullet(false, player_t.g, p - new Vector2(40, 0), 1.0f);
			coll_t shot = coll(fight.all<bullet_t>().Last());
			coll_t fish = coll(pale);
			Assert.Equal(0.4f, shot.check_collide(p + new Vector2(10, 0), fish), 3);
			// (-40,0) + t(30,12) is 20 from the centre at t = (2400 - sqrt(748800)) / 2088.
			Assert.Equal(0.7350f, shot.check_collide(p + new Vector2(-10, 12), fish), 3);
			// A move that ends clear of the fish is no hit, even one that passes through it.
			Assert.Equal(1.0f, shot.check_collide(p + new Vector2(-40, 30), fish));
			Assert.Equal(1.0f, shot.check_collide(p + new Vector2(30, 0), fish));
			// Touching at the start and at the end is a hit at once.
			player_t.gen_bullet(false, player_t.g, p - new Vector2(15, 0), 1.0f);
			coll_t close = coll(fight.all<bullet_t>().Last());
			Assert.Equal(0.0f, close.check_collide(p - new Vector2(12, 0), fish));
		}

		[Fact]
		public void touching_an_enemy_hurts_the_sub_and_kills_the_enemy()
		{
			fight.to_level("infinite_special", invincible: false);
			fight.quiet();
			Vector2 s = fight.sub;
			// What is made this frame first moves the next.
			enemy_t gold = fight.spawn(enemy_t.type_t.goldfish, s.X + 10, s.Y);
			play.frames(3);
			Assert.True(gold.is_active());
			Assert.Equal(3, player_t.g.get_life());

			enemy_t pale = fight.spawn(enemy_t.type_t.paleofish, s.X + 10, s.Y);
			play.frames(2);
			Assert.False(pale.is_active());
			Assert.Equal(2, player_t.g.get_life());
			Assert.Equal(1, player_t.g.get_money());
			Assert.True(player_t.g.get_hurt());
			// For a second after a hit the sub is not hurt again; what touches it still dies.
			enemy_t pale2 = fight.spawn(enemy_t.type_t.paleofish, s.X + 10, s.Y);
			play.frames(2);
			Assert.False(pale2.is_active());
			Assert.Equal(2, player_t.g.get_life());
			play.until(() => !player_t.g.get_hurt(), 31);
		}

		[Fact]
		public void enemy_shots_hurt_the_sub_fly_out_whole_and_can_be_shot_down()
		{
			fight.to_level("infinite_special", invincible: false);
			fight.quiet();
			Vector2 s = fight.sub;
			// Far enough off that, swimming at the sub, it fires its ring nowhere near it.
			enemy_t nautilus = fight.spawn(enemy_t.type_t.nautilus, s.X + 1200, 490);
			List<bullet_t> ring = ring_of(nautilus);
			play.frames(20);
			Assert.All(ring, b => Assert.True(b.is_active()));
			// The ring shot farthest from the nautilus, so that the fish, swimming along with the
			// shot flying its way, takes none of the sub's. Aimed where it will be when the shot
			// first moves, two frames on; a shot that passes it by is fired again.
			bullet_t target = ring.OrderBy(b => level_t.g.v_dist(b.get_pos(), nautilus.get_pos()).Length()).Last();
			for (int shots = 0; target.is_active(); shots++) {
				Assert.True(shots < 3, "ring bullet not shot down");
				bullet_t shot = fight.shoot(target.get_pos() + target.get_vel() * 2);
				play.until(() => !shot.is_active(), 10);
			}
			Assert.All(ring.Where(b => b != target), b => Assert.True(b.is_active()));

			// Paleofish swim past above and below the sub (out of touch) and fire aimed shots.
			for (int i = 0; i < 10; i++)
				fight.spawn(enemy_t.type_t.paleofish, s.X - 250 + 50 * i, s.Y + (i % 2 == 0 ? 60 : -50));
			List<enemy_t> fish = entity_man_t.g.get_enemies().Skip(entity_man_t.g.get_enemies().Count - 10).ToList();
			List<bullet_t> near = null;
			play.until(() => {
				if (player_t.g.get_life() < 3)
					return true;
				near = fight.all<bullet_t>().Where(b => b.get_owner() is enemy_t &&
					(b.get_pos() - fight.sub).Length() < 60).ToList();
				return false;
			}, 900);
			Assert.Contains(near, b => !b.is_active());
			Assert.All(fish, e => Assert.True(e.is_active()));
		}

		[Fact]
		public void jellyfish_carry_off_a_miner_and_its_pump_cracks_unless_shot_first()
		{
			fight.to_level("bay_1");
			miner_t miner = entity_man_t.g.get_miners().Single();
			pumpstation_t pump = play.field<pumpstation_t>(miner, "pumpstation");
			sprite_t pump_spr = play.field<sprite_t>(pump, "spr");
			sprite_t miner_spr = play.field<sprite_t>(miner, "spr");
			float ground = miner.get_pos().Y;
			Func<enemy_t> jelly_by_miner = () => fight.spawn(enemy_t.type_t.jellyfish,
				miner.get_pos().X + 100, 500);

			// Within 300 of a miner a jellyfish goes for it and grabs it.
			enemy_t jelly = jelly_by_miner();
			play.until(() => miner.is_abducted(), 300);
			Assert.Equal((int)miner_t.seq_id_t.struggle, miner_spr.get_seq_id());
			Assert.Equal((int)pumpstation_t.seq_id_t.abducted, pump_spr.get_seq_id());
			play.frames(30);
			Assert.True(miner.get_pos().Y < ground - 20);

			// Shot, it lets go: the miner falls back and walks on, his pump pumps again.
			fight.kill(jelly);
			Assert.False(miner.is_abducted());
			Assert.Equal((int)pumpstation_t.seq_id_t.normal, pump_spr.get_seq_id());
			play.until(() => miner.get_pos().Y == ground, 120);
			Assert.Equal(miner_spr.get_seq_id() == (int)miner_t.seq_id_t.left ? "left" : "right",
				play.field<float>(miner, "vel_x") < 0 ? "left" : "right");

			// Not shot, it carries him off the top: he is lost and his pump cracks.
			jelly = jelly_by_miner();
			play.until(() => miner.is_abducted(), 300);
			play.until(() => !jelly.is_active(), 1200);
			Assert.False(miner.is_active());
			Assert.Empty(entity_man_t.g.get_miners());
			Assert.True(play.field<sprite_t>(pump, "explosion_spr").is_visible());
			play.frame();
			Assert.Equal((int)pumpstation_t.seq_id_t.cracked, pump_spr.get_seq_id());
		}

		[Fact]
		public void a_killed_goldfish_drops_divers_high_a_bomb_midwater_and_health_low()
		{
			fight.to_level("infinite_special");
			float top = level_t.g.get_water_top(), bottom = level_t.g.get_water_bottom();
			float third = (bottom - top) / 3;
			var drops = new[] { pickup_t.type_t.support_diver, pickup_t.type_t.superbomb, pickup_t.type_t.health };
			for (int band = 0; band < 3; band++) {
				enemy_t gold = fight.spawn(enemy_t.type_t.goldfish, fight.sub.X + 1000, 500);
				// Shot in the middle of its third of the water, as it swims up and down.
				float mid = top + third * (band + 0.5f);
				play.until(() => Math.Abs(gold.get_pos().Y - mid) < 25, 300);
				var before = fight.all<pickup_t>();
				fight.kill(gold);
				pickup_t drop = fight.all<pickup_t>().Except(before).Single();
				Assert.Equal(drops[band], drop.get_type());
			}
		}

		/// <summary>Puts a pickup just ahead of the sub and nudges the sub into it.</summary>
		static void collect(pickup_t.type_t type)
		{
			pickup_t p = pickup_t.create(type, fight.sub + new Vector2(10, 0));
			play.keys(play.right);
			Assert.False(p.is_active());
		}

		[Fact]
		public void pickups_heal_set_off_the_super_bomb_and_call_divers()
		{
			fight.to_level("infinite_special");
			fight.quiet();
			for (int i = 4; i <= 6; i++) {
				collect(pickup_t.type_t.health);
				Assert.Equal(Math.Min(i, player_t.life_max), player_t.g.get_life());
			}

			// The bomb's clusters fly out and burst; a fish in a burst dies and pays.
			collect(pickup_t.type_t.superbomb);
			super_bomb_t bomb = fight.all<super_bomb_t>().Single();
			Assert.Equal(12 + 18 + 24 + 30, play.field<System.Collections.IList>(bomb, "clusters").Count);
			float top = level_t.g.get_water_top() + 30, bottom = level_t.g.get_water_bottom() - 30;
			Func<coll_t> in_water = () => fight.bomb_blasts().FirstOrDefault(c => c.get_pos().Y > top && c.get_pos().Y < bottom);
			play.until(() => in_water() != null, 60);
			int money = player_t.g.get_money() + player_t.g.get_combo_mul();
			enemy_t pale = fight.spawn(enemy_t.type_t.paleofish, in_water().get_pos().X, in_water().get_pos().Y);
			play.until(() => !pale.is_active(), 3);
			Assert.Equal(money, player_t.g.get_money());
			play.until(() => !bomb.is_active(), 60);

			// Two divers drop in, follow the sub and shoot when it does, for 15 s.
			collect(pickup_t.type_t.support_diver);
			List<support_diver_t> divers = fight.all<support_diver_t>();
			Assert.Equal(2, divers.Count);
			play.until(() => divers.All(d => !play.field<bool>(d, "intro")), 120);
			play.keys("ssssss");
			Assert.Equal(2, fight.all<bullet_t>().Select(b => b.get_owner()).OfType<support_diver_t>().Distinct().Count());
			Assert.All(divers, d => Assert.True((play.field<Vector2>(d, "pos") - fight.sub).Length() < 200));
			// A second pickup renews their time.
			play.frames(200);
			collect(pickup_t.type_t.support_diver);
			Assert.Equal(2, fight.all<support_diver_t>().Count);
			Assert.All(divers, d => Assert.True(play.field<float>(d, "time_left") > 14.9f));
			play.until(() => divers.All(d => !d.is_active()), 15 * 30 + 30);
			Assert.Null(play.field<support_diver_t[]>(player_t.g, "divers")[0]);
		}

		[Fact]
		public void the_puffafish_blast_kills_what_it_touches_the_sub_included()
		{
			fight.to_level("infinite_special", invincible: false);
			fight.quiet();
			enemy_t puffa = fight.spawn(enemy_t.type_t.puffafish, fight.sub.X + 50, fight.sub.Y);
			fight.shoot(puffa.get_pos());
			play.until(() => fight.life(puffa) <= 0, 3);
			// It bursts where it died when its "explode" ends, and pays then; the sub edges closer.
			for (int i = 0; i < 10 && puffa.is_active(); i++)
				play.keys(play.right);
			Assert.False(puffa.is_active());
			Assert.Equal(1, player_t.g.get_money());
			Assert.Equal(3, player_t.g.get_life());
			enemy_t pale = fight.spawn(enemy_t.type_t.paleofish, puffa.get_pos().X, puffa.get_pos().Y + 40);
			for (int i = 0; i < 6 && player_t.g.get_life() == 3; i++)
				play.keys(play.right);
			Assert.Equal(2, player_t.g.get_life());
			Assert.False(pale.is_active());
		}
	}
}
