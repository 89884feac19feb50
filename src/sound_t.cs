/*
 * Loads every .wav entry of the data file into named sounds and plays effects through pooled
 * player records. Names ending in a digit are also grouped under their base name, so the base name
 * picks a variant at random. Played records sit in one of two lists, and the per-frame update
 * disposes stopped, unheld ones and moves the rest to the other list, which becomes current.
 * Positional playback scales volume by distance from the player using one of three falloff
 * profiles, and pans by horizontal offset. A master effect volume multiplies every player's
 * volume.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Audio;

namespace game {
  //音が終了したら回収するボイスリストに、音量を記録するため。
  public class splayer_vol_t {
    public SoundPlayer splayer;
    /// <summary>
    /// Volume before the master volume; the player's Volume is always set to vol * sfx_vol, so a
    /// master change can be reapplied.
    /// </summary>
    public float vol;
    public bool held; // while an sfx_t holds it, update keeps it even when stopped
  }

  public class sound_t {
    /// <summary>
    /// Horizontal offset at which pan reaches full left or right; an offset of 500 gives pan 0.5.
    /// </summary>
    private const float sfx_pan_dist_max = 1000;
    
    public static sound_t g = null;

    private Dictionary<string, Sound> sounds_dict;
    /// <summary>
    /// Maps a base name to its numbered variants, for example "hit" to "hit1" and "hit2".
    /// </summary>
    private Dictionary<string, List<string>> sounds_groups;

    /// <summary>
    /// Double buffer. update moves surviving records into the other list and swaps, so one list is
    /// always empty between updates.
    /// </summary>
    private List<splayer_vol_t>[] sound_players;
    private int cur_sound_players_idx;

    private float sfx_vol = 1.0f; //タイトルで設定される

    public sound_t(){
      g = this;

      sounds_groups = new Dictionary<string, List<string>>();
      sounds_dict = new Dictionary<string, Sound>();

      sound_players = new List<splayer_vol_t>[2];
      sound_players[0] = new List<splayer_vol_t>(256);
      sound_players[1] = new List<splayer_vol_t>(256);
      cur_sound_players_idx = 0;
    }
    
    public void load_data(){
      foreach(dat_entry_t entry in dat_file_t.g.get_entries()){
        
        string ext = Path.GetExtension(entry.name);

        if(ext != ".wav") continue;

        string name = Path.GetFileNameWithoutExtension(entry.name);
        char last_ch = name[name.Length - 1];
        // A name such as "hit2" is grouped under "hit" and still stored under its full name. Only
        // one digit is stripped, so "hit12" is grouped under "hit1".
        if('0' <= last_ch && last_ch <= '9') {
          string base_name = name.Substring(0, name.Length - 1);
          List<string> list;
          if(sounds_groups.TryGetValue(base_name, out list) == false) {
            list = new List<string>();
            sounds_groups[base_name] = list;
          }
          list.Add(name);
        }

        Stream stream = dat_file_t.g.get_stream_at(entry);
        byte[] buffer = new byte[entry.size];
        stream.Read(buffer, 0, (int)entry.size);

        Sound sound = new Sound(buffer);
        sounds_dict[name] = sound;
      }
    }

    public void dispose(){
      stop_sfxs();
      // Only the current list needs disposing, because update leaves the other list empty.
      sound_players[cur_sound_players_idx].ForEach((splayer_vol_t splayer_vol) => splayer_vol.splayer.Dispose());
      foreach(Sound sound in sounds_dict.Values) sound.Dispose();
      g = null;
    }

    public splayer_vol_t create_splayer(string name){
      List<string> list;
      // A group match wins over an exact name, and the name is replaced by one of the group's
      // entries chosen by rand_range_i.
      if(sounds_groups.TryGetValue(name, out list)) {
        int idx = mh.rand_range_i(0, list.Count);
        name = list[idx];
      }
      
      Sound sound = sounds_dict[name]; //nameが見つからなければ例外を投げてもらう。
      // The record comes from the static pool, and update returns it there once its player has
      // stopped.
      splayer_vol_t splayer_vol = elems.alloc();
      splayer_vol.splayer = sound.CreatePlayer();
      splayer_vol.vol = 1.0f;
      splayer_vol.splayer.Volume = splayer_vol.vol * sfx_vol;
      
      sound_players[cur_sound_players_idx].Add(splayer_vol);
      
      return splayer_vol;
    }

    public splayer_vol_t play_sfx(string name, bool rand_pitch){
      
      splayer_vol_t splayer_vol = create_splayer(name);
      
      if(rand_pitch) {
        // The rate falls between 10/11 (about 0.91) and 1.1.
        splayer_vol.splayer.PlaybackRate = mh.rand_range_f(10/11.0f, 1.1f); //ファイルを演奏レート1.0で作る。0.9 ～ 1.1 の範囲で変える。
      }

      splayer_vol.splayer.Play();
      return splayer_vol;
    }

    public void play_sfx(string name, sfx_falloff_t falloff, Vector2 pos, bool rand_pitch){

      float vol = calc_2d(falloff, pos);
      // With a vol_min of 0, a sound at or beyond dist_max gets volume 0, so it is skipped before
      // any player is allocated.
      if(vol == 0) return;

      splayer_vol_t splayer_vol = play_sfx(name, rand_pitch);
      // apply_2d recomputes the same volume and also sets the pan.
      apply_2d(splayer_vol, falloff, pos);
    }
    
    public void stop_sfxs(){
      //現在使用中のsound_playersのみ、サウンドを停止する。
      sound_players[cur_sound_players_idx].ForEach((splayer_vol_t splayer_vol) => {
        splayer_vol.splayer.Stop();
      });
    }

    public void change_sfx_vol(bool increase){
      sfx_vol = sound_const_t.change_vol(sfx_vol, increase);
      sound_players[cur_sound_players_idx].ForEach((splayer_vol_t splayer_vol) => {
        splayer_vol.splayer.Volume = splayer_vol.vol * sfx_vol;
      });
    }
    
    public void set_sfx_vol_idx(int idx){
      // Players that are already live keep their volume until change_sfx_vol or apply_2d sets it
      // again.
      sfx_vol = sound_const_t.calc_vol_from_idx(idx);
    }
    
    public int get_sfx_vol_idx(){
      return sound_const_t.get_vol_idx(sfx_vol);
    }
    
    public float get_sfx_vol() {
      return sfx_vol;
    }
    
    /// <summary>
    /// Call this once per frame. Stopped players are disposed and returned to the pool, unless an
    /// sfx_t holds them. The rest move to the other list, which then becomes current.
    /// </summary>
    public void update(){

      List<splayer_vol_t> sounds_prev = sound_players[cur_sound_players_idx];
      List<splayer_vol_t> sounds_new = sound_players[1 - cur_sound_players_idx];
      sounds_new.Clear();

      for(int i = 0; i < sounds_prev.Count; i++){
        splayer_vol_t splayer_vol = sounds_prev[i];
        // Held records stay even when they are stopped, so their owner can play them again.
        if(splayer_vol.splayer.Status == SoundStatus.Stopped && !splayer_vol.held) {
          splayer_vol.splayer.Dispose();
          elems.free(splayer_vol);
        }
        else {
          sounds_new.Add(splayer_vol);
        }
      }
      sounds_prev.Clear();

      cur_sound_players_idx = 1 - cur_sound_players_idx; //交代する(演奏中のものと交代する方がよいと考えた)。
    }

    public void apply_2d(splayer_vol_t splayer_vol, sfx_falloff_t falloff, Vector2 pos){
      
      Vector2 pos_player = player_t.g.get_pos();

      sfx_falloff_data_t dat = sfx_falloff_data[(int)falloff];
      
      Vector2 pos_diff = new Vector2(level_t.g.x_dist(pos.X, pos_player.X), pos.Y - pos_player.Y);
      // Full volume applies inside dist_min and fades linearly to dist_max. With profile 0 at
      // distance 400, (600-400)/(600-200) gives 0.5. At 100 the result is 1.25, which is limited
      // to 1. At 700 it is -0.25, which is raised to vol_min.
      float vol = (dat.dist_max - pos_diff.Length()) / (dat.dist_max - dat.dist_min);
      vol = mh.limit_f(vol, dat.vol_min, 1); //0 ～ 1.0 に収める
      splayer_vol.vol = vol;
      splayer_vol.splayer.Volume = splayer_vol.vol * sfx_vol;

      // An offset of -1500 gives -1.5, which is limited to -1, full left.
      float pan = pos_diff.X / sfx_pan_dist_max;
      pan = mh.limit_f(pan, -1, 1);
      splayer_vol.splayer.Pan = pan;
    }

    public float calc_2d(sfx_falloff_t falloff, Vector2 pos){
      Vector2 pos_player = player_t.g.get_pos();
      sfx_falloff_data_t dat = sfx_falloff_data[(int)falloff];
      Vector2 pos_diff = new Vector2(level_t.g.x_dist(pos.X, pos_player.X), pos.Y - pos_player.Y);
      float vol = (dat.dist_max - pos_diff.Length()) / (dat.dist_max - dat.dist_min);
      vol = mh.limit_f(vol, dat.vol_min, 1);
      return vol;
    }
    
    struct sfx_falloff_data_t {
      public float dist_min;
      public float dist_max;
      public float vol_min;
    }
    /// <summary>
    /// Indexed by casting sfx_falloff_t. The third profile never drops below 0.75 volume.
    /// </summary>
    static sfx_falloff_data_t[] sfx_falloff_data = new sfx_falloff_data_t[] {
      new sfx_falloff_data_t() {dist_min = 200, dist_max = 600, vol_min = 0},
      new sfx_falloff_data_t() {dist_min = 500, dist_max = 1000, vol_min = 0},
      new sfx_falloff_data_t() {dist_min = 500, dist_max = 1000, vol_min = 0.75f},
    };

    static free_list_t<splayer_vol_t> elems = new free_list_t<splayer_vol_t>(256);
  }

  public class sound_const_t {
    
    public const int vol_step_num = 5;
    public const float vol_step = 1 / (float)vol_step_num; 
    
    public static float change_vol(float vol, bool increase){
      if(increase) {
        // Steps are 0.2, and the volume stays within 0 and 1.
        return Math.Min(vol + vol_step, 1);
      }
      else {
        return Math.Max(vol - vol_step, 0);
      }
    }
    
    public static int get_vol_idx(float vol){
      for(int i = 0; i < vol_step_num; i++) {
        // Rounds to the nearest step: 0.6 is not below 0.5 at i=2 but is below 0.7 at i=3, so it
        // returns 3. 1.0 passes every check and returns 5.
        if(vol < vol_step * (i + 0.5f)) return i;
      }
      return vol_step_num;
    }
    
    public static float calc_vol_from_idx(int idx){
      // Index 3 gives 0.6, the inverse of get_vol_idx.
      return idx * vol_step;
    }
  }
}
