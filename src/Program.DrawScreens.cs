/*
 * Renders the game's screens with Direct3D and a sprite batch, choosing what to show from the
 * shared int_state value. DrawTitle covers states 110–199, DrawNomalMode sends states 200–299 to
 * the eye-catch, novel, command, save/load and settings drawers, and DrawPrepareEnd covers
 * 800–899. A drawer clears the target, begins a scene, opens an AlphaBlend sprite batch, draws
 * layers back to front, then closes the batch and ends the scene. Text and dialogs are drawn after
 * the sprite batch closes. Fades come from shared int_alpha_* values, and scene content comes from
 * the PrevInfo/DrawInfo snapshots and the DX texture arrays.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Xml.XPath;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX.DirectSound;
using Microsoft.DirectX.AudioVideoPlayback;

namespace renvinix
{
	/// <summary>
	/// Program のまとめ説明です。
	/// </summary>
	public partial class Program
	{
		#region DrawTitle - タイトル描画
		/// <summary>
		/// タイトル描画
		/// </summary>
		private static void DrawTitle()
		{
			// i selects the texture slot in DX.tex_sys for each DrawImageTrim call, and the
			// int_sizex_pic_sys and int_sizex_tex_sys entries passed with it use the same slot.
			// States outside 110–199 match neither branch, so for them nothing is cleared or
			// drawn.
			int i;

			// ロゴ表示の時
			if (int_state >= 110 & int_state <= 119) {
				// Logo phase: only the logo is drawn, on black, faded by int_alpha_back.
				DX.device_3d.Clear(ClearFlags.Target | ClearFlags.ZBuffer, Color.Black, 1.0f, 0);	// 画面クリア
				DX.device_3d.BeginScene();						// 描画開始
				DX.sprite.Begin(SpriteFlags.AlphaBlend);		// スプライト開始
				// ロゴ
				i = 0;
				// This overload takes a texture rectangle and a destination position (here
				// 430,335). The form with four destination values, used with 0,0,1280,720 below,
				// gives a full 1280x720 destination rectangle.
				DrawImageTrim(DX.tex_sys[i], int_alpha_back,
					int_sizex_pic_sys[i], int_sizex_tex_sys[i],
					INT_TITLE_LOGO_X, INT_TITLE_LOGO_Y, INT_TITLE_LOGO_W, INT_TITLE_LOGO_H,
					430, 335, Color.White, DX.dbl_zoom);
				DX.sprite.End();								// スプライト終了
				DX.device_3d.EndScene();						// 描画終了
			}
			else if (int_state >= 120 & int_state <= 199) {
				// Menu phase: all layers share one sprite batch, so each later DrawImageTrim call
				// overdraws the earlier ones.
				DX.device_3d.Clear(ClearFlags.Target | ClearFlags.ZBuffer, Color.Black, 1.0f, 0);	// 画面クリア
				DX.device_3d.BeginScene();						// 描画開始
				DX.sprite.Begin(SpriteFlags.AlphaBlend);		// スプライト開始

				// These locals only alias the static layout arrays, because arrays are reference
				// types. The loops below therefore read the same data as the constants.
				string[] arystr_title_menu = STR_TITLE_MENU;
				bool flg_large_font = false;
				int[]
					int_title_title_tex_x = INT_TITLE_TITLE_TEX_X,
					int_title_title_tex_y = INT_TITLE_TITLE_TEX_Y,
					int_title_title_tex_w = INT_TITLE_TITLE_TEX_W,
					int_title_title_tex_h = INT_TITLE_TITLE_TEX_H;
				// The first index of these jagged arrays is the layer (i_title) and the second is
				// the menu entry column 0–4 used by the five loops below. Every inner array
				// therefore needs at least five elements.
				int[][]
					int_title_menu_tex_x = INT_TITLE_MENU_TEX_X,
					int_title_menu_tex_y = INT_TITLE_MENU_TEX_Y,
					int_title_menu_tex_w = INT_TITLE_MENU_TEX_W,
					int_title_menu_tex_h = INT_TITLE_MENU_TEX_H;
				int[]
					int_title_title_win_x = INT_TITLE_TITLE_WIN_X,
					int_title_title_win_y = INT_TITLE_TITLE_WIN_Y;
				int[][]
					int_title_menu_win_x = INT_TITLE_MENU_WIN_X,
					int_title_menu_win_y = INT_TITLE_MENU_WIN_Y;
				int
					i_title, j_title;

				// シングル単色画像
				i = 0;
				// A base fill from single-colour entry 2, faded by int_alpha_base1, goes under
				// everything else on the menu. The title background is then drawn over it at
				// int_alpha_base2.
				DrawImageTrim(DX.tex_sys[i], int_alpha_base1,
					int_sizex_pic_sys[i], int_sizex_tex_sys[i],
					INT_SINGLE_COLOR_TEX_X[2], INT_SINGLE_COLOR_TEX_Y[2],
					INT_SINGLE_COLOR_TEX_W[2], INT_SINGLE_COLOR_TEX_H[2],
					0, 0, 1280, 720, Color.White, DX.dbl_zoom);
				// ロゴ
				if (int_state == 120) {
					i = 0;
					// Only at state 120 is the logo still drawn over the base fill, at
					// int_alpha_back.
					DrawImageTrim(DX.tex_sys[i], int_alpha_back,
						int_sizex_pic_sys[i], int_sizex_tex_sys[i],
						INT_TITLE_LOGO_X, INT_TITLE_LOGO_Y, INT_TITLE_LOGO_W, INT_TITLE_LOGO_H,
						430, 335, Color.White, DX.dbl_zoom);
				}
				// 背景
				i = 2;
				DrawImageTrim(DX.tex_sys[i], int_alpha_base2,
					int_sizex_pic_sys[i], int_sizex_tex_sys[i],
					INT_TITLE_BACK_X, INT_TITLE_BACK_Y, INT_TITLE_BACK_W, INT_TITLE_BACK_H,
					0, 0, Color.White, DX.dbl_zoom);
				// メニュータイトル
				for (i_title = 0; i_title < int_title_title_tex_w.Length; i_title++) {
					// Layer alpha is taken in reverse order: layer 0 uses int_alpha_title3 and
					// layer 2 uses int_alpha_title1. Any layer past index 2 keeps alpha 0.
					j_title = 0;
					if (i_title == 0)
						j_title = int_alpha_title3;
					else if (i_title == 1)
						j_title = int_alpha_title2;
					else if (i_title == 2)
						j_title = int_alpha_title1;

					// Layers 0 and 1 come from texture slot 3 with the flag passed as true. Later
					// layers come from slot 2 with false. Every menu loop below repeats this
					// split.
					if (i_title < 2) {
						i = 3;
						flg_large_font = true;
					}
					else {
						i = 2;
						flg_large_font = false;
					}

					DrawImageTrim(DX.tex_sys[i], j_title,
						int_sizex_pic_sys[i], int_sizex_tex_sys[i],
						int_title_title_tex_x[i_title], int_title_title_tex_y[i_title], int_title_title_tex_w[i_title], int_title_title_tex_h[i_title],
						int_title_title_win_x[i_title], int_title_title_win_y[i_title],
						Color.White, flg_large_font, DX.dbl_zoom);
				}
				// メニュー文字列
				for (i_title = 0; i_title < int_title_menu_tex_w.Length; i_title++) {
					// Entry column 0 takes element 1 of each int_alpha_title_menu array, so here
					// the alpha index and the rectangle column differ.
					j_title = 0;
					if (i_title == 0)
						j_title = int_alpha_title_menu3[1];
					else if (i_title == 1)
						j_title = int_alpha_title_menu2[1];
					else if (i_title == 2)
						j_title = int_alpha_title_menu1[1];

					if (i_title < 2) {
						i = 3;
						flg_large_font = true;
					}
					else {
						i = 2;
						flg_large_font = false;
					}

					DrawImageTrim(DX.tex_sys[i], j_title,
						int_sizex_pic_sys[i], int_sizex_tex_sys[i],
						int_title_menu_tex_x[i_title][0], int_title_menu_tex_y[i_title][0], int_title_menu_tex_w[i_title][0], int_title_menu_tex_h[i_title][0],
						int_title_menu_win_x[i_title][0], int_title_menu_win_y[i_title][0], Color.White, flg_large_font, DX.dbl_zoom);
				}
				for (i_title = 0; i_title < int_title_menu_tex_w.Length; i_title++) {
					j_title = 0;
					// Column 1 takes alpha element 2. Layer 0 is drawn regardless, but layers 1
					// and 2 stay at alpha 0 unless flg_load is set.
					if (i_title == 0)
						j_title = int_alpha_title_menu3[2];
					else if (i_title == 1 & flg_load)
						j_title = int_alpha_title_menu2[2];
					else if (i_title == 2 & flg_load)
						j_title = int_alpha_title_menu1[2];

					if (i_title < 2) {
						i = 3;
						flg_large_font = true;
					}
					else {
						i = 2;
						flg_large_font = false;
					}

					DrawImageTrim(DX.tex_sys[i], j_title,
						int_sizex_pic_sys[i], int_sizex_tex_sys[i],
						int_title_menu_tex_x[i_title][1], int_title_menu_tex_y[i_title][1], int_title_menu_tex_w[i_title][1], int_title_menu_tex_h[i_title][1],
						int_title_menu_win_x[i_title][1], int_title_menu_win_y[i_title][1], Color.White, flg_large_font, DX.dbl_zoom);
				}
				for (i_title = 0; i_title < int_title_menu_tex_w.Length; i_title++) {
					j_title = 0;
					// Column 2 takes alpha element 0. Its layers 1 and 2 are gated by flg_special
					// in the same way.
					if (i_title == 0)
						j_title = int_alpha_title_menu3[0];
					else if (i_title == 1 & flg_special)
						j_title = int_alpha_title_menu2[0];
					else if (i_title == 2 & flg_special)
						j_title = int_alpha_title_menu1[0];

					if (i_title < 2) {
						i = 3;
						flg_large_font = true;
					}
					else {
						i = 2;
						flg_large_font = false;
					}

					DrawImageTrim(DX.tex_sys[i], j_title,
						int_sizex_pic_sys[i], int_sizex_tex_sys[i],
						int_title_menu_tex_x[i_title][2], int_title_menu_tex_y[i_title][2], int_title_menu_tex_w[i_title][2], int_title_menu_tex_h[i_title][2],
						int_title_menu_win_x[i_title][2], int_title_menu_win_y[i_title][2], Color.White, flg_large_font, DX.dbl_zoom);
				}
				for (i_title = 0; i_title < int_title_menu_tex_w.Length; i_title++) {
					j_title = 0;
					// Columns 3 and 4 take the matching alpha element and are not gated by any
					// flag.
					if (i_title == 0)
						j_title = int_alpha_title_menu3[3];
					else if (i_title == 1)
						j_title = int_alpha_title_menu2[3];
					else if (i_title == 2)
						j_title = int_alpha_title_menu1[3];

					if (i_title < 2) {
						i = 3;
						flg_large_font = true;
					}
					else {
						i = 2;
						flg_large_font = false;
					}

					DrawImageTrim(DX.tex_sys[i], j_title,
						int_sizex_pic_sys[i], int_sizex_tex_sys[i],
						int_title_menu_tex_x[i_title][3], int_title_menu_tex_y[i_title][3], int_title_menu_tex_w[i_title][3], int_title_menu_tex_h[i_title][3],
						int_title_menu_win_x[i_title][3], int_title_menu_win_y[i_title][3], Color.White, flg_large_font, DX.dbl_zoom);
				}
				for (i_title = 0; i_title < int_title_menu_tex_w.Length; i_title++) {
					j_title = 0;
					// This is the last menu column drawn, so it lies above the other entries
					// wherever they overlap.
					if (i_title == 0)
						j_title = int_alpha_title_menu3[4];
					else if (i_title == 1)
						j_title = int_alpha_title_menu2[4];
					else if (i_title == 2)
						j_title = int_alpha_title_menu1[4];

					if (i_title < 2) {
						i = 3;
						flg_large_font = true;
					}
					else {
						i = 2;
						flg_large_font = false;
					}

					DrawImageTrim(DX.tex_sys[i], j_title,
						int_sizex_pic_sys[i], int_sizex_tex_sys[i],
						int_title_menu_tex_x[i_title][4], int_title_menu_tex_y[i_title][4], int_title_menu_tex_w[i_title][4], int_title_menu_tex_h[i_title][4],
						int_title_menu_win_x[i_title][4], int_title_menu_win_y[i_title][4], Color.White, flg_large_font, DX.dbl_zoom);
				}

				// シングル単色
				if (int_state == 123 | int_state >= 130 & int_state <= 199) {
					// The black-out cover from single-colour entry 1 at int_alpha_back is drawn
					// last in the batch, so it lies over the whole menu. It appears at state 123
					// and across 130–199, which includes the dialog state 190.
					i = 0;
					DrawImageTrim(DX.tex_sys[i], int_alpha_back,
						int_sizex_pic_sys[i], int_sizex_tex_sys[i],
						INT_SINGLE_COLOR_TEX_X[1], INT_SINGLE_COLOR_TEX_Y[1], INT_SINGLE_COLOR_TEX_W[1], INT_SINGLE_COLOR_TEX_H[1],
						0, 0, 1280, 720, Color.White, DX.dbl_zoom);
				}

				DX.sprite.End();								// スプライト終了
				DX.device_3d.EndScene();						// 描画終了

				// メッセージボックス表示
				if (int_state == 190) {
					// The yes/no dialog opens a second scene after the first has ended, so it is
					// drawn after, and over, the covered menu. The box is a sprite, and its prompt
					// text is drawn after sprite.End.
					DX.device_3d.BeginScene();					// 描画開始
					DX.sprite.Begin(SpriteFlags.AlphaBlend);	// スプライト開始
					ShowMessageBoxYESNO();
					DX.sprite.End();								// スプライト終了
					ShowTextYESNO("要退出「露草ユーフォリア」吗？   ");
					DX.device_3d.EndScene();					// 描画終了
				}
			}
		}
		#endregion

		#region DrawNomalMode - 通常描画
		/// <summary>
		/// 通常描画
		/// </summary>
		private static void DrawNomalMode()
		{
			// State 200 only clears the target. It opens no scene, and no branch below matches it.
			if (int_state == 200)
				DX.device_3d.Clear(ClearFlags.Target | ClearFlags.ZBuffer, Color.Black, 1.0f, 0);	// 画面クリア

			// 次エピソード表示
			if (int_state >= 203 & int_state <= 205) {
				// The eye-catch for states 203–205 is skipped when int_state_keep equals 259, 279,
				// 299 or 479. The first three are the upper ends of the save/load, quick save/load
				// and settings ranges handled below.
				if (int_state_keep != 259 & int_state_keep != 279 & int_state_keep != 299 & int_state_keep != 479) {
					// The arguments are the kept source and destination values plus the
					// int_cmd_draw_* movement and target values. DrawCommand passes the same set
					// for states 226 and 227.
					DrawCommand_EyeCatch(
						str_cmd_keep_next_ts, int_cmd_keep_from_y, int_cmd_keep_from_d, int_cmd_keep_from_h, int_cmd_keep_from_m, str_cmd_keep_from_cha,
						int_cmd_keep_to_y, int_cmd_keep_to_d, int_cmd_keep_to_h, int_cmd_keep_to_m, str_cmd_keep_to_cha,
						int_cmd_draw_move_d, int_cmd_draw_move_h, int_cmd_draw_move_m, int_cmd_draw_to_d, int_cmd_draw_to_h, int_cmd_draw_to_m);
				}
			}
			// 通常モード
			if (int_state >= 220 & int_state <= 239) {
				// ノベルパート表示
				if (int_state >= 220 & int_state <= 237) {
					// DrawCommand draws only for 225 and 228 (move) and for 226 and 227
					// (eye-catch), so state 229 renders nothing here. States 220–224 and 230–237
					// take the normal novel path.
					if (int_state >= 225 & int_state <= 229)
						DrawCommand();			// コマンド表示
					else
						DrawPlayingNovel();		// 通常ノベル表示
				}
				// 特別メッセージ表示
				else if (int_state >= 238 & int_state <= 239)
					DrawAddSpecialMessage();
			}
			// セーブ・ロードデータ管理
			else if (int_state >= 243 & int_state <= 259)
				DrawManageSaveData();
			// クイックセーブ・ロードデータ管理
			else if (int_state >= 263 & int_state <= 279)
				DrawManageSaveData();
			// 各種設定
			else if (int_state >= 283 & int_state <= 299)
				DrawSettingConfig();
		}
		#endregion

		#region DrawPrepareEnd - 終了準備中描画
		/// <summary>
		/// 終了準備中描画
		/// </summary>
		private static void DrawPrepareEnd()
		{
			// The farewell screen is drawn only while int_loop_state is positive. States 800–802
			// give a plain black screen, and from 803 the text appears. No sprite batch is opened,
			// because only text is drawn.
			if (int_state >= 800 & int_state <= 899 & int_loop_state > 0) {
				DX.device_3d.Clear(ClearFlags.Target | ClearFlags.ZBuffer, Color.Black, 1.0f, 0);	// 画面クリア
				DX.device_3d.BeginScene();						// 描画開始
				if (int_state >= 803)
					DrawTextPos(DX.font_goth, 14, 1210, 640, Color.White, 255, "See you.", DX.dbl_zoom);
				DX.device_3d.EndScene();						// 描画終了
			}
		}
		#endregion

		#region DrawPlayingNovel - 通常ノベル表示
		/// <summary>
		/// 通常ノベル表示
		/// </summary>
		private static void DrawPlayingNovel()
		{
			// Layers are drawn in this order: backgrounds (previous, then current), characters,
			// white flash, text window, next-line mark, AUTO badge and load cover. Text comes
			// last, outside the sprite batch, and each later layer overdraws the earlier ones.
			DX.device_3d.Clear(ClearFlags.Target | ClearFlags.ZBuffer, Color.Black, 1.0f, 0);	// 画面クリア
			DX.device_3d.BeginScene();						// 描画開始
			DX.sprite.Begin(SpriteFlags.AlphaBlend);		// スプライト開始

			int i, j, k;
			bool flg_zoom;
			Color col_prev;
			// PrevInfo holds the outgoing scene and DrawInfo the incoming one. col_prev tints only
			// the previous background image. col_draw tints everything else, including previous
			// characters and the flat-colour backgrounds.
			col_prev = Color.FromArgb(PrevInfo.col_r, PrevInfo.col_g, PrevInfo.col_b);
			Color col_draw;
			col_draw = Color.FromArgb(DrawInfo.col_r, DrawInfo.col_g, DrawInfo.col_b);
			// 背景
			if (!flg_end_eff_bgi & !flg_first_line) {
				// 前背景
				if (PrevInfo.tex_bgi_num > 900) {
					// Background numbers above 900 select a flat colour from tex_sys slot 0
					// instead of a DX.tex_bgi entry. 901 maps to single-colour entry 0 and 902 to
					// entry 1, and any other number above 900 keeps the default entry 0. For an
					// image, the previous background is drawn only if its texture exists and is
					// not disposed.
					i = 0;
					j = 0;
					switch (PrevInfo.tex_bgi_num) {
						case 901: j = 0; break;
						case 902: j = 1; break;
					}
					DrawImageTrim(DX.tex_sys[i], PrevInfo.alpha_bgi,
						int_sizex_pic_sys[i], int_sizex_tex_sys[i],
						INT_SINGLE_COLOR_TEX_X[j], INT_SINGLE_COLOR_TEX_Y[j],
						INT_SINGLE_COLOR_TEX_W[j], INT_SINGLE_COLOR_TEX_H[j],
						0, 0, 1280, 720, col_draw, DX.dbl_zoom);
				}
				else if (DX.tex_bgi[PrevInfo.tex_bgi_num] != null)
					if (!DX.tex_bgi[PrevInfo.tex_bgi_num].Disposed)
						DrawBGI(DX.tex_bgi[PrevInfo.tex_bgi_num], 
							PrevInfo.alpha_bgi, col_prev);
			}
			// 最新背景
			if (DrawInfo.tex_bgi_num > 900) {
				// The current background uses the same 901/902 mapping. Its DX.tex_bgi entry goes
				// to DrawBGI with no null or Disposed check, so that entry must be loaded whenever
				// DrawInfo.tex_bgi_num is 900 or below.
				i = 0;
				j = 0;
				switch (DrawInfo.tex_bgi_num) {
					case 901: j = 0; break;
					case 902: j = 1; break;
				}
				DrawImageTrim(DX.tex_sys[i], DrawInfo.alpha_bgi,
					int_sizex_pic_sys[i], int_sizex_tex_sys[i],
					INT_SINGLE_COLOR_TEX_X[j], INT_SINGLE_COLOR_TEX_Y[j],
					INT_SINGLE_COLOR_TEX_W[j], INT_SINGLE_COLOR_TEX_H[j],
					0, 0, 1280, 720, col_draw, DX.dbl_zoom);
			}
			else
				DrawBGI(DX.tex_bgi[DrawInfo.tex_bgi_num], DrawInfo.alpha_bgi, col_draw);
			// キャラ
			for (i = 0; i < DrawInfo.tex_cha_num.Length; i++) {
				// 前キャラ
				if (!flg_end_eff_cha) {
					// In each slot the previous character is drawn first and the current one over
					// it, so during a crossfade the new character is on top. A previous entry is
					// skipped when it is empty (-1) or at alpha 0, and the whole previous layer is
					// dropped once flg_end_eff_cha is set.
					if (PrevInfo.tex_cha_num[i] != -1 & PrevInfo.alpha_cha[i] > 0) {
						DrawChara(PrevInfo.tex_cha_num[i], PrevInfo.pos_x_cha[i], PrevInfo.pos_z_cha[i], PrevInfo.depth_cha[i],
							PrevInfo.pos_center_disp, PrevInfo.flg_cha_turn[i], PrevInfo.alpha_cha[i], col_draw);
					}
				}
				// 最新キャラ
				if (DrawInfo.tex_cha_num[i] != -1) {
					// A current character is drawn whenever its slot is not -1, even at alpha 0.
					// The loop bound comes from DrawInfo.tex_cha_num, so PrevInfo's per-slot
					// arrays must be at least as long.
					DrawChara(DrawInfo.tex_cha_num[i], DrawInfo.pos_x_cha[i], DrawInfo.pos_z_cha[i], DrawInfo.depth_cha[i],
						DrawInfo.pos_center_disp, DrawInfo.flg_cha_turn[i], DrawInfo.alpha_cha[i], col_draw);
				}
			}

			// 白押し
			if (DrawInfo.flg_white) {
				j = 0;
				k = 0;
				if (flg_full_screen) {
					j = (MainForm.ClientSize.Width - ConvWinSize_I2I(1280)) / 2;
					k = (MainForm.ClientSize.Height - ConvWinSize_I2I(720)) / 2;
				}
				i = 0;
				int l_i = 0;
				// The flash overlay uses single-colour entry 0 with DrawInfo.white_a as its alpha.
				// It covers the 1280x720 layout above the characters and below the text window.
				DrawImageTrim(DX.tex_sys[i], DrawInfo.white_a,
					int_sizex_pic_sys[i], int_sizex_tex_sys[i],
					INT_SINGLE_COLOR_TEX_X[l_i], INT_SINGLE_COLOR_TEX_Y[l_i],
					INT_SINGLE_COLOR_TEX_W[l_i], INT_SINGLE_COLOR_TEX_H[l_i],
					0, 0, 1280, 720, Color.White, DX.dbl_zoom);
			}

			// テキストウィンドウ表示
			if (flg_draw_text_win)
				DrawTextWindow();
			// 改行待ちマーク
			if (flg_draw_text) {
				// The page-end mark needs several things at once: the text effect has finished,
				// flg_pass_end_line is clear, and the state is neither 221 nor 230 or higher.
				// int_draw_line must also be a valid index into DrawPagePass.
				if (int_state != 221 & int_state < 230	// ノベルメインとコマンド以外
					& flg_end_eff_text & !flg_pass_end_line) {
					// The current line's click, draw-line and next-mark flags must all be set. A
					// line that carries a next-script name forces the first argument to true;
					// otherwise flg_draw_end_line decides it.
					if (DrawPagePass[int_draw_line].flg_click &
						DrawPagePass[int_draw_line].flg_draw_line &
						DrawPagePass[int_draw_line].flg_next_mark) {
						// nextラベル付き
						if (DrawPagePass[int_draw_line].str_next_ts_name != "" &
							DrawPagePass[int_draw_line].str_next_ts_name != null)
							DrawNextMark(true, int_draw_line, int_draw_next_mark);
						// nextラベル無し
						else
							DrawNextMark(flg_draw_end_line, int_draw_line, int_draw_next_mark);
					}
				}
			}
			// AUTOマーク
			if (flg_auto) {
				// 黒マスク
				i = 3;
				// The AUTO badge has four stacked layers: an opaque black backing and a pink
				// frame, then red and white AUTO text. Both text layers fade with int_alpha_auto,
				// while the backing and frame stay at 255.
				flg_zoom = true;
				DrawImageTrim(DX.tex_sys[i], 255,
					int_sizex_pic_sys[i], int_sizex_tex_sys[i],
					INT_CONF_AUTO_BACK_TEX_X, INT_CONF_AUTO_BACK_TEX_Y, INT_CONF_AUTO_BACK_TEX_W, INT_CONF_AUTO_BACK_TEX_H,
					INT_CONF_AUTO_BACK_WIN_X, INT_CONF_AUTO_BACK_WIN_Y,
					Color.White, flg_zoom, DX.dbl_zoom);
				// ピンク枠
				i = 3;
				flg_zoom = true;
				DrawImageTrim(DX.tex_sys[i], 255,
					int_sizex_pic_sys[i], int_sizex_tex_sys[i],
					INT_CONF_AUTO2_TEX_X, INT_CONF_AUTO2_TEX_Y, INT_CONF_AUTO2_TEX_W, INT_CONF_AUTO2_TEX_H,
					INT_CONF_AUTO2_WIN_X, INT_CONF_AUTO2_WIN_Y,
					Color.White, flg_zoom, DX.dbl_zoom);
				// AUTO赤文字
				i = 3;
				flg_zoom = true;
				DrawImageTrim(DX.tex_sys[i], int_alpha_auto,
					int_sizex_pic_sys[i], int_sizex_tex_sys[i],
					INT_CONF_AUTO1_TEX_X, INT_CONF_AUTO1_TEX_Y, INT_CONF_AUTO1_TEX_W, INT_CONF_AUTO1_TEX_H,
					INT_CONF_AUTO1_WIN_X, INT_CONF_AUTO1_WIN_Y,
					Color.Red, flg_zoom, DX.dbl_zoom);
				// AUTO白文字
				i = 2;
				// The white text comes from texture slot 2 with the flag false, unlike the slot-3
				// layers above it.
				flg_zoom = false;
				DrawImageTrim(DX.tex_sys[i], int_alpha_auto,
					int_sizex_pic_sys[i], int_sizex_tex_sys[i],
					INT_CONF_AUTO3_TEX_X, INT_CONF_AUTO3_TEX_Y, INT_CONF_AUTO3_TEX_W, INT_CONF_AUTO3_TEX_H,
					INT_CONF_AUTO3_WIN_X, INT_CONF_AUTO3_WIN_Y,
					Color.White, flg_zoom, DX.dbl_zoom);
			}

			// ロードで背景を黒くする
			if ((int_sub_state >= 11 & int_sub_state <= 17) |
				((int_state == 220 | int_state == 230 | int_state == 231) & int_alpha_back > 0)) {
				// The load cover draws single-colour entry 1 at int_alpha_back over every sprite
				// layer. It shows during sub-states 11–17, and in states 220, 230 and 231 while
				// int_alpha_back is above 0.
				i = 0;
				DrawImageTrim(DX.tex_sys[i], int_alpha_back,
					int_sizex_pic_sys[i], int_sizex_tex_sys[i],
					INT_SINGLE_COLOR_TEX_X[1], INT_SINGLE_COLOR_TEX_Y[1], INT_SINGLE_COLOR_TEX_W[1], INT_SINGLE_COLOR_TEX_H[1],
					0, 0, 1280, 720, Color.White, DX.dbl_zoom);
			}

			DX.sprite.End();								// スプライト終了
			// DrawText is called after sprite.End and before EndScene, so the text is drawn after
			// every sprite layer, the load cover included.
			if (flg_draw_text)
				DrawText();				// テキスト表示
			// DrawSub runs only after this scene has ended, and only for a positive int_sub_state.
			DX.device_3d.EndScene();						// 描画終了

			// サブルーチン実行
			if (int_sub_state > 0)
				DrawSub();
		}
		#endregion

		#region DrawCommand - コマンド描画
		/// <summary>
		/// コマンド描画
		/// </summary>
		private static void DrawCommand()
		{
			// コマンド移動時
			if (int_state == 225 | int_state == 228)
				DrawCommand_Move();
			else if (int_state == 226 | int_state == 227)
				DrawCommand_EyeCatch(
					str_cmd_keep_next_ts, int_cmd_keep_from_y, int_cmd_keep_from_d, int_cmd_keep_from_h, int_cmd_keep_from_m, str_cmd_keep_from_cha,
					int_cmd_keep_to_y, int_cmd_keep_to_d, int_cmd_keep_to_h, int_cmd_keep_to_m, str_cmd_keep_to_cha,
					int_cmd_draw_move_d, int_cmd_draw_move_h, int_cmd_draw_move_m, int_cmd_draw_to_d, int_cmd_draw_to_h, int_cmd_draw_to_m);
		}
		#endregion

		#region DrawCommand_EyeCatchInit - 次に移動するエピソード情報表示（引継ぎ初回アイキャッチ）
		/// <summary>
		/// 次に移動するエピソード情報表示（引継ぎ初回アイキャッチ）
		/// </summary>
		/// <param name="next_ts">次に移動するエピソード文字列（日本語名+英語名）</param>
		/// <param name="from_d">発生日</param>
		/// <param name="from_h">発生時</param>
		/// <param name="from_m">発生分</param>
		/// <param name="from_cha">発生時にいるキャラ</param>
		/// <param name="to_d">移動日</param>
		/// <param name="to_h">移動時</param>
		/// <param name="to_m">移動分</param>
		/// <param name="to_cha">移動時にいるキャラ</param>
		private static void DrawCommand_EyeCatchInit(string next_ts, int from_d, int from_h, int from_m, string from_cha, int to_d, int to_h, int to_m, string to_cha)
		{
			// The eye-catch draws layers from tex_sys slot 0 over a flat backdrop from slot 1.
			// Each piece takes its alpha from an int_cmd_*_alpha array indexed like its rectangle
			// arrays. Everything is finally covered at int_alpha_back.
			DX.device_3d.Clear(ClearFlags.Target | ClearFlags.ZBuffer, Color.Black, 1.0f, 0);	// 画面クリア
			DX.device_3d.BeginScene();						// 描画開始
			DX.sprite.Begin(SpriteFlags.AlphaBlend);		// スプライト開始

			// These locals alias the static layout arrays. Each loop runs to a rectangle array's
			// Length and indexes the matching alpha array with the same counter, so each alpha
			// array must be at least that long.
			int[]
				int_cmd_txt_init_tex_x = INT_CMD_TXT_INIT_TEX_X,
				int_cmd_txt_init_tex_y = INT_CMD_TXT_INIT_TEX_Y,
				int_cmd_txt_init_tex_w = INT_CMD_TXT_INIT_TEX_W,
				int_cmd_txt_init_tex_h = INT_CMD_TXT_INIT_TEX_H,
				int_cmd_txt_init_win_x = INT_CMD_TXT_INIT_WIN_X,
				int_cmd_txt_init_win_y = INT_CMD_TXT_INIT_WIN_Y,
				int_cmd_txt_tra_tex_x = INT_CMD_TXT_TRA_TEX_X,
				int_cmd_txt_tra_tex_y = INT_CMD_TXT_TRA_TEX_Y,
				int_cmd_txt_tra_tex_w = INT_CMD_TXT_TRA_TEX_W,
				int_cmd_txt_tra_tex_h = INT_CMD_TXT_TRA_TEX_H,
				int_cmd_txt_tra_win_x = INT_CMD_TXT_TRA_WIN_X,
				int_cmd_txt_tra_win_y = INT_CMD_TXT_TRA_WIN_Y,
				int_cmd_tra_line_tex_x = INT_CMD_TRA_LINE_TEX_X,
				int_cmd_tra_line_tex_y = INT_CMD_TRA_LINE_TEX_Y,
				int_cmd_tra_line_tex_w = INT_CMD_TRA_LINE_TEX_W,
				int_cmd_tra_line_tex_h = INT_CMD_TRA_LINE_TEX_H,
				int_cmd_tra_line_win_x = INT_CMD_TRA_LINE_WIN_X,
				int_cmd_tra_line_win_y = INT_CMD_TRA_LINE_WIN_Y,
				int_cmd_circle_dhm_tex_x = INT_CMD_CIRCLE_DHM_TEX_X,
				int_cmd_circle_dhm_tex_y = INT_CMD_CIRCLE_DHM_TEX_Y,
				int_cmd_circle_dhm_tex_w = INT_CMD_CIRCLE_DHM_TEX_W,
				int_cmd_circle_dhm_tex_h = INT_CMD_CIRCLE_DHM_TEX_H,
				int_cmd_circle_dhm_win_x = INT_CMD_CIRCLE_DHM_WIN_X,
				int_cmd_circle_dhm_win_y = INT_CMD_CIRCLE_DHM_WIN_Y,
				int_cmd_circle_d_tex_x = INT_CMD_CIRCLE_D_TEX_X,
				int_cmd_circle_d_tex_y = INT_CMD_CIRCLE_D_TEX_Y,
				int_cmd_circle_d_tex_w = INT_CMD_CIRCLE_D_TEX_W,
				int_cmd_circle_d_tex_h = INT_CMD_CIRCLE_D_TEX_H,
				int_cmd_circle_d_win_x = INT_CMD_CIRCLE_D_WIN_X,
				int_cmd_circle_d_win_y = INT_CMD_CIRCLE_D_WIN_Y,
				int_cmd_circle_h_tex_x = INT_CMD_CIRCLE_H_TEX_X,
				int_cmd_circle_h_tex_y = INT_CMD_CIRCLE_H_TEX_Y,
				int_cmd_circle_h_tex_w = INT_CMD_CIRCLE_H_TEX_W,
				int_cmd_circle_h_tex_h = INT_CMD_CIRCLE_H_TEX_H,
				int_cmd_circle_h_win_x = INT_CMD_CIRCLE_H_WIN_X,
				int_cmd_circle_h_win_y = INT_CMD_CIRCLE_H_WIN_Y,
				int_cmd_circle_m_tex_x = INT_CMD_CIRCLE_M_TEX_X,
				int_cmd_circle_m_tex_y = INT_CMD_CIRCLE_M_TEX_Y,
				int_cmd_circle_m_tex_w = INT_CMD_CIRCLE_M_TEX_W,
				int_cmd_circle_m_tex_h = INT_CMD_CIRCLE_M_TEX_H,
				int_cmd_circle_m_win_x = INT_CMD_CIRCLE_M_WIN_X,
				int_cmd_circle_m_win_y = INT_CMD_CIRCLE_M_WIN_Y,
				int_cmd_date_time_base_tex_x = INT_CMD_DATE_TIME_BASE_TEX_X,
				int_cmd_date_time_base_tex_y = INT_CMD_DATE_TIME_BASE_TEX_Y,
				int_cmd_date_time_base_tex_w = INT_CMD_DATE_TIME_BASE_TEX_W,
				int_cmd_date_time_base_tex_h = INT_CMD_DATE_TIME_BASE_TEX_H,
				int_cmd_date_time_base_win_x = INT_CMD_DATE_TIME_BASE_WIN_X,
				int_cmd_date_time_base_win_y = INT_CMD_DATE_TIME_BASE_WIN_Y,
				int_cmd_date_time_num_tex_x = INT_CMD_DATE_TIME_NUM_TEX_X,
				int_cmd_date_time_num_tex_y = INT_CMD_DATE_TIME_NUM_TEX_Y,
				int_cmd_date_time_num_tex_w = INT_CMD_DATE_TIME_NUM_TEX_W,
				int_cmd_date_time_num_tex_h = INT_CMD_DATE_TIME_NUM_TEX_H,
				int_cmd_date_time_num_from_win_x = INT_CMD_DATE_TIME_NUM_FROM_WIN_X,
				int_cmd_date_time_num_from_win_y = INT_CMD_DATE_TIME_NUM_FROM_WIN_Y,
				int_cmd_date_time_num_move_win_x = INT_CMD_DATE_TIME_NUM_MOVE_WIN_X,
				int_cmd_date_time_num_move_win_y = INT_CMD_DATE_TIME_NUM_MOVE_WIN_Y,
				int_cmd_date_time_num_to_win_x = INT_CMD_DATE_TIME_NUM_TO_WIN_X,
				int_cmd_date_time_num_to_win_y = INT_CMD_DATE_TIME_NUM_TO_WIN_Y,
				int_cmd_date_time_move_dhm_tex_x = INT_CMD_DATE_TIME_MOVE_DHM_TEX_X,
				int_cmd_date_time_move_dhm_tex_y = INT_CMD_DATE_TIME_MOVE_DHM_TEX_Y,
				int_cmd_date_time_move_dhm_tex_w = INT_CMD_DATE_TIME_MOVE_DHM_TEX_W,
				int_cmd_date_time_move_dhm_tex_h = INT_CMD_DATE_TIME_MOVE_DHM_TEX_H,
				int_cmd_date_time_move_dhm_win_x = INT_CMD_DATE_TIME_MOVE_DHM_WIN_X,
				int_cmd_date_time_move_dhm_win_y = INT_CMD_DATE_TIME_MOVE_DHM_WIN_Y,
				int_cmd_chara_tex_x = INT_CMD_CHARA_TEX_X,
				int_cmd_chara_tex_y = INT_CMD_CHARA_TEX_Y,
				int_cmd_chara_tex_w = INT_CMD_CHARA_TEX_W,
				int_cmd_chara_tex_h = INT_CMD_CHARA_TEX_H,
				int_cmd_chara_move_win_x = INT_CMD_CHARA_MOVE_WIN_X,
				int_cmd_chara_move_win_y = INT_CMD_CHARA_MOVE_WIN_Y,
				int_cmd_loading_tex_x = INT_CMD_LOADING_TEX_X,
				int_cmd_loading_tex_y = INT_CMD_LOADING_TEX_Y,
				int_cmd_loading_tex_w = INT_CMD_LOADING_TEX_W,
				int_cmd_loading_tex_h = INT_CMD_LOADING_TEX_H,
				int_cmd_loading_win_x = INT_CMD_LOADING_WIN_X,
				int_cmd_loading_win_y = INT_CMD_LOADING_WIN_Y;
			int
				i_cmd_eye, j_cmd_eye,
				k_cmd_eye;

			// 単色背景
			i_cmd_eye = 1;
			// DrawBGI draws slot 1 at full alpha as the backdrop for all later layers.
			DrawBGI(DX.tex_sys[i_cmd_eye], 255, Color.White);

			// テキスト（黒）
			i_cmd_eye = 0;
			for (j_cmd_eye = 0; j_cmd_eye < int_cmd_txt_init_tex_w.Length; j_cmd_eye++) {
				DrawImageTrim(DX.tex_sys[i_cmd_eye], int_cmd_txt_init_alpha[j_cmd_eye],
					int_sizex_pic_sys[i_cmd_eye], int_sizey_tex_sys[i_cmd_eye],
					int_cmd_txt_init_tex_x[j_cmd_eye], int_cmd_txt_init_tex_y[j_cmd_eye],
					int_cmd_txt_init_tex_w[j_cmd_eye], int_cmd_txt_init_tex_h[j_cmd_eye],
					int_cmd_txt_init_win_x[j_cmd_eye], int_cmd_txt_init_win_y[j_cmd_eye],
					Color.White, DX.dbl_zoom);
			}
			// テキスト・線線
			for (j_cmd_eye = 0; j_cmd_eye < int_cmd_tra_line_tex_w.Length; j_cmd_eye++) {
				// Entry 2 of the line set is left out, and every other entry is drawn.
				if (j_cmd_eye == 2)
					continue;
				DrawImageTrim(DX.tex_sys[i_cmd_eye], int_cmd_tra_line_alpha[j_cmd_eye],
					int_sizex_pic_sys[i_cmd_eye], int_sizey_tex_sys[i_cmd_eye],
					int_cmd_tra_line_tex_x[j_cmd_eye], int_cmd_tra_line_tex_y[j_cmd_eye],
					int_cmd_tra_line_tex_w[j_cmd_eye], int_cmd_tra_line_tex_h[j_cmd_eye],
					int_cmd_tra_line_win_x[j_cmd_eye], int_cmd_tra_line_win_y[j_cmd_eye],
					Color.White, DX.dbl_zoom);
			}
			// 円外画像
			for (j_cmd_eye = 0; j_cmd_eye < int_cmd_circle_d_tex_w.Length; j_cmd_eye++) {	// 日
				// The day, hour and minute circle pieces are drawn in that order, each from its
				// own rectangle and alpha arrays.
				DrawImageTrim(DX.tex_sys[i_cmd_eye], int_cmd_circle_d_alpha[j_cmd_eye],
					int_sizex_pic_sys[i_cmd_eye], int_sizey_tex_sys[i_cmd_eye],
					int_cmd_circle_d_tex_x[j_cmd_eye], int_cmd_circle_d_tex_y[j_cmd_eye],
					int_cmd_circle_d_tex_w[j_cmd_eye], int_cmd_circle_d_tex_h[j_cmd_eye],
					int_cmd_circle_d_win_x[j_cmd_eye], int_cmd_circle_d_win_y[j_cmd_eye],
					Color.White, DX.dbl_zoom);
			}
			for (j_cmd_eye = 0; j_cmd_eye < int_cmd_circle_h_tex_w.Length; j_cmd_eye++) {	// 時
				DrawImageTrim(DX.tex_sys[i_cmd_eye], int_cmd_circle_h_alpha[j_cmd_eye],
					int_sizex_pic_sys[i_cmd_eye], int_sizey_tex_sys[i_cmd_eye],
					int_cmd_circle_h_tex_x[j_cmd_eye], int_cmd_circle_h_tex_y[j_cmd_eye],
					int_cmd_circle_h_tex_w[j_cmd_eye], int_cmd_circle_h_tex_h[j_cmd_eye],
					int_cmd_circle_h_win_x[j_cmd_eye], int_cmd_circle_h_win_y[j_cmd_eye],
					Color.White, DX.dbl_zoom);
			}
			for (j_cmd_eye = 0; j_cmd_eye < int_cmd_circle_m_tex_w.Length; j_cmd_eye++) {	// 分
				DrawImageTrim(DX.tex_sys[i_cmd_eye], int_cmd_circle_m_alpha[j_cmd_eye],
					int_sizex_pic_sys[i_cmd_eye], int_sizey_tex_sys[i_cmd_eye],
					int_cmd_circle_m_tex_x[j_cmd_eye], int_cmd_circle_m_tex_y[j_cmd_eye],
					int_cmd_circle_m_tex_w[j_cmd_eye], int_cmd_circle_m_tex_h[j_cmd_eye],
					int_cmd_circle_m_win_x[j_cmd_eye], int_cmd_circle_m_win_y[j_cmd_eye],
					Color.White, DX.dbl_zoom);
			}
			// 日時背景
			for (j_cmd_eye = 0; j_cmd_eye < int_cmd_date_time_base_tex_w.Length; j_cmd_eye++) {
				// Entry 0 of the date-time base set is left out.
				if (j_cmd_eye == 0)		// 201年
					continue;
				DrawImageTrim(DX.tex_sys[i_cmd_eye], int_cmd_date_time_base_alpha[j_cmd_eye],
					int_sizex_pic_sys[i_cmd_eye], int_sizey_tex_sys[i_cmd_eye],
					int_cmd_date_time_base_tex_x[j_cmd_eye], int_cmd_date_time_base_tex_y[j_cmd_eye],
					int_cmd_date_time_base_tex_w[j_cmd_eye], int_cmd_date_time_base_tex_h[j_cmd_eye],
					int_cmd_date_time_base_win_x[j_cmd_eye], int_cmd_date_time_base_win_y[j_cmd_eye],
					Color.White, DX.dbl_zoom);
			}
			// 移動後日時
			string str_date_time = "204507" + to_d.ToString("00") + to_h.ToString("00") + to_m.ToString("00");
			// Each digit position reads one character of str_date_time. The fixed six-character
			// prefix fills positions 0–5, then come two digits each of to_d, to_h and to_m.
			// Example: to_d 3, to_h 9 and to_m 5 end the string with 030905, so position 6 draws
			// glyph 0 and position 7 glyph 3. Each value must be 0–99 to give exactly two digits.
			// The string must be at least as long as the position count, or Substring throws.
			for (j_cmd_eye = 0; j_cmd_eye < int_cmd_date_time_num_to_win_x.Length; j_cmd_eye++) {
				// The parsed digit 0–9 indexes the glyph rectangle arrays, so those arrays need
				// ten entries.
				k_cmd_eye = Convert.ToInt16(str_date_time.Substring(j_cmd_eye, 1));
				DrawImageTrim(DX.tex_sys[i_cmd_eye], int_cmd_date_time_num_to_alpha[j_cmd_eye],
					int_sizex_pic_sys[i_cmd_eye], int_sizey_tex_sys[i_cmd_eye],
					int_cmd_date_time_num_tex_x[k_cmd_eye], int_cmd_date_time_num_tex_y[k_cmd_eye],
					int_cmd_date_time_num_tex_w[k_cmd_eye], int_cmd_date_time_num_tex_h[k_cmd_eye],
					int_cmd_date_time_num_to_win_x[j_cmd_eye], int_cmd_date_time_num_to_win_y[j_cmd_eye],
					Color.White, DX.dbl_zoom);
			}
			// LOADING...
			for (j_cmd_eye = 0; j_cmd_eye < int_cmd_loading_tex_w.Length; j_cmd_eye++) {
				// The LOADING pieces are drawn one by one, each at its own alpha from
				// int_cmd_loading_alpha.
				DrawImageTrim(DX.tex_sys[i_cmd_eye], int_cmd_loading_alpha[j_cmd_eye],
					int_sizex_pic_sys[i_cmd_eye], int_sizey_tex_sys[i_cmd_eye],
					int_cmd_loading_tex_x[j_cmd_eye], int_cmd_loading_tex_y[j_cmd_eye],
					int_cmd_loading_tex_w[j_cmd_eye], int_cmd_loading_tex_h[j_cmd_eye],
					int_cmd_loading_win_x[j_cmd_eye], int_cmd_loading_win_y[j_cmd_eye],
					Color.White, DX.dbl_zoom);
			}

			// ロードで背景を黒くする
			i_cmd_eye = 0;
			// The cover at int_alpha_back is the last sprite in the batch, so at full alpha it
			// hides the whole eye-catch.
			DrawImageTrim(DX.tex_sys[i_cmd_eye], int_alpha_back,
				int_sizex_pic_sys[i_cmd_eye], int_sizex_tex_sys[i_cmd_eye],
				INT_SINGLE_COLOR_TEX_X[1], INT_SINGLE_COLOR_TEX_Y[1], INT_SINGLE_COLOR_TEX_W[1], INT_SINGLE_COLOR_TEX_H[1],
				0, 0, 1280, 720, Color.White, DX.dbl_zoom);

			DX.sprite.End();								// スプライト終了
			// As in DrawPlayingNovel, DrawSub runs after EndScene for a positive int_sub_state.
			DX.device_3d.EndScene();						// 描画終了

			// サブルーチン実行
			if (int_sub_state > 0)
				DrawSub();
		}
		#endregion
	}
}
