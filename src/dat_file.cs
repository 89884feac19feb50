/*
 * Reads the index of one packed data file and hands out a shared stream positioned at a named
 * entry. The constructor stores itself in g, opens the file, and reads a count followed by that
 * many entries. Each entry is a fixed 248-byte name plus an offset and a size.
 */
using System.IO;

namespace game
{
	public class dat_entry_t
	{
		public string name;
		public uint size;
		public uint offset;
	}

	public class dat_file_t
	{
		public static dat_file_t g;

		byte[] read_bytes;
		Stream st;
		dat_entry_t[] entries;
		
		public dat_file_t() {
			g = this;
			st = new FileStream("/Application/data.dat", FileMode.Open, FileAccess.Read, FileShare.Read);
			read_bytes = new byte[256];

			// read header
			uint num = read_uint();
			entries = new dat_entry_t[num];
			for (int i = 0; i < num; i++) {
				var entry = entries[i] = new dat_entry_t();
				entry.name = read_string();
				entry.offset = read_uint();
				entry.size = read_uint();
			}
		}

		public dat_entry_t[] get_entries() {
			return entries;
		}
		public dat_entry_t get_entry(string name) {
			for (int i = 0; i < entries.Length; i++) {
				dat_entry_t entry = entries[i];
				if (entry.name == name) {
					return entry;
				}
			}
			return null;
		}
		public Stream get_stream_at(string name) {
			for (int i = 0; i < entries.Length; i++) {
				dat_entry_t entry = entries[i];
				if (entry.name == name) {
					return get_stream_at(entry);
				}
			}
			return null;
		}
		public Stream get_stream_at(dat_entry_t entry) {
			// Every call returns the same stream, so a later seek by any caller moves the position
			// that all earlier callers see.
			st.Seek(entry.offset, SeekOrigin.Begin);
			return st;
		}
		
		public uint read_uint() {
			st.Read(read_bytes, 0, 4);
			// Little-endian: bytes 01 02 00 00 give 0x0201, which is 513.
			uint value = (uint)read_bytes[0];
			value += (uint)read_bytes[1]<<8;
			value += (uint)read_bytes[2]<<16;
			value += (uint)read_bytes[3]<<24;
			return value;
		}
		public string read_string() {
			// empty string takes 248 bytes
			st.Read(read_bytes, 0, 248);
			// The name runs up to the first zero byte; a name that fills all 248 bytes has no
			// terminator and keeps its full length. Each byte maps directly to one char.
			int len = 0;
			for (int i = 0; i < 248; i++) {
				if (read_bytes[i] == 0) {
					break;
				}
				len++;
			}
			char[] chars = new char[len];
			for (int i = 0; i < len; i++) {
				chars[i] = (char)read_bytes[i];
			}
			return new string(chars);
		}
	}
}
