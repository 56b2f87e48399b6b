/*
 * Renders one frame of the special-event gallery with Direct3D sprites, reading layout from shared
 * coordinate tables and per-frame state from static fields of Program such as the scroll offsets,
 * per-slot alphas and int_state. It clears the back buffer, then in one scene draws the scrolled
 * strip of slots (frame layers, two-digit number, thumbnail), the fixed panel, hooks and labels,
 * the scroll frame and bar, and, when int_state is 425, the chosen picture over the nearest
 * earlier one. Later draws lie over earlier ones, so the order of the blocks is the stacking
 * order. A second scene follows only for states 438, 423, 427, 429 and 439, adding a prompt or a
 * full-screen overlay. Every sprite goes through DrawImageTrim or DrawBGI, and nothing here calls
 * Present.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX.DirectSound;
using Microsoft.DirectX.AudioVideoPlayback;

namespace renvinix
{
    public partial class Program
    {
        /// <summary>
        /// Takes no arguments and returns nothing; everything it needs comes from static state, it
        /// assigns no field of Program, and locals carry all intermediate values.
        /// </summary>
        static void DrawSpecialEventCG()
        {
            // int_tex_no picks the sheet: each call passes the same index into DX.tex_sys,
            // int_sizex_pic_sys and int_sizex_tex_sys, so these three must stay parallel. flg_temp
            // is set again before every call because it is also reused as the found flag of the
            // picture lookup further down.
            int int_tex_no = 4;
            bool flg_temp = true;
            //絵画
            int texx_bgi_back = INT_SP_BGI_BACK_TEX_X;
            int texy_bgi_back = INT_SP_BGI_BACK_TEX_Y;
            int texw_bgi_back = INT_SP_BGI_BACK_TEX_W;
            int texh_bgi_back = INT_SP_BGI_BACK_TEX_H;

            int texx_bgi_scr_back = INT_SP_BGI_SCR_BACK_TEX_X;
            int texy_bgi_scr_back = INT_SP_BGI_SCR_BACK_TEX_Y;
            int texw_bgi_scr_back = INT_SP_BGI_SCR_BACK_TEX_W;
            int texh_bgi_scr_back = INT_SP_BGI_SCR_BACK_TEX_H;

            // Hook, label and scroll-frame sources are per-piece arrays with their own width and
            // height, indexed by the same i as their window positions, while the frame pieces use
            // one rectangle for all slots and the digits and thumbnails share one width and
            // height.
            int[] texx_bgi_hook1 = INT_HOOK1_TEX_X;
            int[] texy_bgi_hook1 = INT_HOOK1_TEX_Y;
            int[] texw_bgi_hook1 = INT_HOOK1_TEX_W;
            int[] texh_bgi_hook1 = INT_HOOK1_TEX_H;

            int[] texx_bgi_hook2 = INT_HOOK2_TEX_X;
            int[] texy_bgi_hook2 = INT_HOOK2_TEX_Y;
            int[] texw_bgi_hook2 = INT_HOOK2_TEX_W;
            int[] texh_bgi_hook2 = INT_HOOK2_TEX_H;

            int[] texx_bgi_hook3 = INT_HOOK3_TEX_X;
            int[] texy_bgi_hook3 = INT_HOOK3_TEX_Y;
            int[] texw_bgi_hook3 = INT_HOOK3_TEX_W;
            int[] texh_bgi_hook3 = INT_HOOK3_TEX_H;

            int[] texx_bgi_text1 = INT_SP_BGI_TEXT1_TEX_X;
            int[] texy_bgi_text1 = INT_SP_BGI_TEXT1_TEX_Y;
            int[] texw_bgi_text1 = INT_SP_BGI_TEXT1_TEX_W;
            int[] texh_bgi_text1 = INT_SP_BGI_TEXT1_TEX_H;
            int[] texx_bgi_text2 = INT_SP_BGI_TEXT2_TEX_X;
            int[] texy_bgi_text2 = INT_SP_BGI_TEXT2_TEX_Y;
            int[] texw_bgi_text2 = INT_SP_BGI_TEXT2_TEX_W;
            int[] texh_bgi_text2 = INT_SP_BGI_TEXT2_TEX_H;
            int[] texx_bgi_text3 = INT_SP_BGI_TEXT3_TEX_X;
            int[] texy_bgi_text3 = INT_SP_BGI_TEXT3_TEX_Y;
            int[] texw_bgi_text3 = INT_SP_BGI_TEXT3_TEX_W;
            int[] texh_bgi_text3 = INT_SP_BGI_TEXT3_TEX_H;

            int texx_bgi_frame1 = INT_SP_BGI_IMG_FRAME1_TEX_X;
            int texy_bgi_frame1 = INT_SP_BGI_IMG_FRAME1_TEX_Y;
            int texw_bgi_frame1 = INT_SP_BGI_IMG_FRAME1_TEX_W;
            int texh_bgi_frame1 = INT_SP_BGI_IMG_FRAME1_TEX_H;

            int texx_bgi_frame2 = INT_SP_BGI_IMG_FRAME2_TEX_X;
            int texy_bgi_frame2 = INT_SP_BGI_IMG_FRAME2_TEX_Y;
            int texw_bgi_frame2 = INT_SP_BGI_IMG_FRAME2_TEX_W;
            int texh_bgi_frame2 = INT_SP_BGI_IMG_FRAME2_TEX_H;

            int texx_bgi_frame3 = INT_SP_BGI_IMG_FRAME3_TEX_X;
            int texy_bgi_frame3 = INT_SP_BGI_IMG_FRAME3_TEX_Y;
            int texw_bgi_frame3 = INT_SP_BGI_IMG_FRAME3_TEX_W;
            int texh_bgi_frame3 = INT_SP_BGI_IMG_FRAME3_TEX_H;

            // Digit glyph sources are indexed by digit value (the / 10 and % 10 results below),
            // not by slot.
            int[] texx_bgi_num1 = INT_SP_BGI_NUM1_TEX_X;
            int[] texy_bgi_num1 = INT_SP_BGI_NUM1_TEX_Y;
            int[] texx_bgi_num2 = INT_SP_BGI_NUM2_TEX_X;
            int[] texy_bgi_num2 = INT_SP_BGI_NUM2_TEX_Y;
            int[] texx_bgi_num3 = INT_SP_BGI_NUM3_TEX_X;
            int[] texy_bgi_num3 = INT_SP_BGI_NUM3_TEX_Y;
            int texw_bgi_num1 = INT_SP_BGI_NUM1_TEX_W;
            int texh_bgi_num1 = INT_SP_BGI_NUM1_TEX_H;
            int texw_bgi_num2 = INT_SP_BGI_NUM2_TEX_W;
            int texh_bgi_num2 = INT_SP_BGI_NUM2_TEX_H;
            int texw_bgi_num3 = INT_SP_BGI_NUM3_TEX_W;
            int texh_bgi_num3 = INT_SP_BGI_NUM3_TEX_H;

            // Thumbnail sources, unlike the digits, are indexed by slot, so slot i shows cell i of
            // texture 4.
            int[] texx_bgi_thumb = INT_SP_BGI_THUMB_TEX_X;
            int[] texy_bgi_thumb = INT_SP_BGI_THUMB_TEX_Y;
            int texw_bgi_thumb = INT_SP_BGI_THUMB_TEX_W;
            int texh_bgi_thumb = INT_SP_BGI_THUMB_TEX_H;

            //色つき枠
            int texx_bgi_frame = INT_SCR_FRAME2_TEX_X;
            int texy_bgi_frame = INT_SCR_FRAME2_TEX_Y;
            int texw_bgi_frame = INT_SCR_FRAME2_TEX_W;
            int texh_bgi_frame = INT_SCR_FRAME2_TEX_H;

            //スクロールバーのBGI関連の処理
            int[] texx_scr_frame1 = INT_SCR_FRAME1_TEX_X;
            int[] texy_scr_frame1 = INT_SCR_FRAME1_TEX_Y;
            int[] texw_scr_frame1 = INT_SCR_FRAME1_TEX_W;
            int[] texh_scr_frame1 = INT_SCR_FRAME1_TEX_H;

            int[] texx_scr_frame3 = INT_SCR_FRAME3_TEX_X;
            int[] texy_scr_frame3 = INT_SCR_FRAME3_TEX_Y;
            int[] texw_scr_frame3 = INT_SCR_FRAME3_TEX_W;
            int[] texh_scr_frame3 = INT_SCR_FRAME3_TEX_H;

            int[] texx_scr_new_line = INT_SCR_FRAME_NEW_LINE_TEX_X;
            int[] texy_scr_new_line = INT_SCR_FRAME_NEW_LINE_TEX_Y;
            int[] texw_scr_new_line = INT_SCR_FRAME_NEW_LINE_TEX_W;
            int[] texh_scr_new_line = INT_SCR_FRAME_NEW_LINE_TEX_H;

            int texx_scr_bar1 = INT_SCR_BAR1_TEX_X;
            int texy_scr_bar1 = INT_SCR_BAR1_TEX_Y;
            int texw_scr_bar1 = INT_SCR_BAR1_TEX_W;
            int texh_scr_bar1 = INT_SCR_BAR1_TEX_H;

            int texx_scr_bar2 = INT_SCR_BAR2_TEX_X;
            int texy_scr_bar2 = INT_SCR_BAR2_TEX_Y;
            int texw_scr_bar2 = INT_SCR_BAR2_TEX_W;
            int texh_scr_bar2 = INT_SCR_BAR2_TEX_H;

            int texx_scr_bar3 = INT_SCR_BAR3_TEX_X;
            int texy_scr_bar3 = INT_SCR_BAR3_TEX_Y;
            int texw_scr_bar3 = INT_SCR_BAR3_TEX_W;
            int texh_scr_bar3 = INT_SCR_BAR3_TEX_H;

            // These scratch ints are reused throughout: int_no100 holds the y of the next draw,
            // int_no010 the alpha of the current slot and int_no001 the digit being drawn.
            // int_flg_sel and int_alpha are still 0 when the fixed panel is drawn, where they
            // serve as its position.
            int int_no100 = 0, int_no010 = 0, int_no001 = 0, int_flg_sel = 0, int_alpha = 0;

            //絵画
            int winx_bgi_back = INT_SP_BGI_SCR_BACK_WIN_X;
            // winy_bgi_back lists one y per tile of the scroll background, and all tiles share the
            // single x winx_bgi_back.
            int[] winy_bgi_back = INT_SP_BGI_SCR_BACK_WIN_Y;
            
            int[] winx_bgi_hook1 = INT_HOOK1_SP_WIN_X;
            int[] winy_bgi_hook1 = INT_HOOK1_SP_WIN_Y;
            int[] winx_bgi_hook2 = INT_HOOK2_SP_WIN_X;
            int[] winy_bgi_hook2 = INT_HOOK2_SP_WIN_Y;
            int[] winx_bgi_hook3 = INT_HOOK3_SP_WIN_X;
            int[] winy_bgi_hook3 = INT_HOOK3_SP_WIN_Y;

            int[] winx_bgi_text1 = INT_SP_BGI_TEXT1_WIN_X;
            int[] winy_bgi_text1 = INT_SP_BGI_TEXT1_WIN_Y;
            int[] winx_bgi_text2 = INT_SP_BGI_TEXT2_WIN_X;
            int[] winy_bgi_text2 = INT_SP_BGI_TEXT2_WIN_Y;
            int[] winx_bgi_text3 = INT_SP_BGI_TEXT3_WIN_X;
            int[] winy_bgi_text3 = INT_SP_BGI_TEXT3_WIN_Y;

            // The frame, number and thumbnail positions are copied into fresh arrays rather than
            // aliased, so writes to these locals would not reach the shared tables; this method
            // only reads them.
            int[] winx_bgi_frame1 = new int[INT_SP_BGI_FRAME1_WIN_X.Length];
            INT_SP_BGI_FRAME1_WIN_X.CopyTo(winx_bgi_frame1, 0);

            int[] winy_bgi_frame1 = new int[INT_SP_BGI_FRAME1_WIN_Y.Length];
            INT_SP_BGI_FRAME1_WIN_Y.CopyTo(winy_bgi_frame1, 0);

            int[] winx_bgi_frame2 = new int[INT_SP_BGI_FRAME2_WIN_X.Length];
            INT_SP_BGI_FRAME2_WIN_X.CopyTo(winx_bgi_frame2, 0);

            int[] winy_bgi_frame2 = new int[INT_SP_BGI_FRAME2_WIN_Y.Length];
            INT_SP_BGI_FRAME2_WIN_Y.CopyTo(winy_bgi_frame2, 0);

            int[] winx_bgi_frame3 = new int[INT_SP_BGI_FRAME3_WIN_X.Length];
            INT_SP_BGI_FRAME3_WIN_X.CopyTo(winx_bgi_frame3, 0);

            int[] winy_bgi_frame3 = new int[INT_SP_BGI_FRAME3_WIN_Y.Length];
            INT_SP_BGI_FRAME3_WIN_Y.CopyTo(winy_bgi_frame3, 0);

            // winx_bgi_num100, num200 and num300 hold the x of the tens digit for layers num1,
            // num2 and num3, and winx_bgi_num010, num020 and num030 the x of the ones digit.
            int[] winx_bgi_num100 = new int[INT_SP_BGI_NUM101_WIN_X.Length];
            INT_SP_BGI_NUM101_WIN_X.CopyTo(winx_bgi_num100, 0);

            int[] winx_bgi_num010 = new int[INT_SP_BGI_NUM011_WIN_X.Length];
            INT_SP_BGI_NUM011_WIN_X.CopyTo(winx_bgi_num010, 0);

            int[] winy_bgi_num1 = new int[INT_SP_BGI_NUM1_WIN_Y.Length];
            INT_SP_BGI_NUM1_WIN_Y.CopyTo(winy_bgi_num1, 0);

            int[] winx_bgi_num200 = new int[INT_SP_BGI_NUM102_WIN_X.Length];
            INT_SP_BGI_NUM102_WIN_X.CopyTo(winx_bgi_num200, 0);

            int[] winx_bgi_num020 = new int[INT_SP_BGI_NUM012_WIN_X.Length];
            INT_SP_BGI_NUM012_WIN_X.CopyTo(winx_bgi_num020, 0);

            int[] winy_bgi_num2 = new int[INT_SP_BGI_NUM2_WIN_Y.Length];
            INT_SP_BGI_NUM2_WIN_Y.CopyTo(winy_bgi_num2, 0);

            int[] winx_bgi_num300 = new int[INT_SP_BGI_NUM103_WIN_X.Length];
            INT_SP_BGI_NUM103_WIN_X.CopyTo(winx_bgi_num300, 0);

            int[] winx_bgi_num030 = new int[INT_SP_BGI_NUM013_WIN_X.Length];
            INT_SP_BGI_NUM013_WIN_X.CopyTo(winx_bgi_num030, 0);

            int[] winy_bgi_num3 = new int[INT_SP_BGI_NUM3_WIN_Y.Length];
            INT_SP_BGI_NUM3_WIN_Y.CopyTo(winy_bgi_num3, 0);

            int[] winx_bgi_thumb = new int[INT_SP_BGI_THUMB_WIN_X.Length];
            INT_SP_BGI_THUMB_WIN_X.CopyTo(winx_bgi_thumb, 0);

            int[] winy_bgi_thumb = new int[INT_SP_BGI_THUMB_WIN_Y.Length];
            INT_SP_BGI_THUMB_WIN_Y.CopyTo(winy_bgi_thumb, 0);

            // Single position for the coloured frame, which is not moved by the scroll offset.
            int winx_bgi_frame = INT_SCR_SP_WIN_X;
            int winy_bgi_frame = INT_SCR_SP_WIN_Y;

            //スクロールバーのBGI関連の処理
            int[] winx_scr_frame1 = INT_SCR_FRAME1_SP_WIN_X;
            int[] winy_scr_frame1 = INT_SCR_FRAME1_SP_WIN_Y;

            int[] winx_scr_frame3 = INT_SCR_FRAME3_SP_WIN_X;
            int[] winy_scr_frame3 = INT_SCR_FRAME3_SP_WIN_Y;

            int[] winx_scr_new_line = INT_SCR_FRAME_NEW_LINE_SP_WIN_X;
            int[] winy_scr_new_line = INT_SCR_FRAME_NEW_LINE_SP_WIN_Y;

            // The bar y comes from int_scr_draw_bar_y, which this method reads but does not
            // compute; the bar2 piece sits 18 below it, and the bar1 and bar3 pieces sit at it.
            int winx_scr_bar1 = INT_SCR_BAR1_SP_X;
            int winy_scr_bar1 = int_scr_draw_bar_y;

            int winx_scr_bar2 = INT_SCR_BAR2_SP_X;
            int winy_scr_bar2 = int_scr_draw_bar_y + 18;

            int winx_scr_bar3 = INT_SCR_BAR3_SP_X;
            int winy_scr_bar3 = int_scr_draw_bar_y;

            // Clears colour to black and depth to 1.0 before the first scene, so nothing from the
            // previous frame shows where no sprite lands.
            DX.device_3d.Clear(ClearFlags.Target | ClearFlags.ZBuffer, Color.Black, 1.0f, 0);
            DX.device_3d.BeginScene();
            // AlphaBlend lets each sprite blend with what is already drawn; with no sort flag the
            // batch keeps submission order, which gives the layering described in each block
            // below.
            DX.sprite.Begin(SpriteFlags.AlphaBlend);

            //BGIの描画位置を調整
            for (int i = 0; i < winy_bgi_back.Length; i++)
            {
                // Each background tile y is its table value plus the scroll offset
                // int_scr_draw_st_y, while x stays fixed. For example, a table y of 100 with an
                // offset of -40 draws the tile at 60.
                int_no100 = int_scr_draw_st_y + winy_bgi_back[i];

                int_tex_no = 4; flg_temp = true; 

                DrawImageTrim(DX.tex_sys[int_tex_no], 255, int_sizex_pic_sys[int_tex_no], int_sizex_tex_sys[int_tex_no], texx_bgi_scr_back,
                    texy_bgi_scr_back, texw_bgi_scr_back, texh_bgi_scr_back,
                    winx_bgi_back, int_no100,
                    Color.White, flg_temp, DX.dbl_zoom);
            }

            // One pass per slot, with the count taken from winx_bgi_frame1.Length. Every table
            // read with i (int_sp_bgi_sel_alpha, the frame, number and thumbnail positions,
            // texx_bgi_thumb, texy_bgi_thumb) must be at least that long, or indexing throws
            // IndexOutOfRangeException.
            for (int i = 0; i < winx_bgi_frame1.Length; i++) 
            {
                // The slot alpha from int_sp_bgi_sel_alpha applies to frame1, frame3, the num1 and
                // num3 digit layers and the thumbnail. Frame2 and the num2 layer always draw at
                // 255, so changing a slot's entry fades only part of that slot.
                int_no010 = int_sp_bgi_sel_alpha[i];

                // The frame layers get 13 added to their table y on top of the scroll offset; the
                // digit and thumbnail layers below get only the offset.
                int_no100 = int_scr_draw_st_y + winy_bgi_frame2[i] + 13;

                int_tex_no = 4; flg_temp = true; 

                DrawImageTrim(DX.tex_sys[int_tex_no], 255, int_sizex_pic_sys[int_tex_no], int_sizex_tex_sys[int_tex_no], texx_bgi_frame2,
                    texy_bgi_frame2, texw_bgi_frame2, texh_bgi_frame2,
                    winx_bgi_frame2[i], int_no100,
                    Color.White, flg_temp, DX.dbl_zoom);

                //image frame
                int_no100 = int_scr_draw_st_y + winy_bgi_frame1[i] + 13;
                
                int_tex_no = 4; flg_temp = true; 
                
                DrawImageTrim(DX.tex_sys[int_tex_no], int_no010, int_sizex_pic_sys[int_tex_no], int_sizex_tex_sys[int_tex_no], texx_bgi_frame1,
                    texy_bgi_frame1, texw_bgi_frame1, texh_bgi_frame1,
                    winx_bgi_frame1[i], int_no100,
                    Color.White, flg_temp, DX.dbl_zoom);

                // The third frame piece uses texture 2 with flg_temp false, the same pairing used
                // for the other third pieces: hook3, text3, scroll frame3 and bar3.
                int_no100 = int_scr_draw_st_y + winy_bgi_frame3[i] + 13;
                
                int_tex_no = 2; flg_temp = false;
                DrawImageTrim(DX.tex_sys[int_tex_no], int_no010, int_sizex_pic_sys[int_tex_no], int_sizex_tex_sys[int_tex_no], texx_bgi_frame3,
                    texy_bgi_frame3, texw_bgi_frame3, texh_bgi_frame3,
                    winx_bgi_frame3[i], int_no100,
                    Color.White, flg_temp, DX.dbl_zoom);

                int_no100 = int_scr_draw_st_y + winy_bgi_num2[i];
                // Tens digit of the one-based slot number. For i = 11 the slot is 12, and 12 / 10
                // = 1. For i = 0 to 8 the result is 0, so single-digit slots draw the glyph at
                // index 0 in the tens place rather than skipping it.
                int_no001 = (i + 1) / 10;
                
                int_tex_no = 3; flg_temp = true; 

                // Each digit is drawn in three stacked layers: num2 from texture 3 at full alpha,
                // num1 from texture 3 at the slot alpha, and num3 from texture 0 at the slot alpha
                // with flg_temp false.
                DrawImageTrim(DX.tex_sys[int_tex_no], 255, int_sizex_pic_sys[int_tex_no], int_sizex_tex_sys[int_tex_no], texx_bgi_num2[int_no001],
                    texy_bgi_num2[int_no001], texw_bgi_num2, texh_bgi_num2,
                    winx_bgi_num200[i], int_no100,
                    Color.White, flg_temp, DX.dbl_zoom);

                int_no100 = int_scr_draw_st_y + winy_bgi_num1[i];
                
                int_tex_no = 3; flg_temp = true; 
                
                DrawImageTrim(DX.tex_sys[int_tex_no], int_no010, int_sizex_pic_sys[int_tex_no], int_sizex_tex_sys[int_tex_no], texx_bgi_num1[int_no001],
                    texy_bgi_num1[int_no001], texw_bgi_num1, texh_bgi_num1,
                    winx_bgi_num100[i], int_no100,
                    Color.White, flg_temp, DX.dbl_zoom);

                int_no100 = int_scr_draw_st_y + winy_bgi_num3[i];
                
                int_tex_no = 0; flg_temp = false;
                DrawImageTrim(DX.tex_sys[int_tex_no], int_no010, int_sizex_pic_sys[int_tex_no], int_sizex_tex_sys[int_tex_no], texx_bgi_num3[int_no001],
                    texy_bgi_num3[int_no001], texw_bgi_num3, texh_bgi_num3,
                    winx_bgi_num300[i], int_no100,
                    Color.White, flg_temp, DX.dbl_zoom);


                // Ones digit of the same number: for i = 11, 12 % 10 = 2. These draws differ from
                // the tens draws in the glyph index and in using the num020, num010 and num030 x
                // tables.
                int_no001 = (i + 1) % 10;

                int_no100 = int_scr_draw_st_y + winy_bgi_num2[i];
                
                int_tex_no = 3; flg_temp = true; 
                
                DrawImageTrim(DX.tex_sys[int_tex_no], 255, int_sizex_pic_sys[int_tex_no], int_sizex_tex_sys[int_tex_no], texx_bgi_num2[int_no001],
                    texy_bgi_num2[int_no001], texw_bgi_num2, texh_bgi_num2,
                    winx_bgi_num020[i], int_no100,
                    Color.White, flg_temp, DX.dbl_zoom);

                int_tex_no = 3; flg_temp = true; 
               
                DrawImageTrim(DX.tex_sys[int_tex_no], int_no010, int_sizex_pic_sys[int_tex_no], int_sizex_tex_sys[int_tex_no], texx_bgi_num1[int_no001],
                    texy_bgi_num1[int_no001], texw_bgi_num1, texh_bgi_num1,
                    winx_bgi_num010[i], int_no100,
                    Color.White, flg_temp, DX.dbl_zoom);

                int_no100 = int_scr_draw_st_y + winy_bgi_num3[i];
                
                int_tex_no = 0; flg_temp = false; 
                
                DrawImageTrim(DX.tex_sys[int_tex_no], int_no010, int_sizex_pic_sys[int_tex_no], int_sizex_tex_sys[int_tex_no], texx_bgi_num3[int_no001],
                    texy_bgi_num3[int_no001], texw_bgi_num3, texh_bgi_num3,
                    winx_bgi_num030[i], int_no100,
                    Color.White, flg_temp, DX.dbl_zoom);

                // The thumbnail is the last piece of the slot, so it lies above the slot's frame
                // and number, and it uses the slot alpha.
                int_no100 = int_scr_draw_st_y + winy_bgi_thumb[i];
                
                int_tex_no = 4; flg_temp = true; 
                
                DrawImageTrim(DX.tex_sys[int_tex_no], int_no010, int_sizex_pic_sys[int_tex_no], int_sizex_tex_sys[int_tex_no], texx_bgi_thumb[i],
                    texy_bgi_thumb[i], texw_bgi_thumb, texh_bgi_thumb,
                    winx_bgi_thumb[i], int_no100,
                    Color.White, flg_temp, DX.dbl_zoom);
            }

            // The fixed panel is drawn after every slot, so it lies over the scrolled strip.
            // int_flg_sel and int_alpha are both 0 here, so it is placed at (0, 0) and is not
            // shifted by the scroll offset.
            int_tex_no = 4; flg_temp = true; 

            DrawImageTrim(DX.tex_sys[int_tex_no], 255, int_sizex_pic_sys[int_tex_no], int_sizex_tex_sys[int_tex_no], texx_bgi_back,
                texy_bgi_back, texw_bgi_back, texh_bgi_back,
                int_flg_sel, int_alpha,
                Color.White, flg_temp, DX.dbl_zoom);

            // Hooks are fixed decorations drawn in three layers each, at full alpha and without
            // the scroll offset. The loop length comes from winx_bgi_hook1, so every other hook
            // table must be at least as long.
            for (int i = 0; i < winx_bgi_hook1.Length; i++)
            {
                int_tex_no = 3; flg_temp = true; 
                
                DrawImageTrim(DX.tex_sys[int_tex_no], 255, int_sizex_pic_sys[int_tex_no], int_sizex_tex_sys[int_tex_no], texx_bgi_hook1[i],
                    texy_bgi_hook1[i], texw_bgi_hook1[i], texh_bgi_hook1[i],
                    winx_bgi_hook1[i], winy_bgi_hook1[i],
                    Color.White, flg_temp, DX.dbl_zoom);

                int_tex_no = 2; flg_temp = true; 
                
                DrawImageTrim(DX.tex_sys[int_tex_no], 255, int_sizex_pic_sys[int_tex_no], int_sizex_tex_sys[int_tex_no], texx_bgi_hook2[i],
                    texy_bgi_hook2[i], texw_bgi_hook2[i], texh_bgi_hook2[i],
                    winx_bgi_hook2[i], winy_bgi_hook2[i],
                    Color.White, flg_temp, DX.dbl_zoom);

                int_tex_no = 2; flg_temp = false; 
                
                DrawImageTrim(DX.tex_sys[int_tex_no], 255, int_sizex_pic_sys[int_tex_no], int_sizex_tex_sys[int_tex_no], texx_bgi_hook3[i],
                    texy_bgi_hook3[i], texw_bgi_hook3[i], texh_bgi_hook3[i],
                    winx_bgi_hook3[i], winy_bgi_hook3[i],
                    Color.White, flg_temp, DX.dbl_zoom);
            }

            // Label 0 comes from texture 4 and is always opaque. The other labels come from
            // texture 3, with their text1 and text3 layers at int_sp_bgi_back_alpha. The text2
            // layer of every label is opaque.
            for (int i = 0; i < winx_bgi_text1.Length; i++)
            {
                if (i == 0)
                    int_tex_no = 4;
                else
                    int_tex_no = 3;
                
                flg_temp = true; 
                
                DrawImageTrim(DX.tex_sys[int_tex_no], 255, int_sizex_pic_sys[int_tex_no], int_sizex_tex_sys[int_tex_no], texx_bgi_text2[i],
                    texy_bgi_text2[i], texw_bgi_text2[i], texh_bgi_text2[i],
                    winx_bgi_text2[i], winy_bgi_text2[i],
                    Color.White, flg_temp, DX.dbl_zoom);

                // The int_alpha chosen here also carries into the text3 draw below, so both upper
                // layers of a label fade together.
                if (i == 0)
                {
                    int_alpha = 255;
                    int_tex_no = 4;
                }
                else
                {
                    int_alpha = int_sp_bgi_back_alpha;
                    int_tex_no = 3;
                }
                
                flg_temp = true; 
                
                DrawImageTrim(DX.tex_sys[int_tex_no], int_alpha, int_sizex_pic_sys[int_tex_no], int_sizex_tex_sys[int_tex_no], texx_bgi_text1[i],
                    texy_bgi_text1[i], texw_bgi_text1[i], texh_bgi_text1[i],
                    winx_bgi_text1[i], winy_bgi_text1[i],
                    Color.White, flg_temp, DX.dbl_zoom);

                int_tex_no = 2; flg_temp = false; 
                
                DrawImageTrim(DX.tex_sys[int_tex_no], int_alpha, int_sizex_pic_sys[int_tex_no], int_sizex_tex_sys[int_tex_no], texx_bgi_text3[i],
                    texy_bgi_text3[i], texw_bgi_text3[i], texh_bgi_text3[i],
                    winx_bgi_text3[i], winy_bgi_text3[i],
                    Color.White, flg_temp, DX.dbl_zoom);
            }

            // Coloured frame at its fixed position, drawn from texture 3 at full alpha.
            int_tex_no = 3; flg_temp = true; 

            DrawImageTrim(DX.tex_sys[int_tex_no], 255, int_sizex_pic_sys[int_tex_no], int_sizex_tex_sys[int_tex_no], texx_bgi_frame,
                texy_bgi_frame, texw_bgi_frame, texh_bgi_frame,
                winx_bgi_frame, winy_bgi_frame,
                Color.White, flg_temp, DX.dbl_zoom);

            int_alpha = 0;

            // Index 1 takes int_scr_arrow_up_alpha and index 2 takes int_scr_arrow_down_alpha,
            // while every other index takes int_scr_frame_alpha, so each arrow can fade on its
            // own. The second layer of each piece comes from the new-line tables for index 0 and
            // from the frame3 tables otherwise.
            for (int i = 0; i < winx_scr_frame1.Length; i++)
            {
                int_alpha = int_scr_frame_alpha;
                
                if (i == 1)
                    int_alpha = int_scr_arrow_up_alpha;
                else if (i == 2)
                    int_alpha = int_scr_arrow_down_alpha;
                
                int_tex_no = 3; flg_temp = true;
                
                DrawImageTrim(DX.tex_sys[int_tex_no], int_alpha, int_sizex_pic_sys[int_tex_no], int_sizex_tex_sys[int_tex_no], texx_scr_frame1[i],
                    texy_scr_frame1[i], texw_scr_frame1[i], texh_scr_frame1[i],
                    winx_scr_frame1[i], winy_scr_frame1[i],
                    Color.White, flg_temp, DX.dbl_zoom);

                // flg_temp stays false for every second-layer draw in this pass.
                flg_temp = false;
                
                if (i == 0)
                {
                    // Index 0 draws three new-line pieces from texture 0. The middle piece uses
                    // the DrawImageTrim overload with an explicit width and height, passing
                    // INT_SCR_FRAME_NEW_LINE_WIN_W + 3 and its own texture height, and that
                    // overload takes no flg_temp argument.
                    int_tex_no = 0;
                    DrawImageTrim(DX.tex_sys[int_tex_no], int_alpha, int_sizex_pic_sys[int_tex_no], int_sizex_tex_sys[int_tex_no], texx_scr_new_line[0],
                        texy_scr_new_line[0], texw_scr_new_line[0], texh_scr_new_line[0],
                        winx_scr_new_line[0], winy_scr_new_line[0],
                        Color.White, flg_temp, DX.dbl_zoom);
               
                    DrawImageTrim(DX.tex_sys[int_tex_no], int_alpha, int_sizex_pic_sys[int_tex_no], int_sizex_tex_sys[int_tex_no], texx_scr_new_line[1],
                        texy_scr_new_line[1], texw_scr_new_line[1], texh_scr_new_line[1],
                        winx_scr_new_line[1], winy_scr_new_line[1],
                        INT_SCR_FRAME_NEW_LINE_WIN_W + 3, texh_scr_new_line[1],
                        Color.White, DX.dbl_zoom);

                    DrawImageTrim(DX.tex_sys[int_tex_no], int_alpha, int_sizex_pic_sys[int_tex_no], int_sizex_tex_sys[int_tex_no], texx_scr_new_line[2],
                        texy_scr_new_line[2], texw_scr_new_line[2], texh_scr_new_line[2],
                        winx_scr_new_line[2], winy_scr_new_line[2],
                        Color.White, flg_temp, DX.dbl_zoom);
                }
                else
                {
                    // Every other index draws one frame3 piece from texture 2, so entry 0 of the
                    // frame3 tables is not read here.
                    int_tex_no = 2; 
                    DrawImageTrim(DX.tex_sys[int_tex_no], int_alpha, int_sizex_pic_sys[int_tex_no], int_sizex_tex_sys[int_tex_no], texx_scr_frame3[i],
                    texy_scr_frame3[i], texw_scr_frame3[i], texh_scr_frame3[i],
                    winx_scr_frame3[i], winy_scr_frame3[i],
                    Color.White, flg_temp, DX.dbl_zoom);
                }
            }

            // The bar2 piece goes first at full alpha, 18 below the bar y. Bar1 and bar3 then go
            // on top of it at the bar y, using int_scr_bar_alpha.
            int_tex_no = 3; flg_temp = true; 

            DrawImageTrim(DX.tex_sys[int_tex_no], 255, int_sizex_pic_sys[int_tex_no], int_sizex_tex_sys[int_tex_no], texx_scr_bar2,
                texy_scr_bar2, texw_scr_bar2, texh_scr_bar2,
                winx_scr_bar2, winy_scr_bar2,
                Color.White, flg_temp, DX.dbl_zoom);

            int_tex_no = 3; flg_temp = true; 
            
            DrawImageTrim(DX.tex_sys[int_tex_no], int_scr_bar_alpha, int_sizex_pic_sys[int_tex_no], int_sizex_tex_sys[int_tex_no], texx_scr_bar1,
                texy_scr_bar1, texw_scr_bar1, texh_scr_bar1,
                winx_scr_bar1, winy_scr_bar1,
                Color.White, flg_temp, DX.dbl_zoom);

            int_tex_no = 2; flg_temp = false; 
            
            DrawImageTrim(DX.tex_sys[int_tex_no], int_scr_bar_alpha, int_sizex_pic_sys[int_tex_no], int_sizex_tex_sys[int_tex_no], texx_scr_bar3,
                texy_scr_bar3, texw_scr_bar3, texh_scr_bar3,
                winx_scr_bar3, winy_scr_bar3,
                Color.White, flg_temp, DX.dbl_zoom);

            // The full-size picture is drawn only in state 425, above everything else in this
            // scene. int_sel_sp_eve_pic selects the event and int_sel_sp_eve_pic_element the
            // picture within it. flg_sp_use_bgi and str_sp_use_bgi are indexed [event][element],
            // and the trailing [0] takes the first path of the element.
            if (int_state == 425)
            {
                int int_sel_eve_pix = int_sel_sp_eve_pic_element, int_see_pic = 0; string str_path;
                flg_temp = false;

                // Walks back from the element before the selected one down to 0 and draws the
                // first element whose flg_sp_use_bgi entry is set, then breaks, so at most one
                // underlying picture is drawn. With element 0 selected, or no earlier flag set,
                // nothing is drawn beneath. For example, selected element 3 with flags set at 0
                // and 1 draws element 1.
                for (int i = int_sel_eve_pix - 1; i >= 0; i--)
                {
                    if (flg_sp_use_bgi[int_sel_sp_eve_pic][i])
                    {
                        str_path = str_sp_use_bgi[int_sel_sp_eve_pic][i][0];

                        flg_temp = false;
                        // GetFileElementNum returns the index passed to DX.tex_bgi, and its out
                        // flag decides whether the fallback below runs.
                        int_see_pic = GetFileElementNum(str_use_tex_bgi, str_path, out flg_temp);

                        // Only element 0 has a fallback. Its path cut to the first five characters
                        // is looked up, and int_dummy_bgi_no is used if that also fails.
                        // Substring(0, 5) throws ArgumentOutOfRangeException if the path is
                        // shorter than five characters. For any other element, the index from the
                        // first lookup is used as is.
                        if (i == 0 & !flg_temp)
                        {
                            str_path = str_path.Substring(0, 5);
                            int_see_pic = GetFileElementNum(str_use_tex_bgi, str_path, out flg_temp);

                            if (!flg_temp)
                                int_see_pic = int_dummy_bgi_no;
                        }

                        // The underlying picture is opaque when flg_sp_bgi_image_fi is set and
                        // fully transparent otherwise.
                        int_alpha = 255;

                        if (!flg_sp_bgi_image_fi)
                            int_alpha = 0;

                        DrawBGI(DX.tex_bgi[int_see_pic], int_alpha, Color.White); 
                        break;
                    }
                }
                // The selected element goes through the same lookup and element-0 fallback,
                // without checking its own flg_sp_use_bgi entry. It is drawn at
                // int_sp_bgi_image_alpha over the picture above, so raising that alpha from 0 to
                // 255 blends from the earlier picture to the selected one.
                str_path = str_sp_use_bgi[int_sel_sp_eve_pic][int_sel_eve_pix][0];
                flg_temp = false;
                int_see_pic = GetFileElementNum(str_use_tex_bgi, str_path, out flg_temp);

                if (int_sel_eve_pix == 0 & !flg_temp)
                {
                    str_path = str_path.Substring(0, 5);
                    int_see_pic = GetFileElementNum(str_use_tex_bgi, str_path, out flg_temp);

                    if (!flg_temp)
                        int_see_pic = int_dummy_bgi_no;
                }

                DrawBGI(DX.tex_bgi[int_see_pic], int_sp_bgi_image_alpha, Color.White); 
            }

            // Ends the main scene; each state below opens and closes its own second scene.
            DX.sprite.End();
            DX.device_3d.EndScene();

            // In state 438 the yes/no box is drawn inside a sprite batch, and ShowTextYESNO is
            // called after sprite.End but before EndScene. The string passed depends on int_state,
            // and the trailing spaces in each string are part of the argument.
            if (int_state == 438)
            {
                DX.device_3d.BeginScene();
                DX.sprite.Begin(SpriteFlags.AlphaBlend);

                ShowMessageBoxYESNO();

                DX.sprite.End();

                if (int_state == 426)
                    ShowTextYESNO("要切换页面吗？    ");

                else if (int_state == 428)
                    ShowTextYESNO("要切换页面吗？    ");

                else if (int_state == 438)
                    ShowTextYESNO("要结束CG鉴赏吗？     ");

                DX.device_3d.EndScene();
            }
            else if (int_state == 423 | int_state == 427 |
                    int_state == 429 | int_state == 439)
            {
                // In states 423, 427, 429 and 439 a full-screen overlay is drawn instead. It is
                // cell 1 of the single-colour tables from texture 0, stretched through the
                // explicit-size overload over the 1280 by 720 area from the origin at alpha
                // int_alpha_back, so the main scene shows through until that alpha reaches 255.
                DX.device_3d.BeginScene();
                DX.sprite.Begin(SpriteFlags.AlphaBlend);

                int_tex_no = 0;
                DrawImageTrim(DX.tex_sys[int_tex_no], int_alpha_back, int_sizex_pic_sys[int_tex_no], int_sizex_tex_sys[int_tex_no], INT_SINGLE_COLOR_TEX_X[1],
                 INT_SINGLE_COLOR_TEX_Y[1], INT_SINGLE_COLOR_TEX_W[1], INT_SINGLE_COLOR_TEX_H[1],
                 0, 0, 1280, 720,
                 Color.White, DX.dbl_zoom);

                DX.sprite.End();
                DX.device_3d.EndScene();
            }
        }
    }
}
