// Stand-in for the PlayStation Mobile runtime: namespace Sce.PlayStation.Core.Audio. Nothing is
// heard: a player tracks play, stop and the clip's length in real time. The music player prints
// one line naming each track it starts.
using System;
using System.Diagnostics;
using System.IO;

namespace Sce.PlayStation.Core.Audio
{
	public enum SoundStatus { Playing, Stopped }
	public enum BgmStatus { Playing, Stopped }

	/// <summary>Play time of one clip: playing from Play until Stop or, unless looped, its length.</summary>
	class play_clock_t
	{
		readonly double length;
		readonly Stopwatch clock = new Stopwatch();
		double rate = 1.0;
		double done; // seconds of the clip already played before the last rate change

		public play_clock_t(double length) { this.length = length; }

		public bool Loop;
		bool started;

		public double Rate {
			get { return rate; }
			set { done = position(); if (started) clock.Restart(); else clock.Reset(); rate = value; }
		}

		double position() { return done + clock.Elapsed.TotalSeconds * rate; }

		public void play() { done = 0; started = true; clock.Restart(); }
		public void stop() { started = false; clock.Reset(); }
		public bool playing() { return started && (Loop || position() < length); }
	}

	public class Sound : IDisposable
	{
		internal readonly double length;

		/// <summary>Reads the WAV header: the data chunk's size over the byte rate.</summary>
		public Sound(byte[] wav)
		{
			int byte_rate = 0, pos = 12;
			while (pos + 8 <= wav.Length) {
				string id = System.Text.Encoding.ASCII.GetString(wav, pos, 4);
				int size = BitConverter.ToInt32(wav, pos + 4);
				if (id == "fmt ")
					byte_rate = BitConverter.ToInt32(wav, pos + 16);
				if (id == "data") {
					length = (double)size / byte_rate;
					break;
				}
				pos += 8 + size + (size & 1);
			}
		}

		public SoundPlayer CreatePlayer() { return new SoundPlayer(length); }
		public void Dispose() { }
	}

	public class SoundPlayer : IDisposable
	{
		readonly play_clock_t clock;

		internal SoundPlayer(double length) { clock = new play_clock_t(length); }

		public float Volume { get; set; } = 1.0f;
		public float Pan { get; set; }
		public float PlaybackRate { get { return (float)clock.Rate; } set { clock.Rate = value; } }
		public bool Loop { get { return clock.Loop; } set { clock.Loop = value; } }
		public SoundStatus Status { get { return clock.playing() ? SoundStatus.Playing : SoundStatus.Stopped; } }

		public void Play() { clock.play(); }
		public void Stop() { clock.stop(); }
		public void Dispose() { clock.stop(); }
	}

	public class Bgm : IDisposable
	{
		internal readonly string name;
		internal readonly double length;

		/// <summary>Opens the MP3 (a missing file throws) and takes its length from the first frame
		/// header's bit rate and the file size.</summary>
		public Bgm(string path)
		{
			byte[] data = File.ReadAllBytes(path);
			name = Path.GetFileNameWithoutExtension(path);
			for (int i = 0; i + 4 <= data.Length; i++) {
				if (data[i] != 0xFF || (data[i + 1] & 0xE0) != 0xE0)
					continue;
				int[] mpeg1_layer3_kbps = { 0, 32, 40, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320 };
				int kbps = mpeg1_layer3_kbps[Math.Min(data[i + 2] >> 4, 14)];
				if (kbps > 0)
					length = (data.Length - i) * 8.0 / (kbps * 1000);
				break;
			}
		}

		public BgmPlayer CreatePlayer() { return new BgmPlayer(this); }
		public void Dispose() { }
	}

	public class BgmPlayer : IDisposable
	{
		readonly Bgm bgm;
		readonly play_clock_t clock;

		internal BgmPlayer(Bgm bgm) { this.bgm = bgm; clock = new play_clock_t(bgm.length); }

		public float Volume { get; set; } = 1.0f;
		public bool Loop { get { return clock.Loop; } set { clock.Loop = value; } }
		public BgmStatus Status { get { return clock.playing() ? BgmStatus.Playing : BgmStatus.Stopped; } }

		public void Play()
		{
			Console.WriteLine("music: " + bgm.name);
			clock.play();
		}

		public void Stop() { clock.stop(); }
		public void Dispose() { clock.stop(); }
	}
}
