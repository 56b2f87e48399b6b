/*
 * Draws the story text of the current page and a debug overlay with Direct3D fonts. DrawText walks
 * the DrawPagePass entries up to int_draw_line. For each entry it works out the row from the text
 * sizes of earlier rows, and the column from alignment codes or from where the previous segment
 * ended. It then draws the ruby, a black shadow and the coloured text. Lines before int_draw_line
 * are drawn whole, while the last one goes through DrawTextEndLine, which shows int_draw_char
 * characters with a fading tail. DrawText writes back into shared state (int_txt_posx,
 * int_draw_char, int_draw_char_ruby), and DrawDebug opens and closes its own scene on
 * DX.device_3d.
 */
using System;
using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX.DirectSound;

namespace renvinix
{
    public partial class Program
    {
        static void DrawText()
        {
            // Text is drawn only in states 200 to 239. States 220–229 also apply the colour codes,
            // 230–239 additionally grey out unselected choices, and 200–219 draw everything white.
            if (int_state >= 200 && int_state <= 239)
            {
                // Holds one alpha per line index, filled from int_text_alpha as each line is
                // reached.
                int[] cnt_alpha = new int[int_draw_line+1]; // 透過度
                int[] draw_posx = new int[int_draw_line+1]; // 描画X位置
                for (int cnt=0;cnt <= int_draw_line;cnt++)
                {
                    // Empty or null entries are skipped entirely, so no position is computed or
                    // stored for them this frame.
                    if (DrawPagePass[cnt].str_txt == "" || DrawPagePass[cnt].str_txt == null)
                    {
                        continue;
                    }

                    // Uses the default font array unless the line's font name contains the Gothic
                    // face name, in which case DX.font_goth is used.
                    Microsoft.DirectX.Direct3D.Font[] font = DX.font; // フォント
                    if (DrawPagePass[cnt].str_txt_font != null)
                    {
                        if (DrawPagePass[cnt].str_txt_font.IndexOf("ゴシック") >= 0)
                        {
                            font = DX.font_goth;
                        }
                    }
                    
                    // The ruby always uses DX.font whatever the line's font. rub_color is shared
                    // by the ruby and the main text, but not by the shadow.
                    Microsoft.DirectX.Direct3D.Font[] font_ruby = DX.font; // フォント
                    System.Drawing.Color rub_color = System.Drawing.Color.White; // 白色
                    if (int_state >= 220 && int_state <= 229)
                    {
                        // Each colour code maps to a fixed RGB value and any unlisted code leaves
                        // white. Both "1" and "-4105" give black.
                        switch (DrawPagePass[cnt].str_txt_col)
                        {
                            case "1": rub_color = System.Drawing.Color.Black; break; // 黒色
                            case "-4105": rub_color = System.Drawing.Color.Black; break; // 黒色
                            case "3": rub_color = System.Drawing.Color.FromArgb(214, 91, 111); break; // 赤色
                            case "5": rub_color = System.Drawing.Color.FromArgb(119, 162, 255); break; // 青色
                            case "4": rub_color = System.Drawing.Color.FromArgb(123, 244, 143); break; // 緑色
                            case "6": rub_color = System.Drawing.Color.FromArgb(243, 244, 123); break; // 黄色
                            case "13": rub_color = System.Drawing.Color.FromArgb(237, 121, 251); break; // 紫色
                            case "53": rub_color = System.Drawing.Color.FromArgb(250, 158, 77); break; // 橙色
                        }
                    }
                    else if (int_state >= 230 && int_state <= 239)
                    {
                        switch (DrawPagePass[cnt].str_txt_col)
                        {
                            case "1": rub_color = System.Drawing.Color.Black; break; // 黒色
                            case "-4105": rub_color = System.Drawing.Color.Black; break; // 黒色
                            case "3": rub_color = System.Drawing.Color.FromArgb(214, 91, 111); break; // 赤色
                            case "5": rub_color = System.Drawing.Color.FromArgb(119, 162, 255); break; // 青色
                            case "4": rub_color = System.Drawing.Color.FromArgb(123, 244, 143); break; // 緑色
                            case "6": rub_color = System.Drawing.Color.FromArgb(243, 244, 123); break; // 黄色
                            case "13": rub_color = System.Drawing.Color.FromArgb(237, 121, 251); break; // 紫色
                            case "53": rub_color = System.Drawing.Color.FromArgb(250, 158, 77); break; // 橙色
                        }

                        // 選択肢
                        if (str_sel_no != DrawPagePass[cnt].str_select_num)
                        {
                            rub_color = System.Drawing.Color.DarkGray; // 濃い灰色
                        }
                    }

                    int int_y = 0; // 描画開始位置
                    // int_h is the row gap, and it is also the ruby font size and the distance the
                    // ruby sits above its text.
                    int int_h = 14; // 1行間の移動幅
                    if (int_win_size == 2)
                    {
                        int_h = 12;
                    }
                    // The first row's y is scaled 126 plus scaled 10 plus int_h, minus 13 in
                    // window size 2. If scaling leaves values unchanged at normal size, that gives
                    // 126 + 10 + 14 = 150.
                    int_y = ConvWinSize_I2I(126);
                    int_y += ConvWinSize_I2I(10);
                    int_y += int_h;
                    if (int_win_size == 2)
                    {
                        int_y -= 13;
                    }

                    // Each earlier entry from index 1 to cnt that starts a new row and is drawn
                    // pushes this line down. The push is the text size of the nearest drawn entry
                    // before it, plus scaled 10, plus int_h; a row of size 28 unscaled adds 28 +
                    // 10 + 14 = 52. Segments continuing a row add nothing.
                    for (int cnt2 = 1; cnt2 <= cnt; cnt2++)
                    {
                        if (DrawPagePass[cnt2].flg_next_line && DrawPagePass[cnt2].flg_draw_line)
                        {
                            int tmp_idx = cnt2 - 1;
                            for (int cnt3 = tmp_idx; cnt3 >= 0; cnt3--)
                            {
                                if (DrawPagePass[cnt3].flg_draw_line)
                                {
                                    tmp_idx = cnt3;
                                    break;
                                }
                            }
                            int_y += ConvWinSizeFont(int_text_size[tmp_idx]) + ConvWinSize_I2I(10) + int_h;
                        }
                    }

                    int pos_y = int_y;
                    int pos_x = ConvWinSize_I2I(640);
                    int rub_size = ConvWinSizeFont(28);
                    // This is the left edge of a 30-cell-wide column centred on scaled 640. With
                    // rub_size 28 it is 640 - 28*30/2 = 220.
                    pos_x -= rub_size * 30 / 2; // 専用

                    // tmp_pos_x keeps that left edge for the cell-based alignments below.
                    int tmp_pos_x = pos_x;
                    double tmp;
                    // A segment that does not start a new row begins where the previous entry
                    // ended. That is the previous x plus its GetByteText count times half its font
                    // size, e.g. 220 + 10*(28/2) = 360. The result is stored so the next segment
                    // can chain from it.
                    if (cnt > 0 && !(DrawPagePass[cnt].flg_next_line))
                    {
                        tmp = 0;
                        tmp = DrawPagePass[cnt - 1].int_txt_posx;
                        if (tmp == -4108 || tmp == -4152)
                        {
                            tmp = draw_posx[cnt - 1];
                        }
                        tmp += GetByteText(DrawPagePass[cnt - 1].str_txt) * (ConvWinSizeFont((int)DrawPagePass[cnt - 1].dbl_txt_size) / 2);
                        DrawPagePass[cnt].int_txt_posx = (int)tmp;
                        pos_x = DrawPagePass[cnt].int_txt_posx;
                    }
                    else if (DrawPagePass[cnt].int_txt_posx == -4108) // センター
                    {
                        pos_x = ConvWinSize_I2I(640);
                        int tmp_move = GetByteText(DrawPagePass[cnt].str_txt);
                        int tmp_size = ConvWinSizeFont((int)DrawPagePass[cnt].dbl_txt_size) / 2;
                        pos_x -= tmp_move * tmp_size / 2;
                    }
                    else if (DrawPagePass[cnt].int_txt_posx == -4152) // 右寄せ
                    {
                        int tmp_size_x = rub_size * 29;
                        double tmp_size_x2 = tmp_size_x / 19d;
                        double tmp_size_x3 = tmp_size_x2 * DrawPagePass[cnt].int_text_st_cel;
                        pos_x = tmp_pos_x + (int)tmp_size_x3;
                        int tmp_move = GetByteText(DrawPagePass[cnt].str_txt);
                        int tmp_size = ConvWinSizeFont((int)DrawPagePass[cnt].dbl_txt_size) / 2;
                        pos_x -= tmp_move * tmp_size;
                        pos_x += tmp_size * 2;
                    }
                    else
                    {
                        // Left-aligned text starts at cell int_text_st_cel; cell 2 with rub_size
                        // 28 gives 220 + (int)85.47 = 305. The pixel x is stored so continuation
                        // segments can chain from it.
                        int tmp_size_x = rub_size * 29;
                        double tmp_size_x2 = tmp_size_x / 19d;
                        double tmp_size_x3 = tmp_size_x2 * DrawPagePass[cnt].int_text_st_cel;
                        pos_x = tmp_pos_x + (int)tmp_size_x3; // HD解像度用計算
                        DrawPagePass[cnt].int_txt_posx = pos_x;
                    }
                    cnt_alpha[cnt] = int_text_alpha[cnt];
                    draw_posx[cnt] = pos_x;

                    // Ruby goes int_h above the text row at the same x, with the same rule as the
                    // text: earlier lines are whole, and the last line is whole only when
                    // flg_pass_end_line is set.
                    if (cnt < int_draw_line)
                    {
                        if (DrawPagePass[cnt].str_ruby.Length > 0)
                        {
                            DrawTextPos(font_ruby, int_h, pos_x, pos_y - int_h, rub_color, cnt_alpha[cnt], DrawPagePass[cnt].str_ruby, 1);
                        }
                    }
                    else
                    {
                        if (flg_pass_end_line)
                        {
                            if (DrawPagePass[cnt].str_ruby.Length > 0)
                            {
                                DrawTextPos(font_ruby, int_h, pos_x, pos_y - int_h, rub_color, cnt_alpha[cnt], DrawPagePass[cnt].str_ruby, 1);
                            }
                        }
                        else if (DrawPagePass[cnt].str_ruby.Length > 0)
                        {
                            // Clamps the shared int_draw_char_ruby to the ruby length before
                            // Substring. Because the effect is "", the ruby types out with the
                            // default three-character fade.
                            if (int_draw_char_ruby >= DrawPagePass[cnt].str_ruby.Length)
                            {
                                int_draw_char_ruby = DrawPagePass[cnt].str_ruby.Length;
                            }
                            DrawTextEndLine(font_ruby, int_h, pos_x, pos_y - int_h, rub_color, cnt_alpha[cnt], DrawPagePass[cnt].str_ruby.Substring(0, int_draw_char_ruby), int_draw_char_ruby, "");
                        }
                    }

                    // The shadow sits one pixel right and down in black. Its alpha is the line
                    // alpha minus 127, clamped at 0: 255 gives 128, 200 gives 73, and any alpha of
                    // 127 or less gives an invisible shadow.
                    int tmp_xx = pos_x + 1;
                    int tmp_yy = pos_y + 1;
                    int tmp_aa = 128 - (255 - cnt_alpha[cnt]);
                    if (tmp_aa < 0)
                    {
                        tmp_aa = 0;
                    }
                    System.Drawing.Color col_txt_frame = System.Drawing.Color.Black;
                    int textsize = ConvWinSizeFont(int_text_size[cnt]);
                    // The shadow is drawn before the main text so the text covers it.
                    if (cnt < int_draw_line)
                    {
                        if (DrawPagePass[cnt].str_txt.Length > 0)
                        {
                            DrawTextPos(font, textsize, tmp_xx, tmp_yy, col_txt_frame, tmp_aa, DrawPagePass[cnt].str_txt, 1);
                        }
                    }
                    else
                    {
                        if (flg_pass_end_line)
                        {
                            if (DrawPagePass[cnt].str_txt.Length > 0)
                            {
                                DrawTextPos(font, textsize, tmp_xx, tmp_yy, col_txt_frame, tmp_aa, DrawPagePass[cnt].str_txt, 1);
                            }
                        }
                        else if (DrawPagePass[cnt].str_txt.Length > 0)
                        {
                            // Clamps the shared int_draw_char to the text length so Substring
                            // cannot run past the end.
                            if (int_draw_char > DrawPagePass[cnt].str_txt.Length)
                            {
                                int_draw_char = DrawPagePass[cnt].str_txt.Length;
                            }
                            DrawTextEndLine(font, textsize, tmp_xx, tmp_yy, col_txt_frame, tmp_aa, DrawPagePass[cnt].str_txt.Substring(0, int_draw_char), int_draw_char, DrawPagePass[cnt].str_txt_eff);
                        }
                    }

                    // The main text is drawn last, at the unshifted position and in rub_color.
                    if (cnt < int_draw_line)
                    {
                        if (DrawPagePass[cnt].str_txt.Length > 0)
                        {
                            DrawTextPos(font, textsize, pos_x, pos_y, rub_color, cnt_alpha[cnt], DrawPagePass[cnt].str_txt, 1);
                        }
                    }
                    else
                    {
                        if (flg_pass_end_line)
                        {
                            if (DrawPagePass[cnt].str_txt.Length > 0)
                            {
                                DrawTextPos(font, textsize, pos_x, pos_y, rub_color, cnt_alpha[cnt], DrawPagePass[cnt].str_txt, 1);
                            }
                        }
                        else if (DrawPagePass[cnt].str_txt.Length > 0)
                        {
                            if (int_draw_char >= DrawPagePass[cnt].str_txt.Length)
                            {
                                int_draw_char = DrawPagePass[cnt].str_txt.Length;
                            }
                            DrawTextEndLine(font, textsize, pos_x, pos_y, rub_color, cnt_alpha[cnt], DrawPagePass[cnt].str_txt.Substring(0, int_draw_char), int_draw_char, DrawPagePass[cnt].str_txt_eff);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Draws the first draw_char characters of text. All but the last tmp_eff are drawn as one
        /// string at the given alpha, and the tail is drawn one character at a time with falling
        /// alpha so the newest characters fade in. Widths are GetByteText count times size/2, the
        /// same measure DrawText uses.
        /// </summary>
        static void DrawTextEndLine(Microsoft.DirectX.Direct3D.Font[] font, int size, int posx, int posy, System.Drawing.Color col, int alpha, string text, int draw_char, string eff)
        {
            int tmp_eff = 3; // エフェクト分
            int tmp_posx = posx; // 最終位置格納
            // The effect codes RI, FI, FA, CI and CA set the tail to 0, so all draw_char
            // characters are drawn solid and the tail loop never runs.
            if (eff == "RI" || eff == "FI" || eff == "FA" || eff == "CI" || eff == "CA")
            {
                tmp_eff = 0;
            }
            // With draw_char 10 and a tail of 3, the first 7 characters are drawn and tmp_posx
            // moves past them. With draw_char of 3 or less nothing is drawn here, and the tail
            // starts at posx.
            if (draw_char > tmp_eff)
            {
                string strw_temp = text.Substring(0, draw_char - tmp_eff);
                tmp_posx += GetByteText(strw_temp) * (size / 2);
                DrawTextPos(font, size, posx, posy, col, alpha, strw_temp, 1);
            }
            if (draw_char > 0)
            {
                int alpha_temp = 255 - (255 - alpha);
                int tmp_max = draw_char;
                if (tmp_max > tmp_eff)
                {
                    tmp_max = tmp_eff;
                }
                // Walks the tail from oldest to newest, where cnt is the distance from the end of
                // text and cnt2 counts from the start of the tail.
                for (int cnt = tmp_max, cnt2 = 0; cnt > 0; cnt--, cnt2++)
                {
                    string strw_temp = text.Substring(draw_char - cnt, 1);
                    // The subtraction accumulates. At alpha 255 a three-character tail gets 225,
                    // 165 and 75, while draw_char 2 gives 195 and 105; results clamp at 0.
                    alpha_temp -= 30 * (tmp_eff - cnt + 1);
                    if (alpha_temp < 0)
                    {
                        alpha_temp = 0;
                    }
                    // When int_cnt_loop_end_txt is above 0, the first that many tail characters
                    // reset to the full line alpha, and the next one subtracts from that full
                    // value again.
                    if (int_cnt_loop_end_txt > 0)
                    {
                        if (cnt2 < int_cnt_loop_end_txt)
                        {
                            alpha_temp = 255 - (255 - alpha);
                        }
                    }
                    DrawTextPos(font, size, tmp_posx, posy, col, alpha_temp, strw_temp, 1);
                    // Advances x by the width of the character just drawn.
                    tmp_posx += GetByteText(strw_temp) * (size / 2);
                }
            }
        }
        /// <summary>
        /// Draws the debug overlay inside its own BeginScene/EndScene pair, so it has to be called
        /// when no scene is already open on DX.device_3d.
        /// </summary>
        static void DrawDebug()
        {
            DX.device_3d.BeginScene();

            // Before reading the page name, checks for a null array, an empty array and a null
            // entry at int_draw_line.
            if (flg_debug_fps)
            {
                if(DrawPagePass != null)
                {
                    if(DrawPagePass.Length > 0)
                    {
                        if(DrawPagePass[int_draw_line] != null)
                        {
                            DrawTextPos(DX.font_goth, 0, 5, 5, System.Drawing.Color.White, 255, "Page: " + DrawPagePass[int_draw_line].str_page, 1);
                        }
                    }
                }
                DrawTextPos(DX.font_goth, 0, 100, 5, System.Drawing.Color.White, 255, "稼動秒数: " + int_sec_cnt, 1);
                DrawTextPos(DX.font_goth, 0, 200, 5, System.Drawing.Color.White, 255, "演算FPS: " + int_fps_proc, 1);
                DrawTextPos(DX.font_goth, 0, 300, 5, System.Drawing.Color.White, 255, "描画FPS: " + int_fps_draw, 1);
                DrawTextPos(DX.font_goth, 0, 400, 5, System.Drawing.Color.White, 255, "遅延SKIP: " + int_skip_delay, 1);
            }
            // The background-work marker is always drawn: ● while flg_end_bgwork is false, and ×
            // once it is set.
            string tmp = "×";
            if (!flg_end_bgwork)
            {
                tmp = "●";
            }
            DrawTextPos(DX.font_goth, 0, 500, 5, System.Drawing.Color.White, 255, "BG処理中: " + tmp, 1);

            if (flg_debug_info)
            {
                // All three arrays must be non-null, because the script line number below is
                // computed from their lengths.
                if (int_state >= 220 && int_state <= 239 && (DrawPageAll != null && DrawPagePass != null && NextPage != null))
                {
                    DrawTextPos(DX.font_goth, 0, 650, 5, System.Drawing.Color.White, 255, "【TS名】" + str_load_ep, DX.dbl_zoom);
                    if (DrawPagePass.Length > 0)
                    {
                        DrawTextPos(DX.font_goth, 0, 900, 5, System.Drawing.Color.White, 255, "【Page数】" + DrawPagePass[int_draw_line].str_page, DX.dbl_zoom);
                    }
                    // The script line is int_read_line minus the lines held in DrawPageAll and
                    // NextPage, plus int_set_line + 2. For example, 500 - 40 + 5 + 2 - 10 = 457.
                    int tmp_line = int_read_line - DrawPageAll.Length + int_set_line + 2;
                    if (NextPage != null)
                    {
                        tmp_line = tmp_line - NextPage.Length;
                    }
                    DrawTextPos(DX.font_goth, 0, 1000, 5, System.Drawing.Color.White, 255, "【TS行数】" + tmp_line, DX.dbl_zoom);
                    DrawTextPos(DX.font_goth, 0, 1150, 5, System.Drawing.Color.White, 255, "【格納変数】", DX.dbl_zoom);
                    // Lists variable names with their int_val values in rows 15 apart from y 20.
                    // The list stops at the first empty name.
                    for (int cnt = 0; cnt < str_var.Length; cnt++)
                    {
                        if (str_var[cnt] != "")
                        {
                            DrawTextPos(DX.font_goth, 0, 1150, 20 + 15 * cnt, System.Drawing.Color.White, 255, str_var[cnt], DX.dbl_zoom);
                            DrawTextPos(DX.font_goth, 0, 1220, 20 + 15 * cnt, System.Drawing.Color.White, 255, "=", DX.dbl_zoom);
                            DrawTextPos(DX.font_goth, 0, 1240, 20 + 15 * cnt, System.Drawing.Color.White, 255, "" + int_val[cnt], DX.dbl_zoom);
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                DrawTextPos(DX.font_goth, 0, 1, 680, System.Drawing.Color.White, 255, "Pointer(" + int_mouse_posx + ", " + int_mouse_posy + ")", DX.dbl_zoom);

                // tmp2 is sized to flg_keyskeep, and its element 0 is reused for the click marks
                // before the key loop refills it. Click index 0 is left, 2 is centre and 1 is
                // right.
                string[] tmp2 = new string[flg_keyskeep.Length];
                tmp2[0] = "";
                if (flg_clickkeep[(int)en_MOUSE_STATE.LEFT])
                {
                    tmp2[0] = "*";
                }
                DrawTextPos(DX.font_goth, 0, 140, 680, System.Drawing.Color.White, 255, "L:" + tmp2[0], DX.dbl_zoom);

                tmp2[0] = "";
                if (flg_clickkeep[2])
                {
                    tmp2[0] = "*";
                }
                DrawTextPos(DX.font_goth, 0, 170, 680, System.Drawing.Color.White, 255, "C:" + tmp2[0], DX.dbl_zoom);

                tmp2[0] = "";
                if (flg_clickkeep[(int)en_MOUSE_STATE.RIGHT])
                {
                    tmp2[0] = "*";
                }
                DrawTextPos(DX.font_goth, 0, 200, 680, System.Drawing.Color.White, 255, "R:" + tmp2[0], DX.dbl_zoom);

                DrawTextPos(DX.font_goth, 0, 230, 680, System.Drawing.Color.White, 255, "↑:" + int_wheel_cnt[0], DX.dbl_zoom);
                DrawTextPos(DX.font_goth, 0, 280, 680, System.Drawing.Color.White, 255, "↓:" + int_wheel_cnt[1], DX.dbl_zoom);

                // The indices read below follow the Windows virtual-key codes their labels name
                // (13 Enter, 32 Space, 37–40 arrows, 65 A), so flg_keyskeep needs at least 66
                // entries.
                for (int cnt=0;cnt < flg_keyskeep.Length;cnt++)
                {
                    tmp2[cnt] = "";
                    if (flg_keyskeep[cnt])
                    {
                        tmp2[cnt] = "*";
                    }
                }
                DrawTextPos(DX.font_goth, 0, 0, 700, System.Drawing.Color.White, 255, "En:" + tmp2[13], DX.dbl_zoom);
                DrawTextPos(DX.font_goth, 0, 40, 700, System.Drawing.Color.White, 255, "Sp:" + tmp2[32], DX.dbl_zoom);
                DrawTextPos(DX.font_goth, 0, 80, 700, System.Drawing.Color.White, 255, "Sf:" + tmp2[16], DX.dbl_zoom);
                DrawTextPos(DX.font_goth, 0, 120, 700, System.Drawing.Color.White, 255, "BS:" + tmp2[8], DX.dbl_zoom);
                DrawTextPos(DX.font_goth, 0, 160, 700, System.Drawing.Color.White, 255, "Es:" + tmp2[27], DX.dbl_zoom);
                DrawTextPos(DX.font_goth, 0, 200, 700, System.Drawing.Color.White, 255, "A :" + tmp2[65], DX.dbl_zoom);
                DrawTextPos(DX.font_goth, 0, 240, 700, System.Drawing.Color.White, 255, "Pu:" + tmp2[33], DX.dbl_zoom);
                DrawTextPos(DX.font_goth, 0, 280, 700, System.Drawing.Color.White, 255, "Pd:" + tmp2[34], DX.dbl_zoom);
                DrawTextPos(DX.font_goth, 0, 320, 700, System.Drawing.Color.White, 255, "Ct:" + tmp2[17], DX.dbl_zoom);
                DrawTextPos(DX.font_goth, 0, 360, 700, System.Drawing.Color.White, 255, "↑:" + tmp2[38], DX.dbl_zoom);
                DrawTextPos(DX.font_goth, 0, 400, 700, System.Drawing.Color.White, 255, "↓:" + tmp2[40], DX.dbl_zoom);
                DrawTextPos(DX.font_goth, 0, 440, 700, System.Drawing.Color.White, 255, "←:" + tmp2[37], DX.dbl_zoom);
                DrawTextPos(DX.font_goth, 0, 480, 700, System.Drawing.Color.White, 255, "→:" + tmp2[39], DX.dbl_zoom);
            }



            // Closes the scene opened at the top of the method; nothing is presented here.
            DX.device_3d.EndScene();
        }

    }
}
