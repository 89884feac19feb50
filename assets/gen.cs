// Placeholder asset generator: missing art is blank.
// Reads assets/assets.txt (its format is described at the top of that file) and writes
//   Application/data.dat        the packed file read by dat_file_t, sprite_t.load_data (.grp
//                               entries) and sound_t.load_data (.wav entries)
//   Application/<music>.mp3     one short silent MP3 per music name, opened by music_t
// Usage, from the repo root:  dotnet run --project assets  [-- REPO_ROOT]
// Without REPO_ROOT the root is the nearest folder, from the current folder or from this
// program's own folder upward, that holds assets/assets.txt. The output is the same on every run.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace game
{
	class seq_def_t
	{
		public string name;
		public int frames;
		public float fps;
		public bool looped;
	}

	class helper_def_t
	{
		// Shapes as sprite_t.helper_shape_t numbers them.
		public static readonly string[] shape_names = { "tag", "pos", "circle" };

		public string name;
		public int count;
		public int shape;
		public float radius;
		public float[] xs, ys;      // one position per helper; null: all at the origin
	}

	class sprite_def_t
	{
		public string name;
		public int group;
		public int width, height;
		public List<seq_def_t> seqs = new List<seq_def_t>();
		public List<helper_def_t> helpers = new List<helper_def_t>();
	}

	/// <summary>
	/// The listing: every sprite, sound and music name the game asks for.
	/// </summary>
	class asset_list_t
	{
		public List<sprite_def_t> sprites = new List<sprite_def_t>();
		public List<string> sounds = new List<string>();
		public List<string> musics = new List<string>();

		public static asset_list_t read(string path)
		{
			asset_list_t list = new asset_list_t();
			sprite_def_t cur = null;
			string[] lines = File.ReadAllLines(path);
			for (int i = 0; i < lines.Length; i++)
			{
				string line = lines[i];
				int hash = line.IndexOf('#');
				if (hash >= 0)
					line = line.Substring(0, hash);
				string[] w = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				if (w.Length == 0)
					continue;
				string where = path + ":" + (i + 1) + ": ";
				try
				{
					switch (w[0])
					{
						case "music":
							need(w, 2);
							list.musics.Add(w[1]);
							cur = null;
							break;
						case "sound":
							need(w, 2);
							list.sounds.Add(w[1]);
							cur = null;
							break;
						case "sprite":
						{
							need(w, 4);
							cur = new sprite_def_t();
							cur.name = w[1];
							cur.group = int_of(w[2]);
							string[] size = w[3].Split('x');
							if (size.Length != 2)
								throw new FormatException("size must be WxH: " + w[3]);
							cur.width = int_of(size[0]);
							cur.height = int_of(size[1]);
							list.sprites.Add(cur);
							break;
						}
						case "seq":
						{
							need(w, 5);
							if (cur == null)
								throw new FormatException("seq outside a sprite");
							seq_def_t seq = new seq_def_t();
							seq.name = w[1];
							seq.frames = int_of(w[2]);
							seq.fps = float_of(w[3]);
							if (w[4] != "loop" && w[4] != "once")
								throw new FormatException("expected loop or once: " + w[4]);
							seq.looped = w[4] == "loop";
							cur.seqs.Add(seq);
							break;
						}
						case "helper":
						{
							if (w.Length < 5)
								throw new FormatException("helper takes 4 values, then optionally X,Y per helper");
							if (cur == null)
								throw new FormatException("helper outside a sprite");
							helper_def_t h = new helper_def_t();
							h.name = w[1];
							h.count = int_of(w[2]);
							h.shape = Array.IndexOf(helper_def_t.shape_names, w[3]);
							if (h.shape < 0)
								throw new FormatException("unknown shape: " + w[3]);
							h.radius = float_of(w[4]);
							if (w.Length > 5)
							{
								if (w.Length != 5 + h.count)
									throw new FormatException("give one X,Y for each of the " + h.count + " helpers");
								h.xs = new float[h.count];
								h.ys = new float[h.count];
								for (int j = 0; j < h.count; j++)
								{
									string[] xy = w[5 + j].Split(',');
									if (xy.Length != 2)
										throw new FormatException("position must be X,Y: " + w[5 + j]);
									h.xs[j] = float_of(xy[0]);
									h.ys[j] = float_of(xy[1]);
								}
							}
							cur.helpers.Add(h);
							break;
						}
						default:
							throw new FormatException("unknown item: " + w[0]);
					}
				}
				catch (FormatException e)
				{
					throw new FormatException(where + e.Message);
				}
			}
			list.check();
			return list;
		}

		static void need(string[] w, int n)
		{
			if (w.Length != n)
				throw new FormatException(w[0] + " takes " + (n - 1) + " values");
		}

		static int int_of(string s)
		{
			return int.Parse(s, NumberStyles.Integer, CultureInfo.InvariantCulture);
		}

		static float float_of(string s)
		{
			return float.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// What the reading code needs: at least one sequence (sprite_t.init takes seqs[0]), at
		/// least one frame a sequence, waits that end, collision circles with a size, unique names.
		/// </summary>
		void check()
		{
			HashSet<string> names = new HashSet<string>();
			foreach (sprite_def_t s in sprites)
			{
				string at = "sprite " + s.name + ": ";
				if (!names.Add(s.name))
					throw new FormatException(at + "listed twice");
				if (s.group < 0 || s.group > 99)
					throw new FormatException(at + "group out of 0..99");
				if (s.width <= 0 || s.height <= 0)
					throw new FormatException(at + "frame size must be positive");
				if (s.seqs.Count == 0)
					throw new FormatException(at + "no sequence");
				HashSet<string> seq_names = new HashSet<string>();
				foreach (seq_def_t q in s.seqs)
				{
					if (!seq_names.Add(q.name))
						throw new FormatException(at + "sequence " + q.name + " twice");
					if (q.frames < 1)
						throw new FormatException(at + q.name + " needs a frame");
					if (q.fps < 0 || (!q.looped && q.fps <= 0))
						throw new FormatException(at + q.name + ": a once sequence needs a frame rate");
				}
				HashSet<string> helper_names = new HashSet<string>();
				foreach (helper_def_t h in s.helpers)
				{
					if (!helper_names.Add(h.name))
						throw new FormatException(at + "helper " + h.name + " twice");
					if (h.count < 1)
						throw new FormatException(at + h.name + " needs a helper");
					if (h.shape == 2 && h.radius <= 0)
						throw new FormatException(at + h.name + ": a circle needs a radius");
				}
			}
			check_unique(sounds, "sound");
			check_unique(musics, "music");
		}

		static void check_unique(List<string> list, string what)
		{
			HashSet<string> seen = new HashSet<string>();
			foreach (string n in list)
				if (!seen.Add(n))
					throw new FormatException(what + " " + n + " listed twice");
		}
	}

	/// <summary>
	/// Writes the packed file and the music.
	/// </summary>
	class gen_t
	{
		const int atlas_size = 4;          // one 4x4 fully transparent texture per group
		const int wav_rate = 22050;        // 0.1 s of 16-bit mono silence
		const int wav_samples = wav_rate / 10;
		const int mp3_frame_len = 417;     // MPEG-1 Layer III, 128 kbps, 44.1 kHz, no padding
		const int mp3_frames = 19;         // 19 * 1152 samples = about 0.5 s

		static int Main(string[] args)
		{
			string root = args.Length > 0 ? Path.GetFullPath(args[0]) : find_root();
			if (root == null || !File.Exists(Path.Combine(root, "assets", "assets.txt")))
			{
				Console.Error.WriteLine("gen: no assets/assets.txt found; pass the repo root");
				return 1;
			}

			asset_list_t list;
			try
			{
				list = asset_list_t.read(Path.Combine(root, "assets", "assets.txt"));
			}
			catch (FormatException e)
			{
				Console.Error.WriteLine("gen: " + e.Message);
				return 1;
			}

			string out_dir = Path.Combine(root, "Application");
			Directory.CreateDirectory(out_dir);

			// One .grp entry per group, in group order, then one .wav entry per sound.
			SortedDictionary<int, List<sprite_def_t>> groups = new SortedDictionary<int, List<sprite_def_t>>();
			foreach (sprite_def_t s in list.sprites)
			{
				if (!groups.ContainsKey(s.group))
					groups[s.group] = new List<sprite_def_t>();
				groups[s.group].Add(s);
			}
			List<KeyValuePair<string, byte[]>> entries = new List<KeyValuePair<string, byte[]>>();
			foreach (KeyValuePair<int, List<sprite_def_t>> g in groups)
				entries.Add(new KeyValuePair<string, byte[]>("group" + g.Key + ".grp", make_grp(g.Key, g.Value)));
			byte[] wav = make_wav();
			foreach (string sound in list.sounds)
				entries.Add(new KeyValuePair<string, byte[]>("sfx/" + sound + ".wav", wav));

			string dat_path = Path.Combine(out_dir, "data.dat");
			File.WriteAllBytes(dat_path, make_dat(entries));

			byte[] mp3 = make_mp3();
			foreach (string music in list.musics)
				File.WriteAllBytes(Path.Combine(out_dir, music + ".mp3"), mp3);

			foreach (KeyValuePair<int, List<sprite_def_t>> g in groups)
				Console.WriteLine("group " + g.Key + ": " + g.Value.Count + " sprites");
			Console.WriteLine(list.sounds.Count + " sounds, " + list.musics.Count + " music files of "
				+ mp3.Length + " bytes");
			Console.WriteLine("wrote " + dat_path + " (" + new FileInfo(dat_path).Length + " bytes)");
			return 0;
		}

		/// <summary>
		/// The nearest folder holding assets/assets.txt, from the current folder upward, then from
		/// this program's folder (assets/bin/...) upward.
		/// </summary>
		static string find_root()
		{
			foreach (string start in new string[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
			{
				for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
				{
					if (File.Exists(Path.Combine(d.FullName, "assets", "assets.txt")))
						return d.FullName;
				}
			}
			return null;
		}

		/// <summary>
		/// dat_file_t's layout: uint32 count; per entry a 248-byte zero-padded name, uint32 offset
		/// from the file start, uint32 size (all little-endian); then the data in entry order.
		/// </summary>
		static byte[] make_dat(List<KeyValuePair<string, byte[]>> entries)
		{
			MemoryStream ms = new MemoryStream();
			BinaryWriter bw = new BinaryWriter(ms);
			bw.Write((uint)entries.Count);
			uint offset = (uint)(4 + entries.Count * (248 + 4 + 4));
			foreach (KeyValuePair<string, byte[]> e in entries)
			{
				byte[] name = Encoding.ASCII.GetBytes(e.Key);
				if (name.Length >= 248)
					throw new InvalidOperationException("entry name too long: " + e.Key);
				byte[] field = new byte[248];
				Array.Copy(name, field, name.Length);
				bw.Write(field);
				bw.Write(offset);
				bw.Write((uint)e.Value.Length);
				offset += (uint)e.Value.Length;
			}
			foreach (KeyValuePair<string, byte[]> e in entries)
				bw.Write(e.Value);
			bw.Flush();
			return ms.ToArray();
		}

		/// <summary>
		/// One group as sprite_t.load_data, atlas_t and data_t read it.
		/// </summary>
		static byte[] make_grp(int group, List<sprite_def_t> sprites)
		{
			MemoryStream ms = new MemoryStream();
			BinaryWriter bw = new BinaryWriter(ms, new UTF8Encoding(false));
			bw.Write((byte)'G');
			bw.Write((byte)'R');
			bw.Write((byte)'P');
			bw.Write((byte)1);                                      // version
			bw.Write(group);

			bw.Write(atlas_size);                                   // atlas: width, height,
			bw.Write(atlas_size);                                   // then RGBA rows, all zero
			bw.Write(new byte[atlas_size * atlas_size * 4]);

			bw.Write(sprites.Count);
			foreach (sprite_def_t s in sprites)
			{
				bw.Write(s.name);
				bw.Write(s.width);
				bw.Write(s.height);
				bw.Write(s.width / 2.0f);                           // origin at the centre
				bw.Write(s.height / 2.0f);

				// Frame i is shared by every sequence's frame i.
				int num_frames = 0;
				foreach (seq_def_t q in s.seqs)
					num_frames = Math.Max(num_frames, q.frames);
				bw.Write(num_frames);
				for (int i = 0; i < num_frames; i++)
				{
					bw.Write(s.width);
					bw.Write(s.height);
					bw.Write(0);                                    // offs_x
					bw.Write(0);                                    // offs_y
					bw.Write(0.0f);                                 // u0, v0, u1, v1: the whole
					bw.Write(0.0f);                                 // (transparent) atlas
					bw.Write(1.0f);
					bw.Write(1.0f);
				}

				bw.Write(s.seqs.Count);
				foreach (seq_def_t q in s.seqs)
				{
					bw.Write(q.name);
					bw.Write(q.looped);
					bw.Write(q.fps);
					bw.Write(q.frames);
					for (int i = 0; i < q.frames; i++)
						bw.Write(i);
				}

				// Frame level: one parameter per sequence and frame, all active at the helper's
				// position (the origin unless the listing gives positions).
				bw.Write(s.helpers.Count);
				foreach (helper_def_t h in s.helpers)
				{
					bw.Write(h.name);
					bw.Write(2);                                    // helper_level_t.frame
					bw.Write(h.count);
					for (int j = 0; j < h.count; j++)
					{
						bw.Write(h.shape);
						bw.Write(s.seqs.Count);
						foreach (seq_def_t q in s.seqs)
						{
							bw.Write(q.frames);
							for (int f = 0; f < q.frames; f++)
							{
								bw.Write(true);                     // active
								bw.Write(h.xs == null ? 0.0f : h.xs[j]);   // pos.X
								bw.Write(h.ys == null ? 0.0f : h.ys[j]);   // pos.Y
								bw.Write(h.radius);
							}
						}
					}
				}
			}
			bw.Flush();
			return ms.ToArray();
		}

		/// <summary>
		/// RIFF/WAVE with a "fmt " chunk (PCM, mono, 16-bit, 22050 Hz) and a silent "data" chunk.
		/// </summary>
		static byte[] make_wav()
		{
			int data_size = wav_samples * 2;
			MemoryStream ms = new MemoryStream();
			BinaryWriter bw = new BinaryWriter(ms);
			bw.Write(Encoding.ASCII.GetBytes("RIFF"));
			bw.Write(36 + data_size);
			bw.Write(Encoding.ASCII.GetBytes("WAVE"));
			bw.Write(Encoding.ASCII.GetBytes("fmt "));
			bw.Write(16);
			bw.Write((short)1);                                     // PCM
			bw.Write((short)1);                                     // mono
			bw.Write(wav_rate);
			bw.Write(wav_rate * 2);                                 // byte rate
			bw.Write((short)2);                                     // block align
			bw.Write((short)16);                                    // bits per sample
			bw.Write(Encoding.ASCII.GetBytes("data"));
			bw.Write(data_size);
			bw.Write(new byte[data_size]);
			bw.Flush();
			return ms.ToArray();
		}

		/// <summary>
		/// A run of MPEG-1 Layer III frames, each a header FF FB 90 64 (128 kbps, 44.1 kHz, no
		/// padding, 417 bytes a frame) and zero bytes, so the length follows from the first header
		/// and the file size.
		/// </summary>
		static byte[] make_mp3()
		{
			byte[] mp3 = new byte[mp3_frame_len * mp3_frames];
			for (int i = 0; i < mp3_frames; i++)
			{
				int at = i * mp3_frame_len;
				mp3[at] = 0xFF;
				mp3[at + 1] = 0xFB;
				mp3[at + 2] = 0x90;
				mp3[at + 3] = 0x64;
			}
			return mp3;
		}
	}
}
