/*
 * Turns the current mouse position, click, wheel and key flags into hover, selection, playback,
 * volume, scroll and screen-state changes, all held in shared static fields of Program. Each call
 * first rebuilds hover flags from hit tests for the scroll widgets, the play buttons, the volume
 * marks, the visible track rows and the Back button. It then acts on at most one of left click,
 * Enter, right click or the exit key, and separately on at most one of wheel, page or arrow input.
 * Arrow keys mostly pick a target point and move the mouse cursor there. A press acts only while
 * its keep flag is false, and handling it sets that flag.
 */
using System.Windows.Forms;

namespace renvinix {
	//BGM選曲画面(sp_bgm)の操作
	public partial class Program : Form {
		///<summary>
		///BGM選曲画面(sp_bgm)の操作
		///</summary>
		static void InputSpecialBGM() {
			// i and j end up holding the cursor target in the arrow-key branches (i is also reused
			// for hit-box y values), k and l are search indexes, and m is a scroll offset.
			int i, j, k, l, m;
			// px, py and pw are used only by the circular arc hit test.
			int px, py, pw;

			//座標値設定
			int[] arycur_posx = INT_SP_BGM_PMARK_BTN_INPUT_CUR_X;
			// The *_CUR_* values are points the keyboard moves the cursor to. The *_INPUT_ON_*
			// values further down are hit rectangles tested against the mouse together with
			// DX.dbl_zoom.
			int arycur_posy = INT_SP_BGM_PMARK_BTN_INPUT_CUR_Y;
			int[] aryvolc_posx = INT_SP_BGM_VMARK_INPUT_CUR_X;
			int aryvolc_posy = INT_SP_BGM_VMARK_INPUT_CUR_Y;
			int namc_posx = INT_SP_BGM_NAME_INPUT_CUR_X;
			int[] namc_posy = INT_SP_BGM_NAME_INPUT_CUR_Y;
			int cancelc_posx = INT_SP_BGM_BTN_BACK_INPUT_CUR_X;
			int cancelc_posy = INT_SP_BGM_BTN_BACK_INPUT_CUR_Y;
			// Reused for the play, volume and track groups as "something in this group is
			// hovered", and reset before each group.
			bool flg_anypmark = false;

			int scrfi_posx = INT_SP_BGM_SCR_FRAME_INPUT_ON_X;
			int scrfi_posy = INT_SP_BGM_SCR_FRAME_INPUT_ON_Y;
			int scrfi_w = INT_SP_BGM_SCR_FRAME_INPUT_ON_W;
			int scrfi_h = INT_SP_BGM_SCR_FRAME_INPUT_ON_H;

			int scrb_posx = INT_SP_BGI_SCR_BAR_INPUT_ON_X;
			int scrb_posy = INT_SP_BGI_SCR_BAR_INPUT_ON_Y;
			int scrb_w = INT_SP_BGI_SCR_BAR_INPUT_ON_W;
			int scrb_h = INT_SP_BGI_SCR_BAR_INPUT_ON_H;

			int scra_posx = INT_SP_BGI_SCR_ARC_INPUT_ON_X;
			int scra_posy = INT_SP_BGI_SCR_ARC_INPUT_ON_Y;
			int scra_w = INT_SP_BGI_SCR_ARC_INPUT_ON_W;
			int scra_h = INT_SP_BGI_SCR_ARC_INPUT_ON_H;
			// Unlike the rectangles, the arc's circle centre and radius are converted once here
			// with ConvWinSize_I2I and compared directly with the raw mouse position.
			int scra_cntcd_x = ConvWinSize_I2I(INT_SP_BGI_SCR_ARC_INPUT_CIRCLE_X);
			int scra_cntcd_y = ConvWinSize_I2I(INT_SP_BGI_SCR_ARC_INPUT_CIRCLE_Y);
			int scra_cntcd_r = ConvWinSize_I2I(INT_SP_BGI_SCR_ARC_INPUT_CIRCLE_R);

			int scru_posx = INT_SP_BGI_SCR_ARROW_UP_INPUT_ON_X;
			int scru_posy = INT_SP_BGI_SCR_ARROW_UP_INPUT_ON_Y;
			int scru_w = INT_SP_BGI_SCR_ARROW_UP_INPUT_ON_W;
			int scru_h = INT_SP_BGI_SCR_ARROW_UP_INPUT_ON_H;

			int scrd_posx = INT_SP_BGI_SCR_ARROW_DOWN_INPUT_ON_X;
			int scrd_posy = INT_SP_BGI_SCR_ARROW_DOWN_INPUT_ON_Y;
			int scrd_w = INT_SP_BGI_SCR_ARROW_DOWN_INPUT_ON_W;
			int scrd_h = INT_SP_BGI_SCR_ARROW_DOWN_INPUT_ON_H;

			int namn_posx = INT_SP_BGM_NAME_INPUT_ON_X;
			int[] namn_posy = INT_SP_BGM_NAME_INPUT_ON_Y;
			int namn_w = INT_SP_BGM_NAME_INPUT_ON_W;
			int namn_h = INT_SP_BGM_NAME_INPUT_ON_H;

			int pmark_posx = INT_SP_BGM_PMARK_INPUT_ON_X;
			int pmark_posy = INT_SP_BGM_PMARK_INPUT_ON_Y;
			int pmark_w = INT_SP_BGM_PMARK_INPUT_ON_W;
			int pmark_h = INT_SP_BGM_PMARK_INPUT_ON_H;

			int[] aryn_posx = INT_SP_BGM_PMARK_BTN_INPUT_ON_X;
			int aryn_posy = INT_SP_BGM_PMARK_BTN_INPUT_ON_Y;
			int[] aryn_w = INT_SP_BGM_PMARK_BTN_INPUT_ON_W;
			int aryn_h = INT_SP_BGM_PMARK_BTN_INPUT_ON_H;

			int[] volmn_posx = INT_SP_BGM_VMARK_INPUT_ON_X;
			int volmn_posy = INT_SP_BGM_VMARK_INPUT_ON_Y;
			int[] volmn_w = INT_CONF_VMARK_BGM_INPUT_ON_W;
			int[] volmn_h = INT_CONF_VMARK_BGM_INPUT_ON_H;

			int canceln_posx = INT_SP_BGM_BTN_BACK_INPUT_ON_X;
			int canceln_posy = INT_SP_BGM_BTN_BACK_INPUT_ON_Y;
			int canceln_w = INT_SP_BGM_BTN_BACK_INPUT_ON_W;
			int canceln_h = INT_SP_BGM_BTN_BACK_INPUT_ON_H;

			//座標値判定
			//フレーム部
			if(CheckCursorInsideRange(int_mouse_posx, int_mouse_posy,
				scrfi_posx, scrfi_posy, scrfi_w, scrfi_h, DX.dbl_zoom)) {
				// flg_scr_frame_fi gates the track-row hit tests below, so rows scrolled outside
				// the frame cannot be hovered.
				flg_scr_frame_fi = true;
			} else {
				flg_scr_frame_fi = false;
				// Leaving the list frame also resets int_sel_sp_eve_pic to -1.
				int_sel_sp_eve_pic = -1;
			}
			//スクロールバー・スクローラ
			flg_sel_scr_arrow_up = false;
			if(CheckCursorInsideRange(int_mouse_posx, int_mouse_posy,
				scru_posx, scru_posy, scru_w, scru_h, DX.dbl_zoom)) {
				// Arrow hover is suppressed while the bar is dragged, so dragging across an arrow
				// does not light it.
				if(!flg_drag_scr_bar) flg_sel_scr_arrow_up = true;
			}
			flg_sel_scr_arrow_down = false;
			if(CheckCursorInsideRange(int_mouse_posx, int_mouse_posy,
				scrd_posx, scrd_posy, scrd_w, scrd_h, DX.dbl_zoom)) {
				if(!flg_drag_scr_bar) flg_sel_scr_arrow_down = true;
			}

			// The bar's hit box follows the bar: its top is int_scr_draw_bar_y plus the texture
			// height, minus the box height, minus a converted 20. A hovered arrow takes priority
			// over the bar.
			i = int_scr_draw_bar_y + (INT_SCR_BAR1_TEX_H - scrb_h - ConvWinSize_I2I(20));
			if(CheckCursorInsideRange(int_mouse_posx, int_mouse_posy,
				scrb_posx, i, scrb_w, scrb_h, DX.dbl_zoom) && !flg_sel_scr_arrow_up && !flg_sel_scr_arrow_down) {
				flg_sel_scr_bar = true;
			} else {
				flg_sel_scr_bar = false;
			}

			flg_sel_scr_arc = false;
			// The arc is tested only when the bar is not hovered, and needs both its bounding
			// rectangle and the circle. Squared distances avoid a square root. Example: centre
			// (100,100), radius 10, mouse (106,107) gives 36+49=85 < 100, which is inside. Mouse
			// (106,108) gives 36+64=100, which is not < 100, so it is outside.
			if(!flg_sel_scr_bar) {
				if(CheckCursorInsideRange(int_mouse_posx, int_mouse_posy,
					scra_posx, scra_posy, scra_w, scra_h, DX.dbl_zoom)) {
					px = int_mouse_posx - scra_cntcd_x;		//円の中心から見たマウス位置
					px *= px;								//２乗してプラスに
					py = int_mouse_posy - scra_cntcd_y;
					py *= py;
					pw = scra_cntcd_r * scra_cntcd_r;		//円の半径を２乗して
					if((px + py) < pw) {					//マウス位置との距離が半径以内なら座標値内
						flg_sel_scr_arc = true;
					}
				}
			}

			//再生操作メニュー
			flg_anypmark = false;
			// Hovering the play area lights its title and records it in str_sel_sp_bgm_menu_PV,
			// the last-touched side menu that Left and Right consult later.
			flg_sp_bgm_play_menu_title_fi = false;
			flg_sel_sp_bgm_play_menu = false;
			if(CheckCursorInsideRange(int_mouse_posx, int_mouse_posy,
				pmark_posx, pmark_posy, pmark_w, pmark_h, DX.dbl_zoom)) {
				str_sel_sp_bgm_menu = STR_SP_BGM_MENU[0];
				str_sel_sp_bgm_menu_PV = str_sel_sp_bgm_menu;
				flg_sel_sp_bgm_play_menu = true;
				flg_sp_bgm_play_menu_title_fi = true;
			}
			// There are three cases per button. When nothing is playing (int_play_sp_bgm == -1),
			// every button is unlit. While the area is hovered, the hovered button is lit and
			// becomes the pending choice, with SE90 played only when that choice changes; any
			// other button stays lit only if it is the current mode. Otherwise exactly the current
			// mode's button is lit.
			for(j = 0; j < arycur_posx.Length; j++) {
				if(int_play_sp_bgm == -1) {
					flg_sp_bgm_play_menu_fi[j] = false;
				} else if(flg_sel_sp_bgm_play_menu) {
					if(CheckCursorInsideRange(int_mouse_posx, int_mouse_posy,
						aryn_posx[j], aryn_posy, aryn_w[j], aryn_h, DX.dbl_zoom)) {
						if(str_sel_sp_bgm_play_menu != STR_SP_BGM_PLAY_MENU[j]) PlaySound(1, GetFileElementNum(str_use_se, "SE90"));
						str_sel_sp_bgm_play_menu = STR_SP_BGM_PLAY_MENU[j];
						flg_sp_bgm_play_menu_fi[j] = true;
						flg_anypmark = true;
					} else if(str_sp_bgm_play_menu != STR_SP_BGM_PLAY_MENU[j]) {
						flg_sp_bgm_play_menu_fi[j] = false;
					}
				} else {
					if(str_sp_bgm_play_menu == STR_SP_BGM_PLAY_MENU[j]) {
						flg_sp_bgm_play_menu_fi[j] = true;
					} else {
						flg_sp_bgm_play_menu_fi[j] = false;
					}
				}
			}
			// With no hovered button the pending play choice becomes empty, and the click and
			// Enter branches test for that.
			if(!flg_anypmark) str_sel_sp_bgm_play_menu = "";

			//音量操作メニュー
			flg_anypmark = false;
			flg_sp_bgm_vol_title_fi = false;
			InitializeArrayFlg(flg_sp_bgm_vol_fi, false, -1);
			// The first hovered mark wins because of the break. int_sel_sp_bgm_vol takes that
			// mark's INT_SP_BGM_VOL value, and SE90 plays only when it changes.
			for(j = 0; j < aryvolc_posx.Length; j++) {
				if(CheckCursorInsideRange(int_mouse_posx, int_mouse_posy,
					volmn_posx[j], volmn_posy, volmn_w[j], volmn_h[j], DX.dbl_zoom)) {
					str_sel_sp_bgm_menu = STR_SP_BGM_MENU[1];
					str_sel_sp_bgm_menu_PV = str_sel_sp_bgm_menu;
					flg_sp_bgm_vol_title_fi = true;
					if(int_sel_sp_bgm_vol != INT_SP_BGM_VOL[j]) PlaySound(1, GetFileElementNum(str_use_se, "SE90"));
					int_sel_sp_bgm_vol = INT_SP_BGM_VOL[j];
					flg_sp_bgm_vol_fi[j] = true;
					flg_anypmark = true;
					break;
				}
			}
			// When the cursor has just left the marks (a value was still set), every mark's alpha
			// except the one at int_set_vol_bgm is reset to INT_TEXT_CLEAR. The hover value then
			// returns to -1.
			if(!flg_anypmark) {
				if(int_sel_sp_bgm_vol != -1) {
					for(j = 0; j < int_sp_bgm_vol_alpha.Length; j++) {
						if(j == int_set_vol_bgm) continue;
						else int_sp_bgm_vol_alpha[j] = INT_TEXT_CLEAR;
					}
				}
				int_sel_sp_bgm_vol = -1;
			}

			//BGM選択メニュー
			flg_anypmark = false;
			// Row hover is frozen while flg_mov_scr_bar is set, so rows are not re-picked during a
			// scroll. Row boxes are shifted by int_scr_draw_st_y. int_sel_sp_bgm_row keeps the
			// last hovered row after int_sel_sp_bgm returns to -1, so Left and Right can return to
			// it.
			if(!flg_mov_scr_bar) {
				InitializeArrayFlg(flg_sp_bgm_sel_fi, false, -1);
				if(flg_scr_frame_fi) {
					for(j = 0; j < namn_posy.Length; j++) {
						i = int_scr_draw_st_y + namn_posy[j];
						if(CheckCursorInsideRange(int_mouse_posx, int_mouse_posy,
							namn_posx, i, namn_w, namn_h, DX.dbl_zoom)) {
							str_sel_sp_bgm_menu = STR_SP_BGM_MENU[2];
							if(int_sel_sp_bgm != j) PlaySound(1, GetFileElementNum(str_use_se, "SE90"));
							int_sel_sp_bgm = j;
							int_sel_sp_bgm_row = j;
							flg_sp_bgm_sel_fi[j] = true;
							flg_anypmark = true;
							break;
						}
					}
				}
				if(!flg_anypmark) int_sel_sp_bgm = -1;
			}

			//戻るに移動メニュー
			if(CheckCursorInsideRange(int_mouse_posx, int_mouse_posy,
				canceln_posx, canceln_posy, canceln_w, canceln_h, DX.dbl_zoom)) {
				// SE90 plays only on the call where the Back button first becomes hovered.
				if(!flg_sel_cancel) PlaySound(1, GetFileElementNum(str_use_se, "SE90"));
				flg_sel_cancel = true;
				flg_sp_bgm_back_fi = true;
			} else {
				flg_sel_cancel = false;
				flg_sp_bgm_back_fi = false;
			}

			//スクロールバードラッグ中はバーの横位置を固定して目盛り位置移動
			if(flg_drag_scr_bar) {
				// Once a drag has started, each call updates the list through ScrollPos_BAR before
				// this call's click handling runs.
				flg_mov_scr_bar = true;
				ScrollPos_BAR(INT_SCR_BGM_ST_Y_MAX);
			}

			//左クリック
			if(flg_click[(int)en_MOUSE_STATE.LEFT]) {
				// The bar and the arc set flg_clickkeep[(int)en_MOUSE_STATE.LEFT] first, which blocks the later branches
				// of the same click because they require it to be false. The track, play, volume,
				// arrow and Back branches form an else-if chain, so at most one of them runs.
				if(flg_sel_scr_bar) {
					flg_clickkeep[(int)en_MOUSE_STATE.LEFT] = true;
					flg_drag_scr_bar = true;
				}
				if(flg_sel_scr_arc && !flg_sel_scr_arrow_up && !flg_sel_scr_arrow_down) {
					flg_clickkeep[(int)en_MOUSE_STATE.LEFT] = true;
					flg_mov_scr_bar = true;
					ScrollPos_BAR(INT_SCR_BGM_ST_Y_MAX);
				}
				if(int_sel_sp_bgm >= 0 && !flg_clickkeep[(int)en_MOUSE_STATE.LEFT]) {
					flg_clickkeep[(int)en_MOUSE_STATE.LEFT] = true;
					// Only unlocked tracks play; clicking a locked row consumes the click with no
					// sound.
					if(flg_sp_use_bgm[int_sel_sp_bgm]) {
						PlaySound(1, GetFileElementNum(str_use_se, "SE91"));
						// The mode becomes "stop" if int_play_sp_bgm is -1 at this point and
						// "play" otherwise.
						if(int_play_sp_bgm == -1) str_sp_bgm_play_menu = "stop";
						else str_sp_bgm_play_menu = "play";
						// The selected track is loaded with GetUseSound and given the volume from
						// ChangeVolumeBGM_SP(0) only when it differs from int_play_sp_bgm. It is
						// always rewound to 0 and played. Every other non-null track is stopped
						// and disposed.
						for(j = 0; j < flg_sp_use_bgm.Length; j++) {
							if(j == int_sel_sp_bgm) {
								if(j != int_play_sp_bgm) {
									GetUseSound("bgm", int_sel_sp_bgm);
									if(!DX.bgm[int_sel_sp_bgm].Disposed) DX.bgm[int_sel_sp_bgm].Volume = ChangeVolumeBGM_SP(0);
								}
								DX.bgm[int_sel_sp_bgm].CurrentPosition = 0;
								PlaySound(0, int_sel_sp_bgm);
							} else {
								if(DX.bgm[j] != null) {
									StopSound(0, j);
									DX.bgm[j].Dispose();
								}
							}
						}
						// The started track is recorded in int_sel_sp_bgm_keep, and
						// flg_sp_bgm_play_bgm_fi is cleared.
						int_sel_sp_bgm_keep = int_sel_sp_bgm;
						flg_sp_bgm_play_bgm_fi = false;
					}
				} else if(str_sel_sp_bgm_play_menu != "" && !flg_clickkeep[(int)en_MOUSE_STATE.LEFT]) {
					flg_clickkeep[(int)en_MOUSE_STATE.LEFT] = true;
					PlaySound(1, GetFileElementNum(str_use_se, "SE91"));
					str_sp_bgm_play_menu = str_sel_sp_bgm_play_menu;
					// Button 0 stops every other loaded track, then plays int_play_sp_bgm. Button
					// 1 pauses the current track and stops the rest. Button 2 calls StopSound on
					// every index, including null entries.
					if(str_sel_sp_bgm_play_menu == STR_SP_BGM_PLAY_MENU[0]) {
						for(j = 0; j < flg_sp_use_bgm.Length; j++) {
							if(DX.bgm[j] != null) {
								if(j != int_play_sp_bgm) StopSound(0, j);
							}
						}
						PlaySound(0, int_play_sp_bgm);
					} else if(str_sel_sp_bgm_play_menu == STR_SP_BGM_PLAY_MENU[1]) {
						for(j = 0; j < flg_sp_use_bgm.Length; j++) {
							if(DX.bgm[j] != null) {
								if(j == int_play_sp_bgm) PauseSound(0, j);
								else StopSound(0, j);
							}
						}
					} else if(str_sel_sp_bgm_play_menu == STR_SP_BGM_PLAY_MENU[2]) {
						for(j = 0; j < flg_sp_use_bgm.Length; j++) {
							StopSound(0, j);
						}
					}
				} else if(int_sel_sp_bgm_vol >= 0 && !flg_clickkeep[(int)en_MOUSE_STATE.LEFT]) {
					flg_clickkeep[(int)en_MOUSE_STATE.LEFT] = true;
					// The previous volume is kept in int_set_vol_bgm_keep before the hovered value
					// is applied through SetMaxVolumeBGM.
					int_set_vol_bgm_keep = int_sp_bgm_vol;
					int_sp_bgm_vol = int_sel_sp_bgm_vol;
					SetMaxVolumeBGM(int_sp_bgm_vol);
					// SE88 is played on channel 2 only when the mode is not "play".
					if(str_sp_bgm_play_menu != "play") PlaySound(2, GetFileElementNum(str_use_se, "SE88"));
				} else if(flg_sel_scr_arrow_up && !flg_clickkeep[(int)en_MOUSE_STATE.LEFT]) {
					flg_clickkeep[(int)en_MOUSE_STATE.LEFT] = true;
					flg_mov_scr_bar = true;
					// Clicking an arrow scrolls one page through ScrollOnePage_BGM; true means up.
					ScrollOnePage_BGM(true);
				} else if(flg_sel_scr_arrow_down && !flg_clickkeep[(int)en_MOUSE_STATE.LEFT]) {
					flg_clickkeep[(int)en_MOUSE_STATE.LEFT] = true;
					flg_mov_scr_bar = true;
					ScrollOnePage_BGM(false);
				} else if(flg_sel_cancel && !flg_clickkeep[(int)en_MOUSE_STATE.LEFT]) {
					PlaySound(1, GetFileElementNum(str_use_se, "SE91"));
					// The Back click, Enter on Back, right click and the exit key all set
					// int_state to 459 after SE91.
					int_state = 459;
				}
			//Enterキー
			} else if(flg_keys[(int)en_KEY_STATE.ENTER] && !flg_keyskeep[(int)en_KEY_STATE.ENTER]) {
				// Enter repeats the left-click actions for tracks, play buttons, volume and Back,
				// but has no scroll-widget cases and is guarded by flg_keyskeep[(int)en_KEY_STATE.ENTER] instead of
				// flg_clickkeep[(int)en_MOUSE_STATE.LEFT].
				flg_keyskeep[(int)en_KEY_STATE.ENTER] = true;
				if(int_sel_sp_bgm >= 0) {
					if(flg_sp_use_bgm[int_sel_sp_bgm]) {
						PlaySound(1, GetFileElementNum(str_use_se, "SE91"));
						if(int_play_sp_bgm == -1) str_sp_bgm_play_menu = "stop";
						else str_sp_bgm_play_menu = "play";
						for(j = 0; j < flg_sp_use_bgm.Length; j++) {
							if(j == int_sel_sp_bgm) {
								if(j != int_play_sp_bgm) {
									GetUseSound("bgm", int_sel_sp_bgm);
									if(!DX.bgm[int_sel_sp_bgm].Disposed) DX.bgm[int_sel_sp_bgm].Volume = ChangeVolumeBGM_SP(0);
								}
								DX.bgm[int_sel_sp_bgm].CurrentPosition = 0;
								PlaySound(0, int_sel_sp_bgm);
							} else {
								if(DX.bgm[j] != null) {
									StopSound(0, j);
									DX.bgm[j].Dispose();
								}
							}
						}
						int_sel_sp_bgm_keep = int_sel_sp_bgm;
						flg_sp_bgm_play_bgm_fi = false;
					}
				} else if(str_sel_sp_bgm_play_menu != "") {
					PlaySound(1, GetFileElementNum(str_use_se, "SE91"));
					str_sp_bgm_play_menu = str_sel_sp_bgm_play_menu;
					if(str_sel_sp_bgm_play_menu == STR_SP_BGM_PLAY_MENU[0]) {
						for(j = 0; j < flg_sp_use_bgm.Length; j++) {
							if(DX.bgm[j] != null) {
								if(j != int_play_sp_bgm) StopSound(0, j);
							}
						}
						PlaySound(0, int_play_sp_bgm);
					} else if(str_sel_sp_bgm_play_menu == STR_SP_BGM_PLAY_MENU[1]) {
						for(j = 0; j < flg_sp_use_bgm.Length; j++) {
							if(DX.bgm[j] != null) {
								if(j == int_play_sp_bgm) PauseSound(0, j);
								else StopSound(0, j);
							}
						}
					} else if(str_sel_sp_bgm_play_menu == STR_SP_BGM_PLAY_MENU[2]) {
						for(j = 0; j < flg_sp_use_bgm.Length; j++) {
							StopSound(0, j);
						}
					}
				} else if(int_sel_sp_bgm_vol >= 0) {
					int_set_vol_bgm_keep = int_sp_bgm_vol;
					int_sp_bgm_vol = int_sel_sp_bgm_vol;
					SetMaxVolumeBGM(int_sp_bgm_vol);
					if(str_sp_bgm_play_menu != "play") PlaySound(2, GetFileElementNum(str_use_se, "SE88"));
				} else if(flg_sel_cancel) {
					PlaySound(1, GetFileElementNum(str_use_se, "SE91"));
					int_state = 459;
				}
			//右クリック
			} else if(flg_click[(int)en_MOUSE_STATE.RIGHT] && !flg_clickkeep[(int)en_MOUSE_STATE.RIGHT]) {
				// Right click works from anywhere on the screen, whatever is hovered.
				flg_clickkeep[(int)en_MOUSE_STATE.RIGHT] = true;
				PlaySound(1, GetFileElementNum(str_use_se, "SE91"));
				int_state = 459;
			//shiftキー
			} else if(flg_keys[16] && !flg_keyskeep[16]) {
				flg_keyskeep[16] = true;
				PlaySound(1, GetFileElementNum(str_use_se, "SE91"));
				int_state = 459;
			}

			//マウスホイール
			if(flg_wheel[0]) {			//前(上)方向
				// This chain is separate from the click chain, so a wheel step or page key can be
				// handled in the same call as a click. The wheel flag is consumed here and its
				// counter incremented. Forward scrolls by the negated rate.
				flg_wheel[0] = false;
				int_wheel_cnt[0]++;
				flg_mov_scr_bar = true;
				flg_wheel_scr_bar = true;
				ScrollRate(int_scr_draw_pos_rate_change * -1, INT_SCR_BGM_ST_Y_MAX);
			} else if(flg_wheel[1]) {	//後(下)方向
				flg_wheel[1] = false;
				int_wheel_cnt[1]++;
				flg_mov_scr_bar = true;
				flg_wheel_scr_bar = true;
				ScrollRate(int_scr_draw_pos_rate_change, INT_SCR_BGM_ST_Y_MAX);
			//キーボード操作
			//ページスクロール
			} else if(flg_keys[(int)en_KEY_STATE.PGUP] && !flg_keyskeep[(int)en_KEY_STATE.PGUP]) {
				// Page keys set the same scroll flags as the wheel and move one page.
				flg_keyskeep[(int)en_KEY_STATE.PGUP] = true;
				flg_mov_scr_bar = true;
				flg_wheel_scr_bar = true;
				ScrollOnePage_BGM(true);
			} else if(flg_keys[(int)en_KEY_STATE.PGDN] && !flg_keyskeep[(int)en_KEY_STATE.PGDN]) {
				flg_keyskeep[(int)en_KEY_STATE.PGDN] = true;
				flg_mov_scr_bar = true;
				flg_wheel_scr_bar = true;
				ScrollOnePage_BGM(false);
			//上(↑)
			} else if(flg_keys[(int)en_KEY_STATE.UP]) {
				// Holding Up while the track list is the active menu auto-repeats. The counter
				// grows by one per call, and flg_keyskeep[(int)en_KEY_STATE.UP] is cleared at counts 25, 40, 53, 64,
				// 73 and 80, then at every multiple of 5 after 80. That gives gaps of 15, 13, 11,
				// 9 and 7, then 5. Any other state resets the counter.
				if(flg_keyskeep[(int)en_KEY_STATE.UP] && str_sel_sp_bgm_menu == STR_SP_BGM_MENU[2]) {
					int_scr_input_keep_cnt++;
					if(int_scr_input_keep_cnt == 25 || int_scr_input_keep_cnt == 40 || int_scr_input_keep_cnt == 53 ||
					   int_scr_input_keep_cnt == 64 || int_scr_input_keep_cnt == 73 ||
					   int_scr_input_keep_cnt == 80 || (int_scr_input_keep_cnt > 80 && int_scr_input_keep_cnt%5 == 0)) {
						flg_keyskeep[(int)en_KEY_STATE.UP] = false;
					}
				} else int_scr_input_keep_cnt = 0;
				if(!flg_keyskeep[(int)en_KEY_STATE.UP]) {
					flg_keyskeep[(int)en_KEY_STATE.UP] = true;
					i = int_mouse_posx;
					j = int_mouse_posy;
					//再生操作メニューにカーソルがある
					if(flg_sel_sp_bgm_play_menu == true) {
						i = cancelc_posx;
						j = cancelc_posy;
					//音量操作メニューにカーソルがある
					} else if(int_sel_sp_bgm_vol >= 0) {
						// No break: the last matching entry wins, and -1 means no play button
						// matches the current mode.
						k = -1;
						for(l = 0; l < STR_SP_BGM_PLAY_MENU.Length; l++) {
							if(STR_SP_BGM_PLAY_MENU[l] == str_sp_bgm_play_menu) k = l;
						}
						if(k >= 0) {
							i = arycur_posx[k];
							j = arycur_posy;
						} else {
							i = cancelc_posx;
							j = cancelc_posy;
						}
					//BGM選択メニューにカーソルがある
					} else if(int_sel_sp_bgm >= 0) {	//実質１行だけ移動可
						k = -1;
						// Searches upward for the nearest unlocked track, skipping locked rows.
						for(l = int_sel_sp_bgm - 1; l >= 0; l--) {
							if(flg_sp_use_bgm[l]) {
								k = l;
								break;
							}
						}
						// With no unlocked track above, the selection is cleared and the cursor
						// goes to Back.
						if(k == -1) {							//もう移動先ない
							flg_sp_bgm_sel_fi[int_sel_sp_bgm] = false;
							int_sel_sp_bgm = k;
							i = cancelc_posx;
							j = cancelc_posy;
						} else {
							if(int_sel_sp_bgm != k) PlaySound(1, GetFileElementNum(str_use_se, "SE90"));
							flg_sp_bgm_sel_fi[int_sel_sp_bgm] = false;
							int_sel_sp_bgm = k;
							int_sel_sp_bgm_row = k;
							flg_sp_bgm_sel_fi[k] = true;
							i = namc_posx;
							// The row's screen y is its layout y plus int_scr_draw_st_move_y. If
							// it falls outside ROW_MIN_Y..ROW_MAX_Y, the cursor is placed on the
							// nearer limit and ScrollPos_DRAW receives m = limit − layout y.
							// Example: namc_posy[k] 300, ROW_MAX_Y 250 and a shifted y above 250
							// give j = 250 and m = 250 − 300 = −50.
							j = namc_posy[k] + int_scr_draw_st_move_y;
							if(j < INT_SCR_BGM_ROW_MIN_Y || j > INT_SCR_BGM_ROW_MAX_Y){
								flg_mov_scr_bar = true;
								l = 0;
								if(j < INT_SCR_BGM_ROW_MIN_Y){
									l = INT_SCR_BGM_ROW_MIN_Y;
								} else {
									l = INT_SCR_BGM_ROW_MAX_Y;
								}
								j = l;
								m = namc_posy[k] - l;
								m *= -1;
								ScrollPos_DRAW(INT_SCR_BGM_ST_Y_MAX, m);
							}
						}
					//戻るに移動メニューにカーソルがある
					} else if(flg_sel_cancel) {
						// From Back, str_sel_sp_bgm_menu decides the target. If the track list was
						// the last menu set, Up goes to the last unlocked track. Otherwise it goes
						// to the volume mark at int_sp_bgm_vol.
						if(str_sel_sp_bgm_menu == STR_SP_BGM_MENU[2]) {
							k = -1;
							for(l = flg_sp_use_bgm.Length - 1; l >= 0; l--) {
								if(flg_sp_use_bgm[l]) {
									k = l;
									break;
								}
							}
							if(int_sel_sp_bgm != k) PlaySound(1, GetFileElementNum(str_use_se, "SE90"));
							int_sel_sp_bgm = k;
							int_sel_sp_bgm_row = k;
							flg_sp_bgm_sel_fi[k] = true;
							i = namc_posx;
							j = namc_posy[k] + int_scr_draw_st_move_y;
							if(j < INT_SCR_BGM_ROW_MIN_Y || j > INT_SCR_BGM_ROW_MAX_Y){
								flg_mov_scr_bar = true;
								l = 0;
								if(j < INT_SCR_BGM_ROW_MIN_Y){
									l = INT_SCR_BGM_ROW_MIN_Y;
								} else {
									l = INT_SCR_BGM_ROW_MAX_Y;
								}
								j = l;
								m = namc_posy[k] - l;
								m *= -1;
								ScrollPos_DRAW(INT_SCR_BGM_ST_Y_MAX, m);
							}
						} else {
							i = aryvolc_posx[int_sp_bgm_vol];
							j = aryvolc_posy;
						}
					} else {
						i = cancelc_posx;
						j = cancelc_posy;
					}
					MoveMouseCursor(i, j, DX.dbl_zoom);
				}
			//下(↓)
			} else if(flg_keys[(int)en_KEY_STATE.DOWN]) {
				// Down auto-repeats in the track list with the same schedule as Up.
				if(flg_keyskeep[(int)en_KEY_STATE.DOWN] && str_sel_sp_bgm_menu == STR_SP_BGM_MENU[2]) {
					int_scr_input_keep_cnt++;
					if(int_scr_input_keep_cnt == 25 || int_scr_input_keep_cnt == 40 || int_scr_input_keep_cnt == 53 ||
					   int_scr_input_keep_cnt == 64 || int_scr_input_keep_cnt == 73 ||
					   int_scr_input_keep_cnt == 80 || (int_scr_input_keep_cnt > 80 && int_scr_input_keep_cnt%5 == 0)) {
						flg_keyskeep[(int)en_KEY_STATE.DOWN] = false;
					}
				} else int_scr_input_keep_cnt = 0;
				if(!flg_keyskeep[(int)en_KEY_STATE.DOWN]) {
					flg_keyskeep[(int)en_KEY_STATE.DOWN] = true;
					i = int_mouse_posx;
					j = int_mouse_posy;
					//再生操作メニューにカーソルがある
					if(flg_sel_sp_bgm_play_menu == true) {
						i = aryvolc_posx[int_sp_bgm_vol];
						j = aryvolc_posy;
					//音量操作メニューにカーソルがある
					} else if(int_sel_sp_bgm_vol >= 0) {
						i = cancelc_posx;
						j = cancelc_posy;
					//BGM選択メニューにカーソルがある
					} else if(int_sel_sp_bgm >= 0) {	//実質１行だけ移動可
						k = -1;
						for(l = int_sel_sp_bgm + 1; l < flg_sp_use_bgm.Length; l++) {
							if(flg_sp_use_bgm[l]) {
								k = l;
								break;
							}
						}
						if(k == -1) {							//もう移動先ない
							flg_sp_bgm_sel_fi[int_sel_sp_bgm] = false;
							int_sel_sp_bgm = k;
							i = cancelc_posx;
							j = cancelc_posy;
						} else {
							if(int_sel_sp_bgm != k) PlaySound(1, GetFileElementNum(str_use_se, "SE90"));
							flg_sp_bgm_sel_fi[int_sel_sp_bgm] = false;
							int_sel_sp_bgm = k;
							int_sel_sp_bgm_row = k;
							flg_sp_bgm_sel_fi[k] = true;
							i = namc_posx;
							j = namc_posy[k] + int_scr_draw_st_move_y;
							if(j < INT_SCR_BGM_ROW_MIN_Y || j > INT_SCR_BGM_ROW_MAX_Y){
								flg_mov_scr_bar = true;
								l = 0;
								if(j < INT_SCR_BGM_ROW_MIN_Y){
									l = INT_SCR_BGM_ROW_MIN_Y;
								} else {
									l = INT_SCR_BGM_ROW_MAX_Y;
								}
								j = l;
								m = namc_posy[k] - l;
								m *= -1;
								ScrollPos_DRAW(INT_SCR_BGM_ST_Y_MAX, m);
							}
						}
					//戻るに移動メニューにカーソルがある
					} else if(flg_sel_cancel) {
						if(str_sel_sp_bgm_menu == STR_SP_BGM_MENU[2]) {
							k = -1;
							for(l = 0; l < flg_sp_use_bgm.Length; l++) {
								if(flg_sp_use_bgm[l]) {
									k = l;
									break;
								}
							}
							if(int_sel_sp_bgm != k) PlaySound(1, GetFileElementNum(str_use_se, "SE90"));
							int_sel_sp_bgm = k;
							int_sel_sp_bgm_row = k;
							flg_sp_bgm_sel_fi[k] = true;
							i = namc_posx;
							j = namc_posy[k] + int_scr_draw_st_move_y;
							if(j < INT_SCR_BGM_ROW_MIN_Y || j > INT_SCR_BGM_ROW_MAX_Y){
								flg_mov_scr_bar = true;
								l = 0;
								if(j < INT_SCR_BGM_ROW_MIN_Y){
									l = INT_SCR_BGM_ROW_MIN_Y;
								} else {
									l = INT_SCR_BGM_ROW_MAX_Y;
								}
								j = l;
								m = namc_posy[k] - l;
								m *= -1;
								ScrollPos_DRAW(INT_SCR_BGM_ST_Y_MAX, m);
							}
						} else {
							k = -1;
							for(l = 0; l < STR_SP_BGM_PLAY_MENU.Length; l++) {
								if(STR_SP_BGM_PLAY_MENU[l] == str_sp_bgm_play_menu) k = l;
							}
							if(k >= 0) {
								i = arycur_posx[k];
								j = arycur_posy;
							} else {
								i = aryvolc_posx[int_set_vol_bgm];
								j = aryvolc_posy;
							}
						}
					} else {
						i = cancelc_posx;
						j = cancelc_posy;
					}
					MoveMouseCursor(i, j, DX.dbl_zoom);
				}
			//左(←)
			} else if(flg_keys[(int)en_KEY_STATE.LEFT] && !flg_keyskeep[(int)en_KEY_STATE.LEFT]) {
				// Left and Right have no repeat counter, so each press moves the cursor once.
				flg_keyskeep[(int)en_KEY_STATE.LEFT] = true;
				i = int_mouse_posx;
				j = int_mouse_posy;
				//再生操作メニューにカーソルがある
				if(flg_sel_sp_bgm_play_menu == true) {
					k = -1;
					for(l = 0; l < STR_SP_BGM_PLAY_MENU.Length; l++) {
						if(STR_SP_BGM_PLAY_MENU[l] == str_sel_sp_bgm_play_menu) k = l;
					}
					// Steps one button left. Example: from button 1, k becomes 0 and the target is
					// button 0. From button 0, or when no button matches, k goes below 0 and the
					// target is Back.
					k--;
					if(k >= 0) {
						i = arycur_posx[k];
						j = arycur_posy;
					} else {
						i = cancelc_posx;
						j = cancelc_posy;
					}
				//音量操作メニューにカーソルがある
				} else if(int_sel_sp_bgm_vol >= 0) {
					// The volume steps down one mark; moving left from mark 0 leads to Back.
					k = int_sel_sp_bgm_vol;
					k--;
					if(k >= 0) {
						i = aryvolc_posx[k];
						j = aryvolc_posy;
					} else {
						i = cancelc_posx;
						j = cancelc_posy;
					}
				//BGM選択メニューにカーソルがある
				} else if(int_sel_sp_bgm >= 0) {
					// From a track, Left goes to the rightmost control of whichever side menu was
					// touched last, per str_sel_sp_bgm_menu_PV.
					if(str_sel_sp_bgm_menu_PV == STR_SP_BGM_MENU[0]) {
						i = arycur_posx[arycur_posx.Length - 1];
						j = arycur_posy;
					} else {
						i = aryvolc_posx[aryvolc_posx.Length - 1];
						j = aryvolc_posy;
					}
				//戻るに移動メニューにカーソルがある
				} else if(flg_sel_cancel) {
					// From Back, Left returns to the remembered row if there is one, otherwise to
					// the first unlocked track. Both are placed with int_scr_draw_st_y and the
					// same clamp-and-scroll step.
					if(int_sel_sp_bgm_row >= 0) {
						i = namc_posx;
						j = namc_posy[int_sel_sp_bgm_row] + int_scr_draw_st_y;
						if(j < INT_SCR_BGM_ROW_MIN_Y || j > INT_SCR_BGM_ROW_MAX_Y){
							flg_mov_scr_bar = true;
							l = 0;
							if(j < INT_SCR_BGM_ROW_MIN_Y){
								l = INT_SCR_BGM_ROW_MIN_Y;
							} else {
								l = INT_SCR_BGM_ROW_MAX_Y;
							}
							j = l;
							m = namc_posy[int_sel_sp_bgm_row] - l;
							m *= -1;
							ScrollPos_DRAW(INT_SCR_BGM_ST_Y_MAX, m);
						}
					} else {
						k = -1;
						for(l = 0; l < flg_sp_use_bgm.Length; l++) {
							if(flg_sp_use_bgm[l]) {
								k = l;
								break;
							}
						}
						if(int_sel_sp_bgm != k) PlaySound(1, GetFileElementNum(str_use_se, "SE90"));
						int_sel_sp_bgm = k;
						int_sel_sp_bgm_row = k;
						flg_sp_bgm_sel_fi[k] = true;
						i = namc_posx;
						j = namc_posy[k] + int_scr_draw_st_y;
						if(j < INT_SCR_BGM_ROW_MIN_Y || j > INT_SCR_BGM_ROW_MAX_Y){
							flg_mov_scr_bar = true;
							l = 0;
							if(j < INT_SCR_BGM_ROW_MIN_Y){
								l = INT_SCR_BGM_ROW_MIN_Y;
							} else {
								l = INT_SCR_BGM_ROW_MAX_Y;
							}
							j = l;
							m = namc_posy[k] - l;
							m *= -1;
							ScrollPos_DRAW(INT_SCR_BGM_ST_Y_MAX, m);
						}
					}
				} else {
					// With nothing hovered, Left aims at the current mode's button or at the mark
					// at int_set_vol_bgm. If no button matches the mode, i and j remain the mouse
					// position and the cursor stays put.
					if(str_sel_sp_bgm_menu_PV == STR_SP_BGM_MENU[0]) {
						k = -1;
						for(l = 0; l < STR_SP_BGM_PLAY_MENU.Length; l++) {
							if(STR_SP_BGM_PLAY_MENU[l] == str_sp_bgm_play_menu) k = l;
						}
						if(k >= 0) {
							i = arycur_posx[k];
							j = arycur_posy;
						}
					} else {
						i = aryvolc_posx[int_set_vol_bgm];
						j = aryvolc_posy;
					}
				}
				MoveMouseCursor(i, j, DX.dbl_zoom);
			//右(→)
			} else if(flg_keys[(int)en_KEY_STATE.RIGHT] && !flg_keyskeep[(int)en_KEY_STATE.RIGHT]) {
				flg_keyskeep[(int)en_KEY_STATE.RIGHT] = true;
				i = int_mouse_posx;
				j = int_mouse_posy;
				//再生操作メニューにカーソルがある
				if(flg_sel_sp_bgm_play_menu == true) {
					k = -1;
					for(l = 0; l < STR_SP_BGM_PLAY_MENU.Length; l++) {
						if(STR_SP_BGM_PLAY_MENU[l] == str_sel_sp_bgm_play_menu) k = l;
					}
					k++;
					// Past the last play button, Right continues to the remembered row, or to the
					// first unlocked track.
					if(k < STR_SP_BGM_PLAY_MENU.Length) {
						i = arycur_posx[k];
						j = arycur_posy;
					} else {
						if(int_sel_sp_bgm_row >= 0) {
							i = namc_posx;
							j = namc_posy[int_sel_sp_bgm_row] + int_scr_draw_st_y;
							if(j < INT_SCR_BGM_ROW_MIN_Y || j > INT_SCR_BGM_ROW_MAX_Y){
								flg_mov_scr_bar = true;
								l = 0;
								if(j < INT_SCR_BGM_ROW_MIN_Y){
									l = INT_SCR_BGM_ROW_MIN_Y;
								} else {
									l = INT_SCR_BGM_ROW_MAX_Y;
								}
								j = l;
								m = namc_posy[int_sel_sp_bgm_row] - l;
								m *= -1;
								ScrollPos_DRAW(INT_SCR_BGM_ST_Y_MAX, m);
							}
						} else {
							k = -1;
							for(l = 0; l < flg_sp_use_bgm.Length; l++) {
								if(flg_sp_use_bgm[l]) {
									k = l;
									break;
								}
							}
							if(int_sel_sp_bgm != k) PlaySound(1, GetFileElementNum(str_use_se, "SE90"));
							int_sel_sp_bgm = k;
							int_sel_sp_bgm_row = k;
							flg_sp_bgm_sel_fi[k] = true;
							i = namc_posx;
							j = namc_posy[k] + int_scr_draw_st_y;
							if(j < INT_SCR_BGM_ROW_MIN_Y || j > INT_SCR_BGM_ROW_MAX_Y){
								flg_mov_scr_bar = true;
								l = 0;
								if(j < INT_SCR_BGM_ROW_MIN_Y){
									l = INT_SCR_BGM_ROW_MIN_Y;
								} else {
									l = INT_SCR_BGM_ROW_MAX_Y;
								}
								j = l;
								m = namc_posy[k] - l;
								m *= -1;
								ScrollPos_DRAW(INT_SCR_BGM_ST_Y_MAX, m);
							}
						}
					}
				//音量操作メニューにカーソルがある
				} else if(int_sel_sp_bgm_vol >= 0) {
					k = int_sel_sp_bgm_vol;
					k++;
					// INT_SP_BGM_VOL_MAX is the highest index Right can reach among the marks;
					// beyond it the cursor goes to the track list.
					if(k <= INT_SP_BGM_VOL_MAX) {
						i = aryvolc_posx[k];
						j = aryvolc_posy;
					} else {
						if(int_sel_sp_bgm_row >= 0) {
							i = namc_posx;
							j = namc_posy[int_sel_sp_bgm_row] + int_scr_draw_st_y;
							if(j < INT_SCR_BGM_ROW_MIN_Y || j > INT_SCR_BGM_ROW_MAX_Y){
								flg_mov_scr_bar = true;
								l = 0;
								if(j < INT_SCR_BGM_ROW_MIN_Y){
									l = INT_SCR_BGM_ROW_MIN_Y;
								} else {
									l = INT_SCR_BGM_ROW_MAX_Y;
								}
								j = l;
								m = namc_posy[int_sel_sp_bgm_row] - l;
								m *= -1;
								ScrollPos_DRAW(INT_SCR_BGM_ST_Y_MAX, m);
							}
						} else {
							k = -1;
							for(l = 0; l < flg_sp_use_bgm.Length; l++) {
								if(flg_sp_use_bgm[l]) {
									k = l;
									break;
								}
							}
							int_sel_sp_bgm = k;
							int_sel_sp_bgm_row = k;
							flg_sp_bgm_sel_fi[k] = true;
							i = namc_posx;
							j = namc_posy[k] + int_scr_draw_st_y;
							if(j < INT_SCR_BGM_ROW_MIN_Y || j > INT_SCR_BGM_ROW_MAX_Y){
								flg_mov_scr_bar = true;
								l = 0;
								if(j < INT_SCR_BGM_ROW_MIN_Y){
									l = INT_SCR_BGM_ROW_MIN_Y;
								} else {
									l = INT_SCR_BGM_ROW_MAX_Y;
								}
								j = l;
								m = namc_posy[k] - l;
								m *= -1;
								ScrollPos_DRAW(INT_SCR_BGM_ST_Y_MAX, m);
							}
						}
					}
				//BGM選択メニューにカーソルがある
				} else if(int_sel_sp_bgm >= 0) {
					// From a track, Right always goes to Back.
					i = cancelc_posx;
					j = cancelc_posy;
				//戻るに移動メニューにカーソルがある
				} else if(flg_sel_cancel) {
					// From Back, Right goes to the first control of the last-touched side menu.
					// For the play menu this happens only if the current mode matches a button;
					// otherwise the cursor stays.
					if(str_sel_sp_bgm_menu_PV == STR_SP_BGM_MENU[0]) {
						k = -1;
						for(l = 0; l < STR_SP_BGM_PLAY_MENU.Length; l++) {
							if(STR_SP_BGM_PLAY_MENU[l] == str_sp_bgm_play_menu) k = l;
						}
						if(k >= 0) {
							i = arycur_posx[0];
							j = arycur_posy;
						}
					} else {
						i = aryvolc_posx[0];
						j = aryvolc_posy;
					}
				} else {
					i = cancelc_posx;
					j = cancelc_posy;
				}
				// Every Left or Right press ends here; the cursor is set to (i, j) using
				// DX.dbl_zoom.
				MoveMouseCursor(i, j, DX.dbl_zoom);
			}
		}
	}
}
