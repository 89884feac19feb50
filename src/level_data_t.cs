/*
 * Defines a per-stage settings record and a static dictionary mapping 25 stage names to one
 * instance each. Each entry bundles a water_level_t value, a width, four background tile numbers,
 * plant scenery placements, nullable tanker and miner x lists, an ordered array of
 * enemy_gen_data_t objects each built from one enemy-type-to-int dictionary, a music name,
 * nullable intro and outro names and an infinite flag. Callers look an entry up by key and read
 * its public fields. Those fields and the dictionary are mutable and shared, so a change made
 * through one lookup is seen by every later one.
 */
using System.Collections.Generic;

using Sce.PlayStation.Core;

namespace game {
    /// <summary>
    /// Plain record with eleven public, writable fields and a single constructor that stores its
    /// eleven arguments in them; it has no methods and performs no checks. Each of the 25 entries
    /// in levels builds its own arrays and dictionaries with new, so no two entries share an array
    /// object. Editing one entry's bg_tile_nums or enemy_gens therefore leaves every other entry
    /// unchanged, even where their contents are identical.
    /// </summary>
    public class level_data_t {
        /// <summary>
        /// Three water_level_t members appear in the table: ocean in 17 entries, entertainment in 5
        /// (bay_secret, cove_secret, cove_3, coast_6, depth_3) and depths in 3 (cove_2, coast_3,
        /// coast_4). The value is set per entry, not per key prefix: cove_1 is ocean, cove_2 is
        /// depths and cove_3 is entertainment, so it cannot be inferred from the name and has to be
        /// read from this field.
        /// </summary>
        public water_level_t water_level;
        /// <summary>
        /// Every entry passes 3 * 1024, a constant expression the compiler folds to 3072. All
        /// tanker and miner x values in the table fall inside it, from 20 (depth_3's first tanker)
        /// to 2800 (the last miner of coast_2, coast_3 and depth_1). Scenery x positions reach
        /// further, up to 3300 in cove_4 and coast_3, which stays below the 3 * 1024 + 256 = 3328
        /// that every scenery item receives as its last argument.
        /// </summary>
        public int width;
        /// <summary>
        /// Four ints in descending order in every entry: {13, 12, 10, 8} everywhere except
        /// bay_secret, whose first value is 14. Each entry creates its own array with new int[], so
        /// the 24 identical lists are 24 separate objects and a write to one does not reach the
        /// others. The length is not checked here; every entry in the table supplies exactly four
        /// values.
        /// </summary>
        public int[] bg_tile_nums;
        /// <summary>
        /// Never null in the table: bay_secret, cove_secret and depth_secret pass a zero-length
        /// array, so a loop over it runs zero times instead of throwing. Other entries hold from 7
        /// items (bay_1, bay_2) to 27 (cove_3), all built with depth_base_t.plant, 0 and
        /// pos_space_t.mod_world. The lists are not kept in x order, as cove_4 places 150 before
        /// 130 and infinite_special starts at 1220 and 1520 before 200, and two items can share an
        /// x, such as cove_3's pair at 1600.
        /// </summary>
        public scenery_data_t[] scenery_datas = null;
        /// <summary>
        /// This can be null, and readers must check for that. Most ocean stages and
        /// infinite_special pass null, while others give one to four x positions. The positions are
        /// plain world x values: cove_secret's first tanker, 2 * 256 + 88, is at 600.
        /// </summary>
        public int[] tanker_xs = null;
        /// <summary>
        /// This can be null, as in bay_secret, cove_secret and infinite_special. When present, it
        /// holds one to five x positions, for example depth_1's {600, 1000, 1836, 2400, 2800}.
        /// bay_4's miners at 3 * 256 = 768 and 2 * 1024 + 256 = 2304 follow the same scale.
        /// </summary>
        public int[] miner_xs = null;
        /// <summary>
        /// An ordered array whose elements are each constructed from one Dictionary mapping
        /// enemy_t.type_t to an int; the ints in the table run from 1 to 20. Lengths run from 1 in
        /// the three secret entries to 16 in infinite_special, and each is written twice, as the
        /// size in new enemy_gen_data_t[n] and as the element count, which the compiler requires to
        /// agree. goldfish carries 1 everywhere except depth_4's second element, where it is 3, and
        /// giant_nautilus appears only once, in depth_boss's second element.
        /// </summary>
        public enemy_gen_data_t[] enemy_gens;
        /// <summary>
        /// Never null in the table, with six names in use. bay entries use level_music01;
        /// cove_secret and cove_1 to cove_3 use level_music02; cove_4, coast_1, coast_2 and coast_4
        /// use level_music03; coast_3, coast_5 and coast_6 use level_music04; every depth entry
        /// uses level_music05; infinite_special uses extra_music. The track does not follow the key
        /// prefix one to one, so code that needs it reads this field rather than deriving it from
        /// the name.
        /// </summary>
        public string music_name;
        /// <summary>
        /// Null in 16 of the 25 entries, so a reader that dereferences it without a null check
        /// throws for most keys. It is set for bay_1 to bay_4 (ui/intro_01 to ui/intro_04), cove_1
        /// (ui/intro_05), coast_1 (ui/intro_06), depth_1 (ui/intro_07), depth_boss (ui/intro_08)
        /// and infinite_special (ui/intro_infinite), so the numbered names rise in the same order
        /// in which their keys are listed.
        /// </summary>
        public string intro_name = null;
        /// <summary>
        /// Null in 20 entries and set in five: bay_4 (ui/outro_01), cove_4 (ui/outro_02), coast_6
        /// (ui/outro_03), depth_6 (ui/outro_04) and depth_boss (ui/outro_boss). bay_4 and
        /// depth_boss are the only entries that set both an intro and an outro, so neither field
        /// can be used to predict whether the other is present.
        /// </summary>
        public string outro_name = null;
        /// <summary>
        /// True only for infinite_special, the entry that also passes null for both x lists, uses
        /// extra_music and has the longest gen array, 16 elements. In that array paleofish cycles
        /// 6, 4, 2 from the first element and nautilus cycles 6, 4, 2 from the second, while the
        /// number of enemy types per element never decreases, going from 1 in the first element to
        /// 7 in the last.
        /// </summary>
        public bool infinite = false;

        /// <summary>
        /// Takes the eleven values positionally, in field order, and stores each unchanged; nothing
        /// is validated, so null, empty or out-of-range arguments reach readers exactly as given.
        /// tanker_xs and miner_xs are adjacent int[] parameters and intro_name and outro_name are
        /// adjacent strings, so swapping either pair still compiles: cove_4 passes null then
        /// ui/outro_02, and reversing those two would silently move the name into intro_name.
        /// </summary>
        public level_data_t(water_level_t i_water_level, int i_width, int[] i_bg_tile_nums, scenery_data_t[] i_scenery_datas, int[] i_tanker_xs, int[] i_miner_xs, enemy_gen_data_t[] i_enemy_gens, string i_music_name, string i_intro_name, string i_outro_name, bool i_infinite) {
            // These stores run after the field initializers, so the = null and = false defaults
            // declared on six fields are always replaced; since this is the class's only
            // constructor, every field a reader sees holds exactly the argument the caller passed.
            water_level = i_water_level;
            // Stored alone, with no link to the other arguments: nothing here checks that the x
            // lists or scenery positions fit inside it. If a smaller width were passed, depth_1's
            // miner at 2800 or coast_3's plant at 3300 would simply lie beyond it, and no error
            // would be raised.
            width = i_width;
            // Arrays are reference types, so the field holds the caller's array itself, not a
            // copy; a later write to that array through any reference also changes this entry.
            bg_tile_nums = i_bg_tile_nums;
            // A zero-length array and null stay distinct here: the secret entries pass new
            // scenery_data_t[0], leaving the field non-null but empty, whereas a null argument
            // would leave the field null.
            scenery_datas = i_scenery_datas;
            // A null argument leaves the field null, which 14 of the 25 entries do; each of the 11
            // non-null lists holds one to four values in ascending order.
            tanker_xs = i_tanker_xs;
            // Null in three entries (bay_secret, cove_secret, infinite_special) and non-null in
            // 22, each list ascending; bay_2, bay_3, cove_1 and cove_2 all pass {968, 2104}, but
            // as four separate arrays.
            miner_xs = i_miner_xs;
            // Only the array reference is stored, so every lookup of the same key yields the same
            // array and the same element objects; replacing an element through one lookup changes
            // it for all later readers of that entry.
            enemy_gens = i_enemy_gens;
            // Strings are immutable, so sharing the reference cannot change the name under a
            // reader. Several entries pass the same value, for example bay_secret through bay_4
            // all pass level_music01.
            music_name = i_music_name;
            // Null is stored unchanged, so an entry without an intro has a null field rather than
            // a placeholder name.
            intro_name = i_intro_name;
            // Same handling as intro_name; ui/outro_boss, passed only by depth_boss, is the one
            // outro name in the table without a number.
            outro_name = i_outro_name;
            // Every entry except infinite_special passes false. That entry is also the last key in
            // the initializer, but Dictionary does not guarantee enumeration order, so code should
            // find it by key or by this flag, not by position.
            infinite = i_infinite;
        }

        /// <summary>
        /// Built once as a static field initializer, which runs no later than the first access to a
        /// static field of level_data_t; the field is not readonly, so code can replace the whole
        /// dictionary. Lookups use the default string comparer, so keys are case-sensitive: the
        /// indexer throws KeyNotFoundException for a name such as Bay_1, while TryGetValue returns
        /// false. A repeated key here, or a repeated enemy type in any inner dictionary, makes Add
        /// throw ArgumentException during initialization, surfacing as TypeInitializationException.
        /// Example: levels["depth_boss"].enemy_gens.Length is 6.
        /// </summary>
        public static Dictionary<string, level_data_t> levels = new Dictionary<string, level_data_t> {
            // secret level
            {"bay_secret", new level_data_t(water_level_t.entertainment, 3 * 1024, new int[]{14, 12, 10, 8}, new scenery_data_t[0], new int[]{80}, null, new enemy_gen_data_t[1] {
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.angelfish, 20}})
            }
            , "level_music01", null, null, false) },

            {"bay_1", new level_data_t(water_level_t.ocean, 3 * 1024, new int[]{13, 12, 10, 8}, new scenery_data_t[]{
                new scenery_data_t("plants/plant01", new Vector2(0 + 400, 560), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant02", new Vector2(0 + 1020, 520), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant01", new Vector2(0 + 1120, 550), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant02", new Vector2(0 + 1400, 540), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant01", new Vector2(0 + 2520, 510), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant02", new Vector2(0 + 2620, 530), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant01", new Vector2(0 + 3200, 555), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
            },
            null,
            new int[]{1836},
            new enemy_gen_data_t[4] {
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.paleofish, 6}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 1},{enemy_t.type_t.paleofish, 10}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 1},{enemy_t.type_t.paleofish, 10}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 1},{enemy_t.type_t.paleofish, 15}}),
            },
            "level_music01", "ui/intro_01", null, false) },

            {"bay_2", new level_data_t(water_level_t.ocean, 3 * 1024, new int[]{13, 12, 10, 8}, new scenery_data_t[]{
                new scenery_data_t("plants/plant02", new Vector2(0 + 660, 500), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant01", new Vector2(0 + 760, 470), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant01", new Vector2(0 + 1636, 500), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant02", new Vector2(0 + 1836, 460), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant01", new Vector2(0 + 2636, 420), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant02", new Vector2(0 + 2800, 510), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant01", new Vector2(0 + 3200, 480), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
            },
            null,
            new int[]{968, 2104},
            new enemy_gen_data_t[3] {
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.puffafish, 10}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 1},{enemy_t.type_t.paleofish, 15}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 1},{enemy_t.type_t.puffafish, 10},{enemy_t.type_t.paleofish, 15}}),
            },
            "level_music01", "ui/intro_02", null, false) },

            {"bay_3", new level_data_t(water_level_t.ocean, 3 * 1024, new int[]{13, 12, 10, 8}, new scenery_data_t[]{
                new scenery_data_t("plants/plant02", new Vector2(0 + 10, 500), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant01", new Vector2(0 + 110, 550), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant01", new Vector2(0 + 530, 520), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant02", new Vector2(0 + 600, 420), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant01", new Vector2(0 + 690, 480), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant02", new Vector2(0 + 1400, 520), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant01", new Vector2(0 + 1500, 420), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant02", new Vector2(0 + 1560, 560), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant01", new Vector2(0 + 2020, 480), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant02", new Vector2(0 + 2100, 430), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant01", new Vector2(0 + 2900, 440), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant02", new Vector2(0 + 3000, 490), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant01", new Vector2(0 + 3200, 415), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
            },
            null,
            new int[]{968, 2104},
            new enemy_gen_data_t[3] {
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.nautilus, 5}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 1},{enemy_t.type_t.paleofish, 5},{enemy_t.type_t.nautilus, 8}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 1},{enemy_t.type_t.paleofish, 5},{enemy_t.type_t.nautilus, 10}}),
            },
            "level_music01", "ui/intro_03", null, false) },

            {"bay_4", new level_data_t(water_level_t.ocean, 3 * 1024, new int[]{13, 12, 10, 8}, new scenery_data_t[]{
                new scenery_data_t("plants/plant01", new Vector2(0 + 0, 490), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant02", new Vector2(0 + 150, 430), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant02", new Vector2(0 + 220, 550), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant01", new Vector2(0 + 630, 500), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant01", new Vector2(0 + 1100, 530), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant02", new Vector2(0 + 1280, 480), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant01", new Vector2(0 + 2000, 520), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant02", new Vector2(0 + 2910, 540), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant01", new Vector2(0 + 3100, 440), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant02", new Vector2(0 + 3200, 410), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
            },
            null,
            new int[]{3 * 256, 2 * 1024 + 256},
            new enemy_gen_data_t[5] {
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.goldfish, 1},{enemy_t.type_t.paleofish, 5}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 4}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 1}, {enemy_t.type_t.nautilus, 10}, {enemy_t.type_t.goldfish, 1}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 1}, {enemy_t.type_t.nautilus, 10}, {enemy_t.type_t.goldfish, 1}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 2}, {enemy_t.type_t.puffafish, 5}, {enemy_t.type_t.paleofish, 15}}),
            },
            "level_music01", "ui/intro_04", "ui/outro_01", false) },

            // secret level
            {"cove_secret", new level_data_t(water_level_t.entertainment, 3 * 1024, new int[]{13, 12, 10, 8}, new scenery_data_t[0], new int[]{2 * 256 + 88, 1400, 2200}, null, new enemy_gen_data_t[1] {
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.paleofish, 5}, {enemy_t.type_t.nautilus,5}})
            }
            , "level_music02", null, null, false) },

            {"cove_1", new level_data_t(water_level_t.ocean, 3 * 1024, new int[]{13, 12, 10, 8}, new scenery_data_t[]{
                new scenery_data_t("plants/plant07", new Vector2(0 + 100, 570), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 300, 560), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant07", new Vector2(0 + 500, 575), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 1600, 585), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant07", new Vector2(0 + 1800, 580), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 2000, 570), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant05", new Vector2(0 + 2100, 420), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 2200, 565), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant06", new Vector2(0 + 2350, 500), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant07", new Vector2(0 + 2400, 575), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant05", new Vector2(0 + 2550, 430), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 2650, 565), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant06", new Vector2(0 + 2700, 400), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant05", new Vector2(0 + 2820, 460), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant07", new Vector2(0 + 2800, 580), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 3100, 580), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
            },
            new int[]{1150, 1900},
            new int[]{968, 2104},
            new enemy_gen_data_t[4] {
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 5}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 5}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 3}, {enemy_t.type_t.goldfish, 1}, {enemy_t.type_t.nautilus, 15}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 3}, {enemy_t.type_t.nautilus, 10}}),
            },
            "level_music02", "ui/intro_05", null, false) },

            {"cove_2", new level_data_t(water_level_t.depths, 3 * 1024, new int[]{13, 12, 10, 8}, new scenery_data_t[]{
                new scenery_data_t("plants/plant08", new Vector2(0 + 0, 580), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant07", new Vector2(0 + 184, 570), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant06", new Vector2(0 + 230, 420), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 368, 560), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant05", new Vector2(0 + 395, 410), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant07", new Vector2(0 + 552, 565), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 644, 570), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant06", new Vector2(0 + 717, 490), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant07", new Vector2(0 + 1288, 570), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant05", new Vector2(0 + 1380, 500), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 1472, 565), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant07", new Vector2(0 + 1748, 575), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant06", new Vector2(0 + 1840, 470), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant07", new Vector2(0 + 2484, 570), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant05", new Vector2(0 + 2465, 400), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant06", new Vector2(0 + 2741, 460), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 2760, 575), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant05", new Vector2(0 + 2833, 420), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant07", new Vector2(0 + 2944, 560), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
            },
            new int[]{1160, 1930},
            new int[]{968, 2104},
            new enemy_gen_data_t[3] {
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.crab, 6}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 3}, {enemy_t.type_t.crab, 6}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 3}, {enemy_t.type_t.paleofish, 10}, {enemy_t.type_t.crab, 6}}),
            },
            "level_music02", null, null, false) },

            {"cove_3", new level_data_t(water_level_t.entertainment, 3 * 1024, new int[]{13, 12, 10, 8}, new scenery_data_t[]{
                new scenery_data_t("plants/plant08", new Vector2(0 + 0, 580), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant02", new Vector2(0 + 100, 510), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant07", new Vector2(0 + 184, 570), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant01", new Vector2(0 + 300, 420), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant02", new Vector2(0 + 400, 480), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant05", new Vector2(0 + 700, 500), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant07", new Vector2(0 + 750, 570), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant06", new Vector2(0 + 800, 400), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant01", new Vector2(0 + 900, 420), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant07", new Vector2(0 + 1100, 580), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant02", new Vector2(0 + 1160, 460), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant01", new Vector2(0 + 1360, 400), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 1400, 560), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant05", new Vector2(0 + 1460, 400), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant06", new Vector2(0 + 1600, 480), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant07", new Vector2(0 + 1600, 570), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant06", new Vector2(0 + 1700, 540), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant05", new Vector2(0 + 2100, 420), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 2200, 570), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant06", new Vector2(0 + 2200, 520), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant05", new Vector2(0 + 2350, 470), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant07", new Vector2(0 + 2400, 560), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 2600, 580), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant05", new Vector2(0 + 2600, 400), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant06", new Vector2(0 + 2850, 460), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant07", new Vector2(0 + 2900, 560), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant05", new Vector2(0 + 2970, 410), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
            },
            new int[]{1650},
            new int[]{1836},
            new enemy_gen_data_t[4] {
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.angelfish, 15}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 3}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 3}, {enemy_t.type_t.crab, 6}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 3}, {enemy_t.type_t.puffafish, 5}}),
            },
            "level_music02", null, null, false) },

            {"cove_4", new level_data_t(water_level_t.ocean, 3 * 1024, new int[]{13, 12, 10, 8}, new scenery_data_t[]{
                new scenery_data_t("plants/plant02", new Vector2(0 + 150, 500), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 130, 560), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant05", new Vector2(0 + 300, 410), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant07", new Vector2(0 + 400, 575), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant01", new Vector2(0 + 430, 530), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant06", new Vector2(0 + 500, 430), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant05", new Vector2(0 + 950, 420), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant07", new Vector2(0 + 1050, 575), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant06", new Vector2(0 + 1150, 400), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 1700, 570), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant07", new Vector2(0 + 1900, 560), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant05", new Vector2(0 + 1900, 410), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 2000, 580), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant02", new Vector2(0 + 2200, 580), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant07", new Vector2(0 + 2700, 560), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant01", new Vector2(0 + 2710, 500), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 2900, 570), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant07", new Vector2(0 + 3100, 580), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant07", new Vector2(0 + 3300, 575), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
            },
            new int[]{860, 2140},
            new int[]{700, 1400, 2300},
            new enemy_gen_data_t[6] {
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.pointyfish, 5}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.pointyfish, 7}, {enemy_t.type_t.goldfish, 1}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 6}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.pointyfish, 10}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.angelfish, 6}, {enemy_t.type_t.jellyfish, 3}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.angelfish, 10}, {enemy_t.type_t.pointyfish, 10}, {enemy_t.type_t.goldfish, 1}}),
            },
            "level_music03", null, "ui/outro_02", false) },

            {"coast_1", new level_data_t(water_level_t.ocean, 3 * 1024, new int[]{13, 12, 10, 8}, new scenery_data_t[]{
                new scenery_data_t("plants/plant07", new Vector2(0 + 100, 580), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 300, 575), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 500, 570), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant07", new Vector2(0 + 950, 580), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant14", new Vector2(0 + 1100, 470), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant16", new Vector2(0 + 1200, 500), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 1600, 570), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant07", new Vector2(0 + 1800, 565), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant14", new Vector2(0 + 1950, 500), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant12", new Vector2(0 + 2050, 510), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant16", new Vector2(0 + 2200, 430), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 2200, 570), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant16", new Vector2(0 + 2700, 490), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant14", new Vector2(0 + 2800, 450), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant16", new Vector2(0 + 2900, 520), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 3000, 570), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
            },
            new int[]{600, 2200},
            new int[]{800, 2400},
            new enemy_gen_data_t[5] {
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.paleofish, 15}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.puffafish, 10}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 4}, {enemy_t.type_t.goldfish, 1}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 2}, {enemy_t.type_t.paleofish, 10}, {enemy_t.type_t.puffafish, 10}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.paleofish, 20}, {enemy_t.type_t.jellyfish, 4}, {enemy_t.type_t.puffafish, 10}}),
            },
            "level_music03", "ui/intro_06", null, false) },

            {"coast_2", new level_data_t(water_level_t.ocean, 3 * 1024, new int[]{13, 12, 10, 8}, new scenery_data_t[]{
                new scenery_data_t("plants/plant12", new Vector2(0 + 100, 510), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant10", new Vector2(0 + 200, 432), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant11", new Vector2(0 + 350, 510), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant14", new Vector2(0 + 1000, 510), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 1100, 575), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant10", new Vector2(0 + 1250, 432), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant09", new Vector2(0 + 1400, 432), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant16", new Vector2(0 + 1500, 510), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 2000, 580), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant07", new Vector2(0 + 2100, 575), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant11", new Vector2(0 + 2200, 510), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant14", new Vector2(0 + 2300, 430), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant16", new Vector2(0 + 2500, 490), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant14", new Vector2(0 + 2600, 520), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant16", new Vector2(0 + 3200, 530), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 3200, 575), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
            },
            null,
            new int[]{800, 1836, 2800},
            new enemy_gen_data_t[6] {
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.mouthfish, 4}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 4}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.goldfish, 1}, {enemy_t.type_t.mouthfish, 6}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.pointyfish, 6}, {enemy_t.type_t.jellyfish, 4}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.mouthfish, 8}, {enemy_t.type_t.pointyfish, 6}, {enemy_t.type_t.goldfish, 1}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 6}}),
            },
            "level_music03", null, null, false) },

            {"coast_3", new level_data_t(water_level_t.depths, 3 * 1024, new int[]{13, 12, 10, 8}, new scenery_data_t[]{
                new scenery_data_t("plants/plant08", new Vector2(0 + 100, 580), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant07", new Vector2(0 + 300, 570), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant14", new Vector2(0 + 350, 440), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant11", new Vector2(0 + 400, 510), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant09", new Vector2(0 + 600, 432), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant10", new Vector2(0 + 700, 432), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant16", new Vector2(0 + 1050, 450), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant10", new Vector2(0 + 1100, 432), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 1200, 570), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant07", new Vector2(0 + 1400, 560), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 1600, 560), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant18", new Vector2(0 + 1700, 540), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant12", new Vector2(0 + 2100, 510), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant07", new Vector2(0 + 2200, 560), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant09", new Vector2(0 + 2300, 432), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 2450, 580), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant16", new Vector2(0 + 2550, 520), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant14", new Vector2(0 + 2600, 500), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant16", new Vector2(0 + 2700, 460), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant14", new Vector2(0 + 2750, 530), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 3100, 575), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant07", new Vector2(0 + 3300, 580), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
            },
            null,
            new int[]{800, 1836, 2800},
            new enemy_gen_data_t[5] {
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.angelfish, 8}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 2}, {enemy_t.type_t.puffafish, 6}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 3}, {enemy_t.type_t.angelfish, 8}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 2}, {enemy_t.type_t.puffafish, 6}, {enemy_t.type_t.angelfish, 4}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 4}, {enemy_t.type_t.pointyfish, 8}, {enemy_t.type_t.angelfish, 4}}),
            },
            "level_music04", null, null, false) },

            {"coast_4", new level_data_t(water_level_t.depths, 3 * 1024, new int[]{13, 12, 10, 8}, new scenery_data_t[]{
                new scenery_data_t("plants/plant08", new Vector2(0 + 50, 570), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant16", new Vector2(0 + 250, 520), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant14", new Vector2(0 + 400, 490), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant16", new Vector2(0 + 500, 440), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant14", new Vector2(0 + 600, 510), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant07", new Vector2(0 + 1050, 560), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant16", new Vector2(0 + 1200, 440), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant14", new Vector2(0 + 1300, 480), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant16", new Vector2(0 + 1600, 430), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant14", new Vector2(0 + 1800, 430), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant16", new Vector2(0 + 2100, 530), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant16", new Vector2(0 + 2200, 460), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant14", new Vector2(0 + 2300, 430), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant14", new Vector2(0 + 2700, 490), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant16", new Vector2(0 + 2800, 470), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant14", new Vector2(0 + 3000, 510), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 3100, 570), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant07", new Vector2(0 + 3200, 575), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
            },
            null,
            new int[]{800, 2400},
            new enemy_gen_data_t[5] {
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.mouthfish, 4}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.paleofish, 15}, {enemy_t.type_t.goldfish, 1}, {enemy_t.type_t.mouthfish, 2}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.crab, 8}, {enemy_t.type_t.mouthfish, 2}, {enemy_t.type_t.jellyfish, 4}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.paleofish, 10}, {enemy_t.type_t.puffafish, 5}, {enemy_t.type_t.mouthfish, 2}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.paleofish, 10}, {enemy_t.type_t.puffafish, 5}, {enemy_t.type_t.mouthfish, 6}, {enemy_t.type_t.jellyfish, 2}, {enemy_t.type_t.goldfish, 1}}),
            },
            "level_music03", null, null, false) },

            {"coast_5", new level_data_t(water_level_t.ocean, 3 * 1024, new int[]{13, 12, 10, 8}, new scenery_data_t[]{
                new scenery_data_t("plants/plant16", new Vector2(0 + 0, 510), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant09", new Vector2(0 + 150, 432), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant11", new Vector2(0 + 250, 510), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant10", new Vector2(0 + 350, 432), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant14", new Vector2(0 + 400, 460), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 700, 580), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant16", new Vector2(0 + 750, 530), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 900, 575), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant14", new Vector2(0 + 950, 540), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 1100, 560), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant07", new Vector2(0 + 1300, 580), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 1500, 585), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant12", new Vector2(0 + 1800, 510), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant18", new Vector2(0 + 1900, 540), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant16", new Vector2(0 + 2050, 490), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant11", new Vector2(0 + 2200, 510), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 2300, 570), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant10", new Vector2(0 + 2400, 432), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant18", new Vector2(0 + 2500, 540), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
            },
            null,
            new int[]{500, 1400, 2700},
            new enemy_gen_data_t[5] {
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.nautilus, 12}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.nautilus, 10}, {enemy_t.type_t.pointyfish, 4}, {enemy_t.type_t.goldfish, 1}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.nautilus, 8}, {enemy_t.type_t.pointyfish, 8}, {enemy_t.type_t.puffafish, 8}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.nautilus, 6}, {enemy_t.type_t.pointyfish, 12}, {enemy_t.type_t.goldfish, 1}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 6}}),
            },
            "level_music04", null, null, false) },

            {"coast_6", new level_data_t(water_level_t.entertainment, 3 * 1024, new int[]{13, 12, 10, 8}, new scenery_data_t[]{
                new scenery_data_t("plants/plant07", new Vector2(0 + 0, 560), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant18", new Vector2(0 + 200, 540), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant10", new Vector2(0 + 400, 432), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 500, 580), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant12", new Vector2(0 + 1100, 510), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant09", new Vector2(0 + 1200, 432), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 1300, 570), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant07", new Vector2(0 + 1850, 575), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant14", new Vector2(0 + 1900, 440), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant10", new Vector2(0 + 2000, 432), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant16", new Vector2(0 + 2100, 470), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 2150, 580), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant14", new Vector2(0 + 2250, 510), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant07", new Vector2(0 + 2650, 580), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant10", new Vector2(0 + 2720, 432), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant09", new Vector2(0 + 2800, 432), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant11", new Vector2(0 + 2900, 510), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant12", new Vector2(0 + 3100, 510), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant18", new Vector2(0 + 3200, 540), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 3250, 575), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
            },
            new int[]{600, 1400, 2200},
            new int[]{800, 1600, 2400},
            new enemy_gen_data_t[7] {
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.paleofish, 10}, {enemy_t.type_t.goldfish, 1}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 3}, {enemy_t.type_t.paleofish, 10}, {enemy_t.type_t.nautilus, 10}, {enemy_t.type_t.goldfish, 1}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 3}, {enemy_t.type_t.paleofish, 10}, {enemy_t.type_t.angelfish, 10}, {enemy_t.type_t.goldfish, 1}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 4}, {enemy_t.type_t.paleofish, 10}, {enemy_t.type_t.pointyfish, 10}, {enemy_t.type_t.goldfish, 1}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 4}, {enemy_t.type_t.paleofish, 10}, {enemy_t.type_t.mouthfish, 8}, {enemy_t.type_t.goldfish, 1}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 4}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 4}}),
            },
            "level_music04", null, "ui/outro_03", false) },

            {"depth_1", new level_data_t(water_level_t.ocean, 3 * 1024, new int[]{13, 12, 10, 8}, new scenery_data_t[]{
                new scenery_data_t("plants/plant08", new Vector2(0 + 125, 560), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 325, 560), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 750, 560), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 1200, 560), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 1400, 560), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 1600, 560), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 2100, 560), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 2300, 560), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 2700, 560), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 3050, 560), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 3250, 560), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
            },
            null,
            new int[]{600, 1000, 1836, 2400, 2800},
            new enemy_gen_data_t[5] {
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.crab, 10}, {enemy_t.type_t.jellyfish, 3}, {enemy_t.type_t.paleofish, 8}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.paleofish, 10}, {enemy_t.type_t.crab, 8}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 3}, {enemy_t.type_t.paleofish, 15}, {enemy_t.type_t.nautilus, 5}, {enemy_t.type_t.crab, 6}, {enemy_t.type_t.goldfish, 1}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 3}, {enemy_t.type_t.paleofish, 10}, {enemy_t.type_t.crab, 8}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 5}, {enemy_t.type_t.paleofish, 6}, {enemy_t.type_t.crab, 6}}),
            },
            "level_music05", "ui/intro_07", null, false) },

            {"depth_2", new level_data_t(water_level_t.ocean, 3 * 1024, new int[]{13, 12, 10, 8}, new scenery_data_t[]{
                new scenery_data_t("plants/plant04", new Vector2(0 + 450, 430), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant07", new Vector2(0 + 1050, 560), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 1250, 560), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant03", new Vector2(0 + 2000, 440), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 1950, 560), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant07", new Vector2(0 + 2150, 570), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant04", new Vector2(0 + 2700, 450), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 2800, 565), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant03", new Vector2(0 + 3000, 510), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant04", new Vector2(0 + 3100, 440), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
            },
            new int[]{270, 600, 1400, 2200},
            new int[]{100, 800, 1600, 2400},
            new enemy_gen_data_t[6] {
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.paleofish, 15}, {enemy_t.type_t.nautilus, 5}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.nautilus, 10}, {enemy_t.type_t.paleofish, 10}, {enemy_t.type_t.puffafish, 10}, {enemy_t.type_t.jellyfish, 2}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.pointyfish, 10}, {enemy_t.type_t.paleofish, 10}, {enemy_t.type_t.puffafish, 10}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 5}, {enemy_t.type_t.angelfish, 5}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.angelfish, 6}, {enemy_t.type_t.pointyfish, 5}, {enemy_t.type_t.puffafish, 10}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.paleofish, 15}, {enemy_t.type_t.jellyfish, 4}, {enemy_t.type_t.pointyfish, 8}, {enemy_t.type_t.puffafish, 10}}),
            },
            "level_music05", null, null, false) },

            {"depth_3", new level_data_t(water_level_t.entertainment, 3 * 1024, new int[]{13, 12, 10, 8}, new scenery_data_t[]{
                new scenery_data_t("plants/plant07", new Vector2(0 + 500, 570), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant03", new Vector2(0 + 600, 510), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 700, 570), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant07", new Vector2(0 + 900, 565), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 1100, 560), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant07", new Vector2(0 + 1700, 570), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant04", new Vector2(0 + 1800, 470), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 1900, 560), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant07", new Vector2(0 + 3000, 565), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant03", new Vector2(0 + 3000, 460), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
            },
            new int[]{20, 370, 2000, 2400},
            new int[]{200, 1400, 2200, 2600},
            new enemy_gen_data_t[8] {
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.darkfish, 4}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 4}, {enemy_t.type_t.goldfish, 1}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 3}, {enemy_t.type_t.darkfish, 6}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 8}, {enemy_t.type_t.crab, 8}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.darkfish, 10}, {enemy_t.type_t.goldfish, 1}, {enemy_t.type_t.nautilus, 10}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 6}, {enemy_t.type_t.mouthfish, 6}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 3}, {enemy_t.type_t.angelfish, 6}, {enemy_t.type_t.darkfish, 12}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 3}, {enemy_t.type_t.puffafish, 10}, {enemy_t.type_t.pointyfish, 8}}),
            },
            "level_music05", null, null, false) },

            {"depth_4", new level_data_t(water_level_t.ocean, 3 * 1024, new int[]{13, 12, 10, 8}, new scenery_data_t[]{
                new scenery_data_t("plants/plant03", new Vector2(0 + 100, 530), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant04", new Vector2(0 + 200, 440), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant03", new Vector2(0 + 1200, 430), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant04", new Vector2(0 + 1300, 460), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant03", new Vector2(0 + 1450, 500), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant04", new Vector2(0 + 1500, 520), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant03", new Vector2(0 + 2000, 540), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant04", new Vector2(0 + 2100, 490), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant03", new Vector2(0 + 2700, 430), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant04", new Vector2(0 + 2850, 460), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant03", new Vector2(0 + 2900, 520), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant04", new Vector2(0 + 3050, 470), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant03", new Vector2(0 + 3150, 500), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant04", new Vector2(0 + 3250, 530), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
            },
            new int[]{420, 780, 1120, 2104},
            new int[]{600, 950, 2304},
            new enemy_gen_data_t[5] {
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.paleofish, 10}, {enemy_t.type_t.pointyfish, 10}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 3}, {enemy_t.type_t.goldfish, 3}, {enemy_t.type_t.paleofish, 5}, {enemy_t.type_t.nautilus, 10}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 3}, {enemy_t.type_t.puffafish, 5}, {enemy_t.type_t.paleofish, 10}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 6}, {enemy_t.type_t.pointyfish, 10}, {enemy_t.type_t.angelfish, 8}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 3}, {enemy_t.type_t.puffafish, 10}, {enemy_t.type_t.paleofish, 10}}),
            },
            "level_music05", null, null, false) },

            {"depth_5", new level_data_t(water_level_t.ocean, 3 * 1024, new int[]{13, 12, 10, 8}, new scenery_data_t[]{
                new scenery_data_t("plants/plant07", new Vector2(0 + 100, 575), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 300, 570), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant04", new Vector2(0 + 500, 540), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant07", new Vector2(0 + 500, 570), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant03", new Vector2(0 + 880, 510), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant04", new Vector2(0 + 1000, 440), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant03", new Vector2(0 + 1100, 470), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant04", new Vector2(0 + 1250, 430), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant03", new Vector2(0 + 1400, 440), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant04", new Vector2(0 + 1500, 520), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant03", new Vector2(0 + 1600, 550), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 2000, 565), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant04", new Vector2(0 + 2100, 525), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant07", new Vector2(0 + 2200, 570), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 2800, 565), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant07", new Vector2(0 + 3000, 580), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant03", new Vector2(0 + 3100, 530), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 3200, 570), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
            },
            null,
            new int[]{700, 1700, 2400},
            new enemy_gen_data_t[7] {
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.darkfish, 4}, {enemy_t.type_t.angelfish, 10}, {enemy_t.type_t.goldfish, 1}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 4}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 4}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 15}, {enemy_t.type_t.puffafish, 10}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.darkfish, 4}, {enemy_t.type_t.angelfish, 8}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.darkfish, 4}, {enemy_t.type_t.paleofish, 15}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.darkfish, 10}, {enemy_t.type_t.angelfish, 4}}),
            },
            "level_music05", null, null, false) },

            {"depth_6", new level_data_t(water_level_t.ocean, 3 * 1024, new int[]{13, 12, 10, 8}, new scenery_data_t[]{
                new scenery_data_t("plants/plant08", new Vector2(0 + 100, 560), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 300, 560), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 750, 560), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant03", new Vector2(0 + 850, 540), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 950, 565), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 1400, 560), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant04", new Vector2(0 + 1450, 520), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant03", new Vector2(0 + 1550, 550), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 1600, 570), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 2000, 565), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 2200, 560), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 2750, 560), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant03", new Vector2(0 + 2800, 530), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant04", new Vector2(0 + 2900, 540), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 2950, 555), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant03", new Vector2(0 + 3000, 510), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant08", new Vector2(0 + 3150, 560), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant03", new Vector2(0 + 3200, 550), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
            },
            null,
            new int[]{600, 1200, 1800, 2400},
            new enemy_gen_data_t[5] {
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.paleofish, 10}, {enemy_t.type_t.darkfish, 20}, {enemy_t.type_t.goldfish, 1}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 3}, {enemy_t.type_t.paleofish, 10}, {enemy_t.type_t.darkfish, 20}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 3}, {enemy_t.type_t.angelfish, 6}, {enemy_t.type_t.darkfish, 20}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 3}, {enemy_t.type_t.pointyfish, 6}, {enemy_t.type_t.puffafish, 6}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 3}, {enemy_t.type_t.paleofish, 6}, {enemy_t.type_t.darkfish, 20}}),
            },
            "level_music05", null, "ui/outro_04", false) },

            {"depth_boss", new level_data_t(water_level_t.ocean, 3 * 1024, new int[]{13, 12, 10, 8}, new scenery_data_t[]{
                new scenery_data_t("plants/plant03", new Vector2(0 + 0, 440), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant04", new Vector2(0 + 100, 520), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant03", new Vector2(0 + 450, 430), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant13", new Vector2(0 + 520, 410), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant15", new Vector2(0 + 650, 460), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant15", new Vector2(0 + 780, 480), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant17", new Vector2(0 + 900, 450), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant03", new Vector2(0 + 1120, 460), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant04", new Vector2(0 + 1320, 430), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant03", new Vector2(0 + 1420, 530), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant15", new Vector2(0 + 1500, 470), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant15", new Vector2(0 + 1600, 490), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant04", new Vector2(0 + 1700, 440), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant03", new Vector2(0 + 1820, 490), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant04", new Vector2(0 + 2300, 510), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant03", new Vector2(0 + 2420, 430), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant04", new Vector2(0 + 2520, 450), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant13", new Vector2(0 + 2650, 420), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant15", new Vector2(0 + 2780, 450), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant17", new Vector2(0 + 2860, 450), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant04", new Vector2(0 + 3000, 470), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant04", new Vector2(0 + 3200, 510), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
            },
            null,
            new int[]{1000, 2000},
            new enemy_gen_data_t[6] {
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 3}, {enemy_t.type_t.darkfish, 6}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.darkfish, 6}, {enemy_t.type_t.giant_nautilus, 1}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 1}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.darkfish, 6}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 1}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.darkfish, 6}}),
            },
            "level_music05", "ui/intro_08", "ui/outro_boss", false) },

            // secret level
            {"depth_secret", new level_data_t(water_level_t.ocean, 3 * 1024, new int[]{13, 12, 10, 8}, new scenery_data_t[0], null, new int[]{1836}, new enemy_gen_data_t[1] {
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.jellyfish, 3}, {enemy_t.type_t.paleofish, 10}})
            }
            , "level_music05", null, null, false) },

            {"infinite_special", new level_data_t(water_level_t.ocean, 3 * 1024, new int[]{13, 12, 10, 8}, new scenery_data_t[]{
                new scenery_data_t("plants/plant01", new Vector2(0 + 1220, 430), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant02", new Vector2(0 + 1520, 540), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant02", new Vector2(0 + 200, 570 - 10), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant01", new Vector2(0 + 300, 470 - 10), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant01", new Vector2(0 + 600, 590 - 10), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant02", new Vector2(0 + 700 + 100, 460 - 10), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant01", new Vector2(0 + 1820, 580 - 10), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant02", new Vector2(0 + 2000, 450 - 10), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant01", new Vector2(0 + 2520, 500 - 10), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant02", new Vector2(0 + 2920, 520 - 10), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
                new scenery_data_t("plants/plant01", new Vector2(0 + 3020, 440 - 10), depth_base_t.plant, 0, pos_space_t.mod_world, 3 * 1024 + 256),
            },
            null, null,
            new enemy_gen_data_t[16] {
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.paleofish, 6}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.paleofish, 4}, {enemy_t.type_t.nautilus, 6}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.paleofish, 2}, {enemy_t.type_t.nautilus, 4}, {enemy_t.type_t.angelfish, 6}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.paleofish, 6}, {enemy_t.type_t.nautilus, 2}, {enemy_t.type_t.angelfish, 4}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.paleofish, 4}, {enemy_t.type_t.angelfish, 2}, {enemy_t.type_t.puffafish, 6}, {enemy_t.type_t.nautilus, 6}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.paleofish, 2}, {enemy_t.type_t.puffafish, 4}, {enemy_t.type_t.pointyfish, 6}, {enemy_t.type_t.nautilus, 4}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.paleofish, 6}, {enemy_t.type_t.puffafish, 2}, {enemy_t.type_t.pointyfish, 4}, {enemy_t.type_t.nautilus, 2}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.crab, 2}, {enemy_t.type_t.paleofish, 4}, {enemy_t.type_t.pointyfish, 2}, {enemy_t.type_t.mouthfish, 6}, {enemy_t.type_t.nautilus, 6}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.crab, 4}, {enemy_t.type_t.paleofish, 2}, {enemy_t.type_t.angelfish, 6}, {enemy_t.type_t.mouthfish, 4}, {enemy_t.type_t.nautilus, 4}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.crab, 6}, {enemy_t.type_t.goldfish, 1}, {enemy_t.type_t.paleofish, 6}, {enemy_t.type_t.angelfish, 4}, {enemy_t.type_t.mouthfish, 2}, {enemy_t.type_t.nautilus, 2}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.crab, 2}, {enemy_t.type_t.puffafish, 6}, {enemy_t.type_t.paleofish, 4}, {enemy_t.type_t.angelfish, 2}, {enemy_t.type_t.pointyfish, 2}, {enemy_t.type_t.nautilus, 6}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.crab, 4}, {enemy_t.type_t.puffafish, 4}, {enemy_t.type_t.paleofish, 2}, {enemy_t.type_t.mouthfish, 6}, {enemy_t.type_t.pointyfish, 4}, {enemy_t.type_t.nautilus, 4}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.crab, 6}, {enemy_t.type_t.puffafish, 2}, {enemy_t.type_t.paleofish, 6}, {enemy_t.type_t.mouthfish, 4}, {enemy_t.type_t.pointyfish, 6}, {enemy_t.type_t.nautilus, 2}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.angelfish, 6}, {enemy_t.type_t.pointyfish, 2}, {enemy_t.type_t.paleofish, 4}, {enemy_t.type_t.mouthfish, 2}, {enemy_t.type_t.crab, 2}, {enemy_t.type_t.nautilus, 6}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.angelfish, 4}, {enemy_t.type_t.pointyfish, 4}, {enemy_t.type_t.paleofish, 2}, {enemy_t.type_t.puffafish, 6}, {enemy_t.type_t.crab, 4}, {enemy_t.type_t.nautilus, 4}}),
                new enemy_gen_data_t(new Dictionary<enemy_t.type_t,int>{{enemy_t.type_t.angelfish, 2}, {enemy_t.type_t.pointyfish, 6}, {enemy_t.type_t.paleofish, 6}, {enemy_t.type_t.puffafish, 4}, {enemy_t.type_t.crab, 6}, {enemy_t.type_t.nautilus, 2}, {enemy_t.type_t.goldfish, 1}}),
            }, "extra_music", "ui/intro_infinite", null, true) },
        };
    }
}
