/*
 * Runs one step of input handling for the play screen. The step is chosen by the shared
 * int_sub_state value and covers opening and closing the in-game menu, hovering and choosing menu
 * entries, polling confirmation dialogs, and driving the paged scroll view. Input arrives through
 * the shared flg_click, flg_keys and flg_wheel arrays. Each press is latched in the matching
 * flg_clickkeep or flg_keyskeep entry so that holding a button acts once. Results leave as state
 * changes, alpha values, the selected entry name in str_sel_play_menu, sound cues, OS cursor moves
 * and scroll requests passed to ScrollRate. Within a state, the else-if chains let only one press
 * act per call, in the order they are listed.
 */
using System;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using System.Drawing;
using System.Windows.Forms;

namespace renvinix {
	public partial class Program {

		/// <summary>
		/// Dispatches on int_sub_state: 1 and 19 switch to each other, 2 is the open menu, 3 to 9
		/// poll a Yes/No dialog, and 20 to 29 belong to the scroll view, where only 21, 22 and 23
		/// act here; any other value does nothing in this method.
		/// </summary>
		private static void InputKeysSub() {//入力処理：キー操作
			// Set when the hover loop or an arrow-key lookup finds its match; while it stays false
			// the fallback path runs instead.
			bool flg_break;
			int int_alpha_rate;

			// Right click and Shift both move state 1 to 19 with the same SE95 cue; setting the
			// keep flag stops the same hold from firing again on the next call.
			if (int_sub_state == 1) {//プレイ画面の操作：メニュー開く
				if (flg_click[(int)en_MOUSE_STATE.RIGHT] & !flg_clickkeep[(int)en_MOUSE_STATE.RIGHT]) {//右クリックで入力
					flg_clickkeep[(int)en_MOUSE_STATE.RIGHT] = true;
					int_sub_state = 19;
					PlaySound(1, GetFileElementNum(str_use_se, "SE95"));
				}//フラグ：右クリック
				else if (flg_keys[(int)DX.MyKey.SHIFT] & !flg_keyskeep[(int)DX.MyKey.SHIFT]) {//シフトキーで閉じる
					flg_keyskeep[(int)DX.MyKey.SHIFT] = true;
					int_sub_state = 19;
					PlaySound(1, GetFileElementNum(str_use_se, "SE95"));
				}//フラグ：シフトキー
			} else if (int_sub_state == 2) {//プレイメニュー：開いている時
				int int_x1, int_y1, int_x2, int_y2;
				// Every menu hit rectangle is scaled by this zoom factor inside
				// CheckCursorInsideRange, so the stored positions are in unzoomed units.
				double dbl_per = DX.dbl_zoom;//拡大率
				int_x1 = (int)(40 * dbl_per);//感覚
				flg_break = false;
				// Alpha step per call: the hovered entry receives +20 and every other entry -20,
				// clamped by the INT_TEXT_CLEAR and 255 bounds passed to ChangeAlpha.
				int_alpha_rate = 20;
				// Index 0 or 1 into the button width and height tables, picked by flg_draw_text
				// (and by flg_auto below), so entry 4's and entry 5's button hit areas match the
				// size used for their current setting.
				int int_set_menu_btn_num = 0;
				if (!flg_draw_text) int_set_menu_btn_num = 1;
				int int_set_menu_btn_num2 = 0;
				if (!flg_auto) int_set_menu_btn_num2 = 1;
				// Tests the entries in index order and stops at the first hit, so where rectangles
				// overlap, the lower index wins.
				for (int i = 0; i < INT_PLAY_MENU_CNT; i++) {//全項目について
					int_x1 = (int)INT_PLAY_MENU_INPUT_POSX[i];
					int_y1 = (int)INT_PLAY_MENU_INPUT_POSY[i];
					int_x2 = (int)INT_PLAY_MENU_INPUT_W[i];
					int_y2 = (int)INT_PLAY_MENU_INPUT_H[i];
					// Entries 4 and 5 have two more hit areas each, their on/off toggle regions
					// and their button, so hovering any of these counts as hovering that entry.
					if (CheckCursorInsideRange(int_mouse_posx, int_mouse_posy, int_x1, int_y1, int_x2, int_y2, dbl_per) | (i == 4 & CheckCursorInsideRange(int_mouse_posx, int_mouse_posy, (int)INT_PLAY_MENU_DISP_INPUT2_ON_POSX, (int)INT_PLAY_MENU_DISP_INPUT2_ON_POSY, (int)INT_PLAY_MENU_DISP_INPUT2_ON_W, (int)INT_PLAY_MENU_DISP_INPUT2_ON_H, (int)INT_PLAY_MENU_DISP_INPUT2_OF_POSX, (int)INT_PLAY_MENU_DISP_INPUT2_OF_POSY, (int)INT_PLAY_MENU_DISP_INPUT2_OF_W, (int)INT_PLAY_MENU_DISP_INPUT2_OF_H, dbl_per)) | (i == 4 & CheckCursorInsideRange(int_mouse_posx, int_mouse_posy, (int)INT_PLAY_MENU_BTN_INPUT_POSX[0], (int)INT_PLAY_MENU_BTN_INPUT_POSY[0], (int)INT_PLAY_MENU_BTN_INPUT_W[int_set_menu_btn_num], (int)INT_PLAY_MENU_BTN_INPUT_H[int_set_menu_btn_num], dbl_per)) | (i == 5 & CheckCursorInsideRange(int_mouse_posx, int_mouse_posy, (int)INT_PLAY_MENU_AUTO_INPUT2_ON_POSX, (int)INT_PLAY_MENU_AUTO_INPUT2_ON_POSY, (int)INT_PLAY_MENU_AUTO_INPUT2_ON_W, (int)INT_PLAY_MENU_AUTO_INPUT2_ON_H, (int)INT_PLAY_MENU_AUTO_INPUT2_OF_POSX, (int)INT_PLAY_MENU_AUTO_INPUT2_OF_POSY, (int)INT_PLAY_MENU_AUTO_INPUT2_OF_W, (int)INT_PLAY_MENU_AUTO_INPUT2_OF_H, dbl_per)) | (i == 5 & CheckCursorInsideRange(int_mouse_posx, int_mouse_posy, (int)INT_PLAY_MENU_BTN_INPUT_POSX[1], (int)INT_PLAY_MENU_BTN_INPUT_POSY[1], (int)INT_PLAY_MENU_BTN_INPUT_W[int_set_menu_btn_num2], (int)INT_PLAY_MENU_BTN_INPUT_H[int_set_menu_btn_num2], dbl_per))) {
						if (i == 0) {//保存
							// Fades entry 0 in and all others out; each later branch does the same
							// for its own index.
							for (int j = 0; j < int_alpha_play_menu_menu.Length; j++) if (j == 0) int_alpha_play_menu_menu[j] = ChangeAlpha(int_alpha_play_menu_menu[j], int_alpha_rate, (int)INT_TEXT_CLEAR, 255);
							else int_alpha_play_menu_menu[j] = ChangeAlpha(int_alpha_play_menu_menu[j], int_alpha_rate * -1, (int)INT_TEXT_CLEAR, 255);
							// The cue plays only when the selection changes, so resting the cursor
							// on an entry does not replay SE90 on every call.
							if (str_sel_play_menu != "save") PlaySound(1, GetFileElementNum(str_use_se, "SE90"));
							str_sel_play_menu = "save";
							flg_break = true;
							break;
						} else if (i == 1) {//読込
							// When flg_load is false, the loop still stops here but flg_break
							// stays false, so the code after the loop fades every entry and clears
							// the selection.
							if (flg_load) {
								for (int j = 0; j < int_alpha_play_menu_menu.Length; j++) if (j == i) int_alpha_play_menu_menu[j] = ChangeAlpha(int_alpha_play_menu_menu[j], int_alpha_rate, (int)INT_TEXT_CLEAR, 255);
								else int_alpha_play_menu_menu[j] = ChangeAlpha(int_alpha_play_menu_menu[j], int_alpha_rate * -1, (int)INT_TEXT_CLEAR, 255);
								if (str_sel_play_menu != "load") PlaySound(1, GetFileElementNum(str_use_se, "SE90"));
								str_sel_play_menu = "load";
								flg_break = true;
							}
							break;
						} else if (i == 2) {//設定
							for (int j = 0; j < int_alpha_play_menu_menu.Length; j++) if (j == 2) int_alpha_play_menu_menu[j] = ChangeAlpha(int_alpha_play_menu_menu[j], int_alpha_rate, (int)INT_TEXT_CLEAR, 255);
							else int_alpha_play_menu_menu[j] = ChangeAlpha(int_alpha_play_menu_menu[j], int_alpha_rate * -1, (int)INT_TEXT_CLEAR, 255);
							if (str_sel_play_menu != "config") PlaySound(1, GetFileElementNum(str_use_se, "SE90"));
							str_sel_play_menu = "config";
							flg_break = true;
							break;
						} else if (i == 3) {//Tips
							// Same rule as loading: with flg_tips false, hovering Tips selects
							// nothing.
							if (flg_tips) {
								for (int j = 0; j < int_alpha_play_menu_menu.Length; j++) if (j == 3) int_alpha_play_menu_menu[j] = ChangeAlpha(int_alpha_play_menu_menu[j], int_alpha_rate, (int)INT_TEXT_CLEAR, 255);
								else int_alpha_play_menu_menu[j] = ChangeAlpha(int_alpha_play_menu_menu[j], int_alpha_rate * -1, (int)INT_TEXT_CLEAR, 255);
								if (str_sel_play_menu != "tips") PlaySound(1, GetFileElementNum(str_use_se, "SE90"));
								str_sel_play_menu = "tips";
								flg_break = true;
							}
							break;
						} else if (i == 4) {//文字表示
							// While flg_disp_btn_fi is false, the button alpha is driven down.
							// Once it reaches INT_TEXT_CLEAR or lower, it is pinned there and the
							// flag is set, and from then on hovering fades it back up. For
							// example, at alpha 30 with INT_TEXT_CLEAR 20, one step of -20 lands
							// at or below 20 and flips the flag.
							if (flg_disp_btn_fi) int_alpha_play_menu_disp_btn = ChangeAlpha(int_alpha_play_menu_disp_btn, int_alpha_rate, (int)INT_TEXT_CLEAR, 255);
							else {
								int_alpha_play_menu_disp_btn = ChangeAlpha(int_alpha_play_menu_disp_btn, int_alpha_rate * -1, (int)INT_TEXT_CLEAR, 255);
								if (!(int_alpha_play_menu_disp_btn > (int)INT_TEXT_CLEAR)) {
									int_alpha_play_menu_disp_btn = (int)INT_TEXT_CLEAR;
									flg_disp_btn_fi = true;
								}//完全にフェードアウトしているかどうか
							}
							for (int j = 0; j < int_alpha_play_menu_menu.Length; j++) if (j == 4) int_alpha_play_menu_menu[j] = ChangeAlpha(int_alpha_play_menu_menu[j], int_alpha_rate, (int)INT_TEXT_CLEAR, 255);
							else int_alpha_play_menu_menu[j] = ChangeAlpha(int_alpha_play_menu_menu[j], int_alpha_rate * -1, (int)INT_TEXT_CLEAR, 255);
							if (str_sel_play_menu != "display") PlaySound(1, GetFileElementNum(str_use_se, "SE90"));
							str_sel_play_menu = "display";
							flg_break = true;
							break;
						} else if (i == 5) {//自動進行
							// Same fade-out-then-in sequence as the display button, for the auto
							// button and flg_auto_btn_fi.
							if (flg_auto_btn_fi) int_alpha_play_menu_auto_btn = ChangeAlpha(int_alpha_play_menu_auto_btn, int_alpha_rate, (int)INT_TEXT_CLEAR, 255);
							else {
								int_alpha_play_menu_auto_btn = ChangeAlpha(int_alpha_play_menu_auto_btn, int_alpha_rate * -1, (int)INT_TEXT_CLEAR, 255);
								if (!(int_alpha_play_menu_auto_btn > (int)INT_TEXT_CLEAR)) {
									int_alpha_play_menu_auto_btn = (int)INT_TEXT_CLEAR;
									flg_auto_btn_fi = true;
								}//完全にフェードアウトしているかどうか
							}
							for (int j = 0; j < int_alpha_play_menu_menu.Length; j++) if (j == 5) int_alpha_play_menu_menu[j] = ChangeAlpha(int_alpha_play_menu_menu[j], int_alpha_rate, (int)INT_TEXT_CLEAR, 255);
							else int_alpha_play_menu_menu[j] = ChangeAlpha(int_alpha_play_menu_menu[j], int_alpha_rate * -1, (int)INT_TEXT_CLEAR, 255);
							if (str_sel_play_menu != "auto") PlaySound(1, GetFileElementNum(str_use_se, "SE90"));
							str_sel_play_menu = "auto";
							flg_break = true;
							break;
						} else if (i == 6) {//スキップ
							for (int j = 0; j < int_alpha_play_menu_menu.Length; j++) if (j == 6) int_alpha_play_menu_menu[j] = ChangeAlpha(int_alpha_play_menu_menu[j], int_alpha_rate, (int)INT_TEXT_CLEAR, 255);
							else int_alpha_play_menu_menu[j] = ChangeAlpha(int_alpha_play_menu_menu[j], int_alpha_rate * -1, (int)INT_TEXT_CLEAR, 255);
							if (str_sel_play_menu != "skip") PlaySound(1, GetFileElementNum(str_use_se, "SE90"));
							str_sel_play_menu = "skip";
							flg_break = true;
							break;
						} else if (i == 7) {//タイトル
							for (int j = 0; j < int_alpha_play_menu_menu.Length; j++) if (j == 7) int_alpha_play_menu_menu[j] = ChangeAlpha(int_alpha_play_menu_menu[j], int_alpha_rate, (int)INT_TEXT_CLEAR, 255);
							else int_alpha_play_menu_menu[j] = ChangeAlpha(int_alpha_play_menu_menu[j], int_alpha_rate * -1, (int)INT_TEXT_CLEAR, 255);
							if (str_sel_play_menu != "title") PlaySound(1, GetFileElementNum(str_use_se, "SE90"));
							str_sel_play_menu = "title";
							flg_break = true;
							break;
						} else if (i == 8) {//終了
							for (int j = 0; j < int_alpha_play_menu_menu.Length; j++) if (j == 8) int_alpha_play_menu_menu[j] = ChangeAlpha(int_alpha_play_menu_menu[j], int_alpha_rate, (int)INT_TEXT_CLEAR, 255);
							else int_alpha_play_menu_menu[j] = ChangeAlpha(int_alpha_play_menu_menu[j], int_alpha_rate * -1, (int)INT_TEXT_CLEAR, 255);
							if (str_sel_play_menu != "exit") PlaySound(1, GetFileElementNum(str_use_se, "SE90"));
							str_sel_play_menu = "exit";
							flg_break = true;
							break;
						}
					}//範囲内にマウスカーソルがあるかどうか
				}//全項目について
				// Nothing under the cursor: all entries fade out and the selection becomes the
				// empty string, which the arrow-key handlers below treat as no selection.
				if (!flg_break) {
					for (int j = 0; j < int_alpha_play_menu_menu.Length; j++) int_alpha_play_menu_menu[j] = ChangeAlpha(int_alpha_play_menu_menu[j], int_alpha_rate * -1, (int)INT_TEXT_CLEAR, 255);
					str_sel_play_menu = "";
				}
				// Only one of the following inputs acts per call, in priority order from right
				// click through to the arrow keys.
				if (flg_click[(int)en_MOUSE_STATE.RIGHT] & !flg_clickkeep[(int)en_MOUSE_STATE.RIGHT]) {//右クリックで入力
					flg_clickkeep[(int)en_MOUSE_STATE.RIGHT] = true;
					int_sub_state = 19;
					PlaySound(1, GetFileElementNum(str_use_se, "SE95"));
				}//フラグ：右クリック
				else if (flg_keys[(int)DX.MyKey.SHIFT] & !flg_keyskeep[(int)DX.MyKey.SHIFT]) {//シフトキーで閉じる
					flg_keyskeep[(int)DX.MyKey.SHIFT] = true;
					int_sub_state = 19;
					PlaySound(1, GetFileElementNum(str_use_se, "SE95"));
				} else if (flg_keys[(int)DX.MyKey.SPACE] & !flg_keyskeep[(int)DX.MyKey.SPACE]) {//フリーログ状態にするか
					flg_keyskeep[(int)DX.MyKey.SPACE] = true;
					// Space is consumed even outside debug mode, but only debug mode flips
					// flg_load and flg_special, each independently of its current value, with an
					// SE91 cue.
					if (flg_debug) {//デバッグ状態
						if (flg_load) flg_load = false;
						else flg_load = true;
						if (flg_special) flg_special = false;
						else flg_special = true;
						PlaySound(1, GetFileElementNum(str_use_se, "SE91"));
					}//フラグ：デバッグ状態
				} else if (flg_click[(int)en_MOUSE_STATE.LEFT] & !flg_clickkeep[(int)en_MOUSE_STATE.LEFT]) {//左クリックで入力
					flg_clickkeep[(int)en_MOUSE_STATE.LEFT] = true;
					InputPlayMenu_LeftClick();
				}//フラグ：左クリック
				else if (flg_keys[(int)DX.MyKey.ENT] & !flg_keyskeep[(int)DX.MyKey.ENT]) {//エンターキーで決定
					flg_keyskeep[(int)DX.MyKey.ENT] = true;
					InputPlayMenu_LeftClick();
				} else if (flg_keys[(int)DX.MyKey.ESC] & !flg_keyskeep[(int)DX.MyKey.ESC]) {//ESCキー
					flg_keyskeep[(int)DX.MyKey.ESC] = true;
					// State 9 lies in the 3 to 9 range, so from the next call the Yes/No dialog
					// branch polls it.
					int_sub_state = 9;
					PlaySound(1, GetFileElementNum(str_use_se, "SE91"));
				} else if (flg_keys[(int)DX.MyKey.UP_ARROW] & !flg_keyskeep[(int)DX.MyKey.UP_ARROW]) {//上キー
					flg_keyskeep[(int)DX.MyKey.UP_ARROW] = true;
					string[] str = STR_PLAY_MENU;
					flg_break = false;
					int_x1 = 0;
					int_x2 = 0;
					int int_num = 0;
					// This loop only checks that the current selection appears in STR_PLAY_MENU;
					// the if-chain inside chooses the neighbour by name.
					for (int i = 0; i < str.Length; i++) {
						if (str_sel_play_menu == str[i]) {
							if (str_sel_play_menu == "save") {
								if (flg_tips) int_num = ConvStoI_PM("tips");
								else int_num = ConvStoI_PM("skip");
							} else if (str_sel_play_menu == "load") int_num = ConvStoI_PM("save");
							else if (str_sel_play_menu == "display") {
								if (flg_load) int_num = ConvStoI_PM("load");
								else int_num = ConvStoI_PM("save");
							} else if (str_sel_play_menu == "auto") int_num = ConvStoI_PM("display");
							else if (str_sel_play_menu == "skip") int_num = ConvStoI_PM("auto");
							else if (str_sel_play_menu == "tips") int_num = ConvStoI_PM("skip");
							else if (str_sel_play_menu == "config") int_num = ConvStoI_PM("exit");
							else if (str_sel_play_menu == "title") int_num = ConvStoI_PM("skip");
							else if (str_sel_play_menu == "exit") int_num = ConvStoI_PM("title");
							flg_break = true;
							break;
						}
					}
					// No recognised selection: Up starts at "tips", or at "skip" when Tips is
					// disabled.
					if (!flg_break) {
						if (flg_tips) int_num = ConvStoI_PM("tips");
						else int_num = ConvStoI_PM("skip");
					}
					// Aims at the centre of the target's input rectangle using integer halving.
					// For example, POSX 100 and W 61 give 100 + 30 = 130, which is then converted
					// to window pixels.
					int_x1 = (int)INT_PLAY_MENU_INPUT_POSX[int_num] + (int)INT_PLAY_MENU_INPUT_W[int_num] / 2;
					int_x1 = ConvWinSize_D2I(int_x1);//描写位置ｘ（仮装サイズ）
					int_x2 = (int)INT_PLAY_MENU_INPUT_POSY[int_num] + (int)INT_PLAY_MENU_INPUT_H[int_num] / 2;
					int_x2 = ConvWinSize_D2I(int_x2);//描写位置ｙ（仮装サイズ）
					// The key only moves the OS cursor. The hover loop on the next call performs
					// the actual selection, fade and SE90 cue, exactly as if the mouse had been
					// moved there.
					Cursor.Position = MainForm.PointToScreen(new Point(int_x1, int_x2));
				} else if (flg_keys[(int)DX.MyKey.DOWN_ARROW] & !flg_keyskeep[(int)DX.MyKey.DOWN_ARROW]) {//下キー
					flg_keyskeep[(int)DX.MyKey.DOWN_ARROW] = true;
					string[] str = STR_PLAY_MENU;
					flg_break = false;
					int_x1 = 0;
					int_x2 = 0;
					int int_num = 0;
					for (int i = 0; i < str.Length; i++) {
						if (str_sel_play_menu == str[i]) {
							if (str_sel_play_menu == "save") {
								if (flg_load) int_num = ConvStoI_PM("load");
								else int_num = ConvStoI_PM("display");
							} else if (str_sel_play_menu == "load") int_num = ConvStoI_PM("display");
							else if (str_sel_play_menu == "display") int_num = ConvStoI_PM("auto");
							else if (str_sel_play_menu == "auto") int_num = ConvStoI_PM("skip");
							else if (str_sel_play_menu == "skip") {
								if (flg_tips) int_num = ConvStoI_PM("tips");
								else int_num = ConvStoI_PM("save");
							} else if (str_sel_play_menu == "tips") int_num = ConvStoI_PM("save");
							else if (str_sel_play_menu == "config") int_num = ConvStoI_PM("display");
							else if (str_sel_play_menu == "title") int_num = ConvStoI_PM("exit");
							else if (str_sel_play_menu == "exit") int_num = ConvStoI_PM("config");
							flg_break = true;
							break;
						}
					}
					// With no recognised selection, Down starts at "save".
					if (!flg_break) int_num = ConvStoI_PM("save");
					int_x1 = (int)INT_PLAY_MENU_INPUT_POSX[int_num] + (int)INT_PLAY_MENU_INPUT_W[int_num] / 2;
					int_x1 = ConvWinSize_D2I(int_x1);//描写位置ｘ（仮装サイズ）
					int_x2 = (int)INT_PLAY_MENU_INPUT_POSY[int_num] + (int)INT_PLAY_MENU_INPUT_H[int_num] / 2;
					int_x2 = ConvWinSize_D2I(int_x2);//描写位置ｙ（仮装サイズ）
					Cursor.Position = MainForm.PointToScreen(new Point(int_x1, int_x2));
				} else if (flg_keys[(int)DX.MyKey.LEFT_ARROW] & !flg_keyskeep[(int)DX.MyKey.LEFT_ARROW]) {//左キー
					flg_keyskeep[(int)DX.MyKey.LEFT_ARROW] = true;
					string[] str = STR_PLAY_MENU;
					flg_break = false;
					int_x1 = 0;
					int_x2 = 0;
					int int_num = 0;
					for (int i = 0; i < str.Length; i++) {
						if (str_sel_play_menu == str[i]) {
							if (str_sel_play_menu == "save") int_num = ConvStoI_PM("config");
							else if (str_sel_play_menu == "load") int_num = ConvStoI_PM("save");
							else if (str_sel_play_menu == "config") {
								if (flg_load) int_num = ConvStoI_PM("load");
								else int_num = ConvStoI_PM("save");
							} else if (str_sel_play_menu == "skip") int_num = ConvStoI_PM("title");
							else if (str_sel_play_menu == "tips") int_num = ConvStoI_PM("exit");
							else if (str_sel_play_menu == "title") int_num = ConvStoI_PM("skip");
							else if (str_sel_play_menu == "exit") {
								if (flg_tips) int_num = ConvStoI_PM("tips");
								else int_num = ConvStoI_PM("skip");
							} else if (str_sel_play_menu == "display") int_num = ConvStoI_PM("display");
							else if (str_sel_play_menu == "auto") int_num = ConvStoI_PM("auto");
							flg_break = true;
							break;
						}
					}
					// With no recognised selection, Left starts at "config".
					if (!flg_break) int_num = ConvStoI_PM("config");
					int_x1 = (int)INT_PLAY_MENU_INPUT_POSX[int_num] + (int)INT_PLAY_MENU_INPUT_W[int_num] / 2;
					int_x1 = ConvWinSize_D2I(int_x1);//描写位置ｘ（仮装サイズ）
					int_x2 = (int)INT_PLAY_MENU_INPUT_POSY[int_num] + (int)INT_PLAY_MENU_INPUT_H[int_num] / 2;
					int_x2 = ConvWinSize_D2I(int_x2);//描写位置ｙ（仮装サイズ）
					Cursor.Position = MainForm.PointToScreen(new Point(int_x1, int_x2));
				} else if (flg_keys[(int)DX.MyKey.RIGHT_ARROW] & !flg_keyskeep[(int)DX.MyKey.RIGHT_ARROW]) {//右キー
					flg_keyskeep[(int)DX.MyKey.RIGHT_ARROW] = true;
					string[] str = STR_PLAY_MENU;
					flg_break = false;
					int_x1 = 0;
					int_x2 = 0;
					int int_num = 0;
					for (int i = 0; i < str.Length; i++) {
						if (str_sel_play_menu == str[i]) {
							if (str_sel_play_menu == "save") {
								if (flg_load) int_num = ConvStoI_PM("load");
								else int_num = ConvStoI_PM("config");
							} else if (str_sel_play_menu == "load") int_num = ConvStoI_PM("config");
							else if (str_sel_play_menu == "config") int_num = ConvStoI_PM("save");
							else if (str_sel_play_menu == "skip") int_num = ConvStoI_PM("title");
							else if (str_sel_play_menu == "tips") int_num = ConvStoI_PM("exit");
							else if (str_sel_play_menu == "title") int_num = ConvStoI_PM("skip");
							else if (str_sel_play_menu == "exit") {
								if (flg_tips) int_num = ConvStoI_PM("tips");
								else int_num = ConvStoI_PM("skip");
							} else if (str_sel_play_menu == "display") int_num = ConvStoI_PM("display");
							else if (str_sel_play_menu == "auto") int_num = ConvStoI_PM("auto");
							flg_break = true;
							break;
						}
					}
					// With no recognised selection, Right starts at "save".
					if (!flg_break) int_num = ConvStoI_PM("save");
					int_x1 = (int)INT_PLAY_MENU_INPUT_POSX[int_num] + (int)INT_PLAY_MENU_INPUT_W[int_num] / 2;
					int_x1 = ConvWinSize_D2I(int_x1);//描写位置ｘ（仮装サイズ）
					int_x2 = (int)INT_PLAY_MENU_INPUT_POSY[int_num] + (int)INT_PLAY_MENU_INPUT_H[int_num] / 2;
					int_x2 = ConvWinSize_D2I(int_x2);//描写位置ｙ（仮装サイズ）
					Cursor.Position = MainForm.PointToScreen(new Point(int_x1, int_x2));
				}
			} else if (int_sub_state >= 3 & int_sub_state <= 9) {//プレイメニュー：確認画面
				// A result of 1 returns to the menu in state 2, or to state 0 with
				// int_sub_state_keep reset when it held -1. A result of 2 shifts the state by 8,
				// so 9 becomes 17 and 3 becomes 11. Any other result leaves the state unchanged,
				// so the dialog is polled again on the next call.
				int int_yesno = InputMessageBoxYESNO();
				if (int_yesno == 1) {
					if (int_sub_state_keep == -1) {
						int_sub_state = 0;
						int_sub_state_keep = 0;
					} else int_sub_state = 2;
				} else if (int_yesno == 2) int_sub_state += 8;
			} else if (int_sub_state == 19) {//プレイ画面へ戻る
				// Right click or Shift here reopens state 1 with SE94 and records 19 in
				// int_sub_state_keep. That value is not -1, so a later result of 1 from the dialog
				// returns to state 2.
				if (flg_click[(int)en_MOUSE_STATE.RIGHT] & !flg_clickkeep[(int)en_MOUSE_STATE.RIGHT]) {//右クリックで入力
					flg_clickkeep[(int)en_MOUSE_STATE.RIGHT] = true;
					int_sub_state_keep = int_sub_state;
					int_sub_state = 1;
					PlaySound(1, GetFileElementNum(str_use_se, "SE94"));
				}//フラグ：右クリック
				else if (flg_keys[(int)DX.MyKey.SHIFT] & !flg_keyskeep[(int)DX.MyKey.SHIFT]) {//シフトキーで開く
					flg_keyskeep[(int)DX.MyKey.SHIFT] = true;
					int_sub_state_keep = int_sub_state;
					int_sub_state = 1;
					PlaySound(1, GetFileElementNum(str_use_se, "SE94"));
				}//フラグ：シフトキー
			}//プレイ画面の操作：メニュー開く

			else if (int_sub_state >= 20 & int_sub_state <= 29) {//スクロール画面の操作
				// State 21 is the scroll view. It first updates hover flags for the arrows, bar
				// and arc, then handles at most one click, key or wheel event.
				if (int_sub_state == 21) {//スクロール画面の操作
					// The rectangles are passed unconverted with DX.dbl_zoom, while the circle
					// centre and radius are converted here with ConvWinSize_I2I, because the
					// circle test below compares them directly with mouse coordinates.
					int sss_ON_X = INT_SP_BGI_SCR_FRAME_INPUT_ON_X,
						sss_ON_Y = INT_SP_BGI_SCR_FRAME_INPUT_ON_Y,
						sss_ON_W = INT_SP_BGI_SCR_FRAME_INPUT_ON_W,
						sss_ON_H = INT_SP_BGI_SCR_FRAME_INPUT_ON_H,
						sss_bar_ON_X = INT_SP_BGI_SCR_BAR_INPUT_ON_X,
						sss_bar_ON_Y = INT_SP_BGI_SCR_BAR_INPUT_ON_Y,
						sss_bar_ON_W = INT_SP_BGI_SCR_BAR_INPUT_ON_W,
						sss_bar_ON_H = INT_SP_BGI_SCR_BAR_INPUT_ON_H,
						sss_arc_ON_X = INT_SP_BGI_SCR_ARC_INPUT_ON_X,
						sss_arc_ON_Y = INT_SP_BGI_SCR_ARC_INPUT_ON_Y,
						sss_arc_ON_W = INT_SP_BGI_SCR_ARC_INPUT_ON_W,
						sss_arc_ON_H = INT_SP_BGI_SCR_ARC_INPUT_ON_H,
						sss_arc_circle_X = ConvWinSize_I2I(INT_SP_BGI_SCR_ARC_INPUT_CIRCLE_X),
						sss_arc_circle_Y = ConvWinSize_I2I(INT_SP_BGI_SCR_ARC_INPUT_CIRCLE_Y),
						sss_arc_circle_R = ConvWinSize_I2I(INT_SP_BGI_SCR_ARC_INPUT_CIRCLE_R),
						sss_arrow_up_ON_X = INT_SP_BGI_SCR_ARROW_UP_INPUT_ON_X,
						sss_arrow_up_ON_Y = INT_SP_BGI_SCR_ARROW_UP_INPUT_ON_Y,
						sss_arrow_up_ON_W = INT_SP_BGI_SCR_ARROW_UP_INPUT_ON_W,
						sss_arrow_up_ON_H = INT_SP_BGI_SCR_ARROW_UP_INPUT_ON_H,
						sss_arrow_down_ON_X = INT_SP_BGI_SCR_ARROW_DOWN_INPUT_ON_X,
						sss_arrow_down_ON_Y = INT_SP_BGI_SCR_ARROW_DOWN_INPUT_ON_Y,
						sss_arrow_down_ON_W = INT_SP_BGI_SCR_ARROW_DOWN_INPUT_ON_W,
						sss_arrow_down_ON_H = INT_SP_BGI_SCR_ARROW_DOWN_INPUT_ON_H;
					// Every scroll hit area is shifted right by this 25-unit offset before
					// testing.
					int int_plus_x = 25;
					flg_sel_scr_arrow_up = false;
					// The arrows cannot be selected while the bar is being dragged, so dragging
					// across an arrow does not also trigger it.
					if (CheckCursorInsideRange(int_mouse_posx, int_mouse_posy, sss_arrow_up_ON_X + int_plus_x, sss_arrow_up_ON_Y, sss_arrow_up_ON_W, sss_arrow_up_ON_H, DX.dbl_zoom)) if (!flg_drag_scr_bar) flg_sel_scr_arrow_up = true;
					flg_sel_scr_arrow_down = false;
					if (CheckCursorInsideRange(int_mouse_posx, int_mouse_posy, sss_arrow_down_ON_X + int_plus_x, sss_arrow_down_ON_Y, sss_arrow_down_ON_W, sss_arrow_down_ON_H, DX.dbl_zoom)) if (!flg_drag_scr_bar) flg_sel_scr_arrow_down = true;

					int int_tmp_int;
					// The bar's hit rectangle follows the drawn bar position int_scr_draw_bar_y,
					// offset by the bar texture height minus the hit height and a converted
					// 20-unit margin.
					int_tmp_int = int_scr_draw_bar_y + (INT_SCR_BAR3_TEX_H - sss_bar_ON_H - ConvWinSize_I2I(20));
					// Once a drag is under way, the bar stays selected even after the cursor
					// leaves its rectangle; it loses selection only when not dragging.
					if (CheckCursorInsideRange(int_mouse_posx, int_mouse_posy, sss_bar_ON_X + int_plus_x, int_tmp_int, sss_bar_ON_W, sss_bar_ON_H, DX.dbl_zoom) & !flg_sel_scr_arrow_up & !flg_sel_scr_arrow_down) flg_sel_scr_bar = true;
					else if (!flg_drag_scr_bar) flg_sel_scr_bar = false;

					flg_sel_scr_arc = false;
					// The arc is tested only when the bar is not selected. The rectangle check
					// comes first, and the exact circle test runs only inside it.
					if (!flg_sel_scr_bar) {
						if (CheckCursorInsideRange(int_mouse_posx, int_mouse_posy, sss_arc_ON_X + int_plus_x, sss_arc_ON_Y, sss_arc_ON_W, sss_arc_ON_H, DX.dbl_zoom)) {
							int X, Y, Z;
							X = int_mouse_posx - (sss_arc_circle_X + int_plus_x);
							X *= X;
							Y = int_mouse_posy - sss_arc_circle_Y;
							Y *= Y;
							Z = sss_arc_circle_R * sss_arc_circle_R;
							// Compares squared distances to avoid a square root. For example, an
							// offset of 3 and 4 from the shifted centre with radius 6 gives 9 + 16
							// = 25 < 36, which is inside; a point exactly on the rim does not
							// count.
							if (X + Y < Z) flg_sel_scr_arc = true;
						}//範囲計算して円の内側か
					}//バーを選択していないか

					// Keeps the bar-move flags raised on every call for as long as the drag lasts.
					if (flg_drag_scr_bar) {//ドラッグ中か
						flg_mov_scr_bar = true;
						flg_mov_scr_bar_auto = true;
					}//ドラッグ中か

					// The bar and arc branches do not check flg_clickkeep[(int)en_MOUSE_STATE.LEFT], so they act on every
					// call while the button is held; the arrow branches need a fresh press.
					if (flg_click[(int)en_MOUSE_STATE.LEFT]) {
						if (flg_sel_scr_bar) {
							flg_clickkeep[(int)en_MOUSE_STATE.LEFT] = true;
							flg_drag_scr_bar = true;
							flg_mov_scr_bar = true;
							int int_tmp_int2;
							int_tmp_int2 = int_mouse_posy;
							// At int_win_size 2 the mouse y is scaled by 1.25 (400 becomes 500)
							// before use.
							if (int_win_size == 2) int_tmp_int2 = (int)(int_tmp_int2 * 1.25);
							// Subtracting half the bar texture height centres the dragged bar on
							// the cursor.
							int_scr_draw_bar_move_y = int_tmp_int2 - INT_SCR_BAR3_TEX_H / 2;
							ScrollPos_BAR_AlreadyRead();
						} else if (flg_sel_scr_arc & !flg_sel_scr_arrow_up & !flg_sel_scr_arrow_down) {
							flg_clickkeep[(int)en_MOUSE_STATE.LEFT] = true;
							flg_mov_scr_bar_auto = true;
							flg_mov_scr_bar = true;
							ScrollPos_BAR_AlreadyRead();
						} else if (flg_sel_scr_arrow_up & !flg_clickkeep[(int)en_MOUSE_STATE.LEFT]) {
							flg_clickkeep[(int)en_MOUSE_STATE.LEFT] = true;
							// Stepping above page 0 clamps to 0. The first time, it also opens the
							// notice in state 22, with 21 recorded in int_sub_state_keep.
							int_transit_page--;
							if (int_transit_page < 0) {
								int_transit_page = 0;
								// After the notice closes, int_sub_state_keep holds 22, so later
								// attempts to go above the top do not show it again.
								if (int_sub_state_keep != 22) {
									int_sub_state_keep = 21;
									int_sub_state = 22;
								}
							}//ページを戻す処理
							int BAR, LIST_Cnt;
							double dbl_X, dbl_X2;
							// The bar length cancels out, leaving 100 / page count percent per
							// page. With 8 pages that is 12.5, so page 5 gives Math.Round(62.5),
							// which is 62 under the default round-half-to-even, and a current rate
							// of 50 yields a change of 12.
							BAR = INT_SCR_BAR_Y_MAX - INT_SCR_BAR_Y_MIN;
							LIST_Cnt = TransitPage.Length;
							dbl_X = BAR / (double)LIST_Cnt;
							dbl_X2 = dbl_X / BAR * 100;
							int_scr_draw_pos_rate_change = (int)Math.Round(dbl_X2 * int_transit_page) - int_scr_draw_pos_rate;
							flg_mov_scr_bar = true;
							flg_wheel_scr_bar = true;
							ScrollRate(int_scr_draw_pos_rate_change, 0);
						} else if (flg_sel_scr_arrow_down & !flg_clickkeep[(int)en_MOUSE_STATE.LEFT]) {
							flg_clickkeep[(int)en_MOUSE_STATE.LEFT] = true;
							int_transit_page++;
							// Stepping past the last page clamps to the final index and closes the
							// view by switching to state 29.
							if (int_transit_page >= TransitPage.Length) {
								int_transit_page = TransitPage.Length - 1;
								int_sub_state = 29;
							}
							int BAR, LIST_Cnt;
							double dbl_X, dbl_X2;
							BAR = INT_SCR_BAR_Y_MAX - INT_SCR_BAR_Y_MIN;
							LIST_Cnt = TransitPage.Length;
							dbl_X = BAR / (double)LIST_Cnt;
							dbl_X2 = dbl_X / BAR * 100;
							int_scr_draw_pos_rate_change = (int)Math.Round(dbl_X2 * int_transit_page) - int_scr_draw_pos_rate;
							if (int_sub_state == 29) {
								// On closing, the change is pushed 100 further and the bar alpha
								// drops to INT_TEXT_CLEAR, hiding the bar immediately.
								int_scr_draw_pos_rate_change += 100;
								int_scr_bar_alpha = (int)INT_TEXT_CLEAR;
							}
							flg_mov_scr_bar = true;
							flg_wheel_scr_bar = true;
							ScrollRate(int_scr_draw_pos_rate_change, 0);
						} else if (!flg_clickkeep[(int)en_MOUSE_STATE.LEFT]) {
							int_sub_state = 29;
						}
					} else if (flg_click[(int)en_MOUSE_STATE.RIGHT] & !flg_clickkeep[(int)en_MOUSE_STATE.RIGHT]) {
						// Right click, Shift and Enter each close the view the same way.
						flg_clickkeep[(int)en_MOUSE_STATE.RIGHT] = true;
						int_sub_state = 29;
					} else if (flg_keys[(int)DX.MyKey.SHIFT] & !flg_keyskeep[(int)DX.MyKey.SHIFT]) {
						flg_keyskeep[(int)DX.MyKey.SHIFT] = true;
						int_sub_state = 29;
					} else if (flg_keys[(int)DX.MyKey.ENT] & !flg_keyskeep[(int)DX.MyKey.ENT]) {
						flg_keyskeep[(int)DX.MyKey.ENT] = true;
						int_sub_state = 29;
					}//フラグ：エンターキー

					else if (flg_wheel[0]) {//スクロールホイール
						// Clears the wheel-up flag so that one notch moves exactly one page; this
						// branch behaves like the up arrow button.
						flg_wheel[0] = false;
						// Counts handled wheel notches per direction.
						int_wheel_cnt[0]++;
						int_transit_page--;
						if (int_transit_page < 0) {
							int_transit_page = 0;
							if (int_sub_state_keep != 22) {
								int_sub_state_keep = 21;
								int_sub_state = 22;
							}
						}//ページを戻す処理
						int BAR, LIST_Cnt;
						double dbl_X, dbl_X2;
						BAR = INT_SCR_BAR_Y_MAX - INT_SCR_BAR_Y_MIN;
						LIST_Cnt = TransitPage.Length;
						dbl_X = BAR / (double)LIST_Cnt;
						dbl_X2 = dbl_X / BAR * 100;
						int_scr_draw_pos_rate_change = (int)Math.Round(dbl_X2 * int_transit_page) - int_scr_draw_pos_rate;
						flg_mov_scr_bar = true;
						flg_wheel_scr_bar = true;
						ScrollRate(int_scr_draw_pos_rate_change, 0);
					} else if (flg_wheel[1]) {//スクロールホイール
						// Wheel down behaves like the down arrow button, including closing the
						// view past the last page.
						flg_wheel[1] = false;
						int_wheel_cnt[1]++;
						int_transit_page++;
						if (int_transit_page >= TransitPage.Length) {
							int_transit_page = TransitPage.Length - 1;
							int_sub_state = 29;
						}
						int BAR, LIST_Cnt;
						double dbl_X, dbl_X2;
						BAR = INT_SCR_BAR_Y_MAX - INT_SCR_BAR_Y_MIN;
						LIST_Cnt = TransitPage.Length;
						dbl_X = BAR / (double)LIST_Cnt;
						dbl_X2 = dbl_X / BAR * 100;
						int_scr_draw_pos_rate_change = (int)Math.Round(dbl_X2 * int_transit_page) - int_scr_draw_pos_rate;
						if (int_sub_state == 29) {
							int_scr_draw_pos_rate_change += 100;
							int_scr_bar_alpha = (int)INT_TEXT_CLEAR;
						}
						flg_mov_scr_bar = true;
						flg_wheel_scr_bar = true;
						ScrollRate(int_scr_draw_pos_rate_change, 0);
					}//スクロールホイール

					else if (flg_keys[(int)DX.MyKey.PgUp]) {
						// Key repeat: while a key is held, the shared counter rises by one per
						// call and releases the latch at 25, 40, 53, 64, 73, 80, 85 and 88, then
						// on every even count. The gaps shrink 15, 13, 11, 9, 7, 5, 3, then 2, so
						// scrolling accelerates.
						if (flg_keyskeep[(int)DX.MyKey.PgUp]) {
							int_scr_input_keep_cnt++;
							// A fresh press finds the latch clear, resets the counter to 0 and
							// moves one page at once.
							if (int_scr_input_keep_cnt == 25 | int_scr_input_keep_cnt == 40 | int_scr_input_keep_cnt == 53 | int_scr_input_keep_cnt == 64 | int_scr_input_keep_cnt == 73 | int_scr_input_keep_cnt == 80 | int_scr_input_keep_cnt == 85 | int_scr_input_keep_cnt == 88 | (int_scr_input_keep_cnt > 88 & int_scr_input_keep_cnt % 2 == 0)) flg_keyskeep[(int)DX.MyKey.PgUp] = false;
						} else int_scr_input_keep_cnt = 0;
						// Moves one page whenever the latch is clear, either on a fresh press or
						// on a repeat release.
						if (!flg_keyskeep[(int)DX.MyKey.PgUp]) {
							flg_keyskeep[(int)DX.MyKey.PgUp] = true;
							int_transit_page--;
							if (int_transit_page < 0) {
								int_transit_page = 0;
								if (int_sub_state_keep != 22) {
									int_sub_state_keep = 21;
									int_sub_state = 22;
								}
							}//ページを戻す処理
							int BAR, LIST_Cnt;
							double dbl_X, dbl_X2;
							BAR = INT_SCR_BAR_Y_MAX - INT_SCR_BAR_Y_MIN;
							LIST_Cnt = TransitPage.Length;
							dbl_X = BAR / (double)LIST_Cnt;
							dbl_X2 = dbl_X / BAR * 100;
							int_scr_draw_pos_rate_change = (int)Math.Round(dbl_X2 * int_transit_page) - int_scr_draw_pos_rate;
							flg_mov_scr_bar = true;
							flg_wheel_scr_bar = true;
							ScrollRate(int_scr_draw_pos_rate_change, 0);
						}
					} else if (flg_keys[(int)DX.MyKey.PgDn]) {
						if (flg_keyskeep[(int)DX.MyKey.PgDn]) {
							int_scr_input_keep_cnt++;
							if (int_scr_input_keep_cnt == 25 | int_scr_input_keep_cnt == 40 | int_scr_input_keep_cnt == 53 | int_scr_input_keep_cnt == 64 | int_scr_input_keep_cnt == 73 | int_scr_input_keep_cnt == 80 | int_scr_input_keep_cnt == 85 | int_scr_input_keep_cnt == 88 | (int_scr_input_keep_cnt > 88 & int_scr_input_keep_cnt % 2 == 0)) flg_keyskeep[(int)DX.MyKey.PgDn] = false;
						} else int_scr_input_keep_cnt = 0;
						if (!flg_keyskeep[(int)DX.MyKey.PgDn]) {
							flg_keyskeep[(int)DX.MyKey.PgDn] = true;
							int_transit_page++;
							// The view closes only on a fresh press (counter 0). Holding the key
							// stops at the last page, and a new press is needed to close.
							if (int_transit_page >= TransitPage.Length) {
								int_transit_page = TransitPage.Length - 1;
								if (int_scr_input_keep_cnt == 0) int_sub_state = 29;
							}
							int BAR, LIST_Cnt;
							double dbl_X, dbl_X2;
							BAR = INT_SCR_BAR_Y_MAX - INT_SCR_BAR_Y_MIN;
							LIST_Cnt = TransitPage.Length;
							dbl_X = BAR / (double)LIST_Cnt;
							dbl_X2 = dbl_X / BAR * 100;
							int_scr_draw_pos_rate_change = (int)Math.Round(dbl_X2 * int_transit_page) - int_scr_draw_pos_rate;
							if (int_sub_state == 29) {
								int_scr_draw_pos_rate_change += 100;
								int_scr_bar_alpha = (int)INT_TEXT_CLEAR;
							}
							flg_mov_scr_bar = true;
							flg_wheel_scr_bar = true;
							ScrollRate(int_scr_draw_pos_rate_change, 0);
						}
					} else if (flg_keys[(int)DX.MyKey.UP_ARROW]) {
						// The up arrow key repeats on the same schedule and shares
						// int_scr_input_keep_cnt with the other paging keys.
						if (flg_keyskeep[(int)DX.MyKey.UP_ARROW]) {
							int_scr_input_keep_cnt++;
							if (int_scr_input_keep_cnt == 25 | int_scr_input_keep_cnt == 40 | int_scr_input_keep_cnt == 53 | int_scr_input_keep_cnt == 64 | int_scr_input_keep_cnt == 73 | int_scr_input_keep_cnt == 80 | int_scr_input_keep_cnt == 85 | int_scr_input_keep_cnt == 88 | (int_scr_input_keep_cnt > 88 & int_scr_input_keep_cnt % 2 == 0)) flg_keyskeep[(int)DX.MyKey.UP_ARROW] = false;
						} else int_scr_input_keep_cnt = 0;
						if (!flg_keyskeep[(int)DX.MyKey.UP_ARROW]) {
							flg_keyskeep[(int)DX.MyKey.UP_ARROW] = true;
							int_transit_page--;
							if (int_transit_page < 0) {
								int_transit_page = 0;
								if (int_sub_state_keep != 22) {
									int_sub_state_keep = 21;
									int_sub_state = 22;
								}
							}//ページを戻す処理
							int BAR, LIST_Cnt;
							double dbl_X, dbl_X2;
							BAR = INT_SCR_BAR_Y_MAX - INT_SCR_BAR_Y_MIN;
							LIST_Cnt = TransitPage.Length;
							dbl_X = BAR / (double)LIST_Cnt;
							dbl_X2 = dbl_X / BAR * 100;
							int_scr_draw_pos_rate_change = (int)Math.Round(dbl_X2 * int_transit_page) - int_scr_draw_pos_rate;
							flg_mov_scr_bar = true;
							flg_wheel_scr_bar = true;
							ScrollRate(int_scr_draw_pos_rate_change, 0);
						}
					} else if (flg_keys[(int)DX.MyKey.DOWN_ARROW]) {
						// The down arrow key mirrors PgDn, including closing only on a fresh press
						// at the last page.
						if (flg_keyskeep[(int)DX.MyKey.DOWN_ARROW]) {
							int_scr_input_keep_cnt++;
							if (int_scr_input_keep_cnt == 25 | int_scr_input_keep_cnt == 40 | int_scr_input_keep_cnt == 53 | int_scr_input_keep_cnt == 64 | int_scr_input_keep_cnt == 73 | int_scr_input_keep_cnt == 80 | int_scr_input_keep_cnt == 85 | int_scr_input_keep_cnt == 88 | (int_scr_input_keep_cnt > 88 & int_scr_input_keep_cnt % 2 == 0)) flg_keyskeep[(int)DX.MyKey.DOWN_ARROW] = false;
						} else int_scr_input_keep_cnt = 0;
						if (!flg_keyskeep[(int)DX.MyKey.DOWN_ARROW]) {
							flg_keyskeep[(int)DX.MyKey.DOWN_ARROW] = true;
							int_transit_page++;
							if (int_transit_page >= TransitPage.Length) {
								int_transit_page = TransitPage.Length - 1;
								if (int_scr_input_keep_cnt == 0) int_sub_state = 29;
							}
							int BAR, LIST_Cnt;
							double dbl_X, dbl_X2;
							BAR = INT_SCR_BAR_Y_MAX - INT_SCR_BAR_Y_MIN;
							LIST_Cnt = TransitPage.Length;
							dbl_X = BAR / (double)LIST_Cnt;
							dbl_X2 = dbl_X / BAR * 100;
							int_scr_draw_pos_rate_change = (int)Math.Round(dbl_X2 * int_transit_page) - int_scr_draw_pos_rate;
							if (int_sub_state == 29) {
								int_scr_draw_pos_rate_change += 100;
								int_scr_bar_alpha = (int)INT_TEXT_CLEAR;
							}
							flg_mov_scr_bar = true;
							flg_wheel_scr_bar = true;
							ScrollRate(int_scr_draw_pos_rate_change, 0);
						}
					}
				} else if (int_sub_state == 22 | int_sub_state == 23) {
					// States 22 and 23 poll an OK dialog. Any positive result either returns to
					// the scroll view or leaves to state 0.
					if (InputMessageBoxOK() > 0) {//スクロール画面の操作
						// A notice opened from the top of the list returns to state 21 and records
						// 22, so the same notice is not reopened by the next attempt to go above
						// page 0.
						if (int_sub_state_keep == 21) {
							int_sub_state_keep = 22;
							int_sub_state = 21;
						} else int_sub_state = 0;
					}
				}//スクロール画面の操作
			}//スクロール画面の操作
		}//入力処理：キー操作

	}//Programクラス

}//名前空間
