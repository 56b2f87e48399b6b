/*
 * Renders the two-screen glossary detail view, runs the frame loop that drives the whole game
 * through its state ranges, and releases graphics, font and sound resources when the game ends.
 * Main calls the init, main or end handler on each pass according to int_state, then presents the
 * frame and pumps window messages. DrawSpecialTips draws one complete frame: background sprites,
 * then the wrapped tip text, then the overlay sprites, with DrawTipsImage adding the selected
 * entry's picture. A failed picture draw or a closed form sets int_state to 910, which sends the
 * next pass to ProcEnd. ProcEnd sets 999, and that ends the loop.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Media;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX.AudioVideoPlayback;

namespace renvinix
{
	public partial class Program
	{
		//特定単語詳細画面（２画面表示）
		private static void DrawSpecialTips()
		{
			int int_n = 0;
			int int_win_y = 0;
			int int_alpha = 0;
			bool flg_draw_sys = true;
			// Layout values are copied into locals so the drawing calls below can refer to short
			// names; scalar copies are independent of the shared constants, but array locals refer
			// to the same arrays.
			int int_spt_backTex_x = INT_SP_TIPS_BACK_TEX_X;
			int int_spt_backTex_y = INT_SP_TIPS_BACK_TEX_Y;
			int int_spt_backTex_w = INT_SP_TIPS_BACK_TEX_W;
			int int_spt_backTex_h = INT_SP_TIPS_BACK_TEX_H;
			int int_list_scr_backTex_h = INT_SP_TIPS_LIST_SCR_BACK_TEX_H;
			int int_list_scr_backTex_y = INT_SP_TIPS_LIST_SCR_BACK_TEX_Y;
			int int_list_scr_backTex_w = INT_SP_TIPS_LIST_SCR_BACK_TEX_W;
			int int_list_scr_backWin_x = INT_SP_TIPS_LIST_SCR_BACK_WIN_X;
			int[] int_list_scr_backWin_y = INT_SP_TIPS_LIST_SCR_BACK_WIN_Y;
			int int_data_scr_backTex_y = INT_SP_TIPS_DATA_SCR_BACK_TEX_Y;
			int int_data_scr_backTex_w = INT_SP_TIPS_DATA_SCR_BACK_TEX_W;
			int int_data_scr_backTex_h = INT_SP_TIPS_DATA_SCR_BACK_TEX_H;
			int[] int_data_scr_backWin_x = INT_SP_TIPS_DATA_SCR_BACK_WIN_X;
			int[] int_data_scr_backWin_y = INT_SP_TIPS_DATA_SCR_BACK_WIN_Y;
			int int_text2Tex_x = INT_SP_TIPS_TEXT2_TEX_X;
			int int_text2Tex_y = INT_SP_TIPS_TEXT2_TEX_Y;
			int int_text2Tex_w = INT_SP_TIPS_TEXT2_TEX_W;
			int int_text2Tex_h = INT_SP_TIPS_TEXT2_TEX_H;
			int int_text2Win_x = INT_SP_TIPS_TEXT2_WIN_X;
			int int_text2Win_y = INT_SP_TIPS_TEXT2_WIN_Y;
			int[] int_hook1Tex_x = INT_HOOK1_TEX_X;
			int[] int_hook1Tex_y = INT_HOOK1_TEX_Y;
			int[] int_hook1Tex_w = INT_HOOK1_TEX_W;
			int[] int_hook1Tex_h = INT_HOOK1_TEX_H;
			int[] int_hook1Win_x = INT_HOOK1_SP_WIN_X;
			int[] int_hook1Win_y = INT_HOOK1_SP_WIN_Y;
			int[] int_hook3Tex_x = INT_HOOK3_TEX_X;
			int[] int_hook3Tex_y = INT_HOOK3_TEX_Y;
			int[] int_hook3Tex_w = INT_HOOK3_TEX_W;
			int[] int_hook3Tex_h = INT_HOOK3_TEX_H;
			int[] int_hook3Win_x = INT_HOOK3_SP_WIN_X;
			int[] int_hook3Win_y = INT_HOOK3_SP_WIN_Y;
			int int_title1Tex_x = INT_SP_TIPS_TITLE1_TEX_X;
			int int_title1Tex_y = INT_SP_TIPS_TITLE1_TEX_Y;
			int int_title1Tex_w = INT_SP_TIPS_TITLE1_TEX_W;
			int int_title1Tex_h = INT_SP_TIPS_TITLE1_TEX_H;
			int int_title1Win_x = INT_SP_TIPS_TITLE1_WIN_X;
			int int_title1Win_y = INT_SP_TIPS_TITLE1_WIN_Y;
			int int_title3Tex_x = INT_SP_TIPS_TITLE3_TEX_X;
			int int_title3Tex_y = INT_SP_TIPS_TITLE3_TEX_Y;
			int int_title3Tex_w = INT_SP_TIPS_TITLE3_TEX_W;
			int int_title3Tex_h = INT_SP_TIPS_TITLE3_TEX_H;
			int int_title3Win_x = INT_SP_TIPS_TITLE3_WIN_X;
			int int_title3Win_y = INT_SP_TIPS_TITLE3_WIN_Y;
			int int_sel1Tex_x = INT_SP_TIPS_SEL1_TEX_X;
			int int_sel1Tex_y = INT_SP_TIPS_SEL1_TEX_Y;
			int int_sel1Tex_w = INT_SP_TIPS_SEL1_TEX_W;
			int int_sel1Tex_h = INT_SP_TIPS_SEL1_TEX_H;
			int int_sel1Win_x = INT_SP_TIPS_SEL1_WIN_X;
			int int_sel1Win_y = INT_SP_TIPS_SEL1_WIN_Y;
			int int_sel3Tex_x = INT_SP_TIPS_SEL3_TEX_X;
			int int_sel3Tex_y = INT_SP_TIPS_SEL3_TEX_Y;
			int int_sel3Tex_w = INT_SP_TIPS_SEL3_TEX_W;
			int int_sel3Tex_h = INT_SP_TIPS_SEL3_TEX_H;
			int int_sel3Win_x = INT_SP_TIPS_SEL3_WIN_X;
			int int_sel3Win_y = INT_SP_TIPS_SEL3_WIN_Y;
			int int_selTips1Win_x = INT_SP_TIPS_SEL_TIPS1_WIN_X;
			int int_selTips1Win_y = INT_SP_TIPS_SEL_TIPS1_WIN_Y;
			int int_selTips3Win_x = INT_SP_TIPS_SEL_TIPS3_WIN_X;
			int int_selTips3Win_y = INT_SP_TIPS_SEL_TIPS3_WIN_Y;
			int[] int_img1Tex_x = INT_SP_TIPS_IMG1_TEX_X;
			int[] int_img1Tex_y = INT_SP_TIPS_IMG1_TEX_Y;
			int[] int_img1Tex_w = INT_SP_TIPS_IMG1_TEX_W;
			int[] int_img1Tex_h = INT_SP_TIPS_IMG1_TEX_H;
			int[] int_img1Win_x = INT_SP_TIPS_IMG1_WIN_X;
			int[] int_img1Win_y = INT_SP_TIPS_IMG1_WIN_Y;
			int[] int_img3Tex_x = INT_SP_TIPS_IMG3_TEX_X;
			int[] int_img3Tex_y = INT_SP_TIPS_IMG3_TEX_Y;
			int[] int_img3Tex_w = INT_SP_TIPS_IMG3_TEX_W;
			int[] int_img3Tex_h = INT_SP_TIPS_IMG3_TEX_H;
			int[] int_img3Win_x = INT_SP_TIPS_IMG3_WIN_X;
			int[] int_img3Win_y = INT_SP_TIPS_IMG3_WIN_Y;
			int[] int_data_scr1Tex_x = INT_SP_TIPS_SCR_DATA1_TEX_X;
			int[] int_data_scr1Tex_y = INT_SP_TIPS_SCR_DATA1_TEX_Y;
			int[] int_data_scr1Tex_w = INT_SP_TIPS_SCR_DATA1_TEX_W;
			int[] int_data_scr1Tex_h = INT_SP_TIPS_SCR_DATA1_TEX_H;
			int[] int_data_scr1Win_x = INT_SP_TIPS_SCR_DATA1_WIN_X;
			int[] int_data_scr1Win_y = INT_SP_TIPS_SCR_DATA1_WIN_Y;
			int[] int_data_scr3Tex_x = INT_SP_TIPS_SCR_DATA3_TEX_X;
			int[] int_data_scr3Tex_y = INT_SP_TIPS_SCR_DATA3_TEX_Y;
			int[] int_data_scr3Tex_w = INT_SP_TIPS_SCR_DATA3_TEX_W;
			int[] int_data_scr3Tex_h = INT_SP_TIPS_SCR_DATA3_TEX_H;
			int[] int_data_scr3Win_x = INT_SP_TIPS_SCR_DATA3_WIN_X;
			int[] int_data_scr3Win_y = INT_SP_TIPS_SCR_DATA3_WIN_Y;
			int[] int_list_scr1Tex_x = INT_SP_TIPS_SCR_LIST1_TEX_X;
			int[] int_list_scr1Tex_y = INT_SP_TIPS_SCR_LIST1_TEX_Y;
			int[] int_list_scr1Tex_w = INT_SP_TIPS_SCR_LIST1_TEX_W;
			int[] int_list_scr1Tex_h = INT_SP_TIPS_SCR_LIST1_TEX_H;
			int[] int_list_scr1Win_x = INT_SP_TIPS_SCR_LIST1_WIN_X;
			int[] int_list_scr1Win_y = INT_SP_TIPS_SCR_LIST1_WIN_Y;
			int[] int_list_scr3Tex_x = INT_SP_TIPS_SCR_LIST3_TEX_X;
			int[] int_list_scr3Tex_y = INT_SP_TIPS_SCR_LIST3_TEX_Y;
			int[] int_list_scr3Tex_w = INT_SP_TIPS_SCR_LIST3_TEX_W;
			int[] int_list_scr3Tex_h = INT_SP_TIPS_SCR_LIST3_TEX_H;
			int[] int_list_scr3Win_x = INT_SP_TIPS_SCR_LIST3_WIN_X;
			int[] int_list_scr3Win_y = INT_SP_TIPS_SCR_LIST3_WIN_Y;
			int int_scr_bar1Tex_x = INT_SCR_BAR1_TEX_X;
			int int_scr_bar1Tex_y = INT_SCR_BAR1_TEX_Y;
			int int_scr_bar1Tex_w = INT_SCR_BAR1_TEX_W;
			int int_scr_bar1Tex_h = INT_SCR_BAR1_TEX_H;
			int int_scr_bar2Tex_x = INT_SCR_BAR2_TEX_X;
			int int_scr_bar2Tex_y = INT_SCR_BAR2_TEX_Y;
			int int_scr_bar2Tex_w = INT_SCR_BAR2_TEX_W;
			int int_scr_bar2Tex_h = INT_SCR_BAR2_TEX_H;
			int int_scr_bar3Tex_x = INT_SCR_BAR3_TEX_X;
			int int_scr_bar3Tex_y = INT_SCR_BAR3_TEX_Y;
			int int_scr_bar3Tex_w = INT_SCR_BAR3_TEX_W;
			int int_scr_bar3Tex_h = INT_SCR_BAR3_TEX_H;
			int int_data_bar1Win_x = INT_DATA_SCR_BAR1_SP_X;
			// The scroll-bar positions follow the current scroll state: parts 1 and 3 share the
			// live y, and part 2 sits 18 pixels lower.
			int int_data_bar1Win_y = int_data_scr_draw_bar_y;
			int int_data_bar2Win_x = INT_DATA_SCR_BAR2_SP_X;
			int int_data_bar2Win_y = int_data_scr_draw_bar_y + 18;
			int int_data_bar3Win_x = INT_DATA_SCR_BAR3_SP_X;
			int int_data_bar3Win_y = int_data_scr_draw_bar_y;
			int int_list_bar1Win_x = INT_SCR_BAR1_SP_X;
			int int_list_bar1Win_y = int_list_scr_draw_bar_y;
			int int_list_bar2Win_x = INT_SCR_BAR2_SP_X;
			int int_list_bar2Win_y = int_list_scr_draw_bar_y + 18;
			int int_list_bar3Win_x = INT_SCR_BAR3_SP_X;
			int int_list_bar3Win_y = int_list_scr_draw_bar_y;
			int[] int_name1Tex_x = INT_SP_TIPS_NAME1_TEX_X;
			int[] int_name1Tex_y = INT_SP_TIPS_NAME1_TEX_Y;
			int[] int_name3Tex_x = INT_SP_TIPS_NAME3_TEX_X;
			int[] int_name3Tex_y = INT_SP_TIPS_NAME3_TEX_Y;
			// These two arrays are fresh copies, so any write to the local y arrays would leave
			// the shared constant arrays untouched.
			int[] int_name1Win_y = new int[INT_SP_TIPS_NAME1_WIN_Y.Length];
			INT_SP_TIPS_NAME1_WIN_Y.CopyTo(int_name1Win_y, 0);
			int[] int_name3Win_y = new int[INT_SP_TIPS_NAME3_WIN_Y.Length];
			INT_SP_TIPS_NAME3_WIN_Y.CopyTo(int_name3Win_y, 0);
			int int_name1Tex_w = INT_SP_TIPS_NAME1_TEX_W;
			int int_name1Tex_h = INT_SP_TIPS_NAME1_TEX_H;
			int int_name3Tex_w = INT_SP_TIPS_NAME3_TEX_W;
			int int_name3Tex_h = INT_SP_TIPS_NAME3_TEX_H;
			int int_name1Win_x = INT_SP_TIPS_NAME1_WIN_X;
			int int_name3Win_x = INT_SP_TIPS_NAME3_WIN_X;
			int int_back1Tex_x = INT_SP_TIPS_BACK1_TEX_X;
			int int_back1Tex_y = INT_SP_TIPS_BACK1_TEX_Y;
			int int_back1Tex_w = INT_SP_TIPS_BACK1_TEX_W;
			int int_back1Tex_h = INT_SP_TIPS_BACK1_TEX_H;
			int int_back1Win_x = INT_SP_TIPS_BACK1_WIN_X;
			int int_back1Win_y = INT_SP_TIPS_BACK1_WIN_Y;
			int int_back3Tex_x = INT_SP_TIPS_BACK3_TEX_X;
			int int_back3Tex_y = INT_SP_TIPS_BACK3_TEX_Y;
			int int_back3Tex_w = INT_SP_TIPS_BACK3_TEX_W;
			int int_back3Tex_h = INT_SP_TIPS_BACK3_TEX_H;
			int int_back3Win_x = INT_SP_TIPS_BACK3_WIN_X;
			int int_back3Win_y = INT_SP_TIPS_BACK3_WIN_Y;
			// Clear, BeginScene and sprite.Begin must run in this order before any DrawImageTrim
			// call; EndScene at the end of the method closes the frame.
			DX.device_3d.Clear(ClearFlags.ZBuffer | ClearFlags.Target, Color.Gray, 1.0F, 0);    //画面初期化
			DX.device_3d.BeginScene();    //描画開始
			DX.sprite.Begin(SpriteFlags.AlphaBlend);
			int p;
			for (p = 0; p < int_list_scr_backWin_y.Length; p++) {
				// Each list background strip is placed at the list's scroll offset plus its own
				// offset plus one pixel.
				int_win_y = int_list_scr_draw_st_y + int_list_scr_backWin_y[p] + 1;
				int_n = 4;
				flg_draw_sys = true;
				DrawImageTrim(DX.tex_sys[int_n], 255, int_sizex_pic_sys[int_n],
					int_sizex_tex_sys[int_n], int_list_scr_backTex_h, int_list_scr_backTex_y, int_list_scr_backTex_w,
					int_list_scr_backTex_h, int_list_scr_backWin_x, int_win_y,
					Color.White, flg_draw_sys, DX.dbl_zoom);
			}
			//選択単語画面
			int sel_offset_y = -5;
			// The loop length comes from the lower-screen y array, so the upper-screen y array,
			// both alpha arrays and the texture-position arrays must hold at least as many
			// entries.
			for (p = 0; p < int_name1Win_y.Length; p++) {
				//下画面
				int_win_y = int_list_scr_draw_st_y + int_name1Win_y[p] + sel_offset_y;
				int_n = 4;
				flg_draw_sys = true;
				DrawImageTrim(DX.tex_sys[int_n],
					int_sp_tips_sel_alpha1[p], int_sizex_pic_sys[int_n], int_sizex_tex_sys[int_n],
					int_name1Tex_x[p], int_name1Tex_y[p], int_name1Tex_w, int_name1Tex_h, int_name1Win_x, int_win_y,
					Color.White, flg_draw_sys, DX.dbl_zoom);
				//上画面
				int_win_y = int_list_scr_draw_st_y + int_name3Win_y[p] + sel_offset_y;
				int_n = 3;
				// Upper-screen name images from index 36 onward come from texture 4 instead of 3;
				// the same cut-off is applied to the selected entry further down and must stay in
				// step with this one.
				if (p >= 36) int_n = 4;
				flg_draw_sys = false;
				DrawImageTrim(DX.tex_sys[int_n],
					int_sp_tips_sel_alpha3[p], int_sizex_pic_sys[int_n], int_sizex_tex_sys[int_n],
					int_name3Tex_x[p], int_name3Tex_y[p], int_name3Tex_w, int_name3Tex_h, int_name3Win_x, int_win_y,
					Color.White, flg_draw_sys, DX.dbl_zoom);
			}
			int int_temp_win_x = 0;
			for (p = 0; p < int_data_scr_backWin_x.Length; p++) {
				int_temp_win_x = int_data_scr_backWin_x[p];
				// Each data background is drawn twice at the same y, the second time 250 pixels to
				// the right of the first.
				int_win_y = int_data_scr_draw_st_y + int_data_scr_backWin_y[p] + 1;
				//下画面
				int_n = 4;
				flg_draw_sys = true;
				DrawImageTrim(DX.tex_sys[int_n], 255, int_sizex_pic_sys[int_n],
					int_sizex_tex_sys[int_n], int_data_scr_backTex_h, int_data_scr_backTex_y, int_data_scr_backTex_w,
					int_data_scr_backTex_h, int_temp_win_x, int_win_y,
					Color.White, flg_draw_sys, DX.dbl_zoom);
				//上画面
				int_temp_win_x += 250;
				DrawImageTrim(DX.tex_sys[int_n], 255, int_sizex_pic_sys[int_n],
					int_sizex_tex_sys[int_n], int_data_scr_backTex_h, int_data_scr_backTex_y, int_data_scr_backTex_w,
					int_data_scr_backTex_h, int_temp_win_x, int_win_y,
					Color.White, flg_draw_sys, DX.dbl_zoom);
			}
			//文章表示
			DX.sprite.End();
			Color col_fore = Color.FromArgb(255, 36, 161, 219);
			// The shadow uses the same color as the main text; it differs only in its lower alpha
			// and its one-pixel offset down and right.
			Color col_shadow = col_fore;
			Microsoft.DirectX.Direct3D.Font[] font = DX.font;
			int int_span = ConvWinSizeFont(28);
			int int_win_x = 100;
			int_win_y = int_data_scr_draw_st_y + 510;
			int dam_x, dam_y;
			int alpha_main;
			int alpha_shadow;
			for (p = 0; p < str_tips_text_draw.Length; p++) {
				dam_x = ConvWinSize_I2I(int_win_x);
				dam_y = ConvWinSize_I2I(int_win_y) + int_span * p + ConvWinSize_I2I(INT_TIPS_DATA_LINE_SPACE) * p;
				// At window size 2 the text block is shifted 12 pixels left.
				if (int_win_size == 2) dam_x -= 12;
				// The integer cast truncates: with int_sp_show_tips_alpha at 200 the text is drawn
				// at 180 and the shadow at 60.
				alpha_main = (int)(int_sp_show_tips_alpha * 0.9);
				alpha_shadow = (int)(int_sp_show_tips_alpha * 0.3);
				DrawTextPos(font, int_span, dam_x + 1, dam_y + 1, col_shadow, alpha_shadow, str_tips_text_draw[p], 1);
				DrawTextPos(font, int_span, dam_x, dam_y, col_fore, alpha_main, str_tips_text_draw[p], 1);
			}
			//綺麗な部分（背景・文字）
			DX.sprite.Begin(SpriteFlags.AlphaBlend);
			//背景１
			int alpha = 255;
			int_n = 4;
			flg_draw_sys = true;
			// The full-size background is placed at the origin, before the other overlay sprites
			// in this batch.
			DrawImageTrim(DX.tex_sys[int_n], alpha, int_sizex_pic_sys[int_n],
				int_sizex_tex_sys[int_n], int_spt_backTex_x, int_spt_backTex_y, int_spt_backTex_w, int_spt_backTex_h, 0, 0,
				Color.White, flg_draw_sys, DX.dbl_zoom);
			//文字列
			int_n = 4;
			flg_draw_sys = true;
			DrawImageTrim(DX.tex_sys[int_n], alpha, int_sizex_pic_sys[int_n],
				int_sizex_tex_sys[int_n], int_text2Tex_x, int_text2Tex_y, int_text2Tex_w, int_text2Tex_h, int_text2Win_x, int_text2Win_y,
				Color.White, flg_draw_sys, DX.dbl_zoom);
			//選択した単語の四角
			for (p = 0; p < int_hook1Win_x.Length; p++) {
				int_n = 3;
				flg_draw_sys = true;
				DrawImageTrim(DX.tex_sys[int_n], alpha, int_sizex_pic_sys[int_n],
					int_sizex_tex_sys[int_n], int_hook1Tex_x[p], int_hook1Tex_y[p], int_hook1Tex_w[p], int_hook1Tex_h[p],
					int_hook1Win_x[p], int_hook1Win_y[p],
					Color.White, flg_draw_sys, DX.dbl_zoom);
				int_n = 2;
				flg_draw_sys = false;
				DrawImageTrim(DX.tex_sys[int_n], alpha, int_sizex_pic_sys[int_n],
					int_sizex_tex_sys[int_n], int_hook3Tex_x[p], int_hook3Tex_y[p], int_hook3Tex_w[p], int_hook3Tex_h[p],
					int_hook3Win_x[p], int_hook3Win_y[p],
					Color.White, flg_draw_sys, DX.dbl_zoom);
			}
			int_n = 4;
			flg_draw_sys = true;
			DrawImageTrim(DX.tex_sys[int_n], alpha, int_sizex_pic_sys[int_n],
				int_sizex_tex_sys[int_n], int_title1Tex_x, int_title1Tex_y, int_title1Tex_w, int_title1Tex_h,
				int_title1Win_x, int_title1Win_y,
				Color.White, flg_draw_sys, DX.dbl_zoom);
			int_n = 2;
			flg_draw_sys = false;
			DrawImageTrim(DX.tex_sys[int_n], alpha, int_sizex_pic_sys[int_n],
				int_sizex_tex_sys[int_n], int_title3Tex_x, int_title3Tex_y, int_title3Tex_w, int_title3Tex_h,
				int_title3Win_x, int_title3Win_y,
				Color.White, flg_draw_sys, DX.dbl_zoom);
			int_n = 4;
			flg_draw_sys = true;
			DrawImageTrim(DX.tex_sys[int_n], alpha, int_sizex_pic_sys[int_n],
				int_sizex_tex_sys[int_n], int_sel1Tex_x, int_sel1Tex_y, int_sel1Tex_w, int_sel1Tex_h, int_sel1Win_x, int_sel1Win_y,
				Color.White, flg_draw_sys, DX.dbl_zoom);
			int_n = 4;
			flg_draw_sys = false;
			DrawImageTrim(DX.tex_sys[int_n], alpha, int_sizex_pic_sys[int_n],
				int_sizex_tex_sys[int_n], int_sel3Tex_x, int_sel3Tex_y, int_sel3Tex_w, int_sel3Tex_h, int_sel3Win_x, int_sel3Win_y,
				Color.White, flg_draw_sys, DX.dbl_zoom);
			// The selected entry's images fade with the same alpha as the tip text.
			int_alpha = int_sp_show_tips_alpha;
			//上画面詳細単語いらすと
			if (int_show_sp_tips >= 0) {
				int_n = 4;
				flg_draw_sys = true;
				DrawImageTrim(DX.tex_sys[int_n], int_alpha, int_sizex_pic_sys[int_n],
					int_sizex_tex_sys[int_n], int_name1Tex_x[int_show_sp_tips], int_name1Tex_y[int_show_sp_tips], int_name1Tex_w, int_name1Tex_h, int_selTips1Win_x, int_selTips1Win_y,
					Color.White, flg_draw_sys, DX.dbl_zoom);
				int_n = 3;
				if (int_show_sp_tips >= 36) int_n = 4;
				flg_draw_sys = false;
				DrawImageTrim(DX.tex_sys[int_n], int_alpha, int_sizex_pic_sys[int_n],
					int_sizex_tex_sys[int_n], int_name3Tex_x[int_show_sp_tips], int_name3Tex_y[int_show_sp_tips], int_name3Tex_w, int_name3Tex_h, int_selTips3Win_x, int_selTips3Win_y,
					Color.White, flg_draw_sys, DX.dbl_zoom);
				// The index returned for the entry's file name is passed to DrawTipsImage, which
				// uses it to select both the texture and its stored size.
				int int_num_temp = GetFileElementNum(str_use_tex_sys, str_sp_transit_tips[int_show_sp_tips][0]);
				DrawTipsImage(int_num_temp, int_alpha);
			}
			//何処でもいらすと
			for (p = 0; p < int_img1Tex_x.Length; p++) {
				int_n = 4;
				flg_draw_sys = true;
				// The first illustration of the lower set uses texture 4 and the rest use texture
				// 3, while the paired upper set always uses texture 2.
				if (p > 0) int_n = 3;
				DrawImageTrim(DX.tex_sys[int_n], 255, int_sizex_pic_sys[int_n],
					int_sizex_tex_sys[int_n], int_img1Tex_x[p], int_img1Tex_y[p], int_img1Tex_w[p], int_img1Tex_h[p],
					int_img1Win_x[p], int_img1Win_y[p],
					Color.White, flg_draw_sys, DX.dbl_zoom);
				int_n = 2;
				flg_draw_sys = false;
				DrawImageTrim(DX.tex_sys[int_n], 255, int_sizex_pic_sys[int_n],
					int_sizex_tex_sys[int_n], int_img3Tex_x[p], int_img3Tex_y[p], int_img3Tex_w[p], int_img3Tex_h[p],
					int_img3Win_x[p], int_img3Win_y[p],
					Color.White, flg_draw_sys, DX.dbl_zoom);
			}
			//スクロールバー
			int scr_show_y = 0;
			for (p = 0; p < int_data_scr1Tex_x.Length; p++) {
				int_alpha = 255;
				if (p > 0) {
					// When the text is short enough not to need scrolling, every part after the
					// frame is drawn at half alpha and the bar (index 4) is skipped; if
					// ConvWinSizeFont returns 28, four lines give 112 and dim the parts, while
					// five give 140 and use the live alphas.
					if (str_tips_text_draw.Length * ConvWinSizeFont(28) <= 130) {
						int_alpha = 128; if (p == 4) continue;
					}
					else if (p == 1) int_alpha = int_data_scr_frame_alpha;
					else if (p == 2) int_alpha = int_data_scr_arrow_up_alpha;
					else if (p == 3) int_alpha = int_data_scr_arrow_down_alpha;
					else if (p == 4) int_alpha = int_data_scr_bar_alpha;
				}
				// Parts 0 and 1 come from texture 4 and later parts from texture 3; part 4 is the
				// bar, so it takes the live bar y instead of a fixed position.
				int_n = 4;
				if (p > 1) int_n = 3;
				flg_draw_sys = true;
				scr_show_y = int_data_scr1Win_y[p];
				if (p == 4) scr_show_y = int_data_bar1Win_y;
				DrawImageTrim(DX.tex_sys[int_n], int_alpha, int_sizex_pic_sys[int_n],
					int_sizex_tex_sys[int_n], int_data_scr1Tex_x[p], int_data_scr1Tex_y[p], int_data_scr1Tex_w[p], int_data_scr1Tex_h[p],
					int_data_scr1Win_x[p], scr_show_y,
					Color.White, flg_draw_sys, DX.dbl_zoom);
				int_n = 2;
				flg_draw_sys = false;
				scr_show_y = int_data_scr3Win_y[p];
				if (p == 4) scr_show_y = int_data_bar3Win_y;
				DrawImageTrim(DX.tex_sys[int_n], int_alpha, int_sizex_pic_sys[int_n],
					int_sizex_tex_sys[int_n], int_data_scr3Tex_x[p], int_data_scr3Tex_y[p], int_data_scr3Tex_w[p], int_data_scr3Tex_h[p],
					int_data_scr3Win_x[p], scr_show_y,
					Color.White, flg_draw_sys, DX.dbl_zoom);
			}
			// The bar cap is drawn again at full alpha at the data bar position, whatever alpha
			// the loop used for that part.
			int_n = 3;
			flg_draw_sys = true;
			DrawImageTrim(DX.tex_sys[int_n], 255, int_sizex_pic_sys[int_n],
				int_sizex_tex_sys[int_n], int_scr_bar1Tex_x, int_scr_bar1Tex_y,
				int_scr_bar1Tex_w, int_scr_bar1Tex_h,
				int_data_bar1Win_x, int_data_bar1Win_y,
				Color.White, flg_draw_sys, DX.dbl_zoom);
			//上の画面の単語リストスクロール
			for (p = 0; p < int_list_scr1Tex_x.Length; p++) {
				// Parts 0 and 1 share the frame alpha, while parts 2, 3 and 4 take the up-arrow,
				// down-arrow and bar alphas.
				int_alpha = int_list_scr_frame_alpha;
				if (p == 2) int_alpha = int_list_scr_arrow_up_alpha;
				else if (p == 3) int_alpha = int_list_scr_arrow_down_alpha;
				else if (p == 4) int_alpha = int_alpha = int_list_scr_bar_alpha;
				int_n = 3;
				flg_draw_sys = true;
				scr_show_y = int_list_scr1Win_y[p];
				if (p == 4) scr_show_y = int_list_bar1Win_y;
				DrawImageTrim(DX.tex_sys[int_n], int_alpha, int_sizex_pic_sys[int_n],
					int_sizex_tex_sys[int_n], int_list_scr1Tex_x[p], int_list_scr1Tex_y[p], int_list_scr1Tex_w[p], int_list_scr1Tex_h[p],
					int_list_scr1Win_x[p], scr_show_y,
					Color.White, flg_draw_sys, DX.dbl_zoom);
				int_n = 2;
				flg_draw_sys = false;
				scr_show_y = int_list_scr3Win_y[p];
				if (p == 4) scr_show_y = int_list_bar3Win_y;
				DrawImageTrim(DX.tex_sys[int_n], int_alpha, int_sizex_pic_sys[int_n],
					int_sizex_tex_sys[int_n], int_list_scr3Tex_x[p], int_list_scr3Tex_y[p], int_list_scr3Tex_w[p], int_list_scr3Tex_h[p],
					int_list_scr3Win_x[p], scr_show_y,
					Color.White, flg_draw_sys, DX.dbl_zoom);
			}
			int_n = 3;
			flg_draw_sys = true;
			DrawImageTrim(DX.tex_sys[int_n], 255, int_sizex_pic_sys[int_n],
				int_sizex_tex_sys[int_n], int_scr_bar2Tex_x, int_scr_bar2Tex_y,
				int_scr_bar2Tex_w, int_scr_bar2Tex_h,
				int_list_bar2Win_x, int_list_bar2Win_y,
				Color.White, flg_draw_sys, DX.dbl_zoom);
			//裏
			int_n = 3; flg_draw_sys = true;
			// These two sprites are drawn after everything else in the batch except the dimming
			// layer, with their own alpha.
			DrawImageTrim(DX.tex_sys[int_n],
				int_sp_tips_back_alpha, int_sizex_pic_sys[int_n], int_sizex_tex_sys[int_n],
				int_back1Tex_x, int_back1Tex_y, int_back1Tex_w, int_back1Tex_h, int_back1Win_x, int_back1Win_y,
				Color.White, flg_draw_sys, DX.dbl_zoom);
			int_n = 2; flg_draw_sys = false;
			DrawImageTrim(DX.tex_sys[int_n],
				int_sp_tips_back_alpha, int_sizex_pic_sys[int_n], int_sizex_tex_sys[int_n],
				int_back3Tex_x, int_back3Tex_y, int_back3Tex_w, int_back3Tex_h, int_back3Win_x, int_back3Win_y,
				Color.White, flg_draw_sys, DX.dbl_zoom);
			//スクロールを薄暗く
			if (int_state == 463 | int_state == 479) {
				int_n = 0;
				DrawImageTrim(DX.tex_sys[int_n], int_alpha_back,
				int_sizex_pic_sys[int_n], int_sizex_tex_sys[int_n],
				INT_SINGLE_COLOR_TEX_X[1], INT_SINGLE_COLOR_TEX_Y[1], INT_SINGLE_COLOR_TEX_W[1], INT_SINGLE_COLOR_TEX_H[1], 0, 0,
				1280, 720,
				Color.White, DX.dbl_zoom);
			}
			DX.sprite.End();
			DX.device_3d.EndScene();    //描画終了
		}
		/// <summary>
		/// Draws the whole texture at index num, from texel (1,1) to its stored width and height,
		/// scaled to the fixed picture box converted to the current window size. If the draw
		/// throws, the file name is shown in a message box and int_state becomes 910, so the next
		/// pass of Main runs ProcEnd and the game shuts down.
		/// </summary>
		private static void DrawTipsImage(int num, int alpha)
		{
			int dam_x_temp, dam_y_temp, dam_w_temp, dam_h_temp;
			dam_x_temp = ConvWinSize_I2I(INT_SP_TIPS_IMG_PIC_WIN_X);
			dam_y_temp = ConvWinSize_I2I(INT_SP_TIPS_IMG_PIC_WIN_Y);
			dam_w_temp = ConvWinSize_I2I(INT_SP_TIPS_IMG_PIC_TEX_W);
			dam_h_temp = ConvWinSize_I2I(INT_SP_TIPS_IMG_PIC_TEX_H);
			try {
				DX.sprite.Draw2D(DX.tex_sys[num],
					Rectangle.FromLTRB(1, 1, int_sizex_tex_sys[num], int_sizey_tex_sys[num]),
					new SizeF(dam_w_temp, dam_h_temp), new Point(0, 0), 0.0f,
					new Point(dam_x_temp, dam_y_temp),
					Color.FromArgb(alpha, Color.White));
			} catch {
				MessageBox.Show("词典图片绘制失败。\n读取失败的文件：          " + str_use_tex_sys[num],
					"Draw Tips Image Error");
				int_state = 910;
			}
		}

		//ＥＮＤ処理
		private static void ProcEnd()
		{
			// Resources are released only from state 910 upward; a state of 900 to 909 skips
			// straight to 999 with nothing disposed.
			if (int_state >= 910) {
				for (int i = 0; i < DX.tex_sys.Length; i++)
					if (DX.tex_sys[i] != null) DX.tex_sys[i].Dispose();

				for (int i = 0; i < DX.tex_cha.Length; i++)
					if (DX.tex_cha[i] != null) DX.tex_cha[i].Dispose();

				for (int i = 0; i < DX.tex_bgi.Length; i++)
					if (DX.tex_bgi[i] != null) DX.tex_bgi[i].Dispose();

				for (int i = 0; i < DX.font.Length; i++)
					if (DX.font[i] != null) DX.font[i].Dispose();

				for (int i = 0; i < DX.font_goth.Length; i++)
					if (DX.font_goth[i] != null) DX.font_goth[i].Dispose();

				// The sprite is disposed before the device it was created on.
				if (DX.sprite != null)
					DX.sprite.Dispose();

				if (DX.device_3d != null)
					DX.device_3d.Dispose();

				// Sound entries are set to null after disposal, while texture, font, sprite and
				// device references keep pointing at their disposed objects.
				for (int i = 0; i < DX.se.Length; i++)
					if (DX.se[i] != null) {
						DX.se[i].Dispose();
						DX.se[i] = null;
					}
				for (int i = 0; i < DX.bgm.Length; i++)
					if (DX.bgm[i] != null) {
						DX.bgm[i].Dispose();
						DX.bgm[i] = null;
					}
			}
			// Every call ends in state 999, which Main turns into flg_dead so the loop stops after
			// this pass.
			int_state = 999;
		}

		//メイン処理
		[STAThread]
		private static void Main()
		{
			// Runs the frame loop until flg_dead is set, then writes the config data after the
			// loop. Each pass calls CheckExecuteProcDec, then, unless quick skip is active, runs
			// the handler for the current state range, clears the wheel flags, handles the debug
			// overlay, presents the frame and pumps window messages.
			InitializeVariable();

			do {
				CheckExecuteProcDec();

				// Once the state reaches 30 with flg_skip_quick set, the rest of the pass is
				// skipped, so only CheckExecuteProcDec runs until one of those values changes.
				if (int_state >= 30 & flg_skip_quick) { }
				else {
					// States 0 to 99 run init, 100 to 899 run the main handlers, and any other
					// value, negative ones included, runs ProcEnd.
					if (int_state >= 0 & int_state <= 99) {
						ProcInit();
						DrawInit();
					} else if (int_state >= 100 & int_state <= 899) {
						ProcMain();
						// With flg_skip_delay set, game logic still advances but nothing is drawn
						// or presented for that pass.
						if (!flg_skip_delay) DrawMain();
					} else { ProcEnd(); if (int_state == 999) flg_dead = true; }
					// Wheel flags are cleared after the handlers run, so one wheel notch is seen
					// during a single pass only.
					if (flg_wheel[0]) flg_wheel[0] = false;
					if (flg_wheel[1]) flg_wheel[1] = false;
					// The overlay is checked only from state 50 to 998, so the pass that sets
					// state 999 draws no debug output.
					if (flg_debug & int_state >= 50 & int_state <= 998) {
						// flg_keyskeep marks F1 as handled, so holding the key does not advance
						// the cycle on every pass; each press moves through off, frame rate, frame
						// rate plus info, and back to off.
						if (flg_keys[(int)Keys.F1] & !flg_keyskeep[(int)Keys.F1]) {
							flg_keyskeep[(int)Keys.F1] = true;
							if (!flg_debug_fps) flg_debug_fps = true;
							else {
								if (!flg_debug_info) flg_debug_info = true;
								else { flg_debug_fps = false; flg_debug_info = false; }
							}
						}
						// The info overlay is drawn even on passes that skip normal drawing.
						if (!flg_skip_delay | flg_debug_info) DrawDebug();
					}
					if (!flg_skip_delay) {
						try {
							// Any exception from Present is ignored, so a failed present drops
							// that frame instead of stopping the loop.
							DX.device_3d.Present();
						} catch { }
					}

					// DoEvents lets the form handle its window messages between frames, since this
					// loop replaces Application.Run.
					Application.DoEvents();
					GetUseMemory("");   //#####メモリチェック
					// Closing the form before the end states sets state 910, so the next pass runs
					// ProcEnd with resource disposal.
					if (int_state < 900 & MainForm.IsDisposed) int_state = 910;
				}
			} while (!flg_dead);

			CreateConfigData();
		}
	}
}
