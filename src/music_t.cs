/*
 * Plays one background track at a time through static Bgm and BgmPlayer fields, loading
 * "/Application/<name>.mp3", with one shared volume kept across tracks.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Audio;

namespace game {
    public class music_t {
        static Bgm       bgm;
        static BgmPlayer bgm_player;

        static float vol = 1.0f;

        public static void play( string name, bool looped ) {
            bgm = new Bgm( "/Application/" + name + ".mp3" );
            bgm_player = bgm.CreatePlayer();
            bgm_player.Loop = looped;
            bgm_player.Volume = vol;
            bgm_player.Play();
        }
        public static void stop() {
            bgm_player.Stop();
            bgm_player.Dispose();
            bgm_player = null;
            bgm.Dispose();
            bgm = null;
        }
        public static bool is_playing() {
            return bgm_player != null && bgm_player.Status == BgmStatus.Playing;
        }
        /// <summary>
        /// Writes the new volume straight to the current player, so it expects a track to be
        /// loaded.
        /// </summary>
        public static void change_vol( bool increase ) {
            vol = sound_const_t.change_vol( vol, increase );
            bgm_player.Volume = vol;
        }
        /// <summary>
        /// Only stores the volume; it reaches playback when play() creates the next player.
        /// </summary>
        public static void set_vol_idx( int idx ) {
            vol = sound_const_t.calc_vol_from_idx( idx );
        }
        public static int get_vol_idx() {
            return sound_const_t.get_vol_idx( vol );
        }
    }
}
