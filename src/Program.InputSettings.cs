/*
 * Runs one step of the settings screen's input handling each time it is called. It reads the
 * shared pointer position and the click and key flags, and writes the selection strings, selection
 * indices, fade alphas and fade-direction flags that the drawing code reads. A hover pass tests
 * the hit regions in a fixed order: buttons, screen mode, skip, speed, then volume. It handles the
 * first region that matches and otherwise clears every selection. After that, at most one input
 * event is acted on: left click and Enter apply what the hover pass selected, right click and
 * Escape change int_state, and the arrow keys only move the pointer so that the hover pass on a
 * later call selects the item under it. Each press is latched through its keep flag, so holding a
 * key or button acts once.
 */
using System.Drawing;
using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX.AudioVideoPlayback;
using Microsoft.DirectX.DirectSound;
using System.Resources;

namespace renvinix
{
    public partial class Program
    {

		/// <summary>
		/// Relies on selection state that lasts between calls. The str_sel_config_* strings hold
		/// the hovered row and option, or "" for none. The int_sel_config_* values hold a
		/// zero-based mark index, or -1 for none. flg_sel_save and flg_sel_cancel mark the hovered
		/// button. As the hover sections below assign them, STR_CONF slots 0 to 5 stand for the
		/// screen, skip, speed and volume rows and the two buttons.
		/// </summary>
		private static void InputSettingConfig() {
			// These locals copy only the array references, not their contents, so every lookup
			// below reads the shared static tables. The _ON_ X/Y/W/H arrays are the hit rectangles
			// given to CheckCursorInsideRange, and the _CUR_ X/Y arrays are the points given to
			// MoveMouseCursor by the arrow-key branches.
			int[]
				INT_CONF_BTN_INPUT_ON_X = renvinix.Program.INT_CONF_BTN_INPUT_ON_X,
				INT_CONF_BTN_INPUT_ON_Y = renvinix.Program.INT_CONF_BTN_INPUT_ON_Y,
				INT_CONF_BTN_INPUT_ON_W = renvinix.Program.INT_CONF_BTN_INPUT_ON_W,
				INT_CONF_BTN_INPUT_ON_H = renvinix.Program.INT_CONF_BTN_INPUT_ON_H,
				INT_CONF_SCREEN_INPUT_ON_X = renvinix.Program.INT_CONF_SCREEN_INPUT_ON_X,
				INT_CONF_SCREEN_INPUT_ON_Y = renvinix.Program.INT_CONF_SCREEN_INPUT_ON_Y,
				INT_CONF_SCREEN_INPUT_ON_W = renvinix.Program.INT_CONF_SCREEN_INPUT_ON_W,
				INT_CONF_SCREEN_INPUT_ON_H = renvinix.Program.INT_CONF_SCREEN_INPUT_ON_H,
				INT_CONF_SKIP_INPUT_ON_X = renvinix.Program.INT_CONF_SKIP_INPUT_ON_X,
				INT_CONF_SKIP_INPUT_ON_Y = renvinix.Program.INT_CONF_SKIP_INPUT_ON_Y,
				INT_CONF_SKIP_INPUT_ON_W = renvinix.Program.INT_CONF_SKIP_INPUT_ON_W,
				INT_CONF_SKIP_INPUT_ON_H = renvinix.Program.INT_CONF_SKIP_INPUT_ON_H,
				INT_CONF_SPEED_INPUT_ON_X = renvinix.Program.INT_CONF_SPEED_INPUT_ON_X,
				INT_CONF_SPEED_INPUT_ON_Y = renvinix.Program.INT_CONF_SPEED_INPUT_ON_Y,
				INT_CONF_SPEED_INPUT_ON_W = renvinix.Program.INT_CONF_SPEED_INPUT_ON_W,
				INT_CONF_SPEED_INPUT_ON_H = renvinix.Program.INT_CONF_SPEED_INPUT_ON_H,
				INT_CONF_SPNUM_AUTO_INPUT_ON_X = renvinix.Program.INT_CONF_SPNUM_AUTO_INPUT_ON_X,
				INT_CONF_SPNUM_AUTO_INPUT_ON_Y = renvinix.Program.INT_CONF_SPNUM_AUTO_INPUT_ON_Y,
				INT_CONF_SPNUM_AUTO_INPUT_ON_W = renvinix.Program.INT_CONF_SPNUM_AUTO_INPUT_ON_W,
				INT_CONF_SPNUM_AUTO_INPUT_ON_H = renvinix.Program.INT_CONF_SPNUM_AUTO_INPUT_ON_H,
				INT_CONF_SPNUM_TEXT_INPUT_ON_X = renvinix.Program.INT_CONF_SPNUM_TEXT_INPUT_ON_X,
				INT_CONF_SPNUM_TEXT_INPUT_ON_Y = renvinix.Program.INT_CONF_SPNUM_TEXT_INPUT_ON_Y,
				INT_CONF_SPNUM_TEXT_INPUT_ON_W = renvinix.Program.INT_CONF_SPNUM_TEXT_INPUT_ON_W,
				INT_CONF_SPNUM_TEXT_INPUT_ON_H = renvinix.Program.INT_CONF_SPNUM_TEXT_INPUT_ON_H,
				INT_CONF_VOL_INPUT_ON_X = renvinix.Program.INT_CONF_VOL_INPUT_ON_X,
				INT_CONF_VOL_INPUT_ON_Y = renvinix.Program.INT_CONF_VOL_INPUT_ON_Y,
				INT_CONF_VOL_INPUT_ON_W = renvinix.Program.INT_CONF_VOL_INPUT_ON_W,
				INT_CONF_VOL_INPUT_ON_H = renvinix.Program.INT_CONF_VOL_INPUT_ON_H,
				INT_CONF_VMARK_BGM_INPUT_ON_X = renvinix.Program.INT_CONF_VMARK_BGM_INPUT_ON_X,
				INT_CONF_VMARK_BGM_INPUT_ON_Y = renvinix.Program.INT_CONF_VMARK_BGM_INPUT_ON_Y,
				INT_CONF_VMARK_BGM_INPUT_ON_W = renvinix.Program.INT_CONF_VMARK_BGM_INPUT_ON_W,
				INT_CONF_VMARK_BGM_INPUT_ON_H = renvinix.Program.INT_CONF_VMARK_BGM_INPUT_ON_H,
				INT_CONF_VMARK_SE_INPUT_ON_X = renvinix.Program.INT_CONF_VMARK_SE_INPUT_ON_X,
				INT_CONF_VMARK_SE_INPUT_ON_Y = renvinix.Program.INT_CONF_VMARK_SE_INPUT_ON_Y,
				INT_CONF_VMARK_SE_INPUT_ON_W = renvinix.Program.INT_CONF_VMARK_SE_INPUT_ON_W,
				INT_CONF_VMARK_SE_INPUT_ON_H = renvinix.Program.INT_CONF_VMARK_SE_INPUT_ON_H,
				INT_CONF_BTN_INPUT_CUR_X = renvinix.Program.INT_CONF_BTN_INPUT_CUR_X,
				INT_CONF_BTN_INPUT_CUR_Y = renvinix.Program.INT_CONF_BTN_INPUT_CUR_Y,
				INT_CONF_SCREEN_INPUT_CUR_X = renvinix.Program.INT_CONF_SCREEN_INPUT_CUR_X,
				INT_CONF_SCREEN_INPUT_CUR_Y = renvinix.Program.INT_CONF_SCREEN_INPUT_CUR_Y,
				INT_CONF_SKIP_INPUT_CUR_X = renvinix.Program.INT_CONF_SKIP_INPUT_CUR_X,
				INT_CONF_SKIP_INPUT_CUR_Y = renvinix.Program.INT_CONF_SKIP_INPUT_CUR_Y,
				INT_CONF_SPEED_INPUT_CUR_X = renvinix.Program.INT_CONF_SPEED_INPUT_CUR_X,
				INT_CONF_SPEED_INPUT_CUR_Y = renvinix.Program.INT_CONF_SPEED_INPUT_CUR_Y,
				INT_CONF_SPNUM_AUTO_INPUT_CUR_X = renvinix.Program.INT_CONF_SPNUM_AUTO_INPUT_CUR_X,
				INT_CONF_SPNUM_AUTO_INPUT_CUR_Y = renvinix.Program.INT_CONF_SPNUM_AUTO_INPUT_CUR_Y,
				INT_CONF_SPNUM_TEXT_INPUT_CUR_X = renvinix.Program.INT_CONF_SPNUM_TEXT_INPUT_CUR_X,
				INT_CONF_SPNUM_TEXT_INPUT_CUR_Y = renvinix.Program.INT_CONF_SPNUM_TEXT_INPUT_CUR_Y,
				INT_CONF_VOL_INPUT_CUR_X = renvinix.Program.INT_CONF_VOL_INPUT_CUR_X,
				INT_CONF_VOL_INPUT_CUR_Y = renvinix.Program.INT_CONF_VOL_INPUT_CUR_Y,
				INT_CONF_VMARK_BGM_INPUT_CUR_X = renvinix.Program.INT_CONF_VMARK_BGM_INPUT_CUR_X,
				INT_CONF_VMARK_BGM_INPUT_CUR_Y = renvinix.Program.INT_CONF_VMARK_BGM_INPUT_CUR_Y,
				INT_CONF_VMARK_SE_INPUT_CUR_X = renvinix.Program.INT_CONF_VMARK_SE_INPUT_CUR_X,
				INT_CONF_VMARK_SE_INPUT_CUR_Y = renvinix.Program.INT_CONF_VMARK_SE_INPUT_CUR_Y;

			// 呼び出し元が異なるので、「メニュー遷移を試みた」フラグはここでは使わない。
			bool flg_proc = false;
			// int_conf_btn_tmp picks a slot in int_config_menu_alpha and flg_config_menu_fi, or in
			// the two-slot speed numeral arrays. int_tmp carries the signed alpha step for the
			// current ChangeAlpha call.
			int int_conf_btn_tmp = 0;
			int int_tmp = 0;

			// カーソル位置→メニュー遷移判定
			for(int i2=0;i2 < INT_CONF_BTN_INPUT_ON_X.Length;i2++){
				// Button rectangles: i2 = 0 maps through the +4 offset to STR_CONF[4] and i2 = 1
				// to STR_CONF[5]. The same offset index also selects the button's slot in the
				// alpha and flag arrays. DX.dbl_zoom is passed with every rectangle test.
				if(renvinix.Program.CheckCursorInsideRange(int_mouse_posx, int_mouse_posy, INT_CONF_BTN_INPUT_ON_X[i2], INT_CONF_BTN_INPUT_ON_Y[i2], INT_CONF_BTN_INPUT_ON_W[i2], INT_CONF_BTN_INPUT_ON_H[i2], DX.dbl_zoom)){
					// カーソルが乗った時にメニュー遷移してしまわないように修正
					int_conf_btn_tmp = i2+4;
					// Runs only when the hovered button differs from the stored selection, so the
					// SE90 sound and the reset below happen once on entry, not on every call while
					// the pointer stays.
					if(str_sel_config_menu != STR_CONF[int_conf_btn_tmp]){
						PlaySound(1, renvinix.Program.GetFileElementNum(str_use_se,"SE90"));
						str_sel_config_menu = STR_CONF[int_conf_btn_tmp];
						// The first button sets both flags and the second sets only
						// flg_sel_cancel. The click handler tests flg_sel_save before
						// flg_sel_cancel, so each button still reaches its own branch. Code that
						// tests either flag with an OR treats both cases as "a button is hovered".
						if(str_sel_config_menu == STR_CONF[4]){
							// セーブ前
							flg_sel_cancel = true;
							flg_sel_save = true;
						} else if(str_sel_config_menu == STR_CONF[5]){
							// キャンセル前
							flg_sel_save = false;
							flg_sel_cancel = true;
						}
						// If a speed row had focus, both numeral rows restart at INT_TEXT_CLEAR
						// with their flags set to fade out, so neither is left at a mid-pulse
						// value.
						if(str_sel_config_speed == STR_CONF_SPEED[1] | str_sel_config_speed == STR_CONF_SPEED[2]){
							int_config_menu_sp_alpha[0] = INT_TEXT_CLEAR;
							flg_config_menu_sp_fi[0] = false;
							int_config_menu_sp_alpha[1] = INT_TEXT_CLEAR;
							flg_config_menu_sp_fi[1] = false;
						}
						// Clears every row selection. The click and Enter handlers test these
						// before the button flags, so any leftover value would be applied instead
						// of save or cancel.
						str_sel_config_screen = "";
						str_sel_config_skip = "";
						str_sel_config_speed = "";
						int_sel_config_text_sp = -1;
						int_sel_config_auto_sp = -1;
						str_sel_config_volume = "";
						int_sel_config_vol_bgm = -1;
						int_sel_config_vol_se = -1;
						// ボタンのαチャンネルとフラグを全初期化
						int_config_menu_alpha[4] = INT_TEXT_CLEAR;
						int_config_menu_alpha[5] = INT_TEXT_CLEAR;
						flg_config_menu_fi[4] = true;
						flg_config_menu_fi[5] = false;
						// int_config_menu_btn_alpha_rate is set to 0 and 100 only here in this
						// method.
						int_config_menu_btn_alpha_rate[0] = 0;
						int_config_menu_btn_alpha_rate[1] = 100;
					}
					// The hovered button pulses between INT_TEXT_CLEAR and 255 at twice
					// int_config_menu_alpha_change_sp2. While its fi flag is true the step is
					// positive. Reaching 255 clears the flag so later calls step down, and
					// reaching INT_TEXT_CLEAR sets it again. For example, with sp2 = 4 the alpha
					// moves 8 per call in either direction.
					int_tmp = int_config_menu_alpha_change_sp2 * 2;
					if(!flg_config_menu_fi[int_conf_btn_tmp]){ int_tmp *= -1; }	// inverse
					// メニュー項目の文字フェードアニメは終わってる前提
					// 旧配布版では128～255にしてるけど、それだと文字が潰れるので修正
					int_config_menu_alpha[int_conf_btn_tmp] = renvinix.Program.ChangeAlpha(int_config_menu_alpha[int_conf_btn_tmp], int_tmp, INT_TEXT_CLEAR, 255);
					// The empty if-branches let only the else side act: the direction flips when
					// the value stands at or beyond a bound after the step.
					if(int_config_menu_alpha[int_conf_btn_tmp] < 255){
					} else {
						flg_config_menu_fi[int_conf_btn_tmp] = false;
					}
					if(int_config_menu_alpha[int_conf_btn_tmp] > INT_TEXT_CLEAR){
					} else {
						flg_config_menu_fi[int_conf_btn_tmp] = true;
					}
					// セーブ・キャンセランプのαチャンネル
					int_conf_btn_tmp = 4;
					// Picks the button that is not hovered; its lamp is pinned at INT_TEXT_CLEAR
					// with the flag set on every call, so only the hovered button pulses.
					if(str_sel_config_menu == STR_CONF[4]){ int_conf_btn_tmp = 5; }
					int_tmp = int_config_menu_alpha_change_sp;	// とりあえず点滅はしてほしいので
					if(!flg_config_menu_fi[int_conf_btn_tmp]){ int_tmp *= -1; }	// inverse
					int_config_menu_alpha[int_conf_btn_tmp] = INT_TEXT_CLEAR;
					flg_config_menu_fi[int_conf_btn_tmp] = true;
					// 高速回想速度スペックのαチャンネル
					for(int i1=0;i1 < int_config_menu_sp_alpha.Length;i1++){
						// Speed numerals keep pulsing between 0 and INT_TEXT_CLEAR while a button
						// is hovered. Row 0 steps by int_text_sp + 1 and row 1 by int_auto_sp + 1,
						// so a faster setting blinks faster; int_text_sp = 3 gives a step of 4 per
						// call.
						int_tmp = 1;
						if(i1==0){
							int_tmp = (int_text_sp + 1);
						} else if(i1==1){
							int_tmp = (int_auto_sp + 1);
						}
						if(!flg_config_menu_sp_fi[i1]){ int_tmp *= -1; }	// inverse
						int_config_menu_sp_alpha[i1] = renvinix.Program.ChangeAlpha(int_config_menu_sp_alpha[i1], int_tmp, 0, INT_TEXT_CLEAR);
						if(int_config_menu_sp_alpha[i1] < INT_TEXT_CLEAR){
						} else {
							flg_config_menu_sp_fi[i1] = false;
						}
						if(int_config_menu_sp_alpha[i1] > 0){
						} else {
							flg_config_menu_sp_fi[i1] = true;
						}
					}

					// flg_proc makes every later region test and the reset branch skip this call,
					// and break stops at the first matching rectangle, so overlapping rectangles
					// resolve in table order.
					flg_proc = true;
					break;
				}
			}

			// カーソル位置→画面サイズ判定
			if(!flg_proc){
				// Screen-mode rectangles. Index 0 focuses the row without choosing an option.
				// Indexes 1 to 3 choose the option at the same index of STR_CONF_SCREEN.
				for(int i2=0;i2 < INT_CONF_SCREEN_INPUT_ON_X.Length;i2++){
					if(renvinix.Program.CheckCursorInsideRange(int_mouse_posx, int_mouse_posy, INT_CONF_SCREEN_INPUT_ON_X[i2], INT_CONF_SCREEN_INPUT_ON_Y[i2], INT_CONF_SCREEN_INPUT_ON_W[i2], INT_CONF_SCREEN_INPUT_ON_H[i2], DX.dbl_zoom)){ 
						// Runs when the pointer enters this row from elsewhere or moves to a
						// different option within it.
						if((str_sel_config_menu != STR_CONF[0] | str_sel_config_screen != STR_CONF_SCREEN[i2])){
							str_sel_config_menu = STR_CONF[0];
							// For index 0 the previous option string is left as it is, and this
							// section plays no sound; the sound below plays only when a selectable
							// option is entered.
							if(i2 > 0){
								// Windowサイズは、Fullサイズから切り替える（Windowサイズから切り替えない）か
								// Fullサイズ以外から切り替える（Fullサイズから切り替えない）かとして、それ以外はカーソルが乗っても装飾を出さない
								if(i2 == 2 & !flg_show_win_big){
									str_sel_config_screen = "";
								} else {
									str_sel_config_screen = STR_CONF_SCREEN[i2];
									PlaySound(1, renvinix.Program.GetFileElementNum(str_use_se,"SE90"));
								}
							}

							// セーブ・キャンセルからの切り替え時（×でなく○のほうを描く）に有効なもの
							if(flg_sel_save | flg_sel_cancel){
								int_config_menu_alpha[4] = INT_TEXT_CLEAR;
								int_config_menu_alpha[5] = INT_TEXT_CLEAR;
								flg_config_menu_fi[4] = true;
								flg_config_menu_fi[5] = true;
							// 高速回想速度フォーカスで高速回想速度ホバーした場合：高速回想速度数値を0透明に
							} else if(str_sel_config_speed == STR_CONF_SPEED[1] | str_sel_config_speed == STR_CONF_SPEED[2]){
								int_config_menu_sp_alpha[0] = INT_TEXT_CLEAR;
								flg_config_menu_sp_fi[0] = false;
								int_config_menu_sp_alpha[1] = INT_TEXT_CLEAR;
								flg_config_menu_sp_fi[1] = false;
							}

							// Only the screen selection survives; the button flags and the other
							// rows are cleared so a click cannot act on them.
							flg_sel_save = false;
							flg_sel_cancel = false;
							str_sel_config_skip = "";
							str_sel_config_speed = "";
							int_sel_config_text_sp = -1;
							int_sel_config_auto_sp = -1;
							str_sel_config_volume = "";
							int_sel_config_vol_bgm = -1;
							int_sel_config_vol_se = -1;
						}
						// -> カーソルに乗ったものは、半透明でもよいので、arrowEncircled を表示
						// arrowTriangle とのフェードアウト → フェードイン αチャンネル
						int_conf_btn_tmp = 0;
						// Row marker slot 0. If the hovered option is the mode already in effect,
						// the marker is held at 255: option 1 with full screen, option 2 windowed
						// with int_win_size 1, option 3 windowed with int_win_size 2. Any other
						// option pulses between 0 and INT_TEXT_CLEAR at
						// int_config_menu_alpha_change_sp.
						int_tmp = int_config_menu_alpha_change_sp;
						if(!flg_config_menu_fi[int_conf_btn_tmp]){ int_tmp *= -1; }	// inverse
						// 排他でFull＆大画面以外
						if((str_sel_config_screen == STR_CONF_SCREEN[1] & flg_full_screen) | (str_sel_config_screen == STR_CONF_SCREEN[2] & !flg_full_screen & int_win_size == 1) | (str_sel_config_screen == STR_CONF_SCREEN[3] & !flg_full_screen & int_win_size == 2)){
							int_config_menu_alpha[int_conf_btn_tmp] = 255;
						} else {
							int_config_menu_alpha[int_conf_btn_tmp] = renvinix.Program.ChangeAlpha(int_config_menu_alpha[int_conf_btn_tmp], int_tmp, 0, INT_TEXT_CLEAR);
							if(int_config_menu_alpha[int_conf_btn_tmp] < INT_TEXT_CLEAR){
							} else {
								flg_config_menu_fi[int_conf_btn_tmp] = false;
							}
							if(int_config_menu_alpha[int_conf_btn_tmp] > 0){
							} else {
								flg_config_menu_fi[int_conf_btn_tmp] = true;
							}
						}
						// セーブ・キャンセランプのαチャンネル
						int_conf_btn_tmp = 4;
						// While a row is hovered, both lamps keep the same up-and-down pulse
						// between INT_TEXT_CLEAR and 255, at sp2 instead of double speed.
						int_tmp = int_config_menu_alpha_change_sp2;
						if(!flg_config_menu_fi[int_conf_btn_tmp]){ int_tmp *= -1; }	// inverse
						int_config_menu_alpha[int_conf_btn_tmp] = renvinix.Program.ChangeAlpha(int_config_menu_alpha[int_conf_btn_tmp], int_tmp, INT_TEXT_CLEAR, 255);
						if(int_config_menu_alpha[int_conf_btn_tmp] < 255){
						} else {
							flg_config_menu_fi[int_conf_btn_tmp] = false;
						}
						if(int_config_menu_alpha[int_conf_btn_tmp] > INT_TEXT_CLEAR){
						} else {
							flg_config_menu_fi[int_conf_btn_tmp] = true;
						}
						int_conf_btn_tmp = 5;
						int_tmp = int_config_menu_alpha_change_sp2;
						if(!flg_config_menu_fi[int_conf_btn_tmp]){ int_tmp *= -1; }	// inverse
						int_config_menu_alpha[int_conf_btn_tmp] = renvinix.Program.ChangeAlpha(int_config_menu_alpha[int_conf_btn_tmp], int_tmp, INT_TEXT_CLEAR, 255);
						if(int_config_menu_alpha[int_conf_btn_tmp] < 255){
						} else {
							flg_config_menu_fi[int_conf_btn_tmp] = false;
						}
						if(int_config_menu_alpha[int_conf_btn_tmp] > INT_TEXT_CLEAR){
						} else {
							flg_config_menu_fi[int_conf_btn_tmp] = true;
						}
						// 高速回想速度スペックのαチャンネル
						for(int i1=0; i1 < int_config_menu_sp_alpha.Length; i1++){
							// Same numeral pulse as in the button section, so the speed values
							// stay animated whichever row is hovered.
							if(i1==0){
								int_tmp = (int_text_sp + 1);
							} else if(i1==1){
								int_tmp = (int_auto_sp + 1);
							}
							if(!flg_config_menu_sp_fi[i1]){ int_tmp *= -1; }	// inverse
							int_config_menu_sp_alpha[i1] = renvinix.Program.ChangeAlpha(int_config_menu_sp_alpha[i1], int_tmp, 0, INT_TEXT_CLEAR);
							if(int_config_menu_sp_alpha[i1] < INT_TEXT_CLEAR){
							} else {
								flg_config_menu_sp_fi[i1] = false;
							}
							if(int_config_menu_sp_alpha[i1] > 0){
							} else {
								flg_config_menu_sp_fi[i1] = true;
							}
						}

						flg_proc = true;
						break;
					}
				}
			}

			// カーソル位置→スキップ範囲判定
			if(!flg_proc){
				for(int i2=0;i2 < INT_CONF_SKIP_INPUT_ON_X.Length;i2++){
					// Skip rectangles. Unlike the screen row, this section plays SE90 on every
					// change, including entering index 0.
					if(renvinix.Program.CheckCursorInsideRange(int_mouse_posx, int_mouse_posy, INT_CONF_SKIP_INPUT_ON_X[i2], INT_CONF_SKIP_INPUT_ON_Y[i2], INT_CONF_SKIP_INPUT_ON_W[i2], INT_CONF_SKIP_INPUT_ON_H[i2], DX.dbl_zoom)){ 
						if((str_sel_config_menu != STR_CONF[1] | str_sel_config_skip != STR_CONF_SKIP[i2])){
							str_sel_config_menu = STR_CONF[1];
							// Index 0 leaves str_sel_config_skip unchanged; indexes 1 and 2 choose
							// an option.
							if(i2 > 0){ str_sel_config_skip = STR_CONF_SKIP[i2]; }
							PlaySound(1, renvinix.Program.GetFileElementNum(str_use_se,"SE90"));

							// Same lamp and numeral restart as in the screen section, depending on
							// where the pointer came from.
							if(flg_sel_save | flg_sel_cancel){
								int_config_menu_alpha[4] = INT_TEXT_CLEAR;
								int_config_menu_alpha[5] = INT_TEXT_CLEAR;
								flg_config_menu_fi[4] = true;
								flg_config_menu_fi[5] = true;
							// 高速回想速度フォーカスで高速回想速度ホバーした場合：高速回想速度数値を0透明に
							} else if(str_sel_config_speed == STR_CONF_SPEED[1] | str_sel_config_speed == STR_CONF_SPEED[2]){
								int_config_menu_sp_alpha[0] = INT_TEXT_CLEAR;
								flg_config_menu_sp_fi[0] = false;
								int_config_menu_sp_alpha[1] = INT_TEXT_CLEAR;
								flg_config_menu_sp_fi[1] = false;
							}

							flg_sel_save = false;
							flg_sel_cancel = false;
							str_sel_config_screen = "";
							str_sel_config_speed = "";
							int_sel_config_text_sp = -1;
							int_sel_config_auto_sp = -1;
							str_sel_config_volume = "";
							int_sel_config_vol_bgm = -1;
							int_sel_config_vol_se = -1;
						}

						// -> カーソルに乗ったものは、半透明でもよいので、arrowEncircled を表示
						// arrowTriangle とのフェードアウト → フェードイン αチャンネル
						int_conf_btn_tmp = 1;
						// Marker slot 1 is held at 255 for the option that matches flg_skip_all,
						// meaning option 1 when it is false and option 2 when it is true; the
						// other option pulses between 0 and INT_TEXT_CLEAR.
						int_tmp = int_config_menu_alpha_change_sp;
						if(!flg_config_menu_fi[int_conf_btn_tmp]){ int_tmp *= -1; }	// inverse
						// 排他ですべて以外
						if((str_sel_config_skip == STR_CONF_SKIP[1] & !flg_skip_all) | (str_sel_config_skip == STR_CONF_SKIP[2] & flg_skip_all)){
							int_config_menu_alpha[int_conf_btn_tmp] = 255;
						} else {
							int_config_menu_alpha[int_conf_btn_tmp] = renvinix.Program.ChangeAlpha(int_config_menu_alpha[int_conf_btn_tmp], int_tmp, 0, INT_TEXT_CLEAR);
							if(int_config_menu_alpha[int_conf_btn_tmp] < INT_TEXT_CLEAR){
							} else {
								flg_config_menu_fi[int_conf_btn_tmp] = false;
							}
							if(int_config_menu_alpha[int_conf_btn_tmp] > 0){
							} else {
								flg_config_menu_fi[int_conf_btn_tmp] = true;
							}
						}
						// セーブ・キャンセランプのαチャンネル
						int_conf_btn_tmp = 4;
						// Lamp pulse, identical to the screen section.
						int_tmp = int_config_menu_alpha_change_sp2;
						if(!flg_config_menu_fi[int_conf_btn_tmp]){ int_tmp *= -1; }	// inverse
						int_config_menu_alpha[int_conf_btn_tmp] = renvinix.Program.ChangeAlpha(int_config_menu_alpha[int_conf_btn_tmp], int_tmp, INT_TEXT_CLEAR, 255);
						if(int_config_menu_alpha[int_conf_btn_tmp] < 255){
						} else {
							flg_config_menu_fi[int_conf_btn_tmp] = false;
						}
						if(int_config_menu_alpha[int_conf_btn_tmp] > INT_TEXT_CLEAR){
						} else {
							flg_config_menu_fi[int_conf_btn_tmp] = true;
						}
						int_conf_btn_tmp = 5;
						int_tmp = int_config_menu_alpha_change_sp2;
						if(!flg_config_menu_fi[int_conf_btn_tmp]){ int_tmp *= -1; }	// inverse
						int_config_menu_alpha[int_conf_btn_tmp] = renvinix.Program.ChangeAlpha(int_config_menu_alpha[int_conf_btn_tmp], int_tmp, INT_TEXT_CLEAR, 255);
						if(int_config_menu_alpha[int_conf_btn_tmp] < 255){
						} else {
							flg_config_menu_fi[int_conf_btn_tmp] = false;
						}
						if(int_config_menu_alpha[int_conf_btn_tmp] > INT_TEXT_CLEAR){
						} else {
							flg_config_menu_fi[int_conf_btn_tmp] = true;
						}
						// 高速回想速度スペックのαチャンネル
						for(int i1=0; i1 < int_config_menu_sp_alpha.Length; i1++){
							// Numeral pulse, identical to the screen section.
							if(i1==0){
								int_tmp = (int_text_sp + 1);
							} else if(i1==1){
								int_tmp = (int_auto_sp + 1);
							}
							if(!flg_config_menu_sp_fi[i1]){ int_tmp *= -1; }	// inverse
							int_config_menu_sp_alpha[i1] = renvinix.Program.ChangeAlpha(int_config_menu_sp_alpha[i1], int_tmp, 0, INT_TEXT_CLEAR);
							if(int_config_menu_sp_alpha[i1] < INT_TEXT_CLEAR){
							} else {
								flg_config_menu_sp_fi[i1] = false;
							}
							if(int_config_menu_sp_alpha[i1] > 0){
							} else {
								flg_config_menu_sp_fi[i1] = true;
							}
						}

						flg_proc = true;
						break;
					}
				}
			}

			// カーソル位置→高速回想速度判定
			if(!flg_proc){
				for(int i2=0;i2 < INT_CONF_SPEED_INPUT_ON_X.Length;i2++){
					// Speed-row rectangles: index 1 focuses the text numerals and index 2 the auto
					// numerals, as the lookup below shows.
					if(renvinix.Program.CheckCursorInsideRange(int_mouse_posx, int_mouse_posy, INT_CONF_SPEED_INPUT_ON_X[i2], INT_CONF_SPEED_INPUT_ON_Y[i2], INT_CONF_SPEED_INPUT_ON_W[i2], INT_CONF_SPEED_INPUT_ON_H[i2], DX.dbl_zoom)){ 
						// メニューの遷移事項がある場合、かつ、
						// 高速回想速度にカーソルが乗った場合は、ここを実行
						if((str_sel_config_menu != STR_CONF[2] | str_sel_config_speed != STR_CONF_SPEED[i2])){
							// On a change, int_sel_config_text_sp and int_sel_config_auto_sp are
							// not reset here, because the numeral lookup below recomputes them on
							// every call while this row is hovered.
							str_sel_config_menu = STR_CONF[2];
							if(i2 > 0){ str_sel_config_speed = STR_CONF_SPEED[i2]; }
							PlaySound(1, renvinix.Program.GetFileElementNum(str_use_se,"SE90"));

							if(flg_sel_save | flg_sel_cancel){
								int_config_menu_alpha[4] = INT_TEXT_CLEAR;
								int_config_menu_alpha[5] = INT_TEXT_CLEAR;
								flg_config_menu_fi[4] = true;
								flg_config_menu_fi[5] = true;
							}

							flg_sel_save = false;
							flg_sel_cancel = false;
							str_sel_config_screen = "";
							str_sel_config_skip = "";
							str_sel_config_volume = "";
							int_sel_config_vol_bgm = -1;
							int_sel_config_vol_se = -1;
						}

						// 速度判定 → int_sel_config_text_sp or int_sel_config_auto_sp に座標格納
						bool flg_proc_sub = false;
						// Starts from the row's previous mark index so that SE90 plays only when
						// the pointer moves onto a different numeral. The rectangle arrays start
						// empty, so with no option chosen the loop does not run and both indices
						// fall to -1 below.
						int int_sel_config_sp = -1;
						int[]
							INT_CONF_SPNUM_INPUT_ON_X = new int[0],
							INT_CONF_SPNUM_INPUT_ON_Y = new int[0],
							INT_CONF_SPNUM_INPUT_ON_W = new int[0],
							INT_CONF_SPNUM_INPUT_ON_H = new int[0];
						// Points the generic rectangle arrays at the focused row's numeral table.
						if(str_sel_config_speed == STR_CONF_SPEED[1]){
							int_sel_config_sp = int_sel_config_text_sp;
							INT_CONF_SPNUM_INPUT_ON_X = INT_CONF_SPNUM_TEXT_INPUT_ON_X;
							INT_CONF_SPNUM_INPUT_ON_Y = INT_CONF_SPNUM_TEXT_INPUT_ON_Y;
							INT_CONF_SPNUM_INPUT_ON_W = INT_CONF_SPNUM_TEXT_INPUT_ON_W;
							INT_CONF_SPNUM_INPUT_ON_H = INT_CONF_SPNUM_TEXT_INPUT_ON_H;
						} else if(str_sel_config_speed == STR_CONF_SPEED[2]){
							int_sel_config_sp = int_sel_config_auto_sp;
							INT_CONF_SPNUM_INPUT_ON_X = INT_CONF_SPNUM_AUTO_INPUT_ON_X;
							INT_CONF_SPNUM_INPUT_ON_Y = INT_CONF_SPNUM_AUTO_INPUT_ON_Y;
							INT_CONF_SPNUM_INPUT_ON_W = INT_CONF_SPNUM_AUTO_INPUT_ON_W;
							INT_CONF_SPNUM_INPUT_ON_H = INT_CONF_SPNUM_AUTO_INPUT_ON_H;
						}
						// Finds which numeral lies under the pointer. The first match wins, and
						// its zero-based index becomes the candidate mark.
						for(int i1=0;i1 < INT_CONF_SPNUM_INPUT_ON_X.Length;i1++){
							if(renvinix.Program.CheckCursorInsideRange(int_mouse_posx, int_mouse_posy, INT_CONF_SPNUM_INPUT_ON_X[i1], INT_CONF_SPNUM_INPUT_ON_Y[i1], INT_CONF_SPNUM_INPUT_ON_W[i1], INT_CONF_SPNUM_INPUT_ON_H[i1], DX.dbl_zoom)){
								if(int_sel_config_sp != i1){
									PlaySound(1, renvinix.Program.GetFileElementNum(str_use_se,"SE90"));
									int_sel_config_sp = i1;
								}

								flg_proc_sub = true;
								break;
							}
						}
						// A hit stores the index for the focused row and clears the other row. A
						// miss clears both, so a click or Enter between numerals applies no speed.
						if(flg_proc_sub){
							if(str_sel_config_speed == STR_CONF_SPEED[1]){
								int_sel_config_text_sp = int_sel_config_sp;
								int_sel_config_auto_sp = -1;
							} else if(str_sel_config_speed == STR_CONF_SPEED[2]){
								int_sel_config_text_sp = -1;
								int_sel_config_auto_sp = int_sel_config_sp;
							}
						} else {
							int_sel_config_text_sp = -1;
							int_sel_config_auto_sp = -1;
						}
						// オーバーレイ → int_sel_config_text_sp or int_sel_config_auto_sp
						int_conf_btn_tmp = 0;
						// Picks numeral slot 0 for text or slot 1 for auto, and a step of that
						// setting plus one. With no option chosen, slot 0 and a step of 1 are
						// used.
						if(str_sel_config_speed == STR_CONF_SPEED[1]){
							int_conf_btn_tmp = 0;
						} else if(str_sel_config_speed == STR_CONF_SPEED[2]){
							int_conf_btn_tmp = 1;
						}
						int_tmp = 1;
						if(str_sel_config_speed == STR_CONF_SPEED[1]){
							int_tmp = (int_text_sp + 1);
						} else if(str_sel_config_speed == STR_CONF_SPEED[2]){
							int_tmp = (int_auto_sp + 1);
						}
						// Negates the step while this slot's flag says fade out, giving the same
						// up-and-down pulse as the other rows.
						if(!flg_config_menu_sp_fi[int_conf_btn_tmp]){ int_tmp *= -1; }	// inverse
						// 変更前の～数値と一致するなら完全に表示
						if((int_conf_btn_tmp==0 & int_sel_config_text_sp == int_text_sp-1) | (int_conf_btn_tmp==1 & int_sel_config_auto_sp == int_auto_sp-1)){
							// int_text_sp and int_auto_sp are one-based and mark indices are
							// zero-based, so the current value is the mark equal to the setting
							// minus one. For example, int_text_sp = 3 holds mark 2 at full 255
							// while the pointer is on it.
							int_config_menu_sp_alpha[int_conf_btn_tmp] = 255;
						} else {
							int_config_menu_sp_alpha[int_conf_btn_tmp] = renvinix.Program.ChangeAlpha(int_config_menu_sp_alpha[int_conf_btn_tmp], int_tmp, 0, INT_TEXT_CLEAR);
							if(int_config_menu_sp_alpha[int_conf_btn_tmp] < INT_TEXT_CLEAR){
							} else {
								flg_config_menu_sp_fi[int_conf_btn_tmp] = false;
							}
							if(int_config_menu_sp_alpha[int_conf_btn_tmp] > 0){
							} else {
								flg_config_menu_sp_fi[int_conf_btn_tmp] = true;
							}
						}

						// セーブ・キャンセランプのαチャンネル
						int_conf_btn_tmp = 4;
						// Lamp pulse, identical to the other rows.
						int_tmp = int_config_menu_alpha_change_sp2;
						if(!flg_config_menu_fi[int_conf_btn_tmp]){ int_tmp *= -1; }	// inverse
						int_config_menu_alpha[int_conf_btn_tmp] = renvinix.Program.ChangeAlpha(int_config_menu_alpha[int_conf_btn_tmp], int_tmp, INT_TEXT_CLEAR, 255);
						if(int_config_menu_alpha[int_conf_btn_tmp] < 255){
						} else {
							flg_config_menu_fi[int_conf_btn_tmp] = false;
						}
						if(int_config_menu_alpha[int_conf_btn_tmp] > INT_TEXT_CLEAR){
						} else {
							flg_config_menu_fi[int_conf_btn_tmp] = true;
						}
						int_conf_btn_tmp = 5;
						int_tmp = int_config_menu_alpha_change_sp2;
						if(!flg_config_menu_fi[int_conf_btn_tmp]){ int_tmp *= -1; }	// inverse
						int_config_menu_alpha[int_conf_btn_tmp] = renvinix.Program.ChangeAlpha(int_config_menu_alpha[int_conf_btn_tmp], int_tmp, INT_TEXT_CLEAR, 255);
						if(int_config_menu_alpha[int_conf_btn_tmp] < 255){
						} else {
							flg_config_menu_fi[int_conf_btn_tmp] = false;
						}
						if(int_config_menu_alpha[int_conf_btn_tmp] > INT_TEXT_CLEAR){
						} else {
							flg_config_menu_fi[int_conf_btn_tmp] = true;
						}
						// 高速回想速度スペックのαチャンネル
						for(int i1=0; i1 < int_config_menu_sp_alpha.Length; i1++){
							// 現フォーカスの方角除く
							if(str_sel_config_speed==STR_CONF_SPEED[i1+1]){ continue; }
							// Only the numeral row without focus is stepped here; the focused one
							// was handled above.
							if(i1==0){
								int_tmp = (int_text_sp + 1);
							} else if(i1==1){
								int_tmp = (int_auto_sp + 1);
							}
							if(!flg_config_menu_sp_fi[i1]){ int_tmp *= -1; }	// inverse
							bool flg_proc_keep = false;
							// When both settings are equal and the hovered mark in the focused row
							// is not its current value, the unfocused row copies the other row's
							// alpha instead of stepping, so the two rows with the same value blink
							// together.
							if(int_text_sp==int_auto_sp){
								if(i1==0 & int_sel_config_auto_sp!=int_auto_sp-1){
									int_config_menu_sp_alpha[i1] = int_config_menu_sp_alpha[1];
									flg_proc_keep = true;
								} else if(i1==1 & int_sel_config_text_sp!=int_text_sp-1){
									int_config_menu_sp_alpha[i1] = int_config_menu_sp_alpha[0];
									flg_proc_keep = true;
								}
							}
							if(!flg_proc_keep){
								int_config_menu_sp_alpha[i1] = renvinix.Program.ChangeAlpha(int_config_menu_sp_alpha[i1], int_tmp, 0, INT_TEXT_CLEAR);
							}
							if(int_config_menu_sp_alpha[i1] < INT_TEXT_CLEAR){
							} else {
								flg_config_menu_sp_fi[i1] = false;
							}
							if(int_config_menu_sp_alpha[i1] > 0){
							} else {
								flg_config_menu_sp_fi[i1] = true;
							}
						}

						flg_proc = true;
						break;
					}
				}
			}

			// カーソル位置→音量判定
			if(!flg_proc){
				for(int i2=0;i2 < INT_CONF_VOL_INPUT_ON_X.Length;i2++){
					// Volume rectangles: index 1 focuses the BGM marks and index 2 the SE marks,
					// as the lookup below shows.
					if(renvinix.Program.CheckCursorInsideRange(int_mouse_posx, int_mouse_posy, INT_CONF_VOL_INPUT_ON_X[i2], INT_CONF_VOL_INPUT_ON_Y[i2], INT_CONF_VOL_INPUT_ON_W[i2], INT_CONF_VOL_INPUT_ON_H[i2], DX.dbl_zoom)){ 
						if((str_sel_config_menu != STR_CONF[3] | str_sel_config_volume != STR_CONF_VOL[i2])){
							str_sel_config_menu = STR_CONF[3];
							if(i2 > 0){ str_sel_config_volume = STR_CONF_VOL[i2]; }
							// SE90 plays on every change, including entering index 0 of the row.
							PlaySound(1, renvinix.Program.GetFileElementNum(str_use_se,"SE90"));
							
							// Lamp restart when arriving from a button, or numeral restart when
							// leaving a focused speed row.
							if(flg_sel_save | flg_sel_cancel){
								int_config_menu_alpha[4] = INT_TEXT_CLEAR;
								int_config_menu_alpha[5] = INT_TEXT_CLEAR;
								flg_config_menu_fi[4] = true;
								flg_config_menu_fi[5] = true;
							// 高速回想速度フォーカスで高速回想速度ホバーした場合：高速回想速度数値を0透明に
							} else if(str_sel_config_speed == STR_CONF_SPEED[1] | str_sel_config_speed == STR_CONF_SPEED[2]){
								int_config_menu_sp_alpha[0] = INT_TEXT_CLEAR;
								flg_config_menu_sp_fi[0] = false;
								int_config_menu_sp_alpha[1] = INT_TEXT_CLEAR;
								flg_config_menu_sp_fi[1] = false;
							}

							flg_sel_save = false;
							flg_sel_cancel = false;
							str_sel_config_screen = "";
							str_sel_config_skip = "";
							str_sel_config_speed = "";
							int_sel_config_text_sp = -1;
							int_sel_config_auto_sp = -1;
						}

						// -> カーソルに乗ったものは、半透明でもよいので、arrowEncircled を表示
						// arrowTriangle とのフェードアウト → フェードイン αチャンネル
						bool flg_proc_sub = false;
						// Same mark lookup as the speed row, over the BGM or SE rectangles. A miss
						// or a row with no option chosen leaves both volume indices at -1.
						int int_sel_config_sp = -1;
						int[]
							INT_CONF_VMARK_INPUT_ON_X = new int[0],
							INT_CONF_VMARK_INPUT_ON_Y = new int[0],
							INT_CONF_VMARK_INPUT_ON_W = new int[0],
							INT_CONF_VMARK_INPUT_ON_H = new int[0];
						// Points the generic rectangle arrays at the focused volume row's mark
						// table.
						if(str_sel_config_volume == STR_CONF_VOL[1]){
							int_sel_config_sp = int_sel_config_vol_bgm;
							INT_CONF_VMARK_INPUT_ON_X = INT_CONF_VMARK_BGM_INPUT_ON_X;
							INT_CONF_VMARK_INPUT_ON_Y = INT_CONF_VMARK_BGM_INPUT_ON_Y;
							INT_CONF_VMARK_INPUT_ON_W = INT_CONF_VMARK_BGM_INPUT_ON_W;
							INT_CONF_VMARK_INPUT_ON_H = INT_CONF_VMARK_BGM_INPUT_ON_H;
						} else if(str_sel_config_volume == STR_CONF_VOL[2]){
							int_sel_config_sp = int_sel_config_vol_se;
							INT_CONF_VMARK_INPUT_ON_X = INT_CONF_VMARK_SE_INPUT_ON_X;
							INT_CONF_VMARK_INPUT_ON_Y = INT_CONF_VMARK_SE_INPUT_ON_Y;
							INT_CONF_VMARK_INPUT_ON_W = INT_CONF_VMARK_SE_INPUT_ON_W;
							INT_CONF_VMARK_INPUT_ON_H = INT_CONF_VMARK_SE_INPUT_ON_H;
						}
						// Finds the mark under the pointer and plays SE90 only when it differs
						// from the previous mark.
						for(int i1=0;i1 < INT_CONF_VMARK_INPUT_ON_X.Length;i1++){
							if(renvinix.Program.CheckCursorInsideRange(int_mouse_posx, int_mouse_posy, INT_CONF_VMARK_INPUT_ON_X[i1], INT_CONF_VMARK_INPUT_ON_Y[i1], INT_CONF_VMARK_INPUT_ON_W[i1], INT_CONF_VMARK_INPUT_ON_H[i1], DX.dbl_zoom)){
								if(int_sel_config_sp != i1){
									PlaySound(1, renvinix.Program.GetFileElementNum(str_use_se,"SE90"));
									int_sel_config_sp = i1;
								}

								flg_proc_sub = true;
								break;
							}
						}
						// A hit stores the index in the focused row's variable and clears the
						// other one; a miss clears both.
						if(flg_proc_sub){
							if(str_sel_config_volume == STR_CONF_VOL[1]){
								int_sel_config_vol_bgm = int_sel_config_sp;
								int_sel_config_vol_se = -1;
							}
							if(str_sel_config_volume == STR_CONF_VOL[2]){
								int_sel_config_vol_bgm = -1;
								int_sel_config_vol_se = int_sel_config_sp;
							}
						} else {
							int_sel_config_vol_bgm = -1;
							int_sel_config_vol_se = -1;
						}
						// Volume uses marker slot 3. It is held at 255 while the hovered mark
						// equals GetSettingVolume of the current int_vol_bgm or int_vol_se,
						// meaning the level already in effect; otherwise it pulses between 0 and
						// INT_TEXT_CLEAR.
						int_conf_btn_tmp = 3;
						int_tmp = int_config_menu_alpha_change_sp;
						if(!flg_config_menu_fi[int_conf_btn_tmp]){ int_tmp *= -1; }	// inverse
						// 変更前の～数値と一致するなら完全に表示
						if((str_sel_config_volume==STR_CONF_VOL[1] & int_sel_config_vol_bgm==GetSettingVolume(int_vol_bgm)) | (str_sel_config_volume==STR_CONF_VOL[2] & int_sel_config_vol_se==GetSettingVolume(int_vol_se))){
							int_config_menu_alpha[int_conf_btn_tmp] = 255;
						} else {
							int_config_menu_alpha[int_conf_btn_tmp] = renvinix.Program.ChangeAlpha(int_config_menu_alpha[int_conf_btn_tmp], int_tmp, 0, INT_TEXT_CLEAR);
							if(int_config_menu_alpha[int_conf_btn_tmp] < INT_TEXT_CLEAR){
							} else {
								flg_config_menu_fi[int_conf_btn_tmp] = false;
							}
							if(int_config_menu_alpha[int_conf_btn_tmp] > 0){
							} else {
								flg_config_menu_fi[int_conf_btn_tmp] = true;
							}
						}
						// セーブ・キャンセランプのαチャンネル
						int_conf_btn_tmp = 4;
						// Lamp pulse, identical to the other rows.
						int_tmp = int_config_menu_alpha_change_sp2;
						if(!flg_config_menu_fi[int_conf_btn_tmp]){ int_tmp *= -1; }	// inverse
						int_config_menu_alpha[int_conf_btn_tmp] = renvinix.Program.ChangeAlpha(int_config_menu_alpha[int_conf_btn_tmp], int_tmp, INT_TEXT_CLEAR, 255);
						if(int_config_menu_alpha[int_conf_btn_tmp] < 255){
						} else {
							flg_config_menu_fi[int_conf_btn_tmp] = false;
						}
						if(int_config_menu_alpha[int_conf_btn_tmp] > INT_TEXT_CLEAR){
						} else {
							flg_config_menu_fi[int_conf_btn_tmp] = true;
						}
						int_conf_btn_tmp = 5;
						int_tmp = int_config_menu_alpha_change_sp2;
						if(!flg_config_menu_fi[int_conf_btn_tmp]){ int_tmp *= -1; }	// inverse
						int_config_menu_alpha[int_conf_btn_tmp] = renvinix.Program.ChangeAlpha(int_config_menu_alpha[int_conf_btn_tmp], int_tmp, INT_TEXT_CLEAR, 255);
						if(int_config_menu_alpha[int_conf_btn_tmp] < 255){
						} else {
							flg_config_menu_fi[int_conf_btn_tmp] = false;
						}
						if(int_config_menu_alpha[int_conf_btn_tmp] > INT_TEXT_CLEAR){
						} else {
							flg_config_menu_fi[int_conf_btn_tmp] = true;
						}
						// 高速回想速度スペックのαチャンネル
						for(int i1=0; i1 < int_config_menu_sp_alpha.Length; i1++){
							// Numeral pulse, identical to the screen section.
							if(i1==0){
								int_tmp = (int_text_sp + 1);
							} else if(i1==1){
								int_tmp = (int_auto_sp + 1);
							}
							if(!flg_config_menu_sp_fi[i1]){ int_tmp *= -1; }	// inverse
							int_config_menu_sp_alpha[i1] = renvinix.Program.ChangeAlpha(int_config_menu_sp_alpha[i1], int_tmp, 0, INT_TEXT_CLEAR);
							if(int_config_menu_sp_alpha[i1] < INT_TEXT_CLEAR){
							} else {
								flg_config_menu_sp_fi[i1] = false;
							}
							if(int_config_menu_sp_alpha[i1] > 0){
							} else {
								flg_config_menu_sp_fi[i1] = true;
							}
						}

						flg_proc = true;
						break;
					}
				}
			}

			// カーソル位置→メニュー遷移out判定
			if(!flg_proc){
					// 「メニュー遷移を試みた」すべてのフラグを戻し、reset
					{
						// Reached when the pointer is over no region. If anything was still
						// selected, the whole selection is cleared once; afterwards
						// str_sel_config_menu stays "" and this block is skipped.
						if(str_sel_config_menu != ""){	// あり得る
							if(flg_sel_save | flg_sel_cancel){
								int_config_menu_alpha[4] = INT_TEXT_CLEAR;
								int_config_menu_alpha[5] = INT_TEXT_CLEAR;
								flg_config_menu_fi[4] = true;
								flg_config_menu_fi[5] = true;
							// 高速回想速度フォーカスで高速回想速度ホバーした場合：高速回想速度数値を0透明に
							} else if(str_sel_config_menu == STR_CONF[2] & str_sel_config_speed == STR_CONF_SPEED[1] | str_sel_config_speed == STR_CONF_SPEED[2]){
								int_config_menu_sp_alpha[0] = INT_TEXT_CLEAR;
								flg_config_menu_sp_fi[0] = false;
								int_config_menu_sp_alpha[1] = INT_TEXT_CLEAR;
								flg_config_menu_sp_fi[1] = false;
							}

							flg_sel_save = false;
							flg_sel_cancel = false;
							str_sel_config_menu = "";
							str_sel_config_screen = "";
							str_sel_config_skip = "";
							str_sel_config_speed = "";
							int_sel_config_text_sp = -1;
							int_sel_config_auto_sp = -1;
							str_sel_config_volume = "";
							int_sel_config_vol_bgm = -1;
							int_sel_config_vol_se = -1;
						}
					}
					// セーブ・キャンセランプのαチャンネル ←常にやる
					// ただし「セーブ→キャンセルフォーカス→セーブ＆キャンセルうっすらする」のを防止
					{
						// The lamps keep pulsing even with nothing hovered, so their fade
						// continues from wherever it stood.
						int_conf_btn_tmp = 4;
						int_tmp = int_config_menu_alpha_change_sp2;
						if(!flg_config_menu_fi[int_conf_btn_tmp]){ int_tmp *= -1; }	// inverse
						int_config_menu_alpha[int_conf_btn_tmp] = renvinix.Program.ChangeAlpha(int_config_menu_alpha[int_conf_btn_tmp], int_tmp, INT_TEXT_CLEAR, 255);
						if(int_config_menu_alpha[int_conf_btn_tmp] < 255){
						} else {
							flg_config_menu_fi[int_conf_btn_tmp] = false;
						}
						if(int_config_menu_alpha[int_conf_btn_tmp] > INT_TEXT_CLEAR){
						} else {
							flg_config_menu_fi[int_conf_btn_tmp] = true;
						}
						int_conf_btn_tmp = 5;
						int_tmp = int_config_menu_alpha_change_sp2;
						if(!flg_config_menu_fi[int_conf_btn_tmp]){ int_tmp *= -1; }	// inverse
						int_config_menu_alpha[int_conf_btn_tmp] = renvinix.Program.ChangeAlpha(int_config_menu_alpha[int_conf_btn_tmp], int_tmp, INT_TEXT_CLEAR, 255);
						if(int_config_menu_alpha[int_conf_btn_tmp] < 255){
						} else {
							flg_config_menu_fi[int_conf_btn_tmp] = false;
						}
						if(int_config_menu_alpha[int_conf_btn_tmp] > INT_TEXT_CLEAR){
						} else {
							flg_config_menu_fi[int_conf_btn_tmp] = true;
						}
					}
					// 高速回想速度スペックのαチャンネル
					{
						// The speed numerals also keep pulsing with nothing hovered.
						for(int i1=0; i1 < int_config_menu_sp_alpha.Length; i1++){
							if(i1==0){
								int_tmp = (int_text_sp + 1);
							} else if(i1==1){
								int_tmp = (int_auto_sp + 1);
							}
							if(!flg_config_menu_sp_fi[i1]){ int_tmp *= -1; }	// inverse
							int_config_menu_sp_alpha[i1] = renvinix.Program.ChangeAlpha(int_config_menu_sp_alpha[i1], int_tmp, 0, INT_TEXT_CLEAR);
							if(int_config_menu_sp_alpha[i1] < INT_TEXT_CLEAR){
							} else {
								flg_config_menu_sp_fi[i1] = false;
							}
							if(int_config_menu_sp_alpha[i1] > 0){
							} else {
								flg_config_menu_sp_fi[i1] = true;
							}
						}
					}
			}

			// Acts on a fresh left press only. The else-if chain lets one input event act per
			// call, in this order: left click, Return, right click, Escape, up, down, left, right.
			// Nothing in this method clears a keep flag.
			if(flg_click[(int)en_MOUSE_STATE.LEFT] & !flg_clickkeep[(int)en_MOUSE_STATE.LEFT]){
				flg_clickkeep[(int)en_MOUSE_STATE.LEFT] = true;
				// Tests what the hover pass selected in a fixed priority: screen option, BGM mark,
				// SE mark, text speed mark, auto speed mark, skip option, then the buttons.
				if(str_sel_config_screen != ""){
					PlaySound(1, renvinix.Program.GetFileElementNum(str_use_se,"SE93"));
					// Choosing full screen does nothing if it is already in effect.
					if(str_sel_config_screen == "full"){
						// ④ 事前判定5フルスクリーンに切り替え D.PNG
						if(!flg_full_screen){
							// フルスクリーン化を試みた後は、そのままFullから動かせなくなるのを防ぐ。
							flg_full_screen = true;
							// The earlier window size is kept in int_tmp3. After the one-second
							// sleep and SelectWindowSize, flg_full_screen is read again. If it is
							// still set, the size becomes 1; otherwise the saved size is restored
							// when flg_show_win_big allows it.
							int int_tmp3 = int_win_size;
							System.Threading.Thread.Sleep(1000); // wait for change deskmode
							// Windowサイズを選別して格納し、ふたたびデバイス用のPresentParametersを取得するため。
							Program.SelectWindowSize();
							if(flg_full_screen){ int_win_size = 1; }
							else if(flg_show_win_big){ int_win_size = int_tmp3; }
							// MainForm is reassigned through the out parameter, so the lines after
							// it act on whatever form SetDeviceD3D returns. The device is then
							// reset with the new DX.pp.
							DX.SetDeviceD3D(MainForm, int_win_size, flg_full_screen, out MainForm);
							DX.device_3d.Reset(new PresentParameters[]{DX.pp});
							// The borderless form gets a client area matching DX.pp's back buffer,
							// so the drawn image fills it one to one.
							MainForm.FormBorderStyle = FormBorderStyle.None;
							MainForm.ClientSize = new Size(DX.pp.BackBufferWidth, DX.pp.BackBufferHeight);
						}
					} else if(str_sel_config_screen == "win_big"){
						// ① フルスクリーン中 or 640x480に切り替え H.PNG
						if(flg_full_screen | int_win_size == 2){	// 旧版は状態に関わらず動かせたのであまり意味ないかもだが。
							// Window化(保存) ②
							if(!flg_full_screen){
								// 旧版では最小化状態から通常状態になると表示位置が左上になることがある問題あったため改善
								int_win_posx = MainForm.Location.X;
								// The window position is saved only while windowed. A left of 0 or
								// less becomes 80 and a top of 0 or less becomes 30, so the
								// restored window never starts at or beyond the screen's top-left
								// edge.
								if(int_win_posx <= 0){ int_win_posx = 80; }
								int_win_posy = MainForm.Location.Y;
								if(int_win_posy <= 0){ int_win_posy = 30; }
							}
							// Reached only from full screen or from window size 2, so choosing the
							// size already in use does nothing. The device is rebuilt windowed at
							// size 1.
							flg_full_screen = false;
							int_win_size = 1;
							DX.SetDeviceD3D(MainForm, int_win_size, flg_full_screen, out MainForm);
							DX.device_3d.Reset(new PresentParameters[]{DX.pp});
							// Windowed mode uses a Fixed3D border, a client area sized to the back
							// buffer, and the saved position.
							MainForm.FormBorderStyle = FormBorderStyle.Fixed3D;
							MainForm.ClientSize = new Size(DX.pp.BackBufferWidth, DX.pp.BackBufferHeight);
							MainForm.Left = int_win_posx;
							MainForm.Top = int_win_posy;
						}
					} else if(str_sel_config_screen == "win_small"){
						// ① フルスクリーン中 or 800x600に切り替え I.PNG
						if(flg_full_screen | int_win_size == 1){
							// Window化(保存) ①ア
							if(!flg_full_screen){
								// 旧版では最小化状態から通常状態になると表示位置が左上になることがある問題あったため改善
								int_win_posx = MainForm.Location.X;
								// Same position capture and clamping as the other window option.
								if(int_win_posx <= 0){ int_win_posx = 80; }
								int_win_posy = MainForm.Location.Y;
								if(int_win_posy <= 0){ int_win_posy = 30; }
							}
							// Reached only from full screen or window size 1; rebuilds the device
							// windowed at size 2.
							flg_full_screen = false;
							int_win_size = 2;
							flg_full_screen = false;
							DX.SetDeviceD3D(MainForm, int_win_size, flg_full_screen, out MainForm);
							DX.device_3d.Reset(new PresentParameters[]{DX.pp});
							MainForm.FormBorderStyle = FormBorderStyle.Fixed3D;
							MainForm.ClientSize = new Size(DX.pp.BackBufferWidth, DX.pp.BackBufferHeight);
							MainForm.Left = int_win_posx;
							MainForm.Top = int_win_posy;
						}
					}
				} else if(int_sel_config_vol_bgm >= 0){
					// 音量（BGM）
					for(int i1=0;i1 <= INT_CONF_VOL_MAX;i1++){
						// The loop over 0 to INT_CONF_VOL_MAX inclusive only matches the selected
						// index, so an index above INT_CONF_VOL_MAX changes nothing.
						if(int_sel_config_vol_bgm == i1){
							// The previous level goes into int_set_vol_bgm_keep before the new
							// level is stored and passed to SetMaxVolumeBGM.
							int_set_vol_bgm_keep = int_set_vol_bgm;
							int_set_vol_bgm = i1;
							renvinix.Program.SetMaxVolumeBGM(int_set_vol_bgm);
							if(int_state_keep != 220 & int_state_keep != 231){
								// ここだけ、BGMが鳴らない時にも聞こえる「コチン」
								PlaySound(2, renvinix.Program.GetFileElementNum(str_use_se,"SE88"));
							}
								
							// 2つ目の演出番号はムービー再生中だけFullで使われているので影響避け
							PlaySound(2, renvinix.Program.GetFileElementNum(str_use_se,"SE88"));
							break;
						}
					}
				} else if(int_sel_config_vol_se >= 0){
					// 音量（SE）
					for(int i1=0;i1 <= INT_CONF_VOL_MAX;i1++){
						if(int_sel_config_vol_se == i1){
							// The previous SE level goes into int_set_vol_se_keep before the new
							// level is stored and passed to SetMaxVolumeSE.
							int_set_vol_se_keep = int_set_vol_se;
							int_set_vol_se = i1;
							renvinix.Program.SetMaxVolumeSE(int_set_vol_se);
							// flg_change_vol_se ends up true only when int_state_keep is 220 or
							// 231; for any other state it is cleared right away.
							flg_change_vol_se = true;
							if(int_state_keep != 220 & int_state_keep != 231){
								flg_change_vol_se = false;
								PlaySound(1, renvinix.Program.GetFileElementNum(str_use_se,"SE93"));
							}
							PlaySound(1, renvinix.Program.GetFileElementNum(str_use_se,"SE93"));
							break;
						}
					}
				} else if(int_sel_config_text_sp >= 0){
					// 高速回想速度指定
					PlaySound(1, renvinix.Program.GetFileElementNum(str_use_se,"SE93"));
					// The loop over 0 to INT_CONF_SPEED_MAX - 1 bounds the mark index, and the
					// stored speed is one-based.
					for(int i1=0;i1 < INT_CONF_SPEED_MAX;i1++){
						if(int_sel_config_text_sp == i1){
							// int_cycle_text becomes INT_CONF_SPEED_MAX minus the speed. If
							// INT_CONF_SPEED_MAX were 5, mark 1 gives int_text_sp = 2 and
							// int_cycle_text = 3, and the top mark gives 0.
							int_text_sp = i1 + 1;
							// メッセージウィンドウループ（表示サイクル）のウェイトから速度を決定
							// 実際は int_cycle_text ずらして表示してる
							// 循環仕様で int_text_sp と int_auto_sp が一致していても、
							// 循環速度を独立で変更可能なのを維持することにしたので、その処理はしない
							if(int_text_sp == INT_CONF_SPEED_MAX){ int_cycle_text = 0; }
							else { int_cycle_text = INT_CONF_SPEED_MAX - int_text_sp; }
							break;
						}
					}
				} else if(int_sel_config_auto_sp >= 0){
					// 高速回想速度指定
					PlaySound(1, renvinix.Program.GetFileElementNum(str_use_se,"SE93"));
					// Auto speed uses the same bounds check and one-based storage as the text
					// speed.
					for(int i1=0;i1 < INT_CONF_SPEED_MAX;i1++){
						if(int_sel_config_auto_sp == i1){
							// int_cycle_auto is int_auto_wait times the number of marks above the
							// chosen one; the top mark would give 0, so half of int_auto_wait is
							// used instead. For example, with INT_CONF_SPEED_MAX = 5 and
							// int_auto_wait = 20, mark 0 gives 80, mark 3 gives 20 and mark 4
							// gives 10.
							int_auto_sp = i1 + 1;
							// メッセージウィンドウループ（表示サイクル）のウェイトから速度を決定
							int_cycle_auto = int_auto_wait*(INT_CONF_SPEED_MAX-i1-1);
							if(int_cycle_auto == 0){ int_cycle_auto = int_auto_wait/2; }
							break;
						}
					}
				} else if(str_sel_config_skip != ""){
					// "all" sets flg_skip_all and "already" clears it; any other skip string only
					// plays the sound.
					PlaySound(1, renvinix.Program.GetFileElementNum(str_use_se,"SE93"));
					if(str_sel_config_skip == "all"){ flg_skip_all = true; }
					else if(str_sel_config_skip == "already"){ flg_skip_all = false; }
				} else if(flg_sel_save){
					// Save and cancel differ only in the int_state value written; neither changes
					// any setting here.
					PlaySound(1, renvinix.Program.GetFileElementNum(str_use_se,"SE91"));
					int_state = 285;
				} else if(flg_sel_cancel){
					PlaySound(1, renvinix.Program.GetFileElementNum(str_use_se,"SE91"));
					int_state = 298;
				}

			} else if(flg_keys[(int)en_KEY_STATE.ENTER] & !flg_keyskeep[(int)en_KEY_STATE.ENTER]){	// vk_return
				// Return repeats the left-click actions case for case, so it confirms whatever the
				// pointer is on after the arrow keys have moved it. A change to one of these two
				// blocks needs the same change in the other.
				flg_keyskeep[(int)en_KEY_STATE.ENTER] = true;
				if(str_sel_config_screen != ""){
					PlaySound(1, renvinix.Program.GetFileElementNum(str_use_se,"SE93"));
					if(str_sel_config_screen == "full"){
						// ④ 事前判定5フルスクリーンに切り替え D.PNG
						if(!flg_full_screen){
							// フルスクリーン化を試みた後は、そのままFullから動かせなくなるのを防ぐ。
							flg_full_screen = true;
							int int_tmp3 = int_win_size;
							// Same full-screen sequence as the click path, including the
							// one-second sleep before SelectWindowSize.
							System.Threading.Thread.Sleep(1000); // wait for change deskmode
							// Windowサイズを選別して格納し、ふたたびデバイス用のPresentParametersを取得するため。
							Program.SelectWindowSize();
							if(flg_full_screen){ int_win_size = 1; }
							else if(flg_show_win_big){ int_win_size = int_tmp3; }
							DX.SetDeviceD3D(MainForm, int_win_size, flg_full_screen, out MainForm);
							DX.device_3d.Reset(new PresentParameters[]{DX.pp});
							MainForm.FormBorderStyle = FormBorderStyle.None;
							MainForm.ClientSize = new Size(DX.pp.BackBufferWidth, DX.pp.BackBufferHeight);
						}
					} else if(str_sel_config_screen == "win_big"){
						// ① フルスクリーン中 or 640x480に切り替え H.PNG
						if(flg_full_screen | int_win_size == 2){	// 旧版は状態に関わらず動かせたのであまり意味ないかもだが。
							// Window化(保存) ②
							if(!flg_full_screen){
								// 旧版では最小化状態から通常状態になると表示位置が左上になることがある問題あったため改善
								int_win_posx = MainForm.Location.X;
								if(int_win_posx <= 0){ int_win_posx = 80; }
								int_win_posy = MainForm.Location.Y;
								if(int_win_posy <= 0){ int_win_posy = 30; }
							}
							flg_full_screen = false;
							int_win_size = 1;
							DX.SetDeviceD3D(MainForm, int_win_size, flg_full_screen, out MainForm);
							DX.device_3d.Reset(new PresentParameters[]{DX.pp});
							MainForm.FormBorderStyle = FormBorderStyle.Fixed3D;
							MainForm.ClientSize = new Size(DX.pp.BackBufferWidth, DX.pp.BackBufferHeight);
							MainForm.Left = int_win_posx;
							MainForm.Top = int_win_posy;
						}
					} else if(str_sel_config_screen == "win_small"){
						// ① フルスクリーン中 or 800x600に切り替え I.PNG
						if(flg_full_screen | int_win_size == 1){
							// Window化(保存) ①ア
							if(!flg_full_screen){
								// 旧版では最小化状態から通常状態になると表示位置が左上になることがある問題あったため改善
								int_win_posx = MainForm.Location.X;
								if(int_win_posx <= 0){ int_win_posx = 80; }
								int_win_posy = MainForm.Location.Y;
								if(int_win_posy <= 0){ int_win_posy = 30; }
							}
							flg_full_screen = false;
							int_win_size = 2;
							flg_full_screen = false;
							DX.SetDeviceD3D(MainForm, int_win_size, flg_full_screen, out MainForm);
							DX.device_3d.Reset(new PresentParameters[]{DX.pp});
							MainForm.FormBorderStyle = FormBorderStyle.Fixed3D;
							MainForm.ClientSize = new Size(DX.pp.BackBufferWidth, DX.pp.BackBufferHeight);
							MainForm.Left = int_win_posx;
							MainForm.Top = int_win_posy;
						}
					}
				} else if(int_sel_config_vol_bgm >= 0){
					// 音量（BGM）
					for(int i1=0;i1 <= INT_CONF_VOL_MAX;i1++){
						if(int_sel_config_vol_bgm == i1){
							int_set_vol_bgm_keep = int_set_vol_bgm;
							int_set_vol_bgm = i1;
							renvinix.Program.SetMaxVolumeBGM(int_set_vol_bgm);
							if(int_state_keep != 220 & int_state_keep != 231){
								// ここだけ、BGMが鳴らない時にも聞こえる「コチン」
								PlaySound(2, renvinix.Program.GetFileElementNum(str_use_se,"SE88"));
							}
								
							// 2つ目の演出番号はムービー再生中だけFullで使われているので影響避け
							PlaySound(2, renvinix.Program.GetFileElementNum(str_use_se,"SE88"));
							break;
						}
					}
				} else if(int_sel_config_vol_se >= 0){
					// 音量（SE）
					for(int i1=0;i1 <= INT_CONF_VOL_MAX;i1++){
						if(int_sel_config_vol_se == i1){
							int_set_vol_se_keep = int_set_vol_se;
							int_set_vol_se = i1;
							renvinix.Program.SetMaxVolumeSE(int_set_vol_se);
							flg_change_vol_se = true;
							if(int_state_keep != 220 & int_state_keep != 231){
								flg_change_vol_se = false;
								PlaySound(1, renvinix.Program.GetFileElementNum(str_use_se,"SE93"));
							}
							PlaySound(1, renvinix.Program.GetFileElementNum(str_use_se,"SE93"));
							break;
						}
					}
				} else if(int_sel_config_text_sp >= 0){
					// 高速回想速度指定
					PlaySound(1, renvinix.Program.GetFileElementNum(str_use_se,"SE93"));
					for(int i1=0;i1 < INT_CONF_SPEED_MAX;i1++){
						if(int_sel_config_text_sp == i1){
							int_text_sp = i1 + 1;
							// メッセージウィンドウループ（表示サイクル）のウェイトから速度を決定
							// 実際は int_cycle_text ずらして表示してる
							// 循環仕様で int_text_sp と int_auto_sp が一致していても、
							// 循環速度を独立で変更可能なのを維持することにしたので、その処理はしない
							if(int_text_sp == INT_CONF_SPEED_MAX){ int_cycle_text = 0; }
							else { int_cycle_text = INT_CONF_SPEED_MAX - int_text_sp; }
							break;
						}
					}
				} else if(int_sel_config_auto_sp >= 0){
					// 高速回想速度指定
					PlaySound(1, renvinix.Program.GetFileElementNum(str_use_se,"SE93"));
					for(int i1=0;i1 < INT_CONF_SPEED_MAX;i1++){
						if(int_sel_config_auto_sp == i1){
							int_auto_sp = i1 + 1;
							// メッセージウィンドウループ（表示サイクル）のウェイトから速度を決定
							int_cycle_auto = int_auto_wait*(INT_CONF_SPEED_MAX-i1-1);
							if(int_cycle_auto == 0){ int_cycle_auto = int_auto_wait/2; }
							break;
						}
					}
				} else if(str_sel_config_skip != ""){
					PlaySound(1, renvinix.Program.GetFileElementNum(str_use_se,"SE93"));
					if(str_sel_config_skip == "all"){ flg_skip_all = true; }
					else if(str_sel_config_skip == "already"){ flg_skip_all = false; }
				} else if(flg_sel_save){
					PlaySound(1, renvinix.Program.GetFileElementNum(str_use_se,"SE91"));
					// Writes the same int_state values as the click path for save and cancel.
					int_state = 285;
				} else if(flg_sel_cancel){
					PlaySound(1, renvinix.Program.GetFileElementNum(str_use_se,"SE91"));
					int_state = 298;
				}

			} else if(flg_click[(int)en_MOUSE_STATE.RIGHT] & !flg_clickkeep[(int)en_MOUSE_STATE.RIGHT]){
				// 右クリック（中クリックは使わない）
				flg_clickkeep[(int)en_MOUSE_STATE.RIGHT] = true;
				// Right click ignores the hover state and writes the same int_state value as the
				// first button.
				PlaySound(1, renvinix.Program.GetFileElementNum(str_use_se,"SE91"));
				int_state = 285;

			} else if(flg_keys[16] & !flg_keyskeep[16]){
				// Shift
				flg_keyskeep[16] = true;
				// Shift does the same as right click.
				PlaySound(1, renvinix.Program.GetFileElementNum(str_use_se,"SE91"));
				int_state = 285;

			} else if(flg_keys[(int)en_KEY_STATE.UP] & !flg_keyskeep[(int)en_KEY_STATE.UP]){	//vk_up
				// Up moves the pointer to the previous item in the row order. The order is screen
				// options 1 to 3, skip options 1 and 2, BGM, SE, text speed, auto speed, then the
				// buttons. Up from option 1 of the screen row, or with nothing selected, goes to
				// the first button.
				flg_keyskeep[(int)en_KEY_STATE.UP] = true;
					int int_mouse_posx_tmp = int_mouse_posx;
					int int_mouse_posy_tmp = int_mouse_posy;
					// Volume and speed targets are indexed by the current setting, through
					// GetSettingVolume or the one-based speed minus one, so the pointer lands on
					// the mark already in effect.
					if(str_sel_config_menu==STR_CONF[0]){
						if(str_sel_config_screen==STR_CONF_SCREEN[1]){	// Full
							int_mouse_posx_tmp = INT_CONF_BTN_INPUT_CUR_X[0];
							int_mouse_posy_tmp = INT_CONF_BTN_INPUT_CUR_Y[0];
						} else if(str_sel_config_screen==STR_CONF_SCREEN[2]){	// 800x600
							int_mouse_posx_tmp = INT_CONF_SCREEN_INPUT_CUR_X[1];
							int_mouse_posy_tmp = INT_CONF_SCREEN_INPUT_CUR_Y[1];
						} else if(str_sel_config_screen==STR_CONF_SCREEN[3]){	// 640x480
							// When flg_show_win_big is false, up from option 3 skips option 2,
							// which cannot be selected then, and goes to option 1.
							if(flg_show_win_big){ int_mouse_posx_tmp = INT_CONF_SCREEN_INPUT_CUR_X[2]; int_mouse_posy_tmp = INT_CONF_SCREEN_INPUT_CUR_Y[2]; }
							else {	// スモールWindowから移行できない場合
								int_mouse_posx_tmp = INT_CONF_SCREEN_INPUT_CUR_X[1];
								int_mouse_posy_tmp = INT_CONF_SCREEN_INPUT_CUR_Y[1];
							}
						}
					} else if(str_sel_config_menu==STR_CONF[1]){
						if(str_sel_config_skip==STR_CONF_SKIP[1]){	// 未読
							int_mouse_posx_tmp = INT_CONF_SCREEN_INPUT_CUR_X[3];
							int_mouse_posy_tmp = INT_CONF_SCREEN_INPUT_CUR_Y[3];
						} else if(str_sel_config_skip==STR_CONF_SKIP[2]){	// 全て
							int_mouse_posx_tmp = INT_CONF_SKIP_INPUT_CUR_X[1];
							int_mouse_posy_tmp = INT_CONF_SKIP_INPUT_CUR_Y[1];
						}
					} else if(str_sel_config_menu==STR_CONF[3]){
						if(str_sel_config_volume==STR_CONF_VOL[1]){	// BGM
							int_mouse_posx_tmp = INT_CONF_SKIP_INPUT_CUR_X[2];
							int_mouse_posy_tmp = INT_CONF_SKIP_INPUT_CUR_Y[2];
						} else if(str_sel_config_volume==STR_CONF_VOL[2]){	// SE
							int_mouse_posx_tmp = INT_CONF_VMARK_BGM_INPUT_CUR_X[GetSettingVolume(int_vol_bgm)];
							int_mouse_posy_tmp = INT_CONF_VMARK_BGM_INPUT_CUR_Y[GetSettingVolume(int_vol_bgm)];
						}
					} else if(str_sel_config_menu==STR_CONF[2]){
						if(str_sel_config_speed==STR_CONF_SPEED[1]){	// 本文(Text)
							int_mouse_posx_tmp = INT_CONF_VMARK_SE_INPUT_CUR_X[GetSettingVolume(int_vol_se)];
							int_mouse_posy_tmp = INT_CONF_VMARK_SE_INPUT_CUR_Y[GetSettingVolume(int_vol_se)];
						} else if(str_sel_config_speed==STR_CONF_SPEED[2]){	// 自動(Auto)
							int_mouse_posx_tmp = INT_CONF_SPNUM_TEXT_INPUT_CUR_X[int_text_sp-1];
							int_mouse_posy_tmp = INT_CONF_SPNUM_TEXT_INPUT_CUR_Y[int_text_sp-1];
						}
					} else if(flg_sel_save | flg_sel_cancel){
						// From either button, up goes to the auto-speed mark that matches the
						// current setting.
						int_mouse_posx_tmp = INT_CONF_SPNUM_AUTO_INPUT_CUR_X[int_auto_sp-1];
						int_mouse_posy_tmp = INT_CONF_SPNUM_AUTO_INPUT_CUR_Y[int_auto_sp-1];
					} else {
						int_mouse_posx_tmp = INT_CONF_BTN_INPUT_CUR_X[0];
						int_mouse_posy_tmp = INT_CONF_BTN_INPUT_CUR_Y[0];
					}
					// MoveMouseCursor gets the target point and DX.dbl_zoom. No selection variable
					// changes in this branch; the new item is picked up by the hover pass.
					renvinix.Program.MoveMouseCursor(int_mouse_posx_tmp, int_mouse_posy_tmp, DX.dbl_zoom);

			} else if(flg_keys[(int)en_KEY_STATE.DOWN] & !flg_keyskeep[(int)en_KEY_STATE.DOWN]){	//vk_down
				// Down is the reverse order. Auto speed goes to the first button, and the buttons
				// or an empty selection go to screen option 1.
				flg_keyskeep[(int)en_KEY_STATE.DOWN] = true;

				int int_mouse_posx_tmp = int_mouse_posx;
				int int_mouse_posy_tmp = int_mouse_posy;
				if(str_sel_config_menu==STR_CONF[0]){
					if(str_sel_config_screen==STR_CONF_SCREEN[1]){	// Full
						// From option 1, down skips option 2 when flg_show_win_big is false.
						if(flg_show_win_big){ int_mouse_posx_tmp = INT_CONF_SCREEN_INPUT_CUR_X[2]; int_mouse_posy_tmp = INT_CONF_SCREEN_INPUT_CUR_Y[2]; }
						else {	// スモールWindowから移行できない場合
							int_mouse_posx_tmp = INT_CONF_SCREEN_INPUT_CUR_X[3];
							int_mouse_posy_tmp = INT_CONF_SCREEN_INPUT_CUR_Y[3];
						}
					} else if(str_sel_config_screen==STR_CONF_SCREEN[2]){	// 800x600
						int_mouse_posx_tmp = INT_CONF_SCREEN_INPUT_CUR_X[3];
						int_mouse_posy_tmp = INT_CONF_SCREEN_INPUT_CUR_Y[3];
					} else if(str_sel_config_screen==STR_CONF_SCREEN[3]){	// 640x480
						int_mouse_posx_tmp = INT_CONF_SKIP_INPUT_CUR_X[1];
						int_mouse_posy_tmp = INT_CONF_SKIP_INPUT_CUR_Y[1];
					}
				} else if(str_sel_config_menu==STR_CONF[1]){
					if(str_sel_config_skip==STR_CONF_SKIP[1]){	// 未読
						int_mouse_posx_tmp = INT_CONF_SKIP_INPUT_CUR_X[2];
						int_mouse_posy_tmp = INT_CONF_SKIP_INPUT_CUR_Y[2];
					} else if(str_sel_config_skip==STR_CONF_SKIP[2]){	// 全て
						// From skip option 2, down lands on the BGM mark for the current level.
						int_mouse_posx_tmp = INT_CONF_VMARK_BGM_INPUT_CUR_X[GetSettingVolume(int_vol_bgm)];
						int_mouse_posy_tmp = INT_CONF_VMARK_BGM_INPUT_CUR_Y[GetSettingVolume(int_vol_bgm)];
					}
				} else if(str_sel_config_menu==STR_CONF[3]){
					if(str_sel_config_volume==STR_CONF_VOL[1]){	// BGM
						int_mouse_posx_tmp = INT_CONF_VMARK_SE_INPUT_CUR_X[GetSettingVolume(int_vol_se)];
						int_mouse_posy_tmp = INT_CONF_VMARK_SE_INPUT_CUR_Y[GetSettingVolume(int_vol_se)];
					} else if(str_sel_config_volume==STR_CONF_VOL[2]){	// SE
						int_mouse_posx_tmp = INT_CONF_SPNUM_TEXT_INPUT_CUR_X[int_text_sp-1];
						int_mouse_posy_tmp = INT_CONF_SPNUM_TEXT_INPUT_CUR_Y[int_text_sp-1];
					}
				} else if(str_sel_config_menu==STR_CONF[2]){
					if(str_sel_config_speed==STR_CONF_SPEED[1]){	// 本文(Text)
						int_mouse_posx_tmp = INT_CONF_SPNUM_AUTO_INPUT_CUR_X[int_auto_sp-1];
						int_mouse_posy_tmp = INT_CONF_SPNUM_AUTO_INPUT_CUR_Y[int_auto_sp-1];
					} else if(str_sel_config_speed==STR_CONF_SPEED[2]){	// 自動(Auto)
						// From the auto-speed row, down reaches the first button, the last row in
						// the order.
						int_mouse_posx_tmp = INT_CONF_BTN_INPUT_CUR_X[0];
						int_mouse_posy_tmp = INT_CONF_BTN_INPUT_CUR_Y[0];
					}
				} else if(flg_sel_save | flg_sel_cancel){
					// Both the buttons and an empty selection wrap to screen option 1.
					int_mouse_posx_tmp = INT_CONF_SCREEN_INPUT_CUR_X[1];
					int_mouse_posy_tmp = INT_CONF_SCREEN_INPUT_CUR_Y[1];
				} else {
					int_mouse_posx_tmp = INT_CONF_SCREEN_INPUT_CUR_X[1];
					int_mouse_posy_tmp = INT_CONF_SCREEN_INPUT_CUR_Y[1];
				}
				renvinix.Program.MoveMouseCursor(int_mouse_posx_tmp, int_mouse_posy_tmp, DX.dbl_zoom);

			} else if(flg_keys[(int)en_KEY_STATE.LEFT] & !flg_keyskeep[(int)en_KEY_STATE.LEFT]){	// vk_left
				// Left acts only in the volume or speed row or on a button; anywhere else
				// flg_proc_sub is set and the pointer stays where it is.
				flg_keyskeep[(int)en_KEY_STATE.LEFT] = true;
				bool flg_proc_sub = false;
				int int_mouse_posx_tmp = int_mouse_posx;
				int int_mouse_posy_tmp = int_mouse_posy;
				// These defaults are used only when a row is focused but no option within it is
				// chosen.
				int int_sel_config_tmp = 3;
				int int_sel_config_sub = 2;
				int[]
					int_x_sel_config = new int[6],
					int_y_sel_config = new int[6];
				// Left steps one mark down within the focused row's table.
				if(str_sel_config_menu==STR_CONF[3]){
					if(str_sel_config_volume==STR_CONF_VOL[1]){	// BGM
						int_sel_config_tmp = int_sel_config_vol_bgm;
						int_x_sel_config = INT_CONF_VMARK_BGM_INPUT_CUR_X;
						int_y_sel_config = INT_CONF_VMARK_BGM_INPUT_CUR_Y;
					} else if(str_sel_config_volume==STR_CONF_VOL[2]){	// SE
						int_sel_config_tmp = int_sel_config_vol_se;
						int_x_sel_config = INT_CONF_VMARK_SE_INPUT_CUR_X;
						int_y_sel_config = INT_CONF_VMARK_SE_INPUT_CUR_Y;
					}
					// 循環仕様
					int_sel_config_sub = int_sel_config_tmp - 1;
					// Wraps below 0 to the last mark; volume has INT_CONF_VOL_MAX + 1 marks.
					// Example: with INT_CONF_VOL_MAX = 10, mark 0 goes to 10, and with no mark
					// hovered (-1) the step gives -2, which also wraps to 10.
					if(int_sel_config_sub < 0){ int_sel_config_sub = INT_CONF_VOL_MAX; }
					int_mouse_posx_tmp = int_x_sel_config[int_sel_config_sub];
					int_mouse_posy_tmp = int_y_sel_config[int_sel_config_sub];
				} else if(str_sel_config_menu==STR_CONF[2]){
					if(str_sel_config_speed==STR_CONF_SPEED[1]){	// 本文(Text)
						int_sel_config_tmp = int_sel_config_text_sp;
						int_x_sel_config = INT_CONF_SPNUM_TEXT_INPUT_CUR_X;
						int_y_sel_config = INT_CONF_SPNUM_TEXT_INPUT_CUR_Y;
					} else if(str_sel_config_speed==STR_CONF_SPEED[2]){	// 自動(Auto)
						int_sel_config_tmp = int_sel_config_auto_sp;
						int_x_sel_config = INT_CONF_SPNUM_AUTO_INPUT_CUR_X;
						int_y_sel_config = INT_CONF_SPNUM_AUTO_INPUT_CUR_Y;
					}
					// 循環仕様
					int_sel_config_sub = int_sel_config_tmp - 1;
					// Speed marks run from 0 to INT_CONF_SPEED_MAX - 1, so the wrap target is one
					// less than in the volume row.
					if(int_sel_config_sub < 0){ int_sel_config_sub = INT_CONF_SPEED_MAX - 1; }
					int_mouse_posx_tmp = int_x_sel_config[int_sel_config_sub];
					int_mouse_posy_tmp = int_y_sel_config[int_sel_config_sub];
				} else if(flg_sel_save){
					// On a button, left jumps to the other button, because the save hover holds
					// flg_sel_save and the cancel hover only flg_sel_cancel.
					int_mouse_posx_tmp = INT_CONF_BTN_INPUT_CUR_X[1];
					int_mouse_posy_tmp = INT_CONF_BTN_INPUT_CUR_Y[1];
				} else if(flg_sel_cancel){
					int_mouse_posx_tmp = INT_CONF_BTN_INPUT_CUR_X[0];
					int_mouse_posy_tmp = INT_CONF_BTN_INPUT_CUR_Y[0];
				} else { flg_proc_sub = true; }
				// The pointer moves only when a target was chosen above.
				if(!flg_proc_sub){ renvinix.Program.MoveMouseCursor(int_mouse_posx_tmp, int_mouse_posy_tmp, DX.dbl_zoom); }

			} else if(flg_keys[(int)en_KEY_STATE.RIGHT] & !flg_keyskeep[(int)en_KEY_STATE.RIGHT]){	// vk_right
				// Right mirrors left: it steps one mark up and wraps past the last mark to 0.
				flg_keyskeep[(int)en_KEY_STATE.RIGHT] = true;
				bool flg_proc_sub = false;
				int int_mouse_posx_tmp = int_mouse_posx;
				int int_mouse_posy_tmp = int_mouse_posy;
				int int_sel_config_tmp = 3;
				int int_sel_config_sub = 2;
				int[]
					int_x_sel_config = new int[6],
					int_y_sel_config = new int[6];
				if(str_sel_config_menu==STR_CONF[3]){
					if(str_sel_config_volume==STR_CONF_VOL[1]){	// BGM
						int_sel_config_tmp = int_sel_config_vol_bgm;
						int_x_sel_config = INT_CONF_VMARK_BGM_INPUT_CUR_X;
						int_y_sel_config = INT_CONF_VMARK_BGM_INPUT_CUR_Y;
					} else if(str_sel_config_volume==STR_CONF_VOL[2]){	// SE
						int_sel_config_tmp = int_sel_config_vol_se;
						int_x_sel_config = INT_CONF_VMARK_SE_INPUT_CUR_X;
						int_y_sel_config = INT_CONF_VMARK_SE_INPUT_CUR_Y;
					}
					// 循環仕様
					int_sel_config_sub = int_sel_config_tmp + 1;
					// With no mark hovered (-1), right gives 0, so it lands on the first volume
					// mark.
					if(int_sel_config_sub > INT_CONF_VOL_MAX){ int_sel_config_sub = 0; }
					int_mouse_posx_tmp = int_x_sel_config[int_sel_config_sub];
					int_mouse_posy_tmp = int_y_sel_config[int_sel_config_sub];
				} else if(str_sel_config_menu==STR_CONF[2]){
					if(str_sel_config_speed==STR_CONF_SPEED[1]){	// 本文(Text)
						int_sel_config_tmp = int_sel_config_text_sp;
						int_x_sel_config = INT_CONF_SPNUM_TEXT_INPUT_CUR_X;
						int_y_sel_config = INT_CONF_SPNUM_TEXT_INPUT_CUR_Y;
					} else if(str_sel_config_speed==STR_CONF_SPEED[2]){	// 自動(Auto)
						int_sel_config_tmp = int_sel_config_auto_sp;
						int_x_sel_config = INT_CONF_SPNUM_AUTO_INPUT_CUR_X;
						int_y_sel_config = INT_CONF_SPNUM_AUTO_INPUT_CUR_Y;
					}
					// 循環仕様
					int_sel_config_sub = int_sel_config_tmp + 1;
					// The speed row wraps after INT_CONF_SPEED_MAX - 1; with no mark hovered,
					// right also gives mark 0.
					if(int_sel_config_sub > INT_CONF_SPEED_MAX - 1){ int_sel_config_sub = 0; }
					int_mouse_posx_tmp = int_x_sel_config[int_sel_config_sub];
					int_mouse_posy_tmp = int_y_sel_config[int_sel_config_sub];
				} else if(flg_sel_save){
					int_mouse_posx_tmp = INT_CONF_BTN_INPUT_CUR_X[1];
					int_mouse_posy_tmp = INT_CONF_BTN_INPUT_CUR_Y[1];
				} else if(flg_sel_cancel){
					int_mouse_posx_tmp = INT_CONF_BTN_INPUT_CUR_X[0];
					int_mouse_posy_tmp = INT_CONF_BTN_INPUT_CUR_Y[0];
				} else { flg_proc_sub = true; }
				// As with left, on a button right simply swaps to the other button, and outside
				// these rows nothing moves.
				if(!flg_proc_sub){ renvinix.Program.MoveMouseCursor(int_mouse_posx_tmp, int_mouse_posy_tmp, DX.dbl_zoom); }
			}
		}

	}
}
