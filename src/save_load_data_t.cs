/*
 * Serializes settings, level-select progress, the current tile and the outro flags into a byte
 * array, and reads them back in the same order. The layout is a version byte, a four-byte
 * little-endian total length filled in last, a four-byte key, then the fields. Each bool is one
 * byte whose top bit holds the value and whose low seven bits are random. Each int is four
 * little-endian bytes XORed with a key that advances after every int. load applies fields directly
 * to the game's static state only when the version and length match.
 */
using Sce.PlayStation.Core;
using System;
using System.Diagnostics;
using System.Linq;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Buffers;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Instrumentation;
using Sce.PlayStation.Core.Net;
using Sce.PlayStation.Core.Network;
using Sce.PlayStation.Core.Physics;
using Sce.PlayStation.Core.Utility;
using Sce.PlayStation.Core.Web;
using System.Collections.Generic;


namespace game
{
	public class save_load_data_t
	{
		private const byte version = 15;


		/// <summary>
		/// Write buffer and read cursor: save appends to sdata, and load walks ldata with lidx.
		/// </summary>
		private List<byte> sdata;

		private byte[] ldata;
		private int lidx;

		private System.Random random;
		/// <summary>
		/// Current XOR key for ints. Save and load advance it identically, so fields must be read
		/// in exactly the order they were written.
		/// </summary>
		private uint rnd;


		public byte[] save()
		{
			sdata = new List<byte>();
			sdata.Add( version );

			random = new System.Random(
				(int)Stopwatch.GetTimestamp() );
			rnd = (uint)random.Next();
			// Bytes 1-4 hold the total length; they are overwritten once every field has been
			// appended.
			sdata.Add( 0 );
			sdata.Add( 0 );
			sdata.Add( 0 );
			sdata.Add( 0 );

			sdata.Add( (byte)( ( rnd >> 0 ) & 0xff ) );
			sdata.Add( (byte)( ( rnd >> 8 ) & 0xff ) );
			sdata.Add( (byte)( ( rnd >> 16 ) & 0xff ) );
			sdata.Add( (byte)( ( rnd >> 24 ) & 0xff ) );

			save_bool( player_t.get_auto_fire() );

			save_int( music_t.get_vol_idx() );
			save_int( sound_t.g.get_sfx_vol_idx() );

			// Each tile record carries its column and row, so load matches records by position
			// instead of relying on dictionary order.
			foreach ( var kvp in level_select_t.all_tile_data )
			{
				var tile_data = kvp.Value;

				save_int( tile_data.column );
				save_int( tile_data.row );

				save_bool( tile_data.unlocked );
				save_bool( tile_data.completed );
				save_int( tile_data.best_money );
				save_bool( tile_data.all_saved );
			}

			var cur_tile_data = level_select_t.all_tile_data[level_select_t.get_cur_tile_name()];
			save_int( cur_tile_data.column );
			save_int( cur_tile_data.row );

			foreach ( var shown in level_t.outro_shown )
			{
				save_bool( shown );
			}

			{
				// Example: a 120-byte save stores 120, 0, 0, 0 here, and load compares that with
				// the array length.
				var size = sdata.Count;

				sdata[1] = (byte)( ( size >> 0 ) & 0xff );
				sdata[2] = (byte)( ( size >> 8 ) & 0xff );
				sdata[3] = (byte)( ( size >> 16 ) & 0xff );
				sdata[4] = (byte)( ( size >> 24 ) & 0xff );
			}

			return sdata.ToArray();
		}

		private void save_bool( bool val )
		{
			// Only the top bit carries the value: with random low bits 0x35, true stores 0xB5 and
			// false stores 0x35.
			byte data = (byte)( random.Next() & 0x7f );
			if ( val )
			{
				data += 0x80;
			}

			sdata.Add( data );
		}

		private void save_int( int val )
		{
			// Example: value 3 with key 0x10 stores 0x13, 0, 0, 0. The key then advances, so equal
			// values are stored as different bytes.
			int data = val ^ (int)rnd;

			sdata.Add( (byte)( ( data >> 0 ) & 0xff ) );
			sdata.Add( (byte)( ( data >> 8 ) & 0xff ) );
			sdata.Add( (byte)( ( data >> 16 ) & 0xff ) );
			sdata.Add( (byte)( ( data >> 24 ) & 0xff ) );

			next_rnd();
		}

		public void load( byte[] data )
		{
			ldata = data;
			lidx = 0;

			// Data that is too short, or has the wrong version or length, is ignored without
			// error, leaving the current state as it was.
			if ( ldata.Length < 5 )
			{
				return;
			}

			if ( ldata[lidx++] != version )
			{
				return;
			}

			int size = ldata[lidx++];
			size |= ldata[lidx++] << 8;
			size |= ldata[lidx++] << 16;
			size |= ldata[lidx++] << 24;

			if ( data.Length != size )
			{
				return;
			}

			rnd = ldata[lidx++];
			rnd |= (uint)ldata[lidx++] << 8;
			rnd |= (uint)ldata[lidx++] << 16;
			rnd |= (uint)ldata[lidx++] << 24;

			player_t.set_auto_fire( load_bool() );
			music_t.set_vol_idx( load_int() );
			sound_t.g.set_sfx_vol_idx( load_int() );

			// Reads as many tile records as the dictionary holds now; a record whose column and
			// row match no tile is read and then dropped.
			for ( int i = 0; i < level_select_t.all_tile_data.Count; i++ )
			{
				int column = load_int();
				int row = load_int();

				bool unlocked = load_bool();
				bool completed = load_bool();
				int best_money = load_int();
				bool all_saved = load_bool();

				foreach ( var kvp in level_select_t.all_tile_data )
				{
					var tile_data = kvp.Value;

					if ( ( tile_data.column == column ) &&
							( tile_data.row == row ) )
					{
						tile_data.unlocked = unlocked;
						tile_data.completed = completed;
						tile_data.best_money = best_money;
						tile_data.all_saved = all_saved;
						break;
					}
				}
			}

			{
				int cur_tile_column = load_int();
				int cur_tile_row = load_int();

				foreach ( var kvp in level_select_t.all_tile_data )
				{
					var tile_data = kvp.Value;

					if ( ( tile_data.column == cur_tile_column ) &&
							( tile_data.row == cur_tile_row ) )
					{
						level_select_t.set_cur_tile_name( kvp.Key );
						break;
					}
				}
			}

			for ( int i = 0; i < level_t.outro_shown.Length; i++ )
			{
				level_t.outro_shown[i] = load_bool();
			}
		}

		private bool load_bool()
		{
			byte data = ldata[lidx++];
			// The random low seven bits are ignored.
			return data >= 0x80;
		}

		private int load_int()
		{
			int data = ldata[lidx++];
			data |= ldata[lidx++] << 8;
			data |= ldata[lidx++] << 16;
			data |= ldata[lidx++] << 24;

			data ^= (int)rnd;
			next_rnd();

			return data;
		}

		private void next_rnd()
		{
			// Unsigned arithmetic wraps mod 2^32; from key 1 the next key is 1 * 33 + 5381 = 5414.
			rnd = ( rnd * 33 + 5381 );
		}
	}
}
