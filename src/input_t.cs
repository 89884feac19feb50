/*
 * Maps gamepad buttons and analog sticks onto named logical controls. Each control holds a value
 * clamped to -1..1 that is recomputed once per frame. The constructor declares a control with
 * add_control and then appends its inputs with add_control_button or add_control_stick, which
 * attach to the control added most recently. update reads pad 0 and sums the contribution of every
 * input of each control. It also keeps the previous frame's value so that is_pressed can detect
 * the frame a control turns on.
 */
using System;	
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;

namespace game
{
	public class input_t
	{
		/// <summary>
		/// cheat_num never gets a control, so its slot stays null and update skips it. num sizes
		/// the controls array.
		/// </summary>
		public enum id_t { cheat_w, cheat_e, cheat_s, cheat_a, cheat_d, cheat_num, menu_left, menu_right, menu_up, menu_down, menu_select, menu_back, menu_special, pause, player_move_left_right, player_move_up_down, player_turn, player_shoot, player_shoot_super, num };   	
		/// <summary>
		/// Whole-axis entries add the signed stick deflection. The half-axis entries count only
		/// when the stick is pushed that way, and they add the magnitude as a positive amount.
		/// </summary>
		enum stick_t { none, left_horz, left_vert, right_horz, right_vert, left_horz_left, left_horz_right, left_vert_up, left_vert_down, right_horz_left, right_horz_right, right_vert_up, right_vert_down };    
		
		const bool		auto_repeat_true = true;
		const bool		auto_repeat_false = false;
		
		 public static input_t g;

		id_t				control_id;
		control_t[]			controls;
		
		public input_t() { g = this;

			controls = new control_t[(int) id_t.num];

			// Set to num so that no control is current until the first add_control.
			control_id = id_t.num;

			add_control(id_t.cheat_w, auto_repeat_false);
			add_control_button(1.0f, GamePadButtons.Triangle);

			add_control(id_t.cheat_e, auto_repeat_false);
			add_control_button(1.0f, GamePadButtons.R);

			add_control(id_t.cheat_s, auto_repeat_false);
			add_control_button(1.0f, GamePadButtons.Cross);

			add_control(id_t.cheat_a, auto_repeat_false);
			add_control_button(1.0f, GamePadButtons.Square);

			add_control(id_t.cheat_d, auto_repeat_false);
			add_control_button(1.0f, GamePadButtons.Circle);

			add_control(id_t.menu_left, auto_repeat_true);
			add_control_button(1.0f, GamePadButtons.Left);
			add_control_stick(1.0f, stick_t.left_horz_left);
			add_control_stick(1.0f, stick_t.right_horz_left);

			add_control(id_t.menu_right, auto_repeat_true);
			add_control_button(1.0f, GamePadButtons.Right);
			add_control_stick(1.0f, stick_t.left_horz_right);
			add_control_stick(1.0f, stick_t.right_horz_right);

			add_control(id_t.menu_up, auto_repeat_true);
			add_control_button(1.0f, GamePadButtons.Up);
			add_control_stick(1.0f, stick_t.left_vert_up);
			add_control_stick(1.0f, stick_t.right_vert_up);

			add_control(id_t.menu_down, auto_repeat_true);
			add_control_button(1.0f, GamePadButtons.Down);
			add_control_stick(1.0f, stick_t.left_vert_down);
			add_control_stick(1.0f, stick_t.right_vert_down);

			add_control(id_t.menu_select, auto_repeat_false);
			add_control_button(1.0f, GamePadButtons.Cross);

			add_control(id_t.menu_back, auto_repeat_false);
			add_control_button(1.0f, GamePadButtons.Circle);

			add_control(id_t.menu_special, auto_repeat_false);
			add_control_button(1.0f, GamePadButtons.Triangle);

			add_control(id_t.pause, auto_repeat_false);
			add_control_button(1.0f, GamePadButtons.Start);

			// Left adds -1 and Right adds +1, so pressing both gives 0. The sticks add their
			// signed deflection, which is then clamped with the button values.
			add_control(id_t.player_move_left_right, auto_repeat_false);
			add_control_stick(1.0f, stick_t.left_horz);
			add_control_stick(1.0f, stick_t.right_horz);
			add_control_button(-1.0f, GamePadButtons.Left);
			add_control_button(1.0f, GamePadButtons.Right);
			
			add_control(id_t.player_move_up_down, auto_repeat_false);
			add_control_stick(1.0f, stick_t.left_vert);
			add_control_stick(1.0f, stick_t.right_vert);
			add_control_button(-1.0f, GamePadButtons.Up);
			add_control_button(1.0f, GamePadButtons.Down);

			add_control(id_t.player_turn, auto_repeat_false);
			add_control_button(1.0f, GamePadButtons.R);
			add_control_button(1.0f, GamePadButtons.L);

			add_control(id_t.player_shoot, auto_repeat_false);
			add_control_button(1.0f, GamePadButtons.Cross);

			add_control(id_t.player_shoot_super, auto_repeat_false);
			add_control_button(1.0f, GamePadButtons.Circle);
		}

		void add_control(id_t id, bool auto_repeat) {
			control_id = id;
			controls[(int)control_id] = new control_t(auto_repeat);
		}

		void add_control_button(float val, GamePadButtons button) {
			control_t control = controls[(int)control_id];
			control.add_mod_button(val, button);
		}

		void add_control_stick(float val, stick_t stick) {
			control_t control = controls[(int)control_id];
			control.add_mod_stick(val, stick);
		}

		public void update() {

			GamePadData pad = GamePad.GetData(0);

			for(uint i=0; i<(int) id_t.num; i++) {
				control_t control = controls[i]; if(control == null) continue;

				// Saved before the value is rebuilt. is_pressed compares against it, so update
				// must run exactly once per frame for the edge to last one frame.
				control.prev_val = control.val;

				control.val = 0.0f;
				// Button inputs carry stick none and stick inputs carry an empty button mask. Each
				// input therefore contributes through only one of the checks below.
				for(uint mod_id=0; mod_id<control.mod_cnt; mod_id++) {
					float val = control.mods[mod_id].val;
					GamePadButtons button = control.mods[mod_id].button;
					stick_t stick = control.mods[mod_id].stick;

					// Matches when any bit of the input's button mask is held on pad 0.
					if((pad.Buttons & button ) != (GamePadButtons) 0) {
						control.val += val;
					}

					if(stick == stick_t.left_horz) {
						control.val += val * apply_dead_zone(pad.AnalogLeftX);
					} else if(stick == stick_t.left_vert) {
						control.val += val * apply_dead_zone(pad.AnalogLeftY);
						
					} else if(stick == stick_t.right_horz) {
						control.val += val * apply_dead_zone(pad.AnalogRightX);
					} else if(stick == stick_t.right_vert) {
						control.val += val * apply_dead_zone(pad.AnalogRightY);
						
					} else if(stick == stick_t.left_horz_left) {
						// The axis is negated here so that a push to the left yields a positive
						// value. For example, an AnalogLeftX of -1 adds 1 to menu_left.
						if(pad.AnalogLeftX < 0.0f)
							control.val += val * apply_dead_zone(-pad.AnalogLeftX);
					} else if(stick == stick_t.left_horz_right) {
						if(pad.AnalogLeftX > 0.0f) 
							control.val += val * apply_dead_zone(pad.AnalogLeftX);
					} else if(stick == stick_t.left_vert_up) {
						if(pad.AnalogLeftY < 0.0f) 
							control.val += val * apply_dead_zone(-pad.AnalogLeftY);
					} else if(stick == stick_t.left_vert_down) {
						if(pad.AnalogLeftY > 0.0f)
							control.val += val * apply_dead_zone(pad.AnalogLeftY);
						
					} else if(stick == stick_t.right_horz_left) {
						if(pad.AnalogRightX < 0.0f) 
							control.val += val * apply_dead_zone(-pad.AnalogRightX);
					} else if(stick == stick_t.right_horz_right) {
						if(pad.AnalogRightX > 0.0f) 
							control.val += val * apply_dead_zone(pad.AnalogRightX);
					} else if(stick == stick_t.right_vert_up) {
						if(pad.AnalogRightY < 0.0f)
							control.val += val * apply_dead_zone(-pad.AnalogRightY);
					} else if(stick == stick_t.right_vert_down) {
						if(pad.AnalogRightY > 0.0f) 
							control.val += val * apply_dead_zone(pad.AnalogRightY);
					}
				}

				// Worked example for player_move_left_right with Left held and the left stick at
				// +0.625: the sum is -1 + 0.5 = -0.5. Two held inputs that agree, such as two
				// sticks both at full, would reach 2, which is clamped to 1.
				control.val = mh.limit_f(control.val, -1.0f, 1.0f);
			}
		}

		/// <summary>
		/// Values with magnitude up to 0.25 give 0. Above that, 0.25..1 is rescaled to 0..1 and the
		/// sign is kept; for example 0.625 gives (0.625-0.25)/0.75 = 0.5.
		/// </summary>
		float apply_dead_zone(float v) {
			float sign = (v > 0.0f) ? 1.0f : -1.0f;
			v = Math.Abs(v);
			if(v <= 0.25f)
				return 0.0f;
			else
				return sign * (v - 0.25f) / 0.75f;
		}

		/// <summary>
		/// Only positive values count as on, so a control held at -1 is not on. For a stick-driven
		/// control, a value of 0.75 after the dead zone needs a raw deflection above 0.8125.
		/// </summary>
		public bool is_on(id_t id) {
			return get_value(id) >= 0.75f;
		}

		/// <summary>
		/// True only on the first frame the value crosses 0.75 from below the previous frame.
		/// </summary>
		public bool is_pressed(id_t id) {
			return is_on(id) && controls[(int)id].prev_val < 0.75f;
		}

		public float get_value(id_t id) {
			return controls[(int)id].val;
		}
		
		/// <summary>
		/// One logical control: its current and previous value and the list of inputs that feed it.
		/// </summary>
		private class control_t {

			public struct mod_t {
				public float		val;
				public GamePadButtons button;
				public stick_t		stick;
			}

			public float		prev_val;
			public float		val;

			public bool			auto_repeat;
			public float		auto_repeat_time;
			
			public int			mod_cnt;
			public mod_t[]		mods;

			public control_t(bool iauto_repeat) {
				prev_val = 0.0f;
				val = 0.0f;
			
				auto_repeat = iauto_repeat;
				auto_repeat_time = 0.0f;
			
				mod_cnt = 0;
				// Each control has room for four inputs, and the constructor uses at most four
				// (player_move_left_right). A fifth add would index past the array.
				mods = new mod_t[4];
			}

			public void add_mod_button(float val, GamePadButtons button) {
				mods[mod_cnt].val = val;
				mods[mod_cnt].button = button;
				mods[mod_cnt].stick = stick_t.none;

				mod_cnt++;
			}

			public void add_mod_stick(float val, stick_t stick) {
				mods[mod_cnt].val = val;
				mods[mod_cnt].button = (GamePadButtons) 0;
				mods[mod_cnt].stick = stick;

				mod_cnt++;
			}
		}
	}
}
