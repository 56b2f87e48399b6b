/*
 * Draws the overlay screens that sit over play, as one Direct3D scene per call of DrawSub.
 * int_sub_state picks the content: 1–19 give the play menu, shown while int_sub_state_keep is not
 * -1, with a yes/no box added for 3–9; 20–29 give the scroll frame, the page text and an OK box.
 * Each sprite piece goes through DrawImageTrim, which cuts a rectangle out of a DX.tex_sys texture
 * and places it at a window position. The alphas and toggle flags it reads are shared fields set
 * elsewhere. Text comes last through DrawSubText, which reads the same state value to pick and
 * centre the prompt.
 */
using System;
using System.Windows.Forms;                     //MessageBox


using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

using System.Drawing;
using DInput = Microsoft.DirectX.DirectInput;

using AVI = Microsoft.DirectX.AudioVideoPlayback;
using DSound = Microsoft.DirectX.DirectSound;

namespace renvinix
{
    public partial class Program
    {
        //---------------------------------------
        static void DrawSub()
        {
            // Every sprite batch and text call below lies inside this one scene, which is closed
            // by the EndScene at the end of the method; the sprite batches open and close within
            // it.
            DX.device_3d.BeginScene();

            // Sub-states outside 1–29 draw no sprites here, though DrawSubText still runs for
            // them.
            if (int_sub_state >= 1 && int_sub_state <= 19)
            {
                DX.sprite.Begin(SpriteFlags.AlphaBlend);
                    // A keep value of -1 hides the play menu; the yes/no box in 3–9 is drawn after
                    // it in the same batch, so it lies on top of the menu.
                    if (int_sub_state_keep != -1) { DrawLeftClickMenu(); }
                    if (int_sub_state >= 3 && int_sub_state <= 9) { ShowMessageBoxYESNO(); }
                DX.sprite.End();

            }
            else if (int_sub_state >= 20 && int_sub_state <= 29)
            {
                //--ベース用IDX
                int i = 0;
                // b_rot goes straight through to DrawImageTrim; in this file it is true for every
                // texture 3 piece and false for texture 2 and texture 0 pieces.
                bool b_rot = false;
                //--ベース(INT_)
                int w_x = INT_SCR_FRAME2_TEX_X;
                int w_y = INT_SCR_FRAME2_TEX_Y;
                int w_w = INT_SCR_FRAME2_TEX_W;
                int w_h = INT_SCR_FRAME2_TEX_H;
                int[] f1_x = INT_SCR_FRAME1_TEX_X;
                int[] f1_y = INT_SCR_FRAME1_TEX_Y;
                int[] f1_w = INT_SCR_FRAME1_TEX_W;
                int[] f1_h = INT_SCR_FRAME1_TEX_H;
                int[] f3_x = INT_SCR_FRAME3_TEX_X;
                int[] f3_y = INT_SCR_FRAME3_TEX_Y;
                int[] f3_w = INT_SCR_FRAME3_TEX_W;
                int[] f3_h = INT_SCR_FRAME3_TEX_H;
                int[] n_x = INT_SCR_FRAME_NEW_LINE_TEX_X;
                int[] n_y = INT_SCR_FRAME_NEW_LINE_TEX_Y;
                int[] n_w = INT_SCR_FRAME_NEW_LINE_TEX_W;
                int[] n_h = INT_SCR_FRAME_NEW_LINE_TEX_H;
                int b1_x = INT_SCR_BAR1_TEX_X;
                int b1_y = INT_SCR_BAR1_TEX_Y;
                int b1_w = INT_SCR_BAR1_TEX_W;
                int b1_h = INT_SCR_BAR1_TEX_H;
                int b2_x = INT_SCR_BAR2_TEX_X;
                int b2_y = INT_SCR_BAR2_TEX_Y;
                int b2_w = INT_SCR_BAR2_TEX_W;
                int b2_h = INT_SCR_BAR2_TEX_H;
                int b3_x = INT_SCR_BAR3_TEX_X;
                int b3_y = INT_SCR_BAR3_TEX_Y;
                int b3_w = INT_SCR_BAR3_TEX_W;
                int b3_h = INT_SCR_BAR3_TEX_H;
                int[] h1_x = INT_HOOK1_TEX_X;
                int[] h1_y = INT_HOOK1_TEX_Y;
                int[] h1_w = INT_HOOK1_TEX_W;
                int[] h1_h = INT_HOOK1_TEX_H;
                int[] h3_x = INT_HOOK3_TEX_X;
                int[] h3_y = INT_HOOK3_TEX_Y;
                int[] h3_w = INT_HOOK3_TEX_W;
                int[] h3_h = INT_HOOK3_TEX_H;

                //--ウィンドウ(INT_WIN)
                int wn_x = INT_SCR_WIN_X;
                int wn_y = INT_SCR_WIN_Y;
                int[] f1_xw = INT_SCR_FRAME1_WIN_X;
                int[] f1_yw = INT_SCR_FRAME1_WIN_Y;
                int[] f3_xw = INT_SCR_FRAME3_WIN_X;
                int[] f3_yw = INT_SCR_FRAME3_WIN_Y;
                int[] n_xw = INT_SCR_FRAME_NEW_LINE_WIN_X;
                int[] n_yw = INT_SCR_FRAME_NEW_LINE_WIN_Y;

                int wb1_x = INT_SCR_BAR1_X;
                // Bars 1 and 3 share the row int_scr_draw_bar_y, and bar 2 sits 18 pixels below
                // it, so moving that field moves all three bars together.
                int wb1_y = int_scr_draw_bar_y;
                int wb2_x = INT_SCR_BAR2_X;
                int wb2_y = int_scr_draw_bar_y + 18;
                int wb3_x = INT_SCR_BAR3_X;
                int wb3_y = int_scr_draw_bar_y;
                int[] h1_xw = INT_HOOK1_WIN_X;
                int[] h1_yw = INT_HOOK1_WIN_Y;
                int[] h3_xw = INT_HOOK3_WIN_X;
                int[] h3_yw = INT_HOOK3_WIN_Y;

                DX.sprite.Begin(SpriteFlags.AlphaBlend);
                    // Sub-state 23 skips the whole frame and only shows the OK box after the
                    // batch.
                    if (int_sub_state != 23)
                    {
                        //--倒フレーム
                        i = 1;
                        int back_alp = 0;
                        int back_alp_max = 0;
                        // The dimming backdrop follows the frame's fade but is capped. With
                        // int_scr_frame_alpha 255 it is 180 when int_state is 227 and 127 capped
                        // to 100 otherwise; with 150 it is 150 and 75.
                        if (int_state == 227){
                            back_alp = int_scr_frame_alpha;
                            back_alp_max = 180;
                        }else{
                            back_alp = int_scr_frame_alpha / 2;
                            back_alp_max = 100;
                        }
                        if (back_alp >= back_alp_max) back_alp = back_alp_max;
                        i = 0;
                        // Stretches single-colour piece 1 of texture 0 over the full 1280×720
                        // area, so the whole screen behind the frame is dimmed.
                        DrawImageTrim(DX.tex_sys[i], back_alp, int_sizex_pic_sys[i], int_sizex_tex_sys[i],
                                                                    INT_SINGLE_COLOR_TEX_X[1], INT_SINGLE_COLOR_TEX_Y[1], INT_SINGLE_COLOR_TEX_W[1], INT_SINGLE_COLOR_TEX_H[1],
                                                                    0, 0, 1280, 720,
                                                                    Color.White, DX.dbl_zoom);

                        //--フレーム
                        i = 3; b_rot = true;
                        DrawImageTrim(DX.tex_sys[i], int_scr_frame_alpha, int_sizex_pic_sys[i], int_sizex_tex_sys[i],
                                                                    w_x, w_y, w_w, w_h, wn_x, wn_y, Color.White, b_rot, DX.dbl_zoom);

                        // The loop runs h1_x.Length times and indexes all hook arrays with j, so
                        // the hook 3 arrays and both window position sets must be at least that
                        // long.
                        for (int j = 0; j < h1_x.Length; j++)
                        {
                            //--ヒンジ
                            i = 3; b_rot = true;
                            DrawImageTrim(DX.tex_sys[i], int_scr_frame_alpha, int_sizex_pic_sys[i], int_sizex_tex_sys[i],
                                                                        h1_x[j], h1_y[j], h1_w[j], h1_h[j], h1_xw[j], h1_yw[j], Color.White, b_rot, DX.dbl_zoom);

                            i = 2; b_rot = false;
                            DrawImageTrim(DX.tex_sys[i], int_scr_frame_alpha, int_sizex_pic_sys[i], int_sizex_tex_sys[i],
                                                                        h3_x[j], h3_y[j], h3_w[j], h3_h[j], h3_xw[j], h3_yw[j], Color.White, b_rot, DX.dbl_zoom);
                        }

                        // alp starts at the frame alpha, and only sub-state 21 changes it per
                        // piece, so in other states every frame line fades together.
                        int alp = int_scr_frame_alpha;
                        for (int j = 0; j < f1_xw.Length; j++)
                        {
                            if (int_sub_state == 21)
                            {
                                // In sub-state 21, piece 1 takes the up-arrow alpha and piece 2
                                // the down-arrow alpha, so the arrows can fade apart from the rest
                                // of the frame.
                                if (j == 1)//--u
                                    alp = int_scr_arrow_up_alpha;
                                else if (j == 2)//--d
                                    alp = int_scr_arrow_down_alpha;
                                else//--全体
                                    alp = int_scr_frame_alpha;
                            }
                            //--虫食い線本体
                            i = 3; b_rot = true;
                            DrawImageTrim(DX.tex_sys[i], alp, int_sizex_pic_sys[i], int_sizex_tex_sys[i],
                                                                        f1_x[j], f1_y[j], f1_w[j], f1_h[j], f1_xw[j], f1_yw[j], Color.White, b_rot, DX.dbl_zoom);
                            b_rot = false;
                            // Piece 0 gets the three-part diagonal line from texture 0 in place of
                            // its texture 2 line; the other pieces get their matching f3 piece.
                            if (j == 0)
                            {
                                //--斜め線
                                i = 0;
                                DrawImageTrim(DX.tex_sys[i], alp, int_sizex_pic_sys[i], int_sizex_tex_sys[i],
                                                                            n_x[0], n_y[0], n_w[0], n_h[0], n_xw[0], n_yw[0], Color.White, b_rot, DX.dbl_zoom);
                                // The middle part uses the overload that takes a target size: it
                                // is stretched to INT_SCR_FRAME_NEW_LINE_WIN_W plus 3 pixels wide
                                // and kept at its own height, so it joins the two end parts.
                                DrawImageTrim(DX.tex_sys[i], alp, int_sizex_pic_sys[i], int_sizex_tex_sys[i],
                                                                            n_x[1], n_y[1], n_w[1], n_h[1], n_xw[1], n_yw[1], INT_SCR_FRAME_NEW_LINE_WIN_W + 3, n_h[1], Color.White, DX.dbl_zoom);
                                DrawImageTrim(DX.tex_sys[i], alp, int_sizex_pic_sys[i], int_sizex_tex_sys[i],
                                                                            n_x[2], n_y[2], n_w[2], n_h[2], n_xw[2], n_yw[2], Color.White, b_rot, DX.dbl_zoom);

                            }
                            else
                            {
                                //--虫食い線
                                i = 2;
                                DrawImageTrim(DX.tex_sys[i], alp, int_sizex_pic_sys[i], int_sizex_tex_sys[i],
                                                                            f3_x[j], f3_y[j], f3_w[j], f3_h[j], f3_xw[j], f3_yw[j], Color.White, b_rot, DX.dbl_zoom);
                            }
                        }

                        //--バー
                        int bar_alpha = int_scr_frame_alpha;
                        // In sub-state 21 the bar has its own alpha, letting it fade on its own
                        // while the frame stays visible.
                        if (int_sub_state == 21)
                            bar_alpha = int_scr_bar_alpha;

                        i = 3; b_rot = true;
                        // Later draws lie on top, so bar 2 is drawn first, bar 1 over it, and bar
                        // 3 last.
                        DrawImageTrim(DX.tex_sys[i], bar_alpha, int_sizex_pic_sys[i], int_sizex_tex_sys[i],
                                                                        b2_x, b2_y, b2_w, b2_h, wb2_x, wb2_y, Color.White, b_rot, DX.dbl_zoom);
                        i = 3; b_rot = true;
                        DrawImageTrim(DX.tex_sys[i], bar_alpha, int_sizex_pic_sys[i], int_sizex_tex_sys[i],
                                                                        b1_x, b1_y, b1_w, b1_h, wb1_x, wb1_y, Color.White, b_rot, DX.dbl_zoom);
                        i = 2; b_rot = false;
                        DrawImageTrim(DX.tex_sys[i], bar_alpha, int_sizex_pic_sys[i], int_sizex_tex_sys[i],
                                                                        b3_x, b3_y, b3_w, b3_h, wb3_x, wb3_y, Color.White, b_rot, DX.dbl_zoom);
                    }
                DX.sprite.End();

                // The batch is closed before the page text is drawn and reopened after it, so the
                // OK box sprites are sent after the text.
                if (int_sub_state >= 21 && int_sub_state <= 22)
                    DrawTransitText(int_transit_page);
                DX.sprite.Begin(SpriteFlags.AlphaBlend);
                if (int_sub_state == 22 || int_sub_state == 23)
                    ShowMessageBoxOK();
                DX.sprite.End();
            }

            // Runs for every sub-state after the sprite batches, so the prompt texts come after
            // all sprites.
            DrawSubText();
            DX.device_3d.EndScene();
        }
        //--------------------------------------

        static void ShowMessageBoxOKCAN()
        {
        }

        /// <summary>
        /// Draws the yes/no box from texture 2 at full alpha. Piece 0 is the base. When str_sel_mes
        /// is "yes" or "no", piece 1 or 2 is laid over it as the highlight; any other value, such
        /// as an empty selection, leaves only the base.
        /// </summary>
        static void ShowMessageBoxYESNO()
        {

            int[] w_x = INT_MESBOX_YN_TEX_X;
            int[] w_y = INT_MESBOX_YN_TEX_Y;
            int[] w_w = INT_MESBOX_YN_TEX_W;
            int[] w_h = INT_MESBOX_YN_TEX_H;
            int[] wn_x = INT_MESBOX_YN_WIN_X;
            int[] wn_y = INT_MESBOX_YN_WIN_Y;

            int i = 2;
            int j = 0;

            DrawImageTrim(DX.tex_sys[i], 255, int_sizex_pic_sys[i], int_sizex_tex_sys[i],
                        w_x[j], w_y[j], w_w[j], w_h[j], wn_x[j], wn_y[j], Color.White, DX.dbl_zoom);

            if (str_sel_mes == "yes")
            {
                i = 2;
                j = 1;
                DrawImageTrim(DX.tex_sys[i], 255, int_sizex_pic_sys[i], int_sizex_tex_sys[i],
                            w_x[j], w_y[j], w_w[j], w_h[j], wn_x[j], wn_y[j], Color.White, DX.dbl_zoom);
            }
            else if (str_sel_mes == "no")
            {
                i = 2;
                j = 2;
                DrawImageTrim(DX.tex_sys[i], 255, int_sizex_pic_sys[i], int_sizex_tex_sys[i],
                            w_x[j], w_y[j], w_w[j], w_h[j], wn_x[j], wn_y[j], Color.White, DX.dbl_zoom);
            }

        }

        /// <summary>
        /// Draws the OK box from texture 2 at full alpha while flg_end_mesbox is false. Once that
        /// flag is set it draws nothing and clears flg_draw_mesbox, so the box ends on the next
        /// frame that reaches this call.
        /// </summary>
        static void ShowMessageBoxOK()
        {
            int w_x = INT_MESBOX_OK_TEX_X;
            int w_y = INT_MESBOX_OK_TEX_Y;
            int w_w = INT_MESBOX_OK_TEX_W;
            int w_h = INT_MESBOX_OK_TEX_H;
            int wn_x = INT_MESBOX_OK_WIN_X;
            int wn_y = INT_MESBOX_OK_WIN_Y;

            if (!flg_end_mesbox)
            {
                int i = 2;
                bool b_rot = false;

                DrawImageTrim(DX.tex_sys[i], 255, int_sizex_pic_sys[i], int_sizex_tex_sys[i],
                             w_x, w_y, w_w, w_h, wn_x, wn_y, Color.White, b_rot, DX.dbl_zoom);
            }
            else
                flg_draw_mesbox = false;
        }

        /// <summary>
        /// Uses the same OK-box rectangle and position as ShowMessageBoxOK but takes it from
        /// texture 1 and has no end check. When str_sel_mes is "ok", the same piece is drawn a
        /// second time at the same place.
        /// </summary>
        static void ShowMessageBoxSimple()
        {
            int w_x = INT_MESBOX_OK_TEX_X;
            int w_y = INT_MESBOX_OK_TEX_Y;
            int w_w = INT_MESBOX_OK_TEX_W;
            int w_h = INT_MESBOX_OK_TEX_H;
            int wn_x = INT_MESBOX_OK_WIN_X;
            int wn_y = INT_MESBOX_OK_WIN_Y;

            int i = 1;

            DrawImageTrim(DX.tex_sys[i], 255, int_sizex_pic_sys[i], int_sizex_tex_sys[i],
                              w_x, w_y, w_w, w_h, wn_x, wn_y, Color.White, DX.dbl_zoom);
            if (str_sel_mes == "ok")
            {
                i = 1;
                DrawImageTrim(DX.tex_sys[i], 255, int_sizex_pic_sys[i], int_sizex_tex_sys[i],
                              w_x, w_y, w_w, w_h, wn_x, wn_y, Color.White, DX.dbl_zoom);
            }
        }

        /// <summary>
        /// Draws the play menu from textures 3 and 2 in layers: back panel at the origin, light
        /// strip, two lamps, hooks, menu items, then the text and auto toggle buttons. The back
        /// panel has its own alpha; the strip, lamps and hooks share int_alpha_play_menu_lt; items
        /// and buttons take per-slot alphas.
        /// </summary>
        static void DrawLeftClickMenu()
        {
            string[] str = STR_PLAY_MENU;
            int[] f1_w = INT_PLAY_MENU1_TEX_W;
            int[] f1_h = INT_PLAY_MENU1_TEX_H;
            int[] f3_w = INT_PLAY_MENU3_TEX_W;
            int[] f3_h = INT_PLAY_MENU3_TEX_H;
            int btn_on_w1 = INT_PLAY_MENU1_BTN_ON_TEX_W;
            int btn_on_h1 = INT_PLAY_MENU1_BTN_ON_TEX_H;
            int btn_of_w1 = INT_PLAY_MENU1_BTN_OF_TEX_W;
            int btn_of_h1 = INT_PLAY_MENU1_BTN_OF_TEX_H;
            int btn_on_w3 = INT_PLAY_MENU3_BTN_ON_TEX_W;
            int btn_on_h3 = INT_PLAY_MENU3_BTN_ON_TEX_H;
            int btn_of_w3 = INT_PLAY_MENU3_BTN_OF_TEX_W;
            int btn_of_h3 = INT_PLAY_MENU3_BTN_OF_TEX_H;
            int[] f1_x = INT_PLAY_MENU1_TEX_POSX;
            int[] f1_y = INT_PLAY_MENU1_TEX_POSY;
            int[] f3_x = INT_PLAY_MENU3_TEX_POSX;
            int[] f3_y = INT_PLAY_MENU3_TEX_POSY;
            int btn_on_x1 = INT_PLAY_MENU1_BTN_ON_TEX_POSX;
            int btn_on_y1 = INT_PLAY_MENU1_BTN_ON_TEX_POSY;
            int btn_of_x1 = INT_PLAY_MENU1_BTN_OF_TEX_POSX;
            int btn_of_y1 = INT_PLAY_MENU1_BTN_OF_TEX_POSY;
            int btn_on_x3 = INT_PLAY_MENU3_BTN_ON_TEX_POSX;
            int btn_on_y3 = INT_PLAY_MENU3_BTN_ON_TEX_POSY;
            int btn_of_x3 = INT_PLAY_MENU3_BTN_OF_TEX_POSX;
            int btn_of_y3 = INT_PLAY_MENU3_BTN_OF_TEX_POSY;
            int[] f1_xw = INT_PLAY_MENU1_DRAW_POSX;
            int[] f1_yw = INT_PLAY_MENU1_DRAW_POSY;
            int[] btn_on_x1w = INT_PLAY_MENU1_BTN_ON_DRAW_POSX;
            int[] btn_of_x1w = INT_PLAY_MENU1_BTN_OF_DRAW_POSX;
            int[] btn_on_y1w = INT_PLAY_MENU1_BTN_ON_DRAW_POSY;
            int[] btn_of_y1w = INT_PLAY_MENU1_BTN_OF_DRAW_POSY;
            int[] f3_xw = INT_PLAY_MENU3_DRAW_POSX;
            int[] f3_yw = INT_PLAY_MENU3_DRAW_POSY;
            int[] btn_on_x3w = INT_PLAY_MENU3_BTN_ON_DRAW_POSX;
            int[] btn_of_x3w = INT_PLAY_MENU3_BTN_OF_DRAW_POSX;
            int[] btn_on_y3w = INT_PLAY_MENU3_BTN_ON_DRAW_POSY;
            int[] btn_of_y3w = INT_PLAY_MENU3_BTN_OF_DRAW_POSY;

            //--base(inner)
            int i = 3;//window
            bool b_rot = true;

            DrawImageTrim(DX.tex_sys[i], int_alpha_play_menu_back, int_sizex_pic_sys[i], int_sizex_tex_sys[i],
                          INT_PLAY_MENU_BACK_X, INT_PLAY_MENU_BACK_Y, INT_PLAY_MENU_BACK_W, INT_PLAY_MENU_BACK_H,
                          0, 0, Color.White, b_rot, DX.dbl_zoom);

            i = 3;//window
            b_rot = true;
            DrawImageTrim(DX.tex_sys[i], int_alpha_play_menu_lt, int_sizex_pic_sys[i], int_sizex_tex_sys[i],
                          INT_PLAY_MENU_LIGHT_X, INT_PLAY_MENU_LIGHT_Y, INT_PLAY_MENU_LIGHT_W, INT_PLAY_MENU_LIGHT_H,
                          INT_PLAY_MENU_LIGHT_DRAW_POSX, INT_PLAY_MENU_LIGHT_DRAW_POSY, Color.White, b_rot, DX.dbl_zoom);

            int w_x = 0;
            int w_y = 0;
            int w_w = 0;
            int w_h = 0;
            int wn_x = 0;
            int wn_y = 0;
            // The text lamp swaps both the cut rectangle (ON or OF piece) and its draw position
            // with flg_draw_text, so each state can sit at a different place.
            if (flg_draw_text)
            {
                w_x = INT_PLAY_MENU_LIGHT_ON_X;
                w_y = INT_PLAY_MENU_LIGHT_ON_Y;
                w_w = INT_PLAY_MENU_LIGHT_ON_W;
                w_h = INT_PLAY_MENU_LIGHT_ON_H;
                wn_x = INT_PLAY_MENU_LIGHT_DISP_ON_DRAW_POSX;
                wn_y = INT_PLAY_MENU_LIGHT_DISP_ON_DRAW_POSY;
            }
            else
            {
                w_x = INT_PLAY_MENU_LIGHT_OF_X;
                w_y = INT_PLAY_MENU_LIGHT_OF_Y;
                w_w = INT_PLAY_MENU_LIGHT_OF_W;
                w_h = INT_PLAY_MENU_LIGHT_OF_H;
                wn_x = INT_PLAY_MENU_LIGHT_DISP_OF_DRAW_POSX;
                wn_y = INT_PLAY_MENU_LIGHT_DISP_OF_DRAW_POSY;
            }
            i = 3;//window
            b_rot = true;
            DrawImageTrim(DX.tex_sys[i], int_alpha_play_menu_lt, int_sizex_pic_sys[i], int_sizex_tex_sys[i],
                          w_x, w_y, w_w, w_h, wn_x, wn_y, Color.White, b_rot, DX.dbl_zoom);

            // The auto lamp uses the same ON and OF pieces as the text lamp but its own draw
            // positions, switched by flg_auto.
            if (flg_auto)
            {
                w_x = INT_PLAY_MENU_LIGHT_ON_X;
                w_y = INT_PLAY_MENU_LIGHT_ON_Y;
                w_w = INT_PLAY_MENU_LIGHT_ON_W;
                w_h = INT_PLAY_MENU_LIGHT_ON_H;
                wn_x = INT_PLAY_MENU_LIGHT_AUTO_ON_DRAW_POSX;
                wn_y = INT_PLAY_MENU_LIGHT_AUTO_ON_DRAW_POSY;
            }
            else
            {
                w_x = INT_PLAY_MENU_LIGHT_OF_X;
                w_y = INT_PLAY_MENU_LIGHT_OF_Y;
                w_w = INT_PLAY_MENU_LIGHT_OF_W;
                w_h = INT_PLAY_MENU_LIGHT_OF_H;
                wn_x = INT_PLAY_MENU_LIGHT_AUTO_OF_DRAW_POSX;
                wn_y = INT_PLAY_MENU_LIGHT_AUTO_OF_DRAW_POSY;
            }
            i = 3;//window
            b_rot = true;
            DrawImageTrim(DX.tex_sys[i], int_alpha_play_menu_lt, int_sizex_pic_sys[i], int_sizex_tex_sys[i],
                          w_x, w_y, w_w, w_h, wn_x, wn_y, Color.White, b_rot, DX.dbl_zoom);

            // The INT_PLAY_MENU1_HOOK_X length sets the count, so all menu 3 hook arrays and both
            // draw-position arrays must be at least as long.
            for (int j = 0; j < INT_PLAY_MENU1_HOOK_X.Length; j++)
            {
                i = 3;//window
                b_rot = true;
                DrawImageTrim(DX.tex_sys[i], int_alpha_play_menu_lt, int_sizex_pic_sys[i], int_sizex_tex_sys[i],
                          INT_PLAY_MENU1_HOOK_X[j], INT_PLAY_MENU1_HOOK_Y[j], INT_PLAY_MENU1_HOOK_W[j], INT_PLAY_MENU1_HOOK_H[j],
                          INT_PLAY_MENU1_HOOK_DRAW_POSX[j], INT_PLAY_MENU1_HOOK_DRAW_POSY[j], Color.White, b_rot, DX.dbl_zoom);

                i = 2;//window
                b_rot = false;
                DrawImageTrim(DX.tex_sys[i], int_alpha_play_menu_lt, int_sizex_pic_sys[i], int_sizex_tex_sys[i],
                          INT_PLAY_MENU3_HOOK_X[j], INT_PLAY_MENU3_HOOK_Y[j], INT_PLAY_MENU3_HOOK_W[j], INT_PLAY_MENU3_HOOK_H[j],
                          INT_PLAY_MENU3_HOOK_DRAW_POSX[j], INT_PLAY_MENU3_HOOK_DRAW_POSY[j], Color.White, b_rot, DX.dbl_zoom);
            }

            //--text
            for (int j = 0; j < f1_w.Length; j++)
            {
                // Slot 1 is hidden unless flg_load is set and slot 3 unless flg_tips is set.
                // Skipping them leaves gaps, because every slot keeps its own fixed draw position.
                if (j == 1 && !flg_load)
                    //LOAD
                    continue;
                else if (j == 3 && !flg_tips)
                    //TIPS
                    continue;

                i = 3;//window
                b_rot = true;
                // int_alpha_play_menu_menu is indexed by slot, so it must hold an entry for each
                // of the f1_w.Length slots and also for 4 and 5, which the toggle buttons use
                // below.
                DrawImageTrim(DX.tex_sys[i], int_alpha_play_menu_menu[j], int_sizex_pic_sys[i], int_sizex_tex_sys[i],
                          f1_x[j], f1_y[j], f1_w[j], f1_h[j], f1_xw[j], f1_yw[j], Color.White, b_rot, DX.dbl_zoom);

                i = 2;//window
                b_rot = false;
                DrawImageTrim(DX.tex_sys[i], int_alpha_play_menu_menu[j], int_sizex_pic_sys[i], int_sizex_tex_sys[i],
                          f3_x[j], f3_y[j], f3_w[j], f3_h[j], f3_xw[j], f3_yw[j], Color.White, b_rot, DX.dbl_zoom);
            }

            // From here the toggle buttons are drawn. Draw-position index 0 with alpha slot 4 is
            // the text toggle; index 1 with alpha slot 5 is the auto toggle. Each toggle pairs a
            // texture 3 piece with a texture 2 piece.
            w_x = 0;
            w_y = 0;
            w_w = 0;
            w_h = 0;
            wn_x = 0;
            wn_y = 0;
            if (flg_draw_text)
            {
                w_x = btn_on_x1;
                w_y = btn_on_y1;
                w_w = btn_on_w1;
                w_h = btn_on_h1;
                wn_x = btn_on_x1w[0];
                wn_y = btn_on_y1w[0];
            }
            else
            {
                w_x = btn_of_x1;
                w_y = btn_of_y1;
                w_w = btn_of_w1;
                w_h = btn_of_h1;
                wn_x = btn_of_x1w[0];
                wn_y = btn_of_y1w[0];
            }
            i = 3;//window
            b_rot = true;
            DrawImageTrim(DX.tex_sys[i], int_alpha_play_menu_menu[4], int_sizex_pic_sys[i], int_sizex_tex_sys[i],
                         w_x, w_y, w_w, w_h, wn_x, wn_y, Color.White, b_rot, DX.dbl_zoom);

            // The texture 2 half of the text toggle follows the same flg_draw_text choice, so both
            // halves always show the same state.
            if (flg_draw_text)
            {
                w_x = btn_on_x3;
                w_y = btn_on_y3;
                w_w = btn_on_w3;
                w_h = btn_on_h3;
                wn_x = btn_on_x3w[0];
                wn_y = btn_on_y3w[0];
            }
            else
            {
                w_x = btn_of_x3;
                w_y = btn_of_y3;
                w_w = btn_of_w3;
                w_h = btn_of_h3;
                wn_x = btn_of_x3w[0];
                wn_y = btn_of_y3w[0];
            }
            i = 2;//window
            b_rot = false;
            DrawImageTrim(DX.tex_sys[i], int_alpha_play_menu_menu[4], int_sizex_pic_sys[i], int_sizex_tex_sys[i],
                         w_x, w_y, w_w, w_h, wn_x, wn_y, Color.White, b_rot, DX.dbl_zoom);


            // The auto toggle reuses the text toggle's ON and OF cut rectangles; only the draw
            // position (index 1) and alpha slot 5 differ.
            if (flg_auto)
            {
                w_x = btn_on_x1;
                w_y = btn_on_y1;
                w_w = btn_on_w1;
                w_h = btn_on_h1;
                wn_x = btn_on_x1w[1];
                wn_y = btn_on_y1w[1];
            }
            else
            {
                w_x = btn_of_x1;
                w_y = btn_of_y1;
                w_w = btn_of_w1;
                w_h = btn_of_h1;
                wn_x = btn_of_x1w[1];
                wn_y = btn_of_y1w[1];
            }
            i = 3;//window
            b_rot = true;
            DrawImageTrim(DX.tex_sys[i], int_alpha_play_menu_menu[5], int_sizex_pic_sys[i], int_sizex_tex_sys[i],
                         w_x, w_y, w_w, w_h, wn_x, wn_y, Color.White, b_rot, DX.dbl_zoom);

            if (flg_auto)
            {
                w_x = btn_on_x3;
                w_y = btn_on_y3;
                w_w = btn_on_w3;
                w_h = btn_on_h3;
                wn_x = btn_on_x3w[1];
                wn_y = btn_on_y3w[1];
            }
            else
            {
                w_x = btn_of_x3;
                w_y = btn_of_y3;
                w_w = btn_of_w3;
                w_h = btn_of_h3;
                wn_x = btn_of_x3w[1];
                wn_y = btn_of_y3w[1];
            }
            i = 2;//window
            b_rot = false;
            DrawImageTrim(DX.tex_sys[i], int_alpha_play_menu_menu[5], int_sizex_pic_sys[i], int_sizex_tex_sys[i],
                         w_x, w_y, w_w, w_h, wn_x, wn_y, Color.White, b_rot, DX.dbl_zoom);
        }

        //--text
        static void DrawSubText()
        {
            // Each prompt sub-state from 3 to 9 has its own string, except 7. Sub-state 7 and
            // 10–19 leave str empty, so ShowTextYESNO gets an empty string. The trailing spaces in
            // each prompt are part of what is measured for centring.
            if (int_sub_state >= 3 && int_sub_state <= 19)
            {
                string str = "";
                if (int_sub_state == 3)
                    str = "要保存游戏进度吗？   ";
                else if (int_sub_state == 4)
                    str = "要读取游戏进度吗？   ";
                else if (int_sub_state == 5)
                    str = "要打开系统设置吗？     ";
                else if (int_sub_state == 6)
                    str = "要查看词典吗？     ";
                else if (int_sub_state == 8)
                    str = "要返回标题画面吗？    ";
                else if (int_sub_state == 9)
                    str = "要退出「露草ユーフォリア」吗？   ";
                ShowTextYESNO(str);
            }
            else if (int_sub_state == 22 || int_sub_state == 23)
                ShowMessageBoxText("已到达本章节起始页        ");
        }

        /// <summary>
        /// Centres one line across the converted 1280-wide screen using size/2 per GetByteText
        /// unit. With size 14, 20 units and width 1280, the text is 140 wide and starts at 640 - 70
        /// = 570. size/2 is integer division, so size 15 gives 7 per unit.
        /// </summary>
        static void ShowTextYESNO(string str)
        {
            // The font size and the y position are both converted, so the line scales with the
            // window.
            int size = ConvWinSizeFont(14);
            int width = ConvWinSize_I2I(1280);
            int set_wid = GetByteText(str) * (size / 2);
            int set_posx = width / 2;
            set_posx = set_posx - (set_wid / 2);
            int set_posy = ConvWinSize_I2I(INT_MESBOX_MES_Y[1]);

            Color col = Color.FromArgb(255, 36, 161, 219);
            DrawTextPos(DX.font, size, set_posx, set_posy, col, 255, str);
        }

        /// <summary>
        /// Unlike ShowTextYESNO, the size stays 14 and the y position is not converted. Only the
        /// half-width is scaled here, by (int)(14 × dbl_zoom) / 2, and the zoom is also handed to
        /// DrawTextPos; at zoom 1.5 that is 21 / 2 = 10 per unit.
        /// </summary>
        static void ShowTextOK(string str)
        {
            int size = 14;
            int width = ConvWinSize_I2I(1280);
            int set_posx = width / 2;
            set_posx = set_posx - (GetByteText(str) * ((int)(size * DX.dbl_zoom) / 2)) / 2;
            int set_posy = INT_MESBOX_MES_Y[1];

            DrawTextPos(DX.font, size, set_posx, set_posy, Color.Black, 255, str, DX.dbl_zoom);
        }

        /// <summary>
        /// Same placement as ShowTextOK, drawn in the blue used by the other prompts in place of
        /// black.
        /// </summary>
        static void ShowTextOKcom(string str)
        {
            int size = 14;
            int width = ConvWinSize_I2I(1280);
            int set_posx = width / 2;
            set_posx = set_posx - (GetByteText(str) * ((int)(size * DX.dbl_zoom) / 2)) / 2;
            int set_posy = INT_MESBOX_MES_Y[1];

            Color col = Color.FromArgb(255, 36, 161, 219);
            DrawTextPos(DX.font, size, set_posx, set_posy, col, 255, str, DX.dbl_zoom);
        }

        /// <summary>
        /// Same centring as ShowTextYESNO, but the zoom argument is fixed at 1.0 because size and
        /// position are already converted.
        /// </summary>
        static void ShowMessageBoxText(string str)
        {
            int size = ConvWinSizeFont(14);
            int width = ConvWinSize_I2I(1280);
            int set_wid = GetByteText(str) * (size / 2);
            int set_posx = width / 2;
            set_posx = set_posx - (set_wid / 2);
            int set_posy = ConvWinSize_I2I(INT_MESBOX_MES_Y[1]);

            Color col = Color.FromArgb(255, 36, 161, 219);
            DrawTextPos(DX.font, size, set_posx, set_posy, col, 255, str, 1.0);
        }

        static void ShowMessageBoxText(string[] str)
        {
            int size = ConvWinSizeFont(14);
            int width = ConvWinSize_I2I(1280);
            int set_posy = ConvWinSize_I2I(INT_MESBOX_MES_Y[1]);
            int space = ConvWinSize_I2I(10);

            int pos = (int)(size * (str.Length / 2.0));
            pos += space * (str.Length / 2);
            int stert_posy = set_posy - pos;
            int last_posy = stert_posy;
            for (int i = 0; i < str.Length; i++)
            {
                //横位置センタリング
                int set_wid = GetByteText(str[i]) * (size / 2);
                int set_posx = width / 2;
                set_posx = set_posx - (set_wid / 2);

                // The y value is advanced by one font size before each line and by the gap after
                // it, so the gap only comes between lines.
                last_posy += size;
                Color col = Color.FromArgb(255, 36, 161, 219);
                DrawTextPos(DX.font, size, set_posx, last_posy, col, 255, str[i], 1.0);
                last_posy += space;
            }
        }

        /// <summary>
        /// Splits each line into four columns: the text before the first "已", the "已" itself, the
        /// text up to the first "。", and a padding cell. Every cell is centred in a column as wide
        /// as its widest entry. Each line must hold "已" with "。" after it, or Substring throws, and
        /// str must be non-empty, because the column count is read from row 0.
        /// </summary>
        static void ShowMessageBoxText_ADD(string[] str)
        {
            int size = ConvWinSizeFont(14);
            int width = ConvWinSize_I2I(1280);
            int item_space = ConvWinSize_I2I(8);
            string[][] text_list = new string[str.Length][];
            //分析
            string str1 = "";
            string str2 = "";
            int st = 0;
            int ed = 0;
            for (int j = 0; j < str.Length; j++)
            {
                //体験版[・]0%
                st = 0;
                ed = str[j].IndexOf("已", 0);
                // For "X已Y。Z" this gives "X" and "Y", both trimmed; anything after "。" is dropped.
                str1 = str[j].Substring(st, (ed - st));
                str1 = str1.Trim();
                st = ed + 1;
                ed = str[j].IndexOf("。", 0);
                str2 = str[j].Substring(st, (ed - st));
                str2 = str2.Trim();

                text_list[j] = new string[4];
                text_list[j][0] = str1;
                text_list[j][1] = "已";
                text_list[j][2] = str2;
                text_list[j][3] = "        ";
            }

            //表示横幅の調整
            //横位置センタリング
            int max_byte = 0;
            // The left edge centres the widest whole line, not the sum of the column widths, so
            // the block can sit off centre when the columns and the gaps between them add up to
            // more than that.
            for (int j = 0; j < str.Length; j++)
                if (GetByteText(str[j]) > max_byte)
                    max_byte = GetByteText(str[j]);
            int set_wid = max_byte * (size / 2);
            int set_posx = width / 2;
            set_posx = set_posx - (set_wid / 2);
            // Each column width is the largest size/2 × GetByteText over all rows for that column
            // index, already in pixels.
            int[] max_item_byte = new int[text_list[0].Length];
            for (int j = 0; j < text_list.Length; j++)
                for (int k = 0; k < text_list[j].Length; k++)
                    if (max_item_byte[k] < GetByteText(text_list[j][k]) * (size / 2))
                        max_item_byte[k] = GetByteText(text_list[j][k]) * (size / 2);

            int set_posy = ConvWinSize_I2I(INT_MESBOX_MES_Y[1]);
            int space = ConvWinSize_I2I(10);

            // Vertical placement uses the same formula as the string[] overload of
            // ShowMessageBoxText, so both stack lines alike.
            int pos = (int)(size * (str.Length / 2.0));
            pos += space * (str.Length / 2);
            int stert_posy = set_posy - pos;
            int last_posy = stert_posy;
            for (int j = 0; j < text_list.Length; j++)
            {
                int last_posx = set_posx;
                last_posy += size;
                for (int k = 0; k < text_list[j].Length; k++)
                {
                    // A cell narrower than its column is shifted right by half the spare width;
                    // for a 70-pixel column and a 42-pixel cell the gap is 14.
                    int gap = (max_item_byte[k] - GetByteText(text_list[j][k]) * (size / 2)) / 2;

                    Color col = Color.FromArgb(255, 36, 161, 219);
                    DrawTextPos(DX.font, size, last_posx + gap, last_posy, col, 255, text_list[j][k], 1.0);
                    // The next column starts one full column width plus the gap later, so columns
                    // line up across rows whatever each cell holds.
                    last_posx += max_item_byte[k];
                    last_posx += item_space;
                }
                last_posy += space;
            }
        }
    }
}
