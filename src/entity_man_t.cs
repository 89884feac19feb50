/*
 * Owns every live entity, updating them each frame and disposing of those that have gone inactive.
 * Entities added at any time wait in new_entities and join the main list only at the end of
 * update, so an update pass never sees entities created during it. The enemy, jellyfish and gem
 * counters and the miner and enemy lists are kept in step on add and on removal.
 */
using System.Collections.Generic;

namespace game
{
	public class entity_man_t
	{
		public static entity_man_t g;

		List<entity_t> entities = new List<entity_t>(16*256);
		List<entity_t> new_entities = new List<entity_t>(4*256);
		List<miner_t> miners = new List<miner_t>(32);
		List<enemy_t> enemies = new List<enemy_t>(4*256);

		int enemy_cnt;
		int jellyfish_cnt;
		int gem_cnt;

		public entity_man_t() {
			g = this;
			gem_cnt = 0;
		}
		public void dispose() {
			// Pending entities are merged first so that they are disposed too.
			entities.AddRange(new_entities);
			new_entities.Clear();
			for (int i = 0; i < entities.Count; i++) {
				entities[i].dispose();
			}
			entities.Clear();
			miners.Clear();
			enemies.Clear();

			g = null;
		}

		public void add_entity(entity_t entity) {
			// Counters rise here, at add time, before the entity's first update.
			new_entities.Add(entity);
			if (entity is pickup_t) {
				pickup_t pickup = entity as pickup_t;
				if (pickup.is_gem()) {
					gem_cnt++;
				}
			}
			if (entity is enemy_t) {
				enemy_cnt++;
			}
			if (entity is jellyfish_t) {
				jellyfish_cnt++;
			}
			if (entity is miner_t) {
				miners.Add(entity as miner_t);
			}
			if (entity is enemy_t) {
				enemies.Add(entity as enemy_t);
			}
		}
		public int get_enemy_cnt() {
			return enemy_cnt;
		}
		public int get_jellyfish_cnt() {
			return jellyfish_cnt;
		}
		public int get_gem_cnt() {
			return gem_cnt;
		}
		public List<miner_t> get_miners() {
			return miners;
		}
		public List<enemy_t> get_enemies() {
			return enemies;
		}

		public void update() {
			for (int i = 0; i < entities.Count; i++) {
				var entity = entities[i];
				if (!entity.is_active()) {
					continue;
				}
				entity.update();
			}
			for (int i = 0; i < entities.Count; i++) {
				var entity = entities[i];
				if (!entity.is_active()) {
					if (entity is pickup_t) {
						pickup_t pickup = entity as pickup_t;
						if (pickup.is_gem()) {
							gem_cnt--;
						}
					}
					if (entity is enemy_t) {
						enemy_cnt--;
					}
					if (entity is jellyfish_t) {
						jellyfish_cnt--;
					}
					// For entities of other types the cast yields null, which neither list
					// contains, so Remove changes nothing.
					miners.Remove(entity as miner_t);
					enemies.Remove(entity as enemy_t);
					entity.dispose();
				}
			}
			entities.RemoveAll(entity =>{
				return !entity.is_active();
			});
			entities.AddRange(new_entities);
			new_entities.Clear();
		}
	}
}
