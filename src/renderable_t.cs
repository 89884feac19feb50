/*
 * Base for anything drawn. Each instance joins a per-depth-base list on init and leaves it on
 * dispose, and render_all draws every registered item that needs rendering, sorted by one packed
 * depth number. It also turns world positions into screen positions, wrapping across the level's
 * horizontal seam. init_renderables must run before any init, since init indexes the lists it
 * creates.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

using System;
using System.Collections.Generic;

namespace game
{
	public abstract class renderable_t
	{
		/// <summary>
		/// A depth value packs base, group and item; groups must stay below 10000 and items below
		/// 100, or they spill into the next field.
		/// </summary>
		public const int depth_group_num = 10000;
		public const int depth_item_num = 100;

		private const int cur_renderables_capacity = 1024;
		static List<renderable_t>[] renderables;
		static int[] depth_groups;
		static List<renderable_t> cur_renderables = new List<renderable_t>(cur_renderables_capacity);

		depth_base_t depth_base;
		int depth;
		pos_space_t pos_space;
		int mod_width;
		protected bool visible;
		protected Vector4 color;
		protected Vector2 pos;
		protected Vector2 scale;
		protected float rot;
		protected bool h_flip;
		
		public abstract bool need_render();
		public abstract void render();

		public static void init_renderables() {
			// One list per depth base index; render_all walks the same indices.
			renderables = new List<renderable_t>[(int)depth_base_t.num]; 
			for (int i = 0; i < (int)depth_base_t.num; i++) {
				renderables[i] = new List<renderable_t>(cur_renderables_capacity);
			}
			depth_groups = new int[(int)depth_base_t.num];
		}

		public void init(
			depth_base_t i_depth_base,
			int depth_group,
			int depth_item,
			pos_space_t i_pos_space,
			int i_mod_width)
		{
			depth_base = i_depth_base;
			set_depth(depth_base, depth_group, depth_item);
			pos_space = i_pos_space;
			mod_width = i_mod_width;
			visible = true;
			color = new Vector4(1.0f, 1.0f, 1.0f, 1.0f);
			pos.X = 0.0f;
			pos.Y = 0.0f;
			rot = 0.0f;
			scale.X = 1.0f;
			scale.Y = 1.0f;
			h_flip = false;
			renderables[(int)depth_base].Add(this);
		}
		public virtual void dispose() {
			renderables[(int)depth_base].Remove(this);
		}

		public void set_depth(depth_base_t depth_base, int depth_group, int depth_item) {
			if (depth_group == -1) {
				depth_group = new_depth_group(depth_base);
			}
			// Example: base 2, group 5, item 3 gives (2*10000 + 5)*100 + 3 = 2000503. A group of
			// -1 takes a fresh group.
			depth = (((int)depth_base*depth_group_num) + depth_group)*depth_item_num + depth_item;
		}
		public static int new_depth_group(depth_base_t depth_base) {
			// Groups are handed out per base in sequence and wrap back to 0 after 9999.
			int group = depth_groups[(int)depth_base];
			depth_groups[(int)depth_base]++;
			if (depth_groups[(int)depth_base] >= depth_group_num) {
				depth_groups[(int)depth_base] = 0;
			}
			return group;
		}
		public int compare(renderable_t o) {
			// Sorting with this puts higher depth first, so items with lower depth are drawn
			// later, on top.
			return o.depth - depth;
		}
		
		public void set_visible(bool ivisible) {
			visible = ivisible;
		}
		public bool is_visible() {
			return visible;
		}
		public Vector4 get_color() {
			return color;
		}
		public void set_pos(Vector2 ipos) {
			pos = ipos;
		}
		public void set_pos(float x, float y) {
			pos.X = x;
			pos.Y = y;
		}
		public Vector2 get_pos() {
			return pos;
		}
		public float get_pos_x() {
			return pos.X;
		}
		public float get_pos_y() {
			return pos.Y;
		}
		public void set_pos_x(float x) {
			pos.X = x;
		}
		public void set_pos_y(float y) {
			pos.Y = y;
		}
		public void set_rot(float irot)	{
			if (rot != irot) {
				rot = irot;
			}
		}
		public void set_scale(float i_scale) {
			set_scale(i_scale, i_scale);
		}
		public void set_scale(float i_scale_x, float i_scale_y) {
			scale.X = i_scale_x;
			scale.Y = i_scale_y;
		}
		public void set_h_flip(bool i_h_flip) {
			h_flip = i_h_flip;
		}
		public bool get_h_flip() {
			return h_flip;
		}
		public void set_color(Vector4 i_color) {
			color = i_color;
		}
		public void set_rgb(float r, float g, float b) {
			color.R = r;
			color.G = g;
			color.B = b;
		}
		public void set_alpha(float a) {
			color.A = a;
		}
		public float get_alpha() {
			return color.A;
		}
		public void set_rgba(float r, float g, float b, float a) {
			color.R = r;
			color.G = g;
			color.B = b;
			color.A = a;
		}
		
		public Vector2 calc_draw_pos() {
			Vector2 draw_pos = new Vector2();

			draw_pos.X = (float)Math.Round(pos.X);
			draw_pos.Y = (float)Math.Round(pos.Y);

			// World positions are rounded to whole pixels and shifted by the camera view. A
			// position past 1920 or before -640 is moved by one level width, so objects near the
			// seam appear on the near side.
			if (pos_space == pos_space_t.world) {
				draw_pos.X += camera_t.g.get_view_x();
				if (draw_pos.X > 1920.0f) {
					draw_pos.X -= level_t.g.get_width();
				}
				else if (draw_pos.X < -640.0f) {
					draw_pos.X += level_t.g.get_width();
				}
			}
			else if (pos_space == pos_space_t.mod_world) {
				level_data_t level_data = level_t.g.get_data();
				// Scales the camera position into this layer's width; with the camera at 1000,
				// mod_width 2000 and level width 4000, the offset is -(500 - 640) = 140, plus
				// pos.X.
				draw_pos.X = -(camera_t.g.get_pos_x()*mod_width/level_data.width - 640.0f) + pos.X;
				if (draw_pos.X > 640.0f*2.0f) {
					draw_pos.X -= mod_width;
				}
				else if (draw_pos.X < -mod_width/4) {
					draw_pos.X += mod_width;
				}
			}
			
			return draw_pos;
		}
		public static void render_all() {
			sprite_t.render_begin();
			// Bases are drawn from the highest index down, so base 0 is drawn last.
			for (int i = (int)depth_base_t.num - 1; i >= 0; i--) {
				// cur_renderables is a shared scratch list reused for each base.
				cur_renderables.Clear();
				List<renderable_t> list = renderables[i];
				for (int j = 0, n = list.Count; j < n; j++) {
					renderable_t r = list[j];
					if (r.need_render()) {
						cur_renderables.Add(r);
					}
				}
				cur_renderables.Sort(delegate(renderable_t r0, renderable_t r1) {
					return r0.compare(r1);
				});
				for (int j = 0; j < cur_renderables.Count; j++) {
					cur_renderables[j].render();
				}
			}
			sprite_t.render_flush();
		}
	}
}
