/*
 * Emits a trail of smoke puffs from a helper point on a sprite, starting once start is called.
 * Each update spawns a puff at the helper's current position every fifth call, advances every live
 * puff, then disposes and drops the puffs whose animation sequence has finished. Each puff is its
 * own world-space sprite with a random rotation.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;

namespace game {
  public class smoke_eff_t {
    private sprite_t spr;
    private int helper_group_id;
    private int helper_idx;
    private bool started;
    private int gen_cnt;
    private List<smoke_t> smokes;

    public smoke_eff_t(sprite_t i_spr, int i_helper_group_id, int i_helper_idx) {
      spr = i_spr;
      helper_group_id = i_helper_group_id;
      helper_idx = i_helper_idx;
      started = false;
      gen_cnt = 0;
      smokes = new List<smoke_t>(16);
    }

    public void dispose(){
      // started is cleared before the list is nulled, so a later update returns early instead of
      // touching the null list.
      started = false;
      for(int i = 0; i < smokes.Count; i++) {
        smoke_t smoke = smokes[i];
        smoke.dispose();
      }
      smokes = null;
    }

    public void start(){
      started = true;
    }
    
    public void update(){
      if(started == false) return;

      if(gen_cnt > 0) {
        gen_cnt--;
      }
      else {
        Vector2 pos = spr.get_helper_pos(helper_group_id, helper_idx);
        smokes.Add(new smoke_t(pos));
        // Counting 4 down to 0 before the next spawn gives one puff per five updates: spawn, four
        // decrements, spawn.
        gen_cnt = 4;
      }
      
      for(int i = 0; i < smokes.Count; i++) {
        smoke_t smoke = smokes[i];
        if(smoke.is_active()) smoke.update();
        // A puff that finishes on this update is disposed here, and RemoveAll then drops it, so
        // each sprite is disposed once.
        if(smoke.is_active() == false) smoke.dispose();
      }
      smokes.RemoveAll((smoke_t smoke) => !smoke.is_active());
    }
  }

  public class smoke_t {
    private bool active;
    private Vector2 pos;
    private sprite_t spr;

    public smoke_t(Vector2 i_pos){
      pos = i_pos;
      level_t.g.norm_x(ref pos);
      spr = sprite_t.create("giant_nautilus/smoke", 
      depth_base_t.boss_smoke, -1, 0, pos_space_t.world, 0);
      spr.set_pos(pos);
      spr.set_seq_by_idx(0);
      // The rotation is random, between 0 and two_pi.
      float rot = mh.rand_range_f(0, mh.two_pi);
      spr.set_rot(rot);
      active = true;
    }

    public void dispose(){
      spr.dispose();
    }

    public void update(){
      spr.update();
      if(spr.is_seq_finished()) active = false;
    }

    public bool is_active(){
      return active;
    }
  }
}
