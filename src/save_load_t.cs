/*
 * Writes the save through a temporary file and reads it back; other code reaches it through the
 * static g. save builds the bytes with save_load_data_t, writes them to temp.dat, deletes any old
 * save.dat and renames the temp file into place. load first promotes a leftover temp.dat when
 * save.dat is absent, then hands the whole file to save_load_data_t.load.
 */
using Sce.PlayStation.Core;
using System.IO;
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


namespace game
{
	public class save_load_t
	{
		public static save_load_t g = null;

		private const string save_dat_name = "/Documents/save.dat";
		private const string temp_dat_name = "/Documents/temp.dat";


		public save_load_t()
		{
			g = this;
		}

		public void start_save()
		{
			save();
		}

		private void save()
		{
			var sldata = new save_load_data_t();
			var data = sldata.save();
			using ( var file = File.Open(
					temp_dat_name, FileMode.Create ) )
			{
				file.SetLength( data.Length );
				file.Write( data, 0, data.Length );
				file.Close();
			}

			// The old save is removed only after the new data has been written in full, so an
			// interruption leaves at least one of the two files.
			if ( File.Exists( save_dat_name ) )
			{
				File.Delete( save_dat_name );
			}
			File.Move( temp_dat_name, save_dat_name );
		}

		public void load()
		{
			byte[] data = null;

			// Recovers from a save that stopped between the delete and the move.
			if ( !File.Exists( save_dat_name ) &&
					File.Exists( temp_dat_name ) )
			{
				File.Move( temp_dat_name, save_dat_name );
			}

			if ( File.Exists( save_dat_name ) )
			{
				using ( var file = File.Open(
						save_dat_name, FileMode.Open ) )
				{
					if ( file != null )
					{
						var size = (int)file.Length;
						data = new byte[size];
						file.Read( data, 0, size );

						file.Close();
					}
				}
			}

			if ( data != null )
			{
				var sldata = new save_load_data_t();
				sldata.load( data );
			}
		}
	}
}
