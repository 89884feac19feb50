/*
 * Wraps one sound player obtained from sound_t for an effect that the owning code starts, stops,
 * loops, pitches and positions itself. held is set when the player is created and cleared in
 * dispose, which also stops playback.
 */
using Sce.PlayStation.Core;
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
	public class sfx_t
	{
		private splayer_vol_t splayer_vol;

		public sfx_t( string name )
		{
			splayer_vol = sound_t.g.create_splayer( name );
			splayer_vol.held = true;
		}

		public void dispose()
		{
			splayer_vol.held = false;
			splayer_vol.splayer.Stop();
		}

		public void set_looped()
		{
			splayer_vol.splayer.Loop = true;
		}

		// pitch : -1.0f -- 1.0f
		public void set_pitch( float pitch )
		{
			// Clamps to -1..1 and maps that onto a playback rate of 0.5..2: 0.5 gives 1.5, -0.5
			// gives 0.75, and 0 keeps normal speed.
			pitch = mh.limit_f( pitch, -1.0f, 1.0f );
			if ( pitch >= 0.0f )
			{
				// 1.0 -- 2.0
				pitch += 1.0f;
			}
			else
			{
				// 0.5 -- 1.0
				pitch = 1.0f + ( pitch / 2.0f );
			}

			splayer_vol.splayer.PlaybackRate = pitch;
		}

		// volume : 0.0f -- 1.0f
		public void set_volume( float volume )
		{
			// The clamped level is kept in vol and multiplied by the global sfx volume, so 0.5 at
			// a global 0.8 plays at 0.4.
			splayer_vol.vol = mh.limit_f( volume, 0.0f, 1.0f );
			splayer_vol.splayer.Volume = splayer_vol.vol * sound_t.g.get_sfx_vol();
		}

		public void start()
		{
			splayer_vol.splayer.Play();
		}

		public void stop()
		{
			splayer_vol.splayer.Stop();
		}

		public void apply_2d( sfx_falloff_t falloff, Vector2 pos )
		{
			sound_t.g.apply_2d( splayer_vol, falloff, pos );
		}
	}
}
