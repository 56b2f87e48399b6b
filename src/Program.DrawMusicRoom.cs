/*
 * Renders one frame of the special background-music screen from shared static state: scroll
 * offsets, per-item alpha values, the playing track index and int_state. The screen is cleared to
 * black, then one scene draws these in call order: the scrolling option frames and track names,
 * the fixed backdrop and caption, the window hooks and titles, the playing track, the play and
 * volume marks, and the scroll frame and bar. Most elements are drawn twice, first from a system
 * texture with additive blending and then from the texture one slot lower with it off, using the
 * matching "3" tables. A second scene then adds either the yes/no confirmation or a full-screen
 * fade overlay, depending on int_state.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

using Microsoft.DirectX.AudioVideoPlayback;
using System.Xml; // XMLファイル用
namespace renvinix
{
    public partial class Program
    {
        /// ////////////////////////////////////////////////
        // 特別なBGM画面の描画
        /// ////////////////////////////////////////////////
        private static void DrawSpecialBGM()
        {
            // int_pic_num picks the slot in DX.tex_sys and in both width tables, and bln_add_blend
            // turns additive blending on or off. Both are set again right before every draw, so
            // each call's values are the ones just above it.
            int int_pic_num = 0;
            bool bln_add_blend = true;

            // 描画Y座標
            int int_scr_y = 0;

            // バックアルファ値
            int int_back_alpha = 0;

            // バックの描画座標
            int int_back_x = 0;
            // The backdrop is placed at the screen origin, and nothing in this method changes that
            // position.
            int int_back_y = 0;

            // BGM名の描画Y座標
            int[] int_name1_win_y = new int[INT_SP_BGM_NAME1_WIN_Y.Length];
            // These are local copies of the name Y tables, and the name loop reads its positions
            // from them.
            INT_SP_BGM_NAME1_WIN_Y.CopyTo(int_name1_win_y, 0);

            // BGM名(比較用)の描画Y座標
            int[] int_name3_win_y = new int[INT_SP_BGM_NAME3_WIN_Y.Length];
            INT_SP_BGM_NAME3_WIN_Y.CopyTo(int_name3_win_y, 0);

            // スクロールバーの描画Y座標
            int INT_SCR_BAR1_SP_Y = int_scr_draw_bar_y;

            // スクロールバーの描画Y座標
            int INT_SCR_BAR2_SP_Y = int_scr_draw_bar_y + 18;

            // スクロールバーの描画Y座標
            int INT_SCR_BAR3_SP_Y = int_scr_draw_bar_y;

            // 特別なBGM背景を描画
            {
                // Clears the colour target to black, depth to 1.0 and stencil to 0, so nothing
                // from the previous frame is left under the list.
                DX.device_3d.Clear(ClearFlags.Target | ClearFlags.ZBuffer, Color.Black, 1, 0);

                DX.device_3d.BeginScene();
                // Everything up to the sprite End below goes into this one alpha-blended batch, in
                // call order.
                DX.sprite.Begin(SpriteFlags.AlphaBlend);

                // 選択肢枠の描画
                for (int i = 0; i < INT_SP_BGM_SCR_BACK_WIN_Y.Length; i++)
                {
                    // Frames move with int_scr_draw_st_y and sit one pixel below their table Y.
                    // For example, a scroll of -40 and a table Y of 100 put a frame at 61.
                    int_scr_y = int_scr_draw_st_y + INT_SP_BGM_SCR_BACK_WIN_Y[i] + 1;
                    int_pic_num = 4;
                    bln_add_blend = true;
                    DrawImageTrim(DX.tex_sys[int_pic_num], 255, int_sizex_pic_sys[int_pic_num], int_sizex_tex_sys[int_pic_num], INT_SP_BGM_SCR_BACK_TEX_X, INT_SP_BGM_SCR_BACK_TEX_Y, INT_SP_BGM_SCR_BACK_TEX_W, INT_SP_BGM_SCR_BACK_TEX_H, INT_SP_BGM_SCR_BACK_WIN_X, int_scr_y, Color.White, bln_add_blend, DX.dbl_zoom);
                }

                // Names are raised 5 pixels from their table Y. For example, a table Y of 100 with
                // a scroll of 0 draws the name at 95.
                int int_start_text = -5;
                for (int i = 0; i < int_name1_win_y.Length; i++)
                {
                    int_scr_y = int_scr_draw_st_y + int_name1_win_y[i] + int_start_text;
                    int_pic_num = 4;
                    bln_add_blend = true;
                    // The additive copy and the plain copy of each name take separate alphas from
                    // int_sp_bgm_sel_alpha1 and int_sp_bgm_sel_alpha3, so the two copies can
                    // differ in strength.
                    DrawImageTrim(DX.tex_sys[int_pic_num], int_sp_bgm_sel_alpha1[i], int_sizex_pic_sys[int_pic_num], int_sizex_tex_sys[int_pic_num], INT_SP_BGM_NAME1_TEX_X[i], INT_SP_BGM_NAME1_TEX_Y[i], INT_SP_BGM_NAME1_TEX_W, INT_SP_BGM_NAME1_TEX_H, INT_SP_BGM_NAME1_WIN_X, int_scr_y, Color.White, bln_add_blend, DX.dbl_zoom);

                    int_scr_y = int_scr_draw_st_y + int_name3_win_y[i] + int_start_text;
                    int_pic_num = 3;
                    bln_add_blend = false;
                    DrawImageTrim(DX.tex_sys[int_pic_num], int_sp_bgm_sel_alpha3[i], int_sizex_pic_sys[int_pic_num], int_sizex_tex_sys[int_pic_num], INT_SP_BGM_NAME3_TEX_X[i], INT_SP_BGM_NAME3_TEX_Y[i], INT_SP_BGM_NAME3_TEX_W, INT_SP_BGM_NAME3_TEX_H, INT_SP_BGM_NAME3_WIN_X, int_scr_y, Color.White, bln_add_blend, DX.dbl_zoom);
                }

                int_pic_num = 4;
                bln_add_blend = true;
                // The backdrop is drawn opaque and is issued later in the batch than the scrolling
                // frames and names.
                DrawImageTrim(DX.tex_sys[int_pic_num], 255, int_sizex_pic_sys[int_pic_num], int_sizex_tex_sys[int_pic_num], INT_SP_BGM_BACK_TEX_X, INT_SP_BGM_BACK_TEX_Y, INT_SP_BGM_BACK_TEX_W, INT_SP_BGM_BACK_TEX_H, int_back_x, int_back_y, Color.White, bln_add_blend, DX.dbl_zoom);

                int_pic_num = 4;
                bln_add_blend = true;
                // The fixed caption uses its own constant position, so it does not move with the
                // scroll.
                DrawImageTrim(DX.tex_sys[int_pic_num], 255, int_sizex_pic_sys[int_pic_num], int_sizex_tex_sys[int_pic_num], INT_SP_BGM_TEXT2_TEX_X, INT_SP_BGM_TEXT2_TEX_Y, INT_SP_BGM_TEXT2_TEX_W, INT_SP_BGM_TEXT2_TEX_H, INT_SP_BGM_TEXT2_WIN_X, INT_SP_BGM_TEXT2_WIN_Y, Color.White, bln_add_blend, DX.dbl_zoom);

                // 窓テクスチャを描画
                for (int i = 0; i < INT_HOOK1_SP_WIN_X.Length; i++)
                {
                    int_pic_num = 3;
                    bln_add_blend = true;
                    // Each hook is drawn opaque, first from texture 3 with additive blending and
                    // then from texture 2 without it, at its own position from the "3" tables.
                    DrawImageTrim(DX.tex_sys[int_pic_num], 255, int_sizex_pic_sys[int_pic_num], int_sizex_tex_sys[int_pic_num], INT_HOOK1_TEX_X[i], INT_HOOK1_TEX_Y[i], INT_HOOK1_TEX_W[i], INT_HOOK1_TEX_H[i], INT_HOOK1_SP_WIN_X[i], INT_HOOK1_SP_WIN_Y[i], Color.White, bln_add_blend, DX.dbl_zoom);

                    int_pic_num = 2;
                    bln_add_blend = false;
                    DrawImageTrim(DX.tex_sys[int_pic_num], 255, int_sizex_pic_sys[int_pic_num], int_sizex_tex_sys[int_pic_num], INT_HOOK3_TEX_X[i], INT_HOOK3_TEX_Y[i], INT_HOOK3_TEX_W[i], INT_HOOK3_TEX_H[i], INT_HOOK3_SP_WIN_X[i], INT_HOOK3_SP_WIN_Y[i], Color.White, bln_add_blend, DX.dbl_zoom);

                }

                // タイトル、選択肢テクスチャを描画
                for (int i = 0; i < INT_SP_BGM_TEXT1_WIN_X.Length; i++)
                {
                    // Entries 0 and 1 are always opaque, and entries 2, 3 and 4 take the play-menu
                    // title, volume title and back alphas. An index of 5 or more matches no
                    // branch, so it reuses the texture and alpha left by the previous pass.
                    if (i <= 1)
                    {
                        int_pic_num = 4;
                        int_back_alpha = 255;
                    }
                    else if (i == 2)
                    {
                        int_pic_num = 4;
                        int_back_alpha = int_sp_bgm_play_menu_title_alpha;
                    }
                    else if (i == 3)
                    {
                        int_pic_num = 3;
                        int_back_alpha = int_sp_bgm_vol_title_alpha;
                    }
                    else if (i == 4)
                    {
                        int_pic_num = 3;
                        int_back_alpha = int_sp_bgm_back_alpha;
                    }
                    bln_add_blend = true;
                    DrawImageTrim(DX.tex_sys[int_pic_num], int_back_alpha, int_sizex_pic_sys[int_pic_num], int_sizex_tex_sys[int_pic_num], INT_SP_BGM_TEXT1_TEX_X[i], INT_SP_BGM_TEXT1_TEX_Y[i], INT_SP_BGM_TEXT1_TEX_W[i], INT_SP_BGM_TEXT1_TEX_H[i], INT_SP_BGM_TEXT1_WIN_X[i], INT_SP_BGM_TEXT1_WIN_Y[i], Color.White, bln_add_blend, DX.dbl_zoom);

                    if (i == 3) int_back_alpha = int_sp_bgm_vol_title_alpha;
                    // The second copy always comes from texture 2, whichever texture the first
                    // copy used.
                    int_pic_num = 2;
                    bln_add_blend = false;
                    DrawImageTrim(DX.tex_sys[int_pic_num], int_back_alpha, int_sizex_pic_sys[int_pic_num], int_sizex_tex_sys[int_pic_num], INT_SP_BGM_TEXT3_TEX_X[i], INT_SP_BGM_TEXT3_TEX_Y[i], INT_SP_BGM_TEXT3_TEX_W[i], INT_SP_BGM_TEXT3_TEX_H[i], INT_SP_BGM_TEXT3_WIN_X[i], INT_SP_BGM_TEXT3_WIN_Y[i], Color.White, bln_add_blend, DX.dbl_zoom);
                }

                // The playing-track alpha is set before the check, so int_back_alpha keeps this
                // value even when no track is shown.
                int_back_alpha = int_sp_bgm_play_bgm_alpha;
                // A negative int_play_sp_bgm means no track name is drawn. Otherwise it indexes
                // the name tables directly, so it must be below their length.
                if (int_play_sp_bgm >= 0)
                {
                    // 再生中のBGM名を描画
                    int_pic_num = 4;
                    bln_add_blend = true;
                    // The playing track reuses the list's name texture region and is drawn at its
                    // own fixed position instead of a scrolled one.
                    DrawImageTrim(DX.tex_sys[int_pic_num], int_back_alpha, int_sizex_pic_sys[int_pic_num], int_sizex_tex_sys[int_pic_num], INT_SP_BGM_NAME1_TEX_X[int_play_sp_bgm], INT_SP_BGM_NAME1_TEX_Y[int_play_sp_bgm], INT_SP_BGM_NAME1_TEX_W, INT_SP_BGM_NAME1_TEX_H, INT_SP_BGM_PLAY_BGM1_WIN_X, INT_SP_BGM_PLAY_BGM1_WIN_Y, Color.White, bln_add_blend, DX.dbl_zoom);


                    // 再生中のBGM名を描画(比較用)
                    int_pic_num = 3;
                    bln_add_blend = false;
                    DrawImageTrim(DX.tex_sys[int_pic_num], int_back_alpha, int_sizex_pic_sys[int_pic_num], int_sizex_tex_sys[int_pic_num], INT_SP_BGM_NAME3_TEX_X[int_play_sp_bgm], INT_SP_BGM_NAME3_TEX_Y[int_play_sp_bgm], INT_SP_BGM_NAME3_TEX_W, INT_SP_BGM_NAME3_TEX_H, INT_SP_BGM_PLAY_BGM3_WIN_X, INT_SP_BGM_PLAY_BGM3_WIN_Y, Color.White, bln_add_blend, DX.dbl_zoom);
                }

                // Each play mark gets its own alpha from int_sp_bgm_play_menu_alpha, indexed like
                // the mark positions, and all the marks share one Y.
                for (int i = 0; i < INT_SP_BGM_PMARK1_BTN_WIN_X.Length; i++)
                {
                    // ▶を描画
                    int_back_alpha = int_sp_bgm_play_menu_alpha[i];
                    int_pic_num = 4;
                    bln_add_blend = true;
                    DrawImageTrim(DX.tex_sys[int_pic_num], int_back_alpha, int_sizex_pic_sys[int_pic_num], int_sizex_tex_sys[int_pic_num], INT_SP_BGM_PMARK1_BTN_TEX_X[i], INT_SP_BGM_PMARK1_BTN_TEX_Y[i], INT_SP_BGM_PMARK1_BTN_TEX_W, INT_SP_BGM_PMARK1_BTN_TEX_H, INT_SP_BGM_PMARK1_BTN_WIN_X[i], INT_SP_BGM_PMARK1_BTN_WIN_Y, Color.White, bln_add_blend, DX.dbl_zoom);

                    // 再生ボタンを描画(比較用)
                    int_pic_num = 2;
                    bln_add_blend = false;
                    DrawImageTrim(DX.tex_sys[int_pic_num], int_back_alpha, int_sizex_pic_sys[int_pic_num], int_sizex_tex_sys[int_pic_num], INT_SP_BGM_PMARK3_BTN_TEX_X[i], INT_SP_BGM_PMARK3_BTN_TEX_Y[i], INT_SP_BGM_PMARK3_BTN_TEX_W, INT_SP_BGM_PMARK3_BTN_TEX_H, INT_SP_BGM_PMARK3_BTN_WIN_X[i], INT_SP_BGM_PMARK3_BTN_WIN_Y, Color.White, bln_add_blend, DX.dbl_zoom);
                }

                // Each volume mark takes its alpha from int_sp_bgm_vol_alpha at the same index and
                // has its own texture size, while all the marks share one Y.
                for (int i = 0; i < INT_SP_BGM_VMARK1_WIN_X.Length; i++)
                {
                    // 音量を描画
                    int_back_alpha = int_sp_bgm_vol_alpha[i];
                    int_pic_num = 3;
                    bln_add_blend = true;
                    DrawImageTrim(DX.tex_sys[int_pic_num], int_back_alpha, int_sizex_pic_sys[int_pic_num], int_sizex_tex_sys[int_pic_num], INT_SP_BGM_VMARK1_TEX_X[i], INT_SP_BGM_VMARK1_TEX_Y[i], INT_SP_BGM_VMARK1_TEX_W[i], INT_SP_BGM_VMARK1_TEX_H[i], INT_SP_BGM_VMARK1_WIN_X[i], INT_SP_BGM_VMARK1_WIN_Y, Color.White, bln_add_blend, DX.dbl_zoom);

                    // 音量(比較用)を描画
                    int_pic_num = 2;
                    bln_add_blend = false;
                    DrawImageTrim(DX.tex_sys[int_pic_num], int_back_alpha, int_sizex_pic_sys[int_pic_num], int_sizex_tex_sys[int_pic_num], INT_SP_BGM_VMARK3_TEX_X[i], INT_SP_BGM_VMARK3_TEX_Y[i], INT_SP_BGM_VMARK3_TEX_W[i], INT_SP_BGM_VMARK3_TEX_H[i], INT_SP_BGM_VMARK3_WIN_X[i], INT_SP_BGM_VMARK3_WIN_Y, Color.White, bln_add_blend, DX.dbl_zoom);

                }

                for (int i = 0; i < INT_SCR2_FRAME1_WIN_X.Length; i++)
                {
                    // スクロールバーの枠
                    int_back_alpha = int_scr_frame_alpha;
                    // Entries 1 and 2 take the up-arrow and down-arrow alphas, and every other
                    // entry uses the frame alpha.
                    if (i == 1) int_back_alpha = int_scr_arrow_up_alpha;
                    else if (i == 2) int_back_alpha = int_scr_arrow_down_alpha;
                    int_pic_num = 3;
                    bln_add_blend = true;
                    DrawImageTrim(DX.tex_sys[int_pic_num], int_back_alpha, int_sizex_pic_sys[int_pic_num], int_sizex_tex_sys[int_pic_num], INT_SCR2_FRAME1_TEX_X[i], INT_SCR2_FRAME1_TEX_Y[i], INT_SCR2_FRAME1_TEX_W[i], INT_SCR2_FRAME1_TEX_H[i], INT_SCR2_FRAME1_WIN_X[i], INT_SCR2_FRAME1_WIN_Y[i], Color.White, bln_add_blend, DX.dbl_zoom);

                    // スクロールバーの枠(比較用)
                    int_pic_num = 2;
                    bln_add_blend = false;
                    DrawImageTrim(DX.tex_sys[int_pic_num], int_back_alpha, int_sizex_pic_sys[int_pic_num], int_sizex_tex_sys[int_pic_num], INT_SCR2_FRAME3_TEX_X[i], INT_SCR2_FRAME3_TEX_Y[i], INT_SCR2_FRAME3_TEX_W[i], INT_SCR2_FRAME3_TEX_H[i], INT_SCR2_FRAME3_WIN_X[i], INT_SCR2_FRAME3_WIN_Y[i], Color.White, bln_add_blend, DX.dbl_zoom);

                }

                // スクロールバー揺れ停止用回り
                {
                    // This surround is drawn at full alpha 18 pixels below the bar's Y. For
                    // example, an int_scr_draw_bar_y of 200 puts it at 218.
                    int_pic_num = 3;
                    bln_add_blend = true;
                    DrawImageTrim(DX.tex_sys[int_pic_num], 255, int_sizex_pic_sys[int_pic_num], int_sizex_tex_sys[int_pic_num], INT_SCR_BAR2_TEX_X, INT_SCR_BAR2_TEX_Y, INT_SCR_BAR2_TEX_W, INT_SCR_BAR2_TEX_H, INT_SCR_BAR2_SP_X, INT_SCR_BAR2_SP_Y, Color.White, bln_add_blend, DX.dbl_zoom);
                }

                // スクロールバー
                {
                    int_pic_num = 3;
                    bln_add_blend = true;
                    // int_back_alpha still holds the value from the frame loop's last pass. With
                    // three frame entries that is int_scr_arrow_down_alpha, and with four or more
                    // it is int_scr_frame_alpha.
                    DrawImageTrim(DX.tex_sys[int_pic_num], int_back_alpha, int_sizex_pic_sys[int_pic_num], int_sizex_tex_sys[int_pic_num], INT_SCR_BAR1_TEX_X, INT_SCR_BAR1_TEX_Y, INT_SCR_BAR1_TEX_W, INT_SCR_BAR1_TEX_H, INT_SCR_BAR1_SP_X, INT_SCR_BAR1_SP_Y, Color.White, bln_add_blend, DX.dbl_zoom);

                    int_pic_num = 2;
                    bln_add_blend = false;
                    // The plain copy of the bar uses the same Y as the additive copy, so the two
                    // overlap exactly.
                    DrawImageTrim(DX.tex_sys[int_pic_num], int_back_alpha, int_sizex_pic_sys[int_pic_num], int_sizex_tex_sys[int_pic_num], INT_SCR_BAR3_TEX_X, INT_SCR_BAR3_TEX_Y, INT_SCR_BAR3_TEX_W, INT_SCR_BAR3_TEX_H, INT_SCR_BAR3_SP_X, INT_SCR_BAR3_SP_Y, Color.White, bln_add_blend, DX.dbl_zoom);

                }
                // The batch and the scene are closed here because each overlay below opens its own
                // scene.
                DX.sprite.End();
                DX.device_3d.EndScene();

                // 画面切換確認の描画
                if (int_state == (int)STATE.STATE_VIEW_GALLERY_CONFIRM)
                {
                   // The confirmation and the fade are exclusive, and the confirmation is checked
                   // first.
                   DX.device_3d.BeginScene();
                   DX.sprite.Begin(SpriteFlags.AlphaBlend);

                   ShowMessageBoxYESNO();

                   // The sprite batch is closed before ShowTextYESNO runs, so the text is drawn
                   // inside the scene but outside any batch opened here.
                   DX.sprite.End();

                   // 説明文を表示
                   if (int_state == (int)STATE.STATE_MOVIE_GALLERY_CONFIRM)
                       ShowTextYESNO("要切换页面吗？    ");
                   else if (int_state == (int)STATE.STATE_SP_BGM_GALLERY_CONFIRM)
                       ShowTextYESNO("要切换页面吗？    ");
                   else if (int_state == (int)STATE.STATE_VIEW_GALLERY_CONFIRM)
                       ShowTextYESNO("要结束CG鉴赏吗？     ");

                   DX.device_3d.EndScene();
                }
                // 黒背景
                else if (int_state == (int)STATE.STATE_VIEW_GALLERY_FADEIN | int_state == (int)STATE.STATE_VIEW_GALLERY_FADEOUT)
                {
                    DX.device_3d.BeginScene();
                    DX.sprite.Begin(SpriteFlags.AlphaBlend);

                    int_pic_num = 0;
                    // Fade-in and fade-out share this draw, which stretches single-colour entry 1
                    // of texture 0 over 1280x720 at int_alpha_back. How dark the overlay looks
                    // therefore depends only on that alpha.
                    DrawImageTrim(DX.tex_sys[int_pic_num], int_alpha_back, int_sizex_pic_sys[int_pic_num], int_sizex_tex_sys[int_pic_num], INT_SINGLE_COLOR_TEX_X[1], INT_SINGLE_COLOR_TEX_Y[1], INT_SINGLE_COLOR_TEX_W[1], INT_SINGLE_COLOR_TEX_H[1], 0, 0, 1280, 720, Color.White, DX.dbl_zoom);

                    DX.sprite.End();
                    DX.device_3d.EndScene();
                }
            }
        }
    }
}
