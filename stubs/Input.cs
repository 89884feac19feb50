// Stand-in for the PlayStation Mobile runtime: namespace Sce.PlayStation.Core.Input. Pad 0 is the
// keyboard, typed in a terminal or piped into standard input: arrow keys = D-pad, W = Triangle,
// A = Square, S = Cross, D = Circle, Q = L, E = R, Enter = Start. One key is read a frame, in the
// order typed, and is down for that frame only; a frame with no key follows it, so two equal keys
// in a row are two presses. The sticks stay at 0.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Sce.PlayStation.Core.Input
{
	[Flags]
	public enum GamePadButtons
	{
		Left = 1 << 0, Up = 1 << 1, Right = 1 << 2, Down = 1 << 3,
		Square = 1 << 4, Triangle = 1 << 5, Circle = 1 << 6, Cross = 1 << 7,
		Start = 1 << 8, L = 1 << 9, R = 1 << 10,
	}

	public struct GamePadData
	{
		public GamePadButtons Buttons;
		public float AnalogLeftX, AnalogLeftY, AnalogRightX, AnalogRightY;
	}

	public static class GamePad
	{
		static readonly ConcurrentQueue<GamePadButtons> keys = new ConcurrentQueue<GamePadButtons>();
		static Thread reader;
		static bool key_last_frame;
		static int escape; // 0, or 1 after ESC, 2 after ESC [

		public static GamePadData GetData(int index)
		{
			if (reader == null) {
				reader = new Thread(read_keyboard) { IsBackground = true };
				reader.Start();
			}
			GamePadData data = new GamePadData();
			if (!key_last_frame && keys.TryDequeue(out GamePadButtons button))
				data.Buttons = button;
			key_last_frame = data.Buttons != 0;
			return data;
		}

		/// <summary>Types keys as standard input carries them ("s", "\x1b[A" for Up, "\n" for Enter).</summary>
		public static void Type(string text)
		{
			foreach (char ch in text)
				type_char(ch);
		}

		static void type_char(char ch)
		{
			if (escape == 1) {
				escape = ch == '[' ? 2 : 0;
				return;
			}
			if (escape == 2) {
				escape = 0;
				if (ch == 'A') keys.Enqueue(GamePadButtons.Up);
				if (ch == 'B') keys.Enqueue(GamePadButtons.Down);
				if (ch == 'C') keys.Enqueue(GamePadButtons.Right);
				if (ch == 'D') keys.Enqueue(GamePadButtons.Left);
				return;
			}
			switch (char.ToLowerInvariant(ch)) {
				case '\x1b': escape = 1; break;
				case 'w': keys.Enqueue(GamePadButtons.Triangle); break;
				case 'a': keys.Enqueue(GamePadButtons.Square); break;
				case 's': keys.Enqueue(GamePadButtons.Cross); break;
				case 'd': keys.Enqueue(GamePadButtons.Circle); break;
				case 'q': keys.Enqueue(GamePadButtons.L); break;
				case 'e': keys.Enqueue(GamePadButtons.R); break;
				case '\r': case '\n': keys.Enqueue(GamePadButtons.Start); break;
			}
		}

		static void read_keyboard()
		{
			try {
				if (Console.IsInputRedirected) {
					int ch;
					while ((ch = Console.In.Read()) >= 0)
						type_char((char)ch);
					return;
				}
				while (true) {
					ConsoleKeyInfo key = Console.ReadKey(true);
					switch (key.Key) {
						case ConsoleKey.UpArrow: keys.Enqueue(GamePadButtons.Up); break;
						case ConsoleKey.DownArrow: keys.Enqueue(GamePadButtons.Down); break;
						case ConsoleKey.RightArrow: keys.Enqueue(GamePadButtons.Right); break;
						case ConsoleKey.LeftArrow: keys.Enqueue(GamePadButtons.Left); break;
						case ConsoleKey.Enter: keys.Enqueue(GamePadButtons.Start); break;
						default: type_char(key.KeyChar); break;
					}
				}
			}
			catch (InvalidOperationException) {
				// No keyboard: only typed text reaches the pad.
			}
		}
	}
}
