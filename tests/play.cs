using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Input;
using Xunit;

// The game keeps its state in static singletons, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace game.tests
{
	/// <summary>
	/// Builds the game as main_t does and runs frames through game_t's own loop body; keys go
	/// through the pad stand-in, as typed.
	/// </summary>
	static class play
	{
		public const string up = "\x1b[A", down = "\x1b[B", right = "\x1b[C", left = "\x1b[D";
		public const string save_path = "/Documents/save.dat", temp_path = "/Documents/temp.dat";

		static readonly MethodInfo update_method =
			typeof(game_t).GetMethod("update", BindingFlags.NonPublic | BindingFlags.Instance);
		static readonly FieldInfo screen_field =
			typeof(game_t).GetField("screen", BindingFlags.NonPublic | BindingFlags.Instance);

		/// <summary>What the game printed since start: the music stand-in's lines among it.</summary>
		public static StringWriter output;

		public static screen_t screen { get { return (screen_t)screen_field.GetValue(game_t.g); } }

		/// <summary>Reads a field the game keeps private: of obj, or static of a type.</summary>
		public static T field<T>(object obj, string name)
		{
			return (T)field_info(obj, name).GetValue(obj is Type ? null : obj);
		}

		/// <summary>Writes a field the game keeps private, as field reads it.</summary>
		public static void set(object obj, string name, object value)
		{
			field_info(obj, name).SetValue(obj is Type ? null : obj, value);
		}

		static FieldInfo field_info(object obj, string name)
		{
			Type type = obj as Type ?? obj.GetType();
			const BindingFlags all = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
			FieldInfo info = null;
			for (Type t = type; info == null && t != null; t = t.BaseType)
				info = t.GetField(name, all);
			return info;
		}

		/// <summary>
		/// Starts the game as main_t does, by default as a first start: no save file, and the
		/// game's statics (progress, music volume, autofire, end panels, level art), which outlive a
		/// game start, as a new process has them. With keep_save they are left for the save to load
		/// over.
		/// </summary>
		public static void start(bool keep_save = false)
		{
			if (!keep_save) {
				File.Delete(save_path);
				File.Delete(temp_path);
				level_select_t.reset_progress();
				level_t.reset_progress();
				music_t.set_vol_idx(5);
				player_t.set_auto_fire(false);
				sprite_t.unload_data(90, 99);
			}
			win_t.g = null;
			lose_t.g = null;
			output = new StringWriter();
			Console.SetOut(output);
			renderable_t.init_renderables();
			new game_t();
		}

		/// <summary>One pass of game_t.run's loop body.</summary>
		public static void frame()
		{
			SystemEvents.CheckEvents();
			update_method.Invoke(game_t.g, null);
			game_t.g.render();
		}

		public static void frames(int n)
		{
			for (int i = 0; i < n; i++)
				frame();
		}

		/// <summary>Runs frames until cond holds, failing after max frames.</summary>
		public static void until(Func<bool> cond, int max = 2000)
		{
			for (int i = 0; !cond(); i++) {
				Assert.True(i < max, "condition not reached in " + max + " frames");
				frame();
			}
		}

		/// <summary>Types keys and runs the frames that read them: one key each two frames.</summary>
		public static void keys(string text)
		{
			GamePad.Type(text);
			frames(2 * text.Replace("\x1b[", "").Length);
		}

		/// <summary>Starts the game and runs it past the logo and the fade into the main menu.</summary>
		public static main_menu_t to_main_menu(bool keep_save = false)
		{
			start(keep_save);
			until(() => screen is main_menu_t);
			frames(12);
			return (main_menu_t)screen;
		}

		public static level_select_t to_map()
		{
			to_main_menu();
			keys("s");
			until(() => screen is level_select_t);
			frames(12);
			return (level_select_t)screen;
		}

		/// <summary>Puts the map cursor on tile, goes into its level and passes its intro.</summary>
		public static level_t enter(string tile)
		{
			to_main_menu();
			level_select_t.set_cur_tile_name(tile);
			keys("s");
			until(() => screen is level_select_t);
			keys("s");
			until(() => screen is level_t);
			if (level_t.g.get_data().intro_name != null)
				keys("s");
			Assert.Equal("play", state());
			return level_t.g;
		}

		public static string state() { return field<object>(level_t.g, "state").ToString(); }

		/// <summary>The music stand-in's lines since start.</summary>
		public static string[] music() { return output.ToString().Split('\n').Where(l => l.StartsWith("music: ")).ToArray(); }
	}
}
