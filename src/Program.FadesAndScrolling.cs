/*
 * Each fade works the same way: a per-element direction flag picks the sign of a step, and
 * ChangeAlpha is handed the current alpha, that signed step and a lower and upper bound. Some
 * sections flip the flag when the value reaches an end, so the element pulses back and forth;
 * others let the selection state set the flag every frame. The scroll methods move a current y
 * toward a target y each call and clear the moving flags once both the content and its bar have
 * arrived. All state lives in static fields shared with the input handlers that set the selection,
 * drag and target values.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.IO.Ports;
using System.Resources;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX.DirectSound;
using Microsoft.DirectX.AudioVideoPlayback;

namespace renvinix
{
	public partial class Program
    {
		// BGMアルファ値
		static void ChangeAlphaSpecialBGM()
		{
			int s = 20;
			int a = 0; int c = 255;
			int tmp = 0;
			int tmp3 = 0;

			// The blink rate runs between 0 and 100 with a slow step of 3 and reverses at either
			// end, so it pulses. The blinking items below scale INT_TEXT_CLEAR by it; at a rate of
			// 50 they get half of INT_TEXT_CLEAR.
			s = 3;
			if (!flg_sp_bgm_alpha_rate_fi)
				s = s * -1;
			int_sp_bgm_alpha_rate = ChangeAlpha(int_sp_bgm_alpha_rate, s, 0, 100);
			if (int_sp_bgm_alpha_rate >= 100)
				flg_sp_bgm_alpha_rate_fi = false;
			else if (int_sp_bgm_alpha_rate <= 0)
				flg_sp_bgm_alpha_rate_fi = true;

			// スクロールバー枠
			s = 20;
			// The frame fades in while it is flagged or while the bar is moving, and otherwise
			// fades out, but only down to INT_TEXT_CLEAR.
			if (!flg_scr_frame_fi && !flg_mov_scr_bar)
				s = s * -1;
			int_scr_frame_alpha = ChangeAlpha(int_scr_frame_alpha, s, INT_TEXT_CLEAR, 255);

			// スクロールバー
			s = 10;
			a = 0; c = 255;
			// Branch order sets priority. When the bar is selected, the bounds are 0 to 255 and
			// the flag is left alone, so the flip below makes it pulse. When the frame is active
			// it fades in from a floor of INT_TEXT_CLEAR. When the bar is only moving it fades in
			// with a floor of 0. Otherwise it fades out faster, at 20, down to INT_TEXT_CLEAR.
			if (flg_sel_scr_bar)
			{
				a = 0; c = 255;
			}
			else if (flg_scr_frame_fi)
			{
				a = INT_TEXT_CLEAR; c = 255;
				flg_scr_bar_fi = true;
			}
			else if (flg_mov_scr_bar)
			{
				c = 255;
				flg_scr_bar_fi = true;
			}
			else
			{
				a = INT_TEXT_CLEAR; c = 255;
				flg_scr_bar_fi = false;
				s = 20;
			}
			// The flip at 0 or 255 only lasts while the bar is selected, because the other
			// branches set the flag again on every frame.
			if (!flg_scr_bar_fi)
				s = s * -1;
			int_scr_bar_alpha = ChangeAlpha(int_scr_bar_alpha, s, a, c);
			if (int_scr_bar_alpha <= 0)
				flg_scr_bar_fi = true;
			else if (int_scr_bar_alpha >= 255)
				flg_scr_bar_fi = false;

			// スクロールバー(上矢印)
			s = 10;
			a = 0; c = 255;
			// This follows the same scheme as the bar, except that frame activity and bar movement
			// share one branch with a floor of INT_TEXT_CLEAR.
			if (flg_sel_scr_arrow_up)
			{
				a = 0; c = 255;
			}
			else if (flg_scr_frame_fi || flg_mov_scr_bar)
			{
				a = INT_TEXT_CLEAR; c = 255;
				flg_scr_arrow_up_fi = true;
			}
			else
			{
				a = INT_TEXT_CLEAR; c = 255;
				s = 20;
				flg_scr_arrow_up_fi = false;
			}
			if (!flg_scr_arrow_up_fi)
				s = s * -1;
			int_scr_arrow_up_alpha = ChangeAlpha(int_scr_arrow_up_alpha, s, a, c);
			if (int_scr_arrow_up_alpha <= 0)
				flg_scr_arrow_up_fi = true;
			else if (int_scr_arrow_up_alpha >= 255)
				flg_scr_arrow_up_fi = false;

			// スクロールバー(下矢印)
			s = 10;
			a = 0; c = 255;
			if (flg_sel_scr_arrow_down)
			{
				a = 0; c = 255;
			}
			else if (flg_scr_frame_fi || flg_mov_scr_bar)
			{
				a = INT_TEXT_CLEAR; c = 255;
				flg_scr_arrow_down_fi = true;
			}
			else
			{
				a = INT_TEXT_CLEAR; c = 255;
				s = 20;
				flg_scr_arrow_down_fi = false;
			}
			if (!flg_scr_arrow_down_fi)
				s = s * -1;
			int_scr_arrow_down_alpha = ChangeAlpha(int_scr_arrow_down_alpha, s, a, c);
			if (int_scr_arrow_down_alpha <= 0)
				flg_scr_arrow_down_fi = true;
			else if (int_scr_arrow_down_alpha >= 255)
				flg_scr_arrow_down_fi = false;

			// 再生BGM
			s = 20;
			// A change of track shows as a fade-out of the current title. When it reaches 0, the
			// playing index takes the kept selection and the fade turns back in, so the new title
			// fades up.
			if (!flg_sp_bgm_play_bgm_fi)
				s = s * -1;
			int_sp_bgm_play_bgm_alpha = ChangeAlpha(int_sp_bgm_play_bgm_alpha, s, 0, 255);
			if (int_sp_bgm_play_bgm_alpha <= 0)
			{
				int_play_sp_bgm = int_sel_sp_bgm_keep;
				flg_sp_bgm_play_bgm_fi = true;
			}

			// タイトル
			s = 20;
			if (!flg_sp_bgm_play_menu_title_fi)
				s = s * -1;
			int_sp_bgm_play_menu_title_alpha = ChangeAlpha(int_sp_bgm_play_menu_title_alpha, s, INT_TEXT_CLEAR, 255);

			// Menu items cannot fade below INT_TEXT_CLEAR while a track is playing
			// (int_play_sp_bgm at 0 or above); with no track playing they can drop to 0.
			if (int_play_sp_bgm >= 0)
				a = INT_TEXT_CLEAR;
			else
				a = 0;
			c = 255;
			for (int i = 0; i < flg_sp_bgm_play_menu_fi.Length; i++)
			{
				s = 20;
				// An item below the floor rises at step 10 whatever its flag says, so raising the
				// floor pulls items up. Only items already at or above it fade out at 20.
				if (int_sp_bgm_play_menu_alpha[i] < a)
					s = 10;
				else if (!flg_sp_bgm_play_menu_fi[i] && int_sp_bgm_play_menu_alpha[i] >= a)
					s = s * -1;
				tmp = ChangeAlpha(int_sp_bgm_play_menu_alpha[i], s, a, c);

				// The active menu entry blinks at the shared rate unless it is also the one under
				// selection, which overrides the faded value.
				if (str_sp_bgm_play_menu == STR_SP_BGM_PLAY_MENU[i] && str_sel_sp_bgm_play_menu != str_sp_bgm_play_menu)
				{
					tmp = (int)((double)INT_TEXT_CLEAR * (double)int_sp_bgm_alpha_rate / (double)100);
				}

				int_sp_bgm_play_menu_alpha[i] = tmp;
			}

			// タイトル
			s = 20;
			if (!flg_sp_bgm_vol_title_fi)
				s = s * -1;
			int_sp_bgm_vol_title_alpha = ChangeAlpha(int_sp_bgm_vol_title_alpha, s, INT_TEXT_CLEAR, 255);

			for (int i = 0; i < flg_sp_bgm_vol_fi.Length; i++)
			{
				// The selected volume level is shown at full 255 at once, and the current level
				// blinks when it is not the selected one.
				if (i == int_sel_sp_bgm_vol)
				{
					tmp = 255;
				}
				else if (i == int_sp_bgm_vol && i != int_sel_sp_bgm_vol)
				{
					tmp = (int)((double)INT_TEXT_CLEAR * (double)int_sp_bgm_alpha_rate / (double)100);
				}
				else
				{
					s = 20;
					if (!flg_sp_bgm_vol_fi[i])
						s = s * -1;
					// A value of -1 means no level is selected, so the others fade freely between
					// 0 and 255. When one is selected, both bounds are INT_TEXT_CLEAR, which pins
					// the rest to that value.
					if (int_sel_sp_bgm_vol == -1)
					{
						a = 0; c = 255;
					}
					else
					{
						a = INT_TEXT_CLEAR; c = INT_TEXT_CLEAR;
					}
					tmp = ChangeAlpha(int_sp_bgm_vol_alpha[i], s, a, c);
				}

				int_sp_bgm_vol_alpha[i] = tmp;
			}

			for (int i = 0; i < flg_sp_bgm_sel_fi.Length; i++)
			{
				a = 0;
				// A track with flg_sp_use_bgm false gets a floor of 0 and is forced to fade out,
				// so it can vanish fully. An enabled one keeps at least INT_TEXT_CLEAR in its
				// second alpha, while the first alpha always uses INT_TEXT_CLEAR to 255.
				if (flg_sp_use_bgm[i])
					a = INT_TEXT_CLEAR;
				else
					flg_sp_bgm_sel_fi[i] = false;
				s = 20;
				if (!flg_sp_bgm_sel_fi[i])
					s = s * -1;
				tmp = ChangeAlpha(int_sp_bgm_sel_alpha1[i], s, INT_TEXT_CLEAR, 255);
				tmp3 = ChangeAlpha(int_sp_bgm_sel_alpha3[i], s, a, 255);

				// The playing track blinks in its second alpha unless the selection is on it.
				if (i == int_play_sp_bgm && i != int_sel_sp_bgm)
				{
					tmp3 = (int)((double)INT_TEXT_CLEAR * (double)int_sp_bgm_alpha_rate / (double)100);
				}

				int_sp_bgm_sel_alpha1[i] = tmp;
				int_sp_bgm_sel_alpha3[i] = tmp3;
			}

			s = 20;
			// The back item fades between INT_TEXT_CLEAR and 255 according to its flag.
			if (!flg_sp_bgm_back_fi)
				s = s * -1;
			int_sp_bgm_back_alpha = ChangeAlpha(int_sp_bgm_back_alpha, s, INT_TEXT_CLEAR, 255);
		}

		// TIPSアルファ値
		static void ChangeAlphaSpecialTIPS()
		{
			int s = 20;
			int a = 0; int c = 255;
			int tmp = 0;
			int tmp3 = 0;

			// This is the tips blink rate, with the same 0 to 100 pulse at step 3 as the music
			// screen.
			s = 3;
			if (!flg_sp_tips_alpha_rate_fi)
				s = s * -1;
			int_sp_tips_alpha_rate = ChangeAlpha(int_sp_tips_alpha_rate, s, 0, 100);
			if (int_sp_tips_alpha_rate >= 100)
				flg_sp_tips_alpha_rate_fi = false;
			else if (int_sp_tips_alpha_rate <= 0)
				flg_sp_tips_alpha_rate_fi = true;

			// データスクロールバー枠
			s = 20;
			// The data and list panes each have their own frame, and each fades in while that
			// pane's frame is active or its bar is moving.
			if (!flg_data_scr_frame_fi && !flg_mov_data_scr_bar)
				s = s * -1;
			int_data_scr_frame_alpha = ChangeAlpha(int_data_scr_frame_alpha, s, INT_TEXT_CLEAR, 255);

			// リストスクロールバー枠
			s = 20;
			if (!flg_list_scr_frame_fi && !flg_mov_list_scr_bar)
				s = s * -1;
			int_list_scr_frame_alpha = ChangeAlpha(int_list_scr_frame_alpha, s, INT_TEXT_CLEAR, 255);

			// データスクロールバー
			s = 10;
			a = 0; c = 255;
			// This uses the same priority as the music screen's bar: selected pulses between 0 and
			// 255, an active frame fades in from INT_TEXT_CLEAR, a moving bar fades in from 0, and
			// otherwise it fades out at 20.
			if (flg_sel_data_scr_bar)
			{
				a = 0; c = 255;
			}
			else if (flg_data_scr_frame_fi)
			{
				a = INT_TEXT_CLEAR; c = 255;
				flg_data_scr_bar_fi = true;
			}
			else if (flg_mov_data_scr_bar)
			{
				c = 255;
				flg_data_scr_bar_fi = true;
			}
			else
			{
				a = INT_TEXT_CLEAR; c = 255;
				flg_data_scr_bar_fi = false;
				s = 20;
			}
			if (!flg_data_scr_bar_fi)
				s = s * -1;
			int_data_scr_bar_alpha = ChangeAlpha(int_data_scr_bar_alpha, s, a, c);
			if (int_data_scr_bar_alpha <= 0)
				flg_data_scr_bar_fi = true;
			else if (int_data_scr_bar_alpha >= 255)
				flg_data_scr_bar_fi = false;

			// リストスクロールバー
			s = 10;
			a = 0; c = 255;
			if (flg_sel_list_scr_bar)
			{
				a = 0; c = 255;
			}
			else if (flg_list_scr_frame_fi)
			{
				a = INT_TEXT_CLEAR; c = 255;
				flg_list_scr_bar_fi = true;
			}
			else if (flg_mov_list_scr_bar)
			{
				c = 255;
				flg_list_scr_bar_fi = true;
			}
			else
			{
				a = INT_TEXT_CLEAR; c = 255;
				flg_list_scr_bar_fi = false;
				s = 20;
			}
			if (!flg_list_scr_bar_fi)
				s = s * -1;
			int_list_scr_bar_alpha = ChangeAlpha(int_list_scr_bar_alpha, s, a, c);
			if (int_list_scr_bar_alpha <= 0)
				flg_list_scr_bar_fi = true;
			else if (int_list_scr_bar_alpha >= 255)
				flg_list_scr_bar_fi = false;

			// データスクロールバー(上矢印)
			s = 10;
			a = 0; c = 255;
			// The four arrows each follow the arrow scheme, driven only by their own pane's frame
			// and bar flags.
			if (flg_sel_data_scr_arrow_up)
			{
				a = 0; c = 255;
			}
			else if (flg_data_scr_frame_fi || flg_mov_data_scr_bar)
			{
				a = INT_TEXT_CLEAR; c = 255;
				flg_data_scr_arrow_up_fi = true;
			}
			else
			{
				a = INT_TEXT_CLEAR; c = 255;
				s = 20;
				flg_data_scr_arrow_up_fi = false;
			}
			if (!flg_data_scr_arrow_up_fi)
				s = s * -1;
			int_data_scr_arrow_up_alpha = ChangeAlpha(int_data_scr_arrow_up_alpha, s, a, c);
			if (int_data_scr_arrow_up_alpha <= 0)
				flg_data_scr_arrow_up_fi = true;
			else if (int_data_scr_arrow_up_alpha >= 255)
				flg_data_scr_arrow_up_fi = false;

			// リストスクロールバー(上矢印)
			s = 10;
			a = 0; c = 255;
			if (flg_sel_list_scr_arrow_up)
			{
				a = 0; c = 255;
			}
			else if (flg_list_scr_frame_fi || flg_mov_list_scr_bar)
			{
				a = INT_TEXT_CLEAR; c = 255;
				flg_list_scr_arrow_up_fi = true;
			}
			else
			{
				a = INT_TEXT_CLEAR; c = 255;
				s = 20;
				flg_list_scr_arrow_up_fi = false;
			}
			if (!flg_list_scr_arrow_up_fi)
				s = s * -1;
			int_list_scr_arrow_up_alpha = ChangeAlpha(int_list_scr_arrow_up_alpha, s, a, c);
			if (int_list_scr_arrow_up_alpha <= 0)
				flg_list_scr_arrow_up_fi = true;
			else if (int_list_scr_arrow_up_alpha >= 255)
				flg_list_scr_arrow_up_fi = false;

			// データスクロールバー(下矢印)
			s = 10;
			a = 0; c = 255;
			if (flg_sel_data_scr_arrow_down)
			{
				a = 0; c = 255;
			}
			else if (flg_data_scr_frame_fi || flg_mov_data_scr_bar)
			{
				a = INT_TEXT_CLEAR; c = 255;
				flg_data_scr_arrow_down_fi = true;
			}
			else
			{
				a = INT_TEXT_CLEAR; c = 255;
				s = 20;
				flg_data_scr_arrow_down_fi = false;
			}
			if (!flg_data_scr_arrow_down_fi)
				s = s * -1;
			int_data_scr_arrow_down_alpha = ChangeAlpha(int_data_scr_arrow_down_alpha, s, a, c);
			if (int_data_scr_arrow_down_alpha <= 0)
				flg_data_scr_arrow_down_fi = true;
			else if (int_data_scr_arrow_down_alpha >= 255)
				flg_data_scr_arrow_down_fi = false;

			// リストスクロールバー(下矢印)
			s = 10;
			a = 0; c = 255;
			if (flg_sel_list_scr_arrow_down)
			{
				a = 0; c = 255;
			}
			else if (flg_list_scr_frame_fi || flg_mov_list_scr_bar)
			{
				a = INT_TEXT_CLEAR; c = 255;
				flg_list_scr_arrow_down_fi = true;
			}
			else
			{
				a = INT_TEXT_CLEAR; c = 255;
				s = 20;
				flg_list_scr_arrow_down_fi = false;
			}
			if (!flg_list_scr_arrow_down_fi)
				s = s * -1;
			int_list_scr_arrow_down_alpha = ChangeAlpha(int_list_scr_arrow_down_alpha, s, a, c);
			if (int_list_scr_arrow_down_alpha <= 0)
				flg_list_scr_arrow_down_fi = true;
			else if (int_list_scr_arrow_down_alpha >= 255)
				flg_list_scr_arrow_down_fi = false;

			// ぴっくあっぷTIPS説明文
			s = 8;
			// The tips text fades out at step 8 and, on reaching 0, turns back to fading in. There
			// is no index swap here, unlike the music title.
			if (!flg_sp_show_tips_fi)
				s = s * -1;
			int_sp_show_tips_alpha = ChangeAlpha(int_sp_show_tips_alpha, s, 0, 255);
			if (int_sp_show_tips_alpha <= 0)
				flg_sp_show_tips_fi = true;

			// 項目
			for (int i = 0; i < flg_sp_tips_sel_fi.Length; i++)
			{
				a = 0;
				// Tips with flg_transit_tips false get a floor of 0 and are forced to fade out,
				// while the others keep at least INT_TEXT_CLEAR.
				if (flg_transit_tips[i])
					a = INT_TEXT_CLEAR;
				else
					flg_sp_tips_sel_fi[i] = false;
				s = 20;
				if (!flg_sp_tips_sel_fi[i])
					s = s * -1;
				tmp = ChangeAlpha(int_sp_tips_sel_alpha1[i], s, INT_TEXT_CLEAR, 255);
				tmp3 = ChangeAlpha(int_sp_tips_sel_alpha3[i], s, a, 255);

				// The tip being shown blinks unless it is also the selected one.
				if (i == int_show_sp_tips && i != int_sel_sp_tips)
				{
					tmp3 = (int)((double)INT_TEXT_CLEAR * (double)int_sp_tips_alpha_rate / (double)100);
				}

				int_sp_tips_sel_alpha1[i] = tmp;
				int_sp_tips_sel_alpha3[i] = tmp3;
			}

			s = 20;
			if (!flg_sp_tips_back_fi)
				s = s * -1;
			int_sp_tips_back_alpha = ChangeAlpha(int_sp_tips_back_alpha, s, INT_TEXT_CLEAR, 255);
		}

		/// <summary>
		/// Content y runs from -draw_st_y_max to 0, and the bar stays between INT_SCR_BAR_Y_MIN and
		/// INT_SCR_BAR_Y_MAX. The wheel branch takes priority over dragging or moving, and in that
		/// branch neither value is clamped.
		/// </summary>
		static void ScrollList(int draw_st_y_max)
		{
			// 座標が動いているとき
			if (flg_wheel_scr_bar)
			{
				// Motion ends only when both the content and the bar have reached their targets.
				// Then the wheel and moving flags are both cleared, which lets the frame and bar
				// fades above turn back out.
				int_scr_draw_st_y = MoveScrollRate(int_scr_draw_st_y, int_scr_draw_st_move_y);
				int_scr_draw_bar_y = MoveScrollRate(int_scr_draw_bar_y, int_scr_draw_bar_move_y);
				if (int_scr_draw_bar_y == int_scr_draw_bar_move_y && int_scr_draw_st_y == int_scr_draw_st_move_y)
				{
					// 座標の移動終了
					flg_wheel_scr_bar = false;
					flg_mov_scr_bar = false;
				}
			}
			else if (flg_drag_scr_bar || flg_mov_scr_bar)
			{
				int_scr_draw_st_y = MoveScrollPos(int_scr_draw_st_y, int_scr_draw_st_move_y);
				// Clamping also sets the target to the clamped value, so the equality check below
				// can end the motion. With a max of 300, for example, a y of -320 becomes -300 and
				// so does its target.
				if (int_scr_draw_st_y <= draw_st_y_max * -1)
				{
					int_scr_draw_st_y = draw_st_y_max * -1;
					int_scr_draw_st_move_y = int_scr_draw_st_y;
				}
				else if (int_scr_draw_st_y >= 0)
				{
					int_scr_draw_st_y = 0;
					int_scr_draw_st_move_y = int_scr_draw_st_y;
				}

				// スクロールバー
				int_scr_draw_bar_y = MoveScrollPos(int_scr_draw_bar_y, int_scr_draw_bar_move_y);
				// The bar is clamped against its own limits, separately from the content, and its
				// target is pulled in the same way.
				if (int_scr_draw_bar_y <= INT_SCR_BAR_Y_MIN)
				{
					int_scr_draw_bar_y = INT_SCR_BAR_Y_MIN;
					int_scr_draw_bar_move_y = int_scr_draw_bar_y;
				}
				else if (int_scr_draw_bar_y >= INT_SCR_BAR_Y_MAX)
				{
					int_scr_draw_bar_y = INT_SCR_BAR_Y_MAX;
					int_scr_draw_bar_move_y = int_scr_draw_bar_y;
				}

				// The moving flag clears only once both coordinates sit on their targets. While
				// dragging, the branch is still entered because flg_drag_scr_bar stays set.
				if (int_scr_draw_bar_y == int_scr_draw_bar_move_y && int_scr_draw_st_y == int_scr_draw_st_move_y)
				{
					// 座標の移動終了
					flg_mov_scr_bar = false;
				}
			}
		}

		/// <summary>
		/// This method only moves the bar, while the content y is left alone. Because the end
		/// checks still compare content y with its target, the motion ends only once that pair is
		/// also equal.
		/// </summary>
		static void ScrollList_AlreadyRead()
		{
			// 座標が動いているとき
			if (flg_wheel_scr_bar)
			{
				// スクロールバー
				int_scr_draw_bar_y = MoveScrollRate(int_scr_draw_bar_y, int_scr_draw_bar_move_y);
				// Unlike ScrollList, this wheel branch clamps the bar to its limits.
				if (int_scr_draw_bar_y <= INT_SCR_BAR_Y_MIN)
				{
					int_scr_draw_bar_y = INT_SCR_BAR_Y_MIN;
					int_scr_draw_bar_move_y = int_scr_draw_bar_y;
				}
				else if (int_scr_draw_bar_y >= INT_SCR_BAR_Y_MAX)
				{
					int_scr_draw_bar_y = INT_SCR_BAR_Y_MAX;
					int_scr_draw_bar_move_y = int_scr_draw_bar_y;
				}

				if (int_scr_draw_bar_y == int_scr_draw_bar_move_y && int_scr_draw_st_y == int_scr_draw_st_move_y)
				{
					// 座標の移動終了
					flg_wheel_scr_bar = false;
					flg_mov_scr_bar = false;
				}
			}
			else if (flg_drag_scr_bar || flg_mov_scr_bar)
			{
				// スクロールバー
				int_scr_draw_bar_y = MoveScrollPos(int_scr_draw_bar_y, int_scr_draw_bar_move_y);
				if (int_scr_draw_bar_y <= INT_SCR_BAR_Y_MIN)
				{
					int_scr_draw_bar_y = INT_SCR_BAR_Y_MIN;
					int_scr_draw_bar_move_y = int_scr_draw_bar_y;
				}
				else if (int_scr_draw_bar_y >= INT_SCR_BAR_Y_MAX)
				{
					int_scr_draw_bar_y = INT_SCR_BAR_Y_MAX;
					int_scr_draw_bar_move_y = int_scr_draw_bar_y;
				}

				if (int_scr_draw_bar_y == int_scr_draw_bar_move_y && int_scr_draw_st_y == int_scr_draw_st_move_y)
				{
					// 座標の移動終了
					flg_mov_scr_bar = false;
				}
			}

			if (flg_mov_scr_bar_auto)
			{
				// srr is the percentage width of one page: ibsh cancels out, leaving 100 divided
				// by the page count. With 4 pages, srr is 25, so the page starts are 0, 25, 50 and
				// 75.
				int ibsh = INT_SCR_BAR_Y_MAX - INT_SCR_BAR_Y_MIN;
				int latp = TransitPage.Length;
				double bsr = (double)ibsh / (double)latp;
				double srr = bsr / (double)ibsh * 100;

				// While int_sub_state is 29 no page is searched, and the change left from an
				// earlier pass is reused.
				if (int_sub_state != 29)
				{
					int tmp = 0;
					// The search runs from the last page down and takes the first start at or
					// below the current rate. For a rate of 60 with 4 pages, 75 is skipped and 50
					// matches, giving page 2 and a change of -10.
					for (int j = latp - 1; j >= 0; j--)
					{
						tmp = (int)Math.Round(srr * j);
						if (tmp <= int_scr_draw_pos_rate)
						{
							int_transit_page = j;
							int_scr_draw_pos_rate_change = tmp - int_scr_draw_pos_rate;
							break;
						}
					}
				}

				// The snap waits until the drag is released. It then turns on both the wheel and
				// moving flags and hands the change to ScrollRate, so the next frames ease the bar
				// onto the page start.
				if (!flg_drag_scr_bar)
				{
					flg_mov_scr_bar_auto = false;
					flg_mov_scr_bar = true;
					flg_wheel_scr_bar = true;
					ScrollRate(int_scr_draw_pos_rate_change, 0);
				}
			}
		}

		static void ScrollList_TipsData(int draw_st_y_max)
		{
			// The data pane's range shrinks by the size-converted value of 130 and is floored at
			// 0. If the conversion gives 130, for example, a max of 100 becomes -30 and then 0, so
			// the content stays at y=0.
			draw_st_y_max -= ConvWinSize_I2I(130);
			if (draw_st_y_max < 0)
				draw_st_y_max = 0;
			// 座標が動いているとき
			if (flg_wheel_data_scr_bar)
			{
				int_data_scr_draw_st_y = MoveScrollRate(int_data_scr_draw_st_y, int_data_scr_draw_st_move_y);
				int_data_scr_draw_bar_y = MoveScrollRate(int_data_scr_draw_bar_y, int_data_scr_draw_bar_move_y);
				if (int_data_scr_draw_bar_y == int_data_scr_draw_bar_move_y && int_data_scr_draw_st_y == int_data_scr_draw_st_move_y)
				{
					// 座標の移動終了
					flg_wheel_data_scr_bar = false;
					flg_mov_data_scr_bar = false;
				}
			}
			else if (flg_drag_data_scr_bar || flg_mov_data_scr_bar)
			{
				// This uses the same clamp-and-pull-target rule as ScrollList, with the data
				// pane's limits.
				int_data_scr_draw_st_y = MoveScrollPos(int_data_scr_draw_st_y, int_data_scr_draw_st_move_y);
				if (int_data_scr_draw_st_y <= draw_st_y_max * -1)
				{
					int_data_scr_draw_st_y = draw_st_y_max * -1;
					int_data_scr_draw_st_move_y = int_data_scr_draw_st_y;
				}
				else if (int_data_scr_draw_st_y >= 0)
				{
					int_data_scr_draw_st_y = 0;
					int_data_scr_draw_st_move_y = int_data_scr_draw_st_y;
				}

				// スクロールバー
				int_data_scr_draw_bar_y = MoveScrollPos(int_data_scr_draw_bar_y, int_data_scr_draw_bar_move_y);
				if (int_data_scr_draw_bar_y <= INT_DATA_SCR_BAR_Y_MIN)
				{
					int_data_scr_draw_bar_y = INT_DATA_SCR_BAR_Y_MIN;
					int_data_scr_draw_bar_move_y = int_data_scr_draw_bar_y;
				}
				else if (int_data_scr_draw_bar_y >= INT_DATA_SCR_BAR_Y_MAX)
				{
					int_data_scr_draw_bar_y = INT_DATA_SCR_BAR_Y_MAX;
					int_data_scr_draw_bar_move_y = int_data_scr_draw_bar_y;
				}

				if (int_data_scr_draw_bar_y == int_data_scr_draw_bar_move_y && int_data_scr_draw_st_y == int_data_scr_draw_st_move_y)
				{
					// 座標の移動終了
					flg_mov_data_scr_bar = false;
				}
			}
		}

		/// <summary>
		/// This mirrors ScrollList for the tips list, using the list fields and INT_LIST_SCR_BAR
		/// limits.
		/// </summary>
		static void ScrollList_TipsList(int draw_st_y_max)
		{
			// 座標が動いているとき
			if (flg_wheel_list_scr_bar)
			{
				int_list_scr_draw_st_y = MoveScrollRate(int_list_scr_draw_st_y, int_list_scr_draw_st_move_y);
				int_list_scr_draw_bar_y = MoveScrollRate(int_list_scr_draw_bar_y, int_list_scr_draw_bar_move_y);
				if (int_list_scr_draw_bar_y == int_list_scr_draw_bar_move_y && int_list_scr_draw_st_y == int_list_scr_draw_st_move_y)
				{
					// 座標の移動終了
					flg_wheel_list_scr_bar = false;
					flg_mov_list_scr_bar = false;
				}
			}
			else if (flg_drag_list_scr_bar || flg_mov_list_scr_bar)
			{
				int_list_scr_draw_st_y = MoveScrollPos(int_list_scr_draw_st_y, int_list_scr_draw_st_move_y);
				if (int_list_scr_draw_st_y <= draw_st_y_max * -1)
				{
					int_list_scr_draw_st_y = draw_st_y_max * -1;
					int_list_scr_draw_st_move_y = int_list_scr_draw_st_y;
				}
				else if (int_list_scr_draw_st_y >= 0)
				{
					int_list_scr_draw_st_y = 0;
					int_list_scr_draw_st_move_y = int_list_scr_draw_st_y;
				}

				// スクロールバー
				int_list_scr_draw_bar_y = MoveScrollPos(int_list_scr_draw_bar_y, int_list_scr_draw_bar_move_y);
				if (int_list_scr_draw_bar_y <= INT_LIST_SCR_BAR_Y_MIN)
				{
					int_list_scr_draw_bar_y = INT_LIST_SCR_BAR_Y_MIN;
					int_list_scr_draw_bar_move_y = int_list_scr_draw_bar_y;
				}
				else if (int_list_scr_draw_bar_y >= INT_LIST_SCR_BAR_Y_MAX)
				{
					int_list_scr_draw_bar_y = INT_LIST_SCR_BAR_Y_MAX;
					int_list_scr_draw_bar_move_y = int_list_scr_draw_bar_y;
				}

				if (int_list_scr_draw_bar_y == int_list_scr_draw_bar_move_y && int_list_scr_draw_st_y == int_list_scr_draw_st_move_y)
				{
					// 座標の移動終了
					flg_mov_list_scr_bar = false;
				}
			}
		}

		// 描画メイン
		static void DrawMain()
		{
			int result;
			// A frame is drawn only when the device reports it can render, or right after a reset
			// in the recovery case.
			if (!DX.device_3d.CheckCooperativeLevel(out result))
			{
				switch ((Microsoft.DirectX.Direct3D.ResultCode)result)
				{
					case Microsoft.DirectX.Direct3D.ResultCode.DeviceLost:
						// デバイス消失中
						Thread.Sleep(10);
						// While the device is lost, the frame is skipped after a 10 ms pause, and
						// the check repeats next frame.
						return;
					case Microsoft.DirectX.Direct3D.ResultCode.DeviceNotReset:
						// デバイスの復帰
						int win_size_keep = int_win_size;
						// The window size is saved before SelectWindowSize. It is then overridden:
						// full screen forces size 1, flg_show_win_big restores the saved size, and
						// otherwise the selected size stays.
						Thread.Sleep(1000);
						SelectWindowSize();
						if (flg_full_screen)
							int_win_size = 1;
						else if (flg_show_win_big)
							int_win_size = win_size_keep;
						// The device is rebuilt for the chosen size and then reset with DX.pp. The
						// frame continues into drawing afterwards.
						DX.SetDeviceD3D(MainForm, int_win_size, flg_full_screen, out MainForm);
						DX.device_3d.Reset(DX.pp);
						break;
					default:
						// 終了処理へ
						int_state_keep = int_state;
						// Any other result saves the current state and switches to 800, and this
						// frame returns without drawing. The next frame then reaches
						// DrawPrepareEnd through the 800 range below.
						int_state = 800;
						return;
				}
			}

			// The state ranges do not overlap, so at most one draw call runs. States from 300 to
			// 399 and from 500 to 799 draw nothing.
			if (int_state >= 100 && int_state <= 199)
				DrawTitle();
			if (int_state >= 200 && int_state <= 299)
				DrawNomalMode();
			if (int_state >= 400 && int_state <= 499)
				DrawSpecial();
			else if (int_state >= 800 && int_state <= 899)
				DrawPrepareEnd();
		}
	}
}
