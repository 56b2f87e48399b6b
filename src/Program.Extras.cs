/*
 * Runs the extras screens as state machines keyed on Program.int_state, advancing at most one step
 * per call: the illustration gallery uses states 420 to 439 and the music room uses 440 to 459.
 * Each passes through initialisation, image loading, sound loading, a fade-in that lowers
 * int_alpha_back from 255 to 0, an input state, a yes/no confirmation and a fade-out that ends in
 * state 400. A failed image load saves the current state in int_state_keep and jumps to 800. The
 * Initialize* methods reset the shared scroll and selection fields, then call SetUseData_* to
 * rebuild the texture and sound-effect flag arrays before the image groups are disposed.
 */
using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace renvinix {
	public partial class Program {
		
		// フロー
		private static void SpecialEventCG() {   // 特別編（1枚絵）
			// Load results: 0 means finished and a negative value means failure; any other value
			// leaves int_state unchanged, so the same step runs again on the next call.
			int int_load_state = 0;
			
			if (Program.int_state == 420) {   // 初期設定
				InitializeSpecialEventCG();
				Program.int_state = 421;
				
			} else if (Program.int_state == 421) {   // 画像ロード
				// "sys" must finish before "cha" is tried; a negative result from either saves
				// this state in int_state_keep and moves to state 800.
				int_load_state = Program.LoadUseImage("sys");
				if (int_load_state == 0) {
					int_load_state = Program.LoadUseImage("cha");
					if (int_load_state == 0) {
						Program.int_state = 422;
						Program.flg_skip_delay = false;
					} else if (int_load_state < 0) {
						Program.int_state_keep = Program.int_state;
						Program.int_state = 800;
					}
				} else if (int_load_state < 0) {
					Program.int_state_keep = Program.int_state;
					Program.int_state = 800;
				}
			} else if (Program.int_state == 422) {   // 音源ロード
				// Only a 0 result moves on; every other result, negative ones included, repeats
				// this step, unlike the image step.
				int_load_state = Program.LoadUseSound();
				if (int_load_state == 0) {
					Program.flg_skip_delay = false;
					// The overlay alpha starts at 255 so that state 423 can count it down to 0.
					Program.int_alpha_back = 255;
					Program.int_state = 423;
				}
			} else if (Program.int_state == 423) {   // フェードイン
				if (Program.int_loop_state == 0) {
					// Only when int_loop_state is 0, the cursor is placed at the first frame's
					// input position, passed through ConvWinSize_I2I.
					SetAutoMoveMouseCursor(ConvWinSize_I2I(INT_SP_BGI_FRAME_INPUT_CUR_X[0]), ConvWinSize_I2I(INT_SP_BGI_FRAME_INPUT_CUR_Y[0]));
				}
				// Example: with int_fade_sp at 15, the alpha goes 255, 240, and on down to 0 over
				// 17 calls; any overshoot below 0 is clamped before state 424 is entered.
				Program.int_alpha_back -= Program.int_fade_sp;
				if (Program.int_alpha_back <= 0) {
					Program.int_alpha_back = 0;
					Program.int_state = 424;
				}
				
			} else if (Program.int_state == 424) {   // 通常処理
				InputSpecialEventCG();
				ChangeAlphaSpecialEventCG();
				ScrollList(INT_SCR_BGI_ST_Y_MAX);
				
			} else if (Program.int_state == 425) {   // 画像表示
				// The full-screen picture's alpha rises by 10 per call while flg_sp_bgi_image_fi
				// is true and falls by 10 once it is cleared; ChangeAlpha applies the step.
				int int_change = 10;
				if (!Program.flg_sp_bgi_image_fi) {
					int_change *= -1;
				}
				Program.int_sp_bgi_image_alpha = ChangeAlpha(Program.int_sp_bgi_image_alpha, int_change);
				
				if (Program.flg_sp_bgi_image_fi) {
					// Left click and key 13 act the same way: they step to the next unlocked
					// variant after int_sel_sp_eve_pic_element and restart its alpha at 0, or
					// start the fade-out if no later variant is unlocked. SE91 plays in both
					// cases.
					if (Program.flg_click[(int)en_MOUSE_STATE.LEFT] & !Program.flg_clickkeep[(int)en_MOUSE_STATE.LEFT]) {   // クリックまたは←↑→↓Enter 次選択肢へ送り
						Program.flg_clickkeep[(int)en_MOUSE_STATE.LEFT] = true;
						bool flg_next = false;
						// Example: with unlock flags {true, false, true} and variant 0 shown, the
						// search skips index 1 and shows index 2; from index 2 nothing follows, so
						// the viewer begins closing.
						for (int i = (Program.int_sel_sp_eve_pic_element + 1); i < flg_sp_use_bgi[Program.int_sel_sp_eve_pic].Length; i++) {
							if (flg_sp_use_bgi[Program.int_sel_sp_eve_pic][i]) {
								flg_next = true;
								Program.int_sel_sp_eve_pic_element = i;
								Program.int_sp_bgi_image_alpha = 0;
								break;
							}
						}
						if (!flg_next) {
							Program.flg_sp_bgi_image_fi = false;
						}
						Program.PlaySound(1, GetFileElementNum(str_use_se, "SE91"));
					} else if (Program.flg_keys[(int)en_KEY_STATE.ENTER] & !Program.flg_keyskeep[(int)en_KEY_STATE.ENTER]) {
						Program.flg_keyskeep[(int)en_KEY_STATE.ENTER] = true;
						bool flg_next = false;
						for (int i = (Program.int_sel_sp_eve_pic_element + 1); i < flg_sp_use_bgi[Program.int_sel_sp_eve_pic].Length; i++) {
							if (flg_sp_use_bgi[Program.int_sel_sp_eve_pic][i]) {
								flg_next = true;
								Program.int_sel_sp_eve_pic_element = i;
								Program.int_sp_bgi_image_alpha = 0;
								break;
							}
						}
						if (!flg_next) {
							Program.flg_sp_bgi_image_fi = false;
						}
						Program.PlaySound(1, GetFileElementNum(str_use_se, "SE91"));
					} else if (Program.flg_click[(int)en_MOUSE_STATE.RIGHT] & !Program.flg_clickkeep[(int)en_MOUSE_STATE.RIGHT]) {   // 右クリックまたはCtrl 終了
						Program.flg_clickkeep[(int)en_MOUSE_STATE.RIGHT] = true;
						Program.PlaySound(1, GetFileElementNum(str_use_se, "SE92"));
						Program.flg_sp_bgi_image_fi = false;
					} else if (Program.flg_keys[16] & !Program.flg_keyskeep[16]) {
						Program.flg_keyskeep[16] = true;
						Program.PlaySound(1, GetFileElementNum(str_use_se, "SE92"));
						Program.flg_sp_bgi_image_fi = false;
					}
				} else {
					// Once the alpha reaches 0, the texture of every unlocked variant of this
					// picture is disposed before the list state 424 resumes.
					if (Program.int_sp_bgi_image_alpha <= 0) {
						int int_tmp = Program.int_sel_sp_eve_pic;
						for (int i = 0; i < flg_sp_use_bgi[Program.int_sel_sp_eve_pic].Length; i++) {
							if (flg_sp_use_bgi[Program.int_sel_sp_eve_pic][i]) {
								string str_fname = str_sp_use_bgi[Program.int_sel_sp_eve_pic][i][0];
								bool flg_exact = false;
								// Variant names are looked up in str_use_tex_bgi; for the first
								// variant only, a lookup without an exact match is retried with
								// the first five characters of the name.
								int_tmp = GetFileElementNum(str_use_tex_bgi, str_fname, out flg_exact);
								if (i == 0 & !flg_exact) {
									str_fname = str_fname.Substring(0, 5);
									int_tmp = GetFileElementNum(str_use_tex_bgi, str_fname);
								}
								Program.DX.tex_bgi[int_tmp].Dispose();
							}
						}
						Program.int_state = 424;
					}
				}
				
			} else if (Program.int_state == 426) {   //  一つ若い選択肢画像
				// Previous-page slide: both page offsets move right by twice int_loop_state per
				// call, for example +20 when it is 10. Once the current page passes x 1280, both
				// offsets reset to 0, the page index drops by one and input resumes.
				Program.int_posx_sp_eve_page_top += 2 * Program.int_loop_state;
				Program.int_posx_sp_eve_page_sec += 2 * Program.int_loop_state;
				
				if (Program.int_posx_sp_eve_page_top > 1280) {
					Program.int_posx_sp_eve_page_top = 0;
					Program.int_posx_sp_eve_page_sec = 0;
					Program.int_sel_sp_eve_page--;
					Program.int_state = 424;
				}
				
			} else if (Program.int_state == 427) {   //  一つ若い選択肢画像_フェード
				// Page change with a fade: the overlay rises by 5 per call, which takes 51 calls
				// from 0 to 255. The page index then drops and the screen restarts at 420;
				// InitializeSpecialEventCG does not reset int_sel_sp_eve_page, so the new page
				// carries through.
				Program.int_alpha_back += 5;
				if (Program.int_alpha_back >= 255) {
					Program.int_alpha_back = 255;
					// While flg_skip_delay is set, the alpha stays at 255 and this check repeats
					// on later calls.
					if (!Program.flg_skip_delay) {
						Program.int_sel_sp_eve_page--;
						Program.int_state = 420;
					}
				}
				
			} else if (Program.int_state == 428) {   //  一つ新しい選択肢画像
				// Next-page slide mirrors state 426: the offsets move left until the second page's
				// offset goes below 0, then both reset and the page index rises by one.
				Program.int_posx_sp_eve_page_top -= 2 * Program.int_loop_state;
				Program.int_posx_sp_eve_page_sec -= 2 * Program.int_loop_state;
				
				if (Program.int_posx_sp_eve_page_sec < 0) {
					Program.int_posx_sp_eve_page_top = 0;
					Program.int_posx_sp_eve_page_sec = 0;
					Program.int_sel_sp_eve_page++;
					Program.int_state = 424;
				}
				
			} else if (Program.int_state == 429) {   //  一つ新しい選択肢画像_フェード
				Program.int_alpha_back += 5;
				if (Program.int_alpha_back >= 255) {
					Program.int_alpha_back = 255;
					if (!Program.flg_skip_delay) {
						Program.int_sel_sp_eve_page++;
						Program.int_state = 420;
					}
				}
				
			} else if (Program.int_state == 438) {
				// Result 1 returns to the list and result 2 starts the fade-out from alpha 0; any
				// other result keeps the box open for another call.
				int int_res = Program.InputMessageBoxYESNO();
				if (int_res == 1) {
					Program.int_state = 424;
				} else if (int_res == 2) {
					Program.int_alpha_back = 0;
					Program.int_state = 439;
				}
				
			} else if (Program.int_state == 439) {   // フェードアウト
				Program.int_alpha_back += Program.int_fade_sp;
				
				if (Program.int_alpha_back >= 255) {
					Program.int_alpha_back = 255;
					// At full cover, system texture slot 6 is unflagged and disposed; the null
					// check covers a slot that holds no texture.
					int int_tmp2 = 6;
					flg_use_tex_sys[int_tmp2] = false;
					flg_use_tex_sys_load[int_tmp2] = false;
					if (DX.tex_sys[int_tmp2] != null) {
						DX.tex_sys[int_tmp2].Dispose();
					}
					// The move to state 400 waits until flg_skip_delay is cleared, so this block
					// repeats on later calls with the alpha held at 255.
					if (!Program.flg_skip_delay) {
						Program.int_state = 400;
					}
				}
			}
		}
		/// <summary>
		/// Unlike the gallery, this state machine loads only the "sys" image group and adds an
		/// EffBGM_SP call to its input state.
		/// </summary>
		private static void SpecialBGM() {   // 特別編（BGM試聴）
			int int_load_state = 0;
			
			if (Program.int_state == 440) {   // 初期設定
				InitializeSpecialBGM();
				Program.int_state = 441;
				
			} else if (Program.int_state == 441) {   // 画像ロード
				int_load_state = Program.LoadUseImage("sys");
				if (int_load_state == 0) {
					Program.int_state = 442;
					Program.flg_skip_delay = false;
				} else if (int_load_state < 0) {
					Program.int_state_keep = Program.int_state;
					Program.int_state = 800;
				}
			} else if (Program.int_state == 442) {   // 音源ロード
				int_load_state = Program.LoadUseSound();
				if (int_load_state == 0) {
					Program.flg_skip_delay = false;
					Program.int_alpha_back = 255;
					Program.int_state = 443;
				}
			} else if (Program.int_state == 443) {   // フェードイン
				// The search starts after int_sel_sp_bgm, which InitializeSpecialBGM sets to -1,
				// so it finds the lowest unlocked track. That track is fetched with GetUseSound
				// and, if not disposed, set to volume -10000, the DirectX minimum, so it starts
				// silent.
				if (Program.int_loop_state == 0) {
					int tmp_no = -1;
					int tmp_row = 0;
					for (int i = (Program.int_sel_sp_bgm + 1); i < flg_sp_use_bgm.Length; i++) {
						if (flg_sp_use_bgm[i]) {
							tmp_no = i;
							GetUseSound("bgm", tmp_no);
							if (!Program.DX.bgm[tmp_no].Disposed) {
								Program.DX.bgm[tmp_no].Volume = -10000;
							}
							break;
						}
					}
					// If no track is unlocked, the play, selection and row indices stay at -1, and
					// row 0 supplies the cursor position below.
					Program.int_play_sp_bgm = tmp_no;
					Program.int_sel_sp_bgm = tmp_no;
					Program.int_sel_sp_bgm_row = tmp_no;
					int int_row = 0;
					if (tmp_no >= 0) {
						flg_sp_bgm_sel_fi[tmp_no] = true;
						int_row = tmp_no;
					}
					// tmp_row is the row's list Y plus the scroll offset int_scr_draw_st_y; a row
					// outside the band from INT_SCR_BGM_ROW_MIN_Y to INT_SCR_BGM_ROW_MAX_Y forces
					// a scroll.
					tmp_row = INT_SP_BGM_NAME_INPUT_CUR_Y[int_row] + Program.int_scr_draw_st_y;
					if (tmp_row < INT_SCR_BGM_ROW_MIN_Y | tmp_row > INT_SCR_BGM_ROW_MAX_Y) {
						Program.flg_mov_scr_bar = true;
						int tmp_pos = 0;
						if (tmp_row < INT_SCR_BGM_ROW_MIN_Y) {
							tmp_pos = INT_SCR_BGM_ROW_MIN_Y;
						} else {
							tmp_pos = INT_SCR_BGM_ROW_MAX_Y;
						}
						tmp_row = tmp_pos;
						// The scroll amount is the negated distance from the row to the band edge
						// it crossed. Example: a row at Y 900 with a band bottom of 600 gives
						// tmp_v -300, and the cursor is placed at 600.
						int tmp_v = INT_SP_BGM_NAME_INPUT_CUR_Y[int_row] - tmp_pos;
						tmp_v *= -1;
						ScrollPos_DRAW(Program.INT_SCR_BGM_ST_Y_MAX, tmp_v);
					}
					SetAutoMoveMouseCursor(ConvWinSize_I2I(INT_SP_BGM_NAME_INPUT_CUR_X), ConvWinSize_I2I(tmp_row));
				}
				Program.int_alpha_back -= Program.int_fade_sp;
				if (Program.int_alpha_back <= 0) {
					Program.int_alpha_back = 0;
					Program.int_state = 444;
				}
				
			} else if (Program.int_state == 444) {   // 通常処理
				InputSpecialBGM();
				ChangeAlphaSpecialBGM();
				ScrollList(INT_SCR_BGM_ST_Y_MAX);
				EffBGM_SP();
				
			} else if (Program.int_state == 458) {
				// Same handling as state 438: result 1 returns to state 444 and result 2 fades out
				// through state 459.
				int int_res = Program.InputMessageBoxYESNO();
				if (int_res == 1) {
					Program.int_state = 444;
				} else if (int_res == 2) {
					Program.int_alpha_back = 0;
					Program.int_state = 459;
				}
				
			} else if (Program.int_state == 459) {   // フェードアウト
				Program.int_alpha_back += Program.int_fade_sp;
				
				if (Program.int_alpha_back >= 255) {
					Program.int_alpha_back = 255;
					int int_tmp2 = 6;
					flg_use_tex_sys[int_tmp2] = false;
					flg_use_tex_sys_load[int_tmp2] = false;
					if (DX.tex_sys[int_tmp2] != null) {
						DX.tex_sys[int_tmp2].Dispose();
					}
					// All BGM use flags are cleared first, so DisposeUnuseSound runs with no track
					// marked as in use.
					for (int i = 0; i < flg_use_bgm.Length; i++) {
						flg_use_bgm[i] = false;
					}
					DisposeUnuseSound();
					
					if (!Program.flg_skip_delay) {
						Program.int_state = 400;
						// StopSound(0, i) is called for each unlocked track only once the delay
						// flag allows leaving for state 400.
						for (int i = 0; i < flg_sp_use_bgm.Length; i++) {
							if (flg_sp_use_bgm[i]) {
								Program.StopSound(0, i);
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// The tips list, one state per call in the same steps as SpecialBGM: 460 initializes, 461
		/// loads the system images, 462 the sounds, 463 fades in, 464 takes input, 479 fades out
		/// back to the extras menu (400), or to play when the play menu opened it. Up and down
		/// move among the entries that play has added (flg_transit_tips), as does the mouse over a
		/// drawn list row; Enter or a left click shows the selected one, and Esc, a right click or a
		/// click on Back leaves.
		/// </summary>
		private static void SpecialTips() {   // 特別編（用語集）
			int int_load_state = 0;

			if (Program.int_state == 460) {   // 初期設定
				InitializeSpecialTips();
				SetUseData_SpecialTips(0, 0);   // the tips' own pictures are loaded with the system images
				Program.int_state = 461;
			} else if (Program.int_state == 461) {   // 画像ロード
				int_load_state = Program.LoadUseImage("sys");
				if (int_load_state == 0) {
					Program.int_state = 462;
					Program.flg_skip_delay = false;
				} else if (int_load_state < 0) {
					Program.int_state_keep = Program.int_state;
					Program.int_state = 800;
				}
			} else if (Program.int_state == 462) {   // 音源ロード
				int_load_state = Program.LoadUseSound();
				if (int_load_state == 0) {
					Program.flg_skip_delay = false;
					Program.int_alpha_back = 255;
					Program.int_state = 463;
				}
			} else if (Program.int_state == 463) {   // フェードイン
				Program.int_alpha_back -= Program.int_fade_sp;
				if (Program.int_alpha_back <= 0) {
					Program.int_alpha_back = 0;
					Program.int_state = 464;
				}
			} else if (Program.int_state == 464) {   // 通常処理
				// The mouse picks the list row it is over, as drawn by DrawSpecialTips (rows
				// scrolled out of the list band and tips not yet added are skipped), and the Back
				// button, and a left click then acts on what it is over.
				bool flg_row = false;
				InitializeArrayFlg(flg_sp_tips_sel_fi, false, -1);
				for (int i = 0; i < INT_SP_TIPS_NAME1_WIN_Y.Length; i++) {
					int row_y = Program.int_list_scr_draw_st_y + INT_SP_TIPS_NAME1_WIN_Y[i] - 5;
					if (flg_transit_tips[i] && row_y >= INT_SCR_TIPS_ROW_MIN_Y && row_y <= INT_SCR_TIPS_ROW_MAX_Y &&
						CheckCursorInsideRange(int_mouse_posx, int_mouse_posy, INT_SP_TIPS_NAME1_WIN_X, row_y, INT_SP_TIPS_NAME1_TEX_W, INT_SP_TIPS_NAME1_TEX_H, DX.dbl_zoom)) {
						if (Program.int_sel_sp_tips != i) PlaySound(1, GetFileElementNum(str_use_se, "SE90"));
						Program.int_sel_sp_tips = i;
						Program.int_sel_sp_tips_row = i;
						flg_sp_tips_sel_fi[i] = true;
						flg_row = true;
						break;
					}
				}
				bool flg_back = CheckCursorInsideRange(int_mouse_posx, int_mouse_posy, INT_SP_TIPS_BACK1_WIN_X, INT_SP_TIPS_BACK1_WIN_Y, INT_SP_TIPS_BACK1_TEX_W, INT_SP_TIPS_BACK1_TEX_H, DX.dbl_zoom);
				if (flg_back & !flg_sp_tips_back_fi) PlaySound(1, GetFileElementNum(str_use_se, "SE90"));
				flg_sp_tips_back_fi = flg_back;
				if (!flg_row && Program.int_sel_sp_tips >= 0) flg_sp_tips_sel_fi[Program.int_sel_sp_tips] = true;
				bool flg_leave = false;
				if (flg_click[(int)en_MOUSE_STATE.LEFT] & !flg_clickkeep[(int)en_MOUSE_STATE.LEFT] & !flg_row) {
					flg_clickkeep[(int)en_MOUSE_STATE.LEFT] = true;
					flg_leave = flg_back;
				}
				int step = 0;
				if (flg_keys[(int)DX.MyKey.UP_ARROW] & !flg_keyskeep[(int)DX.MyKey.UP_ARROW]) {
					flg_keyskeep[(int)DX.MyKey.UP_ARROW] = true;
					step = -1;
				} else if (flg_keys[(int)DX.MyKey.DOWN_ARROW] & !flg_keyskeep[(int)DX.MyKey.DOWN_ARROW]) {
					flg_keyskeep[(int)DX.MyKey.DOWN_ARROW] = true;
					step = 1;
				}
				// The next entry in that direction that play has added is selected.
				for (int i = Program.int_sel_sp_tips + step; step != 0 && i >= 0 && i < INT_SP_TIPS_NAME1_WIN_Y.Length; i += step) {
					if (flg_transit_tips[i]) {
						PlaySound(1, GetFileElementNum(str_use_se, "SE90"));
						Program.int_sel_sp_tips = i;
						Program.int_sel_sp_tips_row = i;
						break;
					}
				}
				if (((flg_keys[(int)DX.MyKey.ENT] & !flg_keyskeep[(int)DX.MyKey.ENT]) | (flg_click[(int)en_MOUSE_STATE.LEFT] & !flg_clickkeep[(int)en_MOUSE_STATE.LEFT])) && Program.int_sel_sp_tips >= 0) {
					flg_keyskeep[(int)DX.MyKey.ENT] = true;
					flg_clickkeep[(int)en_MOUSE_STATE.LEFT] = true;
					PlaySound(1, GetFileElementNum(str_use_se, "SE92"));
					Program.int_show_sp_tips = Program.int_sel_sp_tips;
					str_tips_text_draw = str_tips_text[Program.int_show_sp_tips].Split('\n');
				} else if (flg_leave | (flg_keys[(int)DX.MyKey.ESC] & !flg_keyskeep[(int)DX.MyKey.ESC]) | (flg_click[(int)en_MOUSE_STATE.RIGHT] & !flg_clickkeep[(int)en_MOUSE_STATE.RIGHT])) {
					flg_keyskeep[(int)DX.MyKey.ESC] = true;
					flg_clickkeep[(int)en_MOUSE_STATE.RIGHT] = true;
					Program.int_alpha_back = 0;
					Program.int_state = 479;
				}
				ChangeAlphaSpecialTIPS();
				ScrollList_TipsList(INT_SCR_TIPS_ST_Y_MAX);
			} else if (Program.int_state == 479) {   // フェードアウト
				Program.int_alpha_back += Program.int_fade_sp;
				if (Program.int_alpha_back >= 255) {
					Program.int_alpha_back = 255;
					// Opened from the play menu (220 or 231 kept), play restarts at 200 with 479
					// kept, as the settings screen does at 299.
					if (!Program.flg_skip_delay) {
						if (Program.int_state_keep == 220 || Program.int_state_keep == 231) {
							for (int i = 0; i < int_text_alpha.Length; i++) int_text_alpha[i] = 0;
							DrawInfo.alpha_text = 0;
							Program.int_state = 200;
							Program.int_state_keep = 479;
						} else Program.int_state = 400;
					}
				}
			}
		}

		/// <summary>
		/// Resets the music room's scroll position, menu selections and highlight fades. The volume
		/// starts from int_set_vol_bgm and is passed to SetMaxVolumeBGM, and every selection and
		/// play index starts at -1, so no track is selected or playing.
		/// </summary>
		private static void InitializeSpecialBGM() {   // 処理の初期化
            // 1ページ分スクロール
            Program.int_scr_draw_st_y = 0;          // スクロールバーで動かす枠画像Y座標（初期）
            Program.int_scr_draw_st_move_y = 0;     // スクロールバーで動かす枠画像Y座標
            Program.int_scr_draw_bar_y = INT_SCR_BAR_Y_MIN;       // スクロールバーY座標（初期） 動かす
            Program.int_scr_draw_bar_move_y = INT_SCR_BAR_Y_MIN;  // スクロールバーY座標 動かす
            // その他のスクロール類
            Program.int_scr_draw_pos_rate = 0;    // キー、マウス操作時の、X上のバーを動かせる距離に対する割合
            Program.int_scr_draw_pos_rate_change = 5;    // 加速幅
            Program.str_sel_sp_bgm_menu = "";
            Program.str_sel_sp_bgm_menu_PV = STR_SP_BGM_MENU[0];
            Program.str_sel_sp_bgm_play_menu = "";
            Program.str_sp_bgm_play_menu = "stop";
            Program.int_sp_bgm_vol = int_set_vol_bgm;
            Program.int_sel_sp_bgm_vol = -1;
            Program.SetMaxVolumeBGM(Program.int_sp_bgm_vol);
            Program.int_sel_sp_bgm = -1;
            Program.int_sel_sp_bgm_row = -1;
            Program.int_play_sp_bgm = -1;
			Program.flg_sel_sp_bgm_play_menu = false;
			Program.flg_sel_cancel = false;
			Program.flg_sel_scr_arc = false;
			Program.flg_scr_arrow_up_fi = false;
			Program.int_scr_arrow_up_alpha = INT_TEXT_CLEAR;
			Program.flg_sel_scr_arrow_up = false;
			Program.flg_scr_arrow_down_fi = false;
			Program.int_scr_arrow_down_alpha = INT_TEXT_CLEAR;
			Program.flg_sel_scr_arrow_down = false;
			Program.flg_scr_bar_fi = false;
			Program.flg_sp_bgm_play_bgm_fi = true;
			Program.int_sp_bgm_alpha_rate = 100;
			Program.flg_sp_bgm_alpha_rate_fi = false;
			Program.InitializeArrayInt(int_sp_bgm_play_menu_alpha, 0, -1);
			Program.InitializeArrayInt(int_sp_bgm_vol_alpha, 0, -1);
			Program.flg_sp_bgm_play_menu_title_fi = false;
			Program.int_sp_bgm_play_menu_title_alpha = 0;
			Program.flg_sp_bgm_vol_title_fi = false;
			Program.int_sp_bgm_vol_title_alpha = 0;
			
			// With flg_debug_fps set, every track is marked unlocked before the use data is built.
			if (Program.flg_debug_fps) {   // テスト
				for (int i = 0; i < flg_sp_use_bgm.Length; i++) {
					flg_sp_use_bgm[i] = true;
				}
			}
			// The use flags are rebuilt before the three DisposeUnuseImage calls, so those calls
			// run with this screen's flags rather than the previous screen's.
			SetUseData_SpecialBGM();
			Program.DisposeUnuseImage("sys");
			Program.DisposeUnuseImage("cha");
			Program.DisposeUnuseImage("bgi");
		}
		/// <summary>
		/// Resets the gallery to picture 0, variant 0, row 0 and column 0, with the current page at
		/// x 0 and the following page at x 1280. int_sel_sp_eve_page is left unchanged, which lets
		/// states 427 and 429 restart here on a different page.
		/// </summary>
		private static void InitializeSpecialEventCG() {   // 処理の初期化
            // 1ページ分スクロール
            Program.int_scr_draw_st_y = 0;          // スクロールバーで動かす枠画像Y座標（初期）
            Program.int_scr_draw_st_move_y = 0;     // スクロールバーで動かす枠画像Y座標
            Program.int_scr_draw_bar_y = INT_SCR_BAR_Y_MIN;       // スクロールバーY座標（初期） 動かす
            Program.int_scr_draw_bar_move_y = INT_SCR_BAR_Y_MIN;  // スクロールバーY座標 動かす
            // その他のスクロール類
            Program.int_scr_draw_pos_rate = 0;    // キー、マウス操作時の、X上のバーを動かせる距離に対する割合
            Program.int_scr_draw_pos_rate_change = 5;    // 加速幅
            // Unlike the music room, the scroll bar starts with its fade flag set and its alpha at
            // 255.
            Program.flg_scr_bar_fi = true;
			Program.int_scr_bar_alpha = 255;
			Program.flg_scr_arrow_up_fi = false;
			Program.int_scr_arrow_up_alpha = INT_TEXT_CLEAR;
			Program.flg_sel_scr_arrow_up = false;
			Program.flg_scr_arrow_down_fi = false;
			Program.int_scr_arrow_down_alpha = INT_TEXT_CLEAR;
			Program.flg_sel_scr_arrow_down = false;
			Program.int_scr_input_keep_cnt = 0;//60を通常速度とする
			Program.int_sel_sp_eve_pic = 0;
			Program.int_sel_sp_eve_pic_element = 0;//初期画像A0
			Program.int_sel_sp_eve_row = 0;
			Program.int_sel_sp_eve_col = 0;
			Program.int_posx_sp_eve_page_top = 0;//0からスライドイン　当ページ
			Program.int_posx_sp_eve_page_sec = 1280;//1280から　次ページ
			
			flg_sel_cancel = false;
			flg_sel_arrow_next = false;
			flg_sel_arrow_prev = false;
			
			// With flg_debug_fps set, every variant of every picture is marked unlocked.
			if (Program.flg_debug_fps) {   // テスト
				for (int i = 0; i < flg_sp_use_bgi.Length; i++) {
					for (int j = 0; j < flg_sp_use_bgi[i].Length; j++) {
						flg_sp_use_bgi[i][j] = true;
					}
				}
			}
			SetUseData_SpecialEventCG();
			Program.DisposeUnuseImage("sys");
			Program.DisposeUnuseImage("cha");
			Program.DisposeUnuseImage("bgi");
		}
		/// <summary>
		/// Sets up the glossary with two separate scroll states: int_data_* for the body text and
		/// int_list_* for the entry list. No entry is selected or shown, the drawn text is emptied,
		/// and every flag in flg_sp_tips_sel_fi starts true.
		/// </summary>
		private static void InitializeSpecialTips() {   // 処理の初期化
            // 本文スクロール
            Program.int_data_scr_draw_st_y = 0;          // スクロールバーで動かす枠画像Y座標（初期）
            Program.int_data_scr_draw_st_move_y = 0;     // スクロールバーで動かす枠画像Y座標
            Program.int_data_scr_draw_bar_y = INT_DATA_SCR_BAR_Y_MIN;       // スクロールバーY座標（初期） 動かす
            Program.int_data_scr_draw_bar_move_y = INT_DATA_SCR_BAR_Y_MIN;  // スクロールバーY座標 動かす
            Program.int_data_scr_draw_pos_rate = 0;    // キー、マウス操作時の、X上のバーを動かせる距離に対する割合
            // リストスクロール
            Program.int_list_scr_draw_st_y = 0;          // スクロールバーで動かす枠画像Y座標（初期）
            Program.int_list_scr_draw_st_move_y = 0;     // スクロールバーで動かす枠画像Y座標
            Program.int_list_scr_draw_bar_y = INT_LIST_SCR_BAR_Y_MIN;       // スクロールバーY座標（初期） 動かす
            Program.int_list_scr_draw_bar_move_y = INT_LIST_SCR_BAR_Y_MIN;  // スクロールバーY座標 動かす
            Program.int_list_scr_draw_pos_rate = 0;    // キー、マウス操作時の、X上のバーを動かせる距離に対する割合
            Program.int_list_scr_draw_pos_rate_change = 5;    // 加速幅
            Program.str_sel_sp_tips_menu = "";
            Program.int_sel_sp_tips = -1;
            Program.int_sel_sp_tips_row = -1;
            Program.int_show_sp_tips = -1;
			flg_sel_cancel = false;
			flg_sel_data_scr_arc = false;
			flg_sel_list_scr_arc = false;
			// An empty array is used rather than null, so the drawn text has length 0.
			str_tips_text_draw = new string[0];
			// 本文スクロールバー
			flg_data_scr_arrow_up_fi = false;
			int_data_scr_arrow_up_alpha = INT_TEXT_CLEAR;
			flg_sel_data_scr_arrow_up = false;
			flg_data_scr_arrow_down_fi = false;
			int_data_scr_arrow_down_alpha = INT_TEXT_CLEAR;
			flg_sel_data_scr_arrow_down = false;
			flg_data_scr_bar_fi = false;
			// リストスクロールバー
			flg_list_scr_arrow_up_fi = false;
			int_list_scr_arrow_up_alpha = INT_TEXT_CLEAR;
			flg_sel_list_scr_arrow_up = false;
			flg_list_scr_arrow_down_fi = false;
			int_list_scr_arrow_down_alpha = INT_TEXT_CLEAR;
			flg_sel_list_scr_arrow_down = false;
			flg_list_scr_bar_fi = false;
			
			flg_sp_tips_img_fi = true;
			InitializeArrayFlg(flg_sp_tips_sel_fi, true, -1);
			int_sp_tips_alpha_rate = 100;
			flg_sp_tips_alpha_rate_fi = false;
			
			SetUseData_SpecialTips();
			Program.DisposeUnuseImage("sys");
			Program.DisposeUnuseImage("cha");
			Program.DisposeUnuseImage("bgi");
		}
		/// <summary>
		/// Clears the character, background, BGM and SE use and load flags, then marks system
		/// textures 0 to 4 and the five gallery sound effects; system flags above 4 keep their
		/// earlier values.
		/// </summary>
		private static void SetUseData_SpecialEventCG() {   // 画像・音声利用情報の初期化
			InitializeArrayFlg(flg_use_tex_cha, false, int_dummy_cha_no);
			InitializeArrayFlg(flg_use_tex_bgi, false, int_dummy_bgi_no);
			InitializeArrayFlg(flg_use_tex_cha_load, false, int_dummy_cha_no);
			InitializeArrayFlg(flg_use_tex_bgi_load, false, int_dummy_bgi_no);
			InitializeArrayFlg(flg_use_bgm, false, int_dummy_bgm_no);
			InitializeArrayFlg(flg_use_se, false, int_dummy_se_no);
			InitializeArrayFlg(flg_use_bgm_load, false, int_dummy_bgm_no);
			InitializeArrayFlg(flg_use_se_load, false, int_dummy_se_no);
			
			// The two tests together mark indices 0 to 4; if the array is shorter, the loop simply
			// ends earlier.
			for (int i = 0; i < flg_use_tex_sys.Length; i++) {
				if (i >= 0 & i <= 3) {
					flg_use_tex_sys[i] = true;
				}
				if (i == 4) {
					flg_use_tex_sys[i] = true;
				}
			}
			
			// SE91 and SE92 are the advance and close sounds played in state 425.
			flg_use_se[GetFileElementNum(str_use_se, "SE90")] = true;
			flg_use_se[GetFileElementNum(str_use_se, "SE91")] = true;
			flg_use_se[GetFileElementNum(str_use_se, "SE92")] = true;
			flg_use_se[GetFileElementNum(str_use_se, "SE94")] = true;
			flg_use_se[GetFileElementNum(str_use_se, "SE95")] = true;
		}
		/// <summary>
		/// Performs the same resets as the gallery version but marks SE88, SE90, SE91 and SE92. No
		/// BGM is flagged here, because state 443 fetches the first unlocked track directly.
		/// </summary>
		private static void SetUseData_SpecialBGM() {   // 画像・音声利用情報の初期化
			InitializeArrayFlg(flg_use_tex_cha, false, int_dummy_cha_no);
			InitializeArrayFlg(flg_use_tex_bgi, false, int_dummy_bgi_no);
			InitializeArrayFlg(flg_use_tex_cha_load, false, int_dummy_cha_no);
			InitializeArrayFlg(flg_use_tex_bgi_load, false, int_dummy_bgi_no);
			InitializeArrayFlg(flg_use_bgm, false, int_dummy_bgm_no);
			InitializeArrayFlg(flg_use_se, false, int_dummy_se_no);
			InitializeArrayFlg(flg_use_bgm_load, false, int_dummy_bgm_no);
			InitializeArrayFlg(flg_use_se_load, false, int_dummy_se_no);
			
			for (int i = 0; i < flg_use_tex_sys.Length; i++) {
				if (i >= 0 & i <= 3) {
					flg_use_tex_sys[i] = true;
				}
				if (i == 4) {
					flg_use_tex_sys[i] = true;
				}
			}
			
			flg_use_se[GetFileElementNum(str_use_se, "SE88")] = true;
			flg_use_se[GetFileElementNum(str_use_se, "SE90")] = true;
			flg_use_se[GetFileElementNum(str_use_se, "SE91")] = true;
			flg_use_se[GetFileElementNum(str_use_se, "SE92")] = true;
		}
		/// <summary>
		/// Besides the same resets, marks system textures 1, 5 to 18 and 612 to 678, and sets a BGM
		/// use flag for each unlocked track at the same index in both arrays.
		/// </summary>
		private static void SetUseData_SpecialBGM(int page) {
			InitializeArrayFlg(flg_use_tex_cha, false, int_dummy_cha_no);
			InitializeArrayFlg(flg_use_tex_bgi, false, int_dummy_bgi_no);
			InitializeArrayFlg(flg_use_tex_cha_load, false, int_dummy_cha_no);
			InitializeArrayFlg(flg_use_tex_bgi_load, false, int_dummy_bgi_no);
			InitializeArrayFlg(flg_use_bgm, false, int_dummy_bgm_no);
			InitializeArrayFlg(flg_use_se, false, int_dummy_se_no);
			InitializeArrayFlg(flg_use_bgm_load, false, int_dummy_bgm_no);
			InitializeArrayFlg(flg_use_se_load, false, int_dummy_se_no);
			
			for (int i = 0; i < flg_use_tex_sys.Length; i++) {
				// & binds tighter than |, so the test reads: i is 1, or i is in 5 to 18, or i is
				// in 612 to 678.
				if (i == 1 | i >= 5 & i <= 18 | i >= 612 & i <= 678) {
					flg_use_tex_sys[i] = true;
				}
			}
			for (int i = 0; i < flg_sp_use_bgm.Length; i++) {
				if (flg_sp_use_bgm[i]) {
					flg_use_bgm[i] = true;
				}
			}
			
			flg_use_se[GetFileElementNum(str_use_se, "SE90")] = true;
			flg_use_se[GetFileElementNum(str_use_se, "SE91")] = true;
			flg_use_se[GetFileElementNum(str_use_se, "SE92")] = true;
		}
		
        /// <summary>
        /// Marks system textures 0 to 4 and SE90 to SE92 without clearing any flag first, so flags
        /// already set by an earlier screen stay set.
        /// </summary>
        private static void SetUseData_SpecialTips() {   // 画像・音声利用情報の初期化
			for (int i = 0; i < flg_use_tex_sys.Length; i++) {
				if (i >= 0 & i <= 3) {
					flg_use_tex_sys[i] = true;
				}
				if (i == 4) {
					flg_use_tex_sys[i] = true;
				}
			}
			
			flg_use_se[GetFileElementNum(str_use_se, "SE90")] = true;
			flg_use_se[GetFileElementNum(str_use_se, "SE91")] = true;
			flg_use_se[GetFileElementNum(str_use_se, "SE92")] = true;
		}
        /// <summary>
        /// Clears only the background flags, then marks system textures 1, 5 to 18 and 679 to 694
        /// plus five sound effects; character, BGM and other SE flags keep their values.
        /// </summary>
        private static void SetUseData_SpecialTips(int cha, int page) {
			InitializeArrayFlg(flg_use_tex_bgi, false, int_dummy_bgi_no);
			InitializeArrayFlg(flg_use_tex_bgi_load, false, int_dummy_bgi_no);
			
			for (int i = 0; i < flg_use_tex_sys.Length; i++) {
				// By the same precedence as above, this marks index 1 and the two ranges 5 to 18
				// and 679 to 694.
				if (i == 1 | i >= 5 & i <= 18 | i >= 679 & i <= 694) {
					flg_use_tex_sys[i] = true;
				}
			}
			
			flg_use_se[GetFileElementNum(str_use_se, "SE90")] = true;
			flg_use_se[GetFileElementNum(str_use_se, "SE91")] = true;
			flg_use_se[GetFileElementNum(str_use_se, "SE92")] = true;
			flg_use_se[GetFileElementNum(str_use_se, "SE94")] = true;
			flg_use_se[GetFileElementNum(str_use_se, "SE95")] = true;
		}
	}
}
