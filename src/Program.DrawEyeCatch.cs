/*
 * Draws three screens for this part of Program, each between its own device Clear/BeginScene and
 * EndScene, using the shared Direct3D device and sprite batch. DrawCommand_EyeCatch builds a
 * time-jump screen: it points local array references at static tables that hold texture
 * rectangles, screen positions and alpha values, then hands each entry to DrawImageTrim over a
 * system-texture background. DrawCommand_Move lays the previous scene state (PrevInfo) under the
 * current one (DrawInfo), then adds a white flash, the text window and an optional cover.
 * DrawAddSpecialMessage waits on a frame counter, then shows an OK box and builds the unlock
 * notice lines from update flags. All three read static flags and counters set elsewhere, and
 * inside a sprite batch the draw order decides what lies on top.
 */
using System;
using System.Drawing;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX.DirectSound;
using Microsoft.DirectX.AudioVideoPlayback;
using System.Windows.Forms;

namespace renvinix
{
    public partial class Program
    {
#region Eyecatch
        /// <summary>
        /// Draws one frame of the time-jump screen. The from_* and to_* values give the start and
        /// end moments, draw_move_* the movement that is shown, draw_to_* the end time that is
        /// shown, and the two cha strings pick character portraits.
        /// </summary>
        static void DrawCommand_EyeCatch(string next_ts, int from_y, int from_d, int from_h, int from_m, string from_cha, int to_y, int to_d, int to_h, int to_m, string to_cha, int draw_move_d, int draw_move_h, int draw_move_m, int draw_to_d, int draw_to_h, int draw_to_m)
        {
            // Each group of six arrays describes a set of parts: source x, y, w, h in the texture
            // and target x, y on screen, matched by index. Each array must be at least as long as
            // the array its loop counts on.
            int[] tex_x, tex_y, tex_w, tex_h, win_x, win_y;
            int[] txt_tra_line_tex_x, txt_tra_line_tex_y, txt_tra_line_tex_w, txt_tra_line_tex_h, txt_tra_line_win_x, txt_tra_line_win_y;
            int[] tex_circle_dhm_x, tex_circle_dhm_y, tex_circle_dhm_w, tex_circle_dhm_h, win_circle_dhm_x, win_circle_dhm_y;
            int[] tex_day_x, tex_day_y, tex_day_w, tex_day_h, win_day_x, win_day_y;
            int[] tex_hour_x, tex_hour_y, tex_hour_w, tex_hour_h, win_hour_x, win_hour_y;
            int[] tex_min_x, tex_min_y, tex_min_w, tex_min_h, win_min_x, win_min_y;
            int[] tex_time_num_x, tex_time_num_y, tex_time_num_w, tex_time_num_h;
            int[] win_time_num_x, win_time_num_y;
            int[] win_time_num_move_x, win_time_num_move_y;
            int[] win_time_num_to_x, win_time_num_to_y;
            int[] tex_time_move_x, tex_time_move_y, tex_time_move_w, tex_time_move_h;
            int[] win_time_move_x, win_time_move_y;
            int[] tex_score_next_x, tex_score_next_y, tex_score_next_w, tex_score_next_h;
            int[] win_score_next_x, win_score_next_y;
            int[] tex_cha_x, tex_cha_y, tex_cha_w, tex_cha_h;
            int[] win_cha_x, win_cha_y;
            int[] tex_loading_x, tex_loading_y, tex_loading_w, tex_loading_h;
            int[] win_loading_x, win_loading_y;

            // Clear, BeginScene and sprite Begin must come before any DrawImageTrim call;
            // AlphaBlend lets each part's alpha value take effect.
            DX.device_3d.Clear(ClearFlags.Target | ClearFlags.ZBuffer, Color.Black, 1.0f, 0);
            DX.device_3d.BeginScene();
            DX.sprite.Begin(SpriteFlags.AlphaBlend);

            tex_x = INT_CMD_TXT_TRA_TEX_X;
            tex_y = INT_CMD_TXT_TRA_TEX_Y;
            tex_w = INT_CMD_TXT_TRA_TEX_W;
            tex_h = INT_CMD_TXT_TRA_TEX_H;
            win_x = INT_CMD_TXT_TRA_WIN_X;
            win_y = INT_CMD_TXT_TRA_WIN_Y;
            txt_tra_line_tex_x = INT_CMD_TRA_LINE_TEX_X;
            txt_tra_line_tex_y = INT_CMD_TRA_LINE_TEX_Y;
            txt_tra_line_tex_w = INT_CMD_TRA_LINE_TEX_W;
            txt_tra_line_tex_h = INT_CMD_TRA_LINE_TEX_H;
            txt_tra_line_win_x = INT_CMD_TRA_LINE_WIN_X;
            txt_tra_line_win_y = INT_CMD_TRA_LINE_WIN_Y;
            tex_circle_dhm_x = INT_CMD_CIRCLE_DHM_TEX_X;
            tex_circle_dhm_y = INT_CMD_CIRCLE_DHM_TEX_Y;
            tex_circle_dhm_w = INT_CMD_CIRCLE_DHM_TEX_W;
            tex_circle_dhm_h = INT_CMD_CIRCLE_DHM_TEX_H;
            win_circle_dhm_x = INT_CMD_CIRCLE_DHM_WIN_X;
            win_circle_dhm_y = INT_CMD_CIRCLE_DHM_WIN_Y;

            // Days are taken as days of July 2045, so days must be 1–31, hours 0–23 and minutes
            // 0–59, or the DateTime constructor throws ArgumentOutOfRangeException. The comparison
            // picks the plain dial tables for a forward jump and the TURN tables otherwise; equal
            // times count as not forward, since < is false.
            DateTime dt_from = new DateTime(2045, 7, from_d, from_h, from_m, 0);
            DateTime dt_to = new DateTime(2045, 7, to_d, to_h, to_m, 0);
            if (dt_from < dt_to)
            {
                tex_day_x = INT_CMD_CIRCLE_D_TEX_X;
                tex_day_y = INT_CMD_CIRCLE_D_TEX_Y;
                tex_day_w = INT_CMD_CIRCLE_D_TEX_W;
                tex_day_h = INT_CMD_CIRCLE_D_TEX_H;
                win_day_x = INT_CMD_CIRCLE_D_WIN_X;
                win_day_y = INT_CMD_CIRCLE_D_WIN_Y;
                tex_hour_x = INT_CMD_CIRCLE_H_TEX_X;
                tex_hour_y = INT_CMD_CIRCLE_H_TEX_Y;
                tex_hour_w = INT_CMD_CIRCLE_H_TEX_W;
                tex_hour_h = INT_CMD_CIRCLE_H_TEX_H;
                win_hour_x = INT_CMD_CIRCLE_H_WIN_X;
                win_hour_y = INT_CMD_CIRCLE_H_WIN_Y;
                tex_min_x = INT_CMD_CIRCLE_M_TEX_X;
                tex_min_y = INT_CMD_CIRCLE_M_TEX_Y;
                tex_min_w = INT_CMD_CIRCLE_M_TEX_W;
                tex_min_h = INT_CMD_CIRCLE_M_TEX_H;
                win_min_x = INT_CMD_CIRCLE_M_WIN_X;
                win_min_y = INT_CMD_CIRCLE_M_WIN_Y;
            }
            else
            {
                tex_day_x = INT_CMD_CIRCLE_D_TURN_TEX_X;
                tex_day_y = INT_CMD_CIRCLE_D_TURN_TEX_Y;
                tex_day_w = INT_CMD_CIRCLE_D_TURN_TEX_W;
                tex_day_h = INT_CMD_CIRCLE_D_TURN_TEX_H;
                win_day_x = INT_CMD_CIRCLE_D_TURN_WIN_X;
                win_day_y = INT_CMD_CIRCLE_D_TURN_WIN_Y;
                tex_hour_x = INT_CMD_CIRCLE_H_TURN_TEX_X;
                tex_hour_y = INT_CMD_CIRCLE_H_TURN_TEX_Y;
                tex_hour_w = INT_CMD_CIRCLE_H_TURN_TEX_W;
                tex_hour_h = INT_CMD_CIRCLE_H_TURN_TEX_H;
                win_hour_x = INT_CMD_CIRCLE_H_TURN_WIN_X;
                win_hour_y = INT_CMD_CIRCLE_H_TURN_WIN_Y;
                tex_min_x = INT_CMD_CIRCLE_M_TURN_TEX_X;
                tex_min_y = INT_CMD_CIRCLE_M_TURN_TEX_Y;
                tex_min_w = INT_CMD_CIRCLE_M_TURN_TEX_W;
                tex_min_h = INT_CMD_CIRCLE_M_TURN_TEX_H;
                win_min_x = INT_CMD_CIRCLE_M_TURN_WIN_X;
                win_min_y = INT_CMD_CIRCLE_M_TURN_WIN_Y;
            }
            // tex_time_num holds one glyph per digit, indexed by digit value 0–9, and is reused
            // for all three number rows below.
            tex_score_next_x = INT_CMD_DATE_TIME_BASE_TEX_X;
            tex_score_next_y = INT_CMD_DATE_TIME_BASE_TEX_Y;
            tex_score_next_w = INT_CMD_DATE_TIME_BASE_TEX_W;
            tex_score_next_h = INT_CMD_DATE_TIME_BASE_TEX_H;
            win_score_next_x = INT_CMD_DATE_TIME_BASE_WIN_X;
            win_score_next_y = INT_CMD_DATE_TIME_BASE_WIN_Y;
            tex_time_num_x = INT_CMD_DATE_TIME_NUM_TEX_X;
            tex_time_num_y = INT_CMD_DATE_TIME_NUM_TEX_Y;
            tex_time_num_w = INT_CMD_DATE_TIME_NUM_TEX_W;
            tex_time_num_h = INT_CMD_DATE_TIME_NUM_TEX_H;
            win_time_num_x = INT_CMD_DATE_TIME_NUM_FROM_WIN_X;
            win_time_num_y = INT_CMD_DATE_TIME_NUM_FROM_WIN_Y;
            win_time_num_move_x = INT_CMD_DATE_TIME_NUM_MOVE_WIN_X;
            win_time_num_move_y = INT_CMD_DATE_TIME_NUM_MOVE_WIN_Y;
            win_time_num_to_x = INT_CMD_DATE_TIME_NUM_TO_WIN_X;
            win_time_num_to_y = INT_CMD_DATE_TIME_NUM_TO_WIN_Y;
            tex_time_move_x = INT_CMD_DATE_TIME_MOVE_DHM_TEX_X;
            tex_time_move_y = INT_CMD_DATE_TIME_MOVE_DHM_TEX_Y;
            tex_time_move_w = INT_CMD_DATE_TIME_MOVE_DHM_TEX_W;
            tex_time_move_h = INT_CMD_DATE_TIME_MOVE_DHM_TEX_H;
            win_time_move_x = INT_CMD_DATE_TIME_MOVE_DHM_WIN_X;
            win_time_move_y = INT_CMD_DATE_TIME_MOVE_DHM_WIN_Y;
            tex_cha_x = INT_CMD_CHARA_TEX_X;
            tex_cha_y = INT_CMD_CHARA_TEX_Y;
            tex_cha_w = INT_CMD_CHARA_TEX_W;
            tex_cha_h = INT_CMD_CHARA_TEX_H;
            win_cha_x = INT_CMD_CHARA_MOVE_WIN_X;
            win_cha_y = INT_CMD_CHARA_MOVE_WIN_Y;
            tex_loading_x = INT_CMD_LOADING_TEX_X;
            tex_loading_y = INT_CMD_LOADING_TEX_Y;
            tex_loading_w = INT_CMD_LOADING_TEX_W;
            tex_loading_h = INT_CMD_LOADING_TEX_H;
            win_loading_x = INT_CMD_LOADING_WIN_X;
            win_loading_y = INT_CMD_LOADING_WIN_Y;

            TimeSpan ts;            
            string tsm;
            int diff_month = 0, diff_day = 0, diff_hour = 0, diff_min = 0, diff_sec = 0, diff_msec = 0;
            int i;
            int[] iarr_tex_x, iarr_tex_y, iarr_tex_w, iarr_tex_h, iarr_win_x, iarr_win_y, iarr_alpha;
            int j;
            string str_num;
            int idx, tmp_num;
            int from_idx, to_idx;

            dt_from = DateTime.Parse("2045/7/" + from_d + " " + from_h + ":" + from_m);
            dt_to = new DateTime(2045, 7, to_d, to_h, to_m, 0);

            // The sign and the absolute span are taken from the order of the two times. For
            // example, from July 3 09:05 to July 5 12:00 gives "+" and 2 days 2:55; swapping the
            // two gives "-" with the same span.
            if (dt_from < dt_to)
            {
                tsm = "+";
                ts = dt_to - dt_from;
            }
            else
            {
                tsm = "-";
                ts = dt_from - dt_to;
            }
            diff_day = ts.Days;
            diff_hour = ts.Hours;
            diff_min = ts.Hours;
            //以下描画
            i = 1;
            // The background is system texture 1 at full alpha. Every later part is cut from
            // system texture 0 (i = 0) and drawn in order, so later parts lie over earlier ones.
            DrawBGI(DX.tex_sys[i], 255, Color.White);

            i = 0;
            iarr_tex_x = tex_x; iarr_tex_y = tex_y; iarr_tex_w = tex_w; iarr_tex_h = tex_h; iarr_win_x = win_x; iarr_win_y = win_y;
            iarr_alpha = int_cmd_txt_tra_alpha;
            for (j = 0; j < iarr_tex_x.Length; j++)
            {
                // Entries 3 and 4 of this set are alternatives. With a non-empty next_ts,
                // flg_eye_next_part false shows 4 and hides 3, and true shows 3 and hides 4; with
                // an empty next_ts, 4 is hidden and 3 is shown.
                if (next_ts != "")
                {
                    if (flg_eye_next_part == false && j == 3)
                        continue;
                    if (flg_eye_next_part == true  && j == 4)
                        continue;
                }
                else if (next_ts == "" && j == 4)
                {
                    continue;
                }
                DrawImageTrim(DX.tex_sys[i], iarr_alpha[j], int_sizex_pic_sys[i], int_sizey_tex_sys[i]
                    , iarr_tex_x[j], iarr_tex_y[j], iarr_tex_w[j], iarr_tex_h[j], iarr_win_x[j], iarr_win_y[j]
                    , Color.White, DX.dbl_zoom);
            }
            iarr_tex_x = txt_tra_line_tex_x; iarr_tex_y = txt_tra_line_tex_y; iarr_tex_w = txt_tra_line_tex_w; iarr_tex_h = txt_tra_line_tex_h; iarr_win_x = txt_tra_line_win_x; iarr_win_y = txt_tra_line_win_y;
            iarr_alpha = int_cmd_tra_line_alpha;
            for (j = 0; j < iarr_tex_x.Length; j++)
            {
                DrawImageTrim(DX.tex_sys[i], iarr_alpha[j], int_sizex_pic_sys[i], int_sizey_tex_sys[i]
                    , iarr_tex_x[j], iarr_tex_y[j], iarr_tex_w[j], iarr_tex_h[j], iarr_win_x[j], iarr_win_y[j]
                    , Color.White, DX.dbl_zoom);
            }
            // The dial rim comes first, then the day, hour and minute pieces from whichever table
            // set the date comparison chose.
            iarr_tex_x = tex_circle_dhm_x; iarr_tex_y = tex_circle_dhm_y; iarr_tex_w = tex_circle_dhm_w; iarr_tex_h = tex_circle_dhm_h; iarr_win_x = win_circle_dhm_x; iarr_win_y = win_circle_dhm_y;
            iarr_alpha = int_cmd_circle_dhm_alpha;
            for (j = 0; j < iarr_tex_x.Length; j++)
                DrawImageTrim(DX.tex_sys[i], iarr_alpha[j], int_sizex_pic_sys[i], int_sizey_tex_sys[i]
                    , iarr_tex_x[j], iarr_tex_y[j], iarr_tex_w[j], iarr_tex_h[j], iarr_win_x[j], iarr_win_y[j]
                    , Color.White, DX.dbl_zoom);
            iarr_tex_x = tex_day_x; iarr_tex_y = tex_day_y; iarr_tex_w = tex_day_w; iarr_tex_h = tex_day_h; iarr_win_x = win_day_x; iarr_win_y = win_day_y;
            iarr_alpha = int_cmd_circle_d_alpha;
            for (j = 0; j < iarr_tex_x.Length; j++)
                DrawImageTrim(DX.tex_sys[i], iarr_alpha[j], int_sizex_pic_sys[i], int_sizey_tex_sys[i]
                    , iarr_tex_x[j], iarr_tex_y[j], iarr_tex_w[j], iarr_tex_h[j], iarr_win_x[j], iarr_win_y[j]
                    , Color.White, DX.dbl_zoom);
            iarr_tex_x = tex_hour_x; iarr_tex_y = tex_hour_y; iarr_tex_w = tex_hour_w; iarr_tex_h = tex_hour_h; iarr_win_x = win_hour_x; iarr_win_y = win_hour_y;
            iarr_alpha = int_cmd_circle_h_alpha;
            for (j = 0; j < iarr_tex_x.Length; j++)
                DrawImageTrim(DX.tex_sys[i], iarr_alpha[j], int_sizex_pic_sys[i], int_sizey_tex_sys[i]
                    , iarr_tex_x[j], iarr_tex_y[j], iarr_tex_w[j], iarr_tex_h[j], iarr_win_x[j], iarr_win_y[j]
                    , Color.White, DX.dbl_zoom);
            iarr_tex_x = tex_min_x; iarr_tex_y = tex_min_y; iarr_tex_w = tex_min_w; iarr_tex_h = tex_min_h; iarr_win_x = win_min_x; iarr_win_y = win_min_y;
            iarr_alpha = int_cmd_circle_m_alpha;
            for (j = 0; j < iarr_tex_x.Length; j++)
                DrawImageTrim(DX.tex_sys[i], iarr_alpha[j], int_sizex_pic_sys[i], int_sizey_tex_sys[i]
                    , iarr_tex_x[j], iarr_tex_y[j], iarr_tex_w[j], iarr_tex_h[j], iarr_win_x[j], iarr_win_y[j]
                    , Color.White, DX.dbl_zoom);
            // The base panel is drawn before the digit rows so that the digits lie on top of it.
            iarr_tex_x = tex_score_next_x; iarr_tex_y = tex_score_next_y; iarr_tex_w = tex_score_next_w; iarr_tex_h = tex_score_next_h;
            iarr_win_x = win_score_next_x; iarr_win_y = win_score_next_y;
            iarr_alpha = int_cmd_date_time_base_alpha;
            for (j = 0; j < iarr_tex_x.Length; j++)
            {
                DrawImageTrim(DX.tex_sys[i], iarr_alpha[j], int_sizex_pic_sys[i], int_sizey_tex_sys[i]
                    , iarr_tex_x[j], iarr_tex_y[j], iarr_tex_w[j], iarr_tex_h[j], iarr_win_x[j], iarr_win_y[j]
                    , Color.White, DX.dbl_zoom);
            }

            // For the from row, str_num is built from formatted fields, and character j picks the
            // digit glyph drawn at screen slot j. "00" sets a minimum width, so from_y 2045 with
            // July 3 09:05 gives "204507030905", twelve characters. The window arrays set how many
            // characters are read, and a window array longer than the string makes Substring
            // throw.
            iarr_tex_x = tex_time_num_x; iarr_tex_y = tex_time_num_y; iarr_tex_w = tex_time_num_w; iarr_tex_h = tex_time_num_h;
            str_num = ""; iarr_win_x = win_time_num_x; iarr_win_y = win_time_num_y;
            iarr_alpha = int_cmd_date_time_num_from_alpha;
            str_num = from_y.ToString("00") + "07" + from_d.ToString("00") + from_h.ToString("00") + from_m.ToString("00");
            for (j = 0, idx = 0; j < iarr_win_x.Length; j++)
            {
                idx = Convert.ToInt16(str_num.Substring(j, 1));
                DrawImageTrim(DX.tex_sys[i], iarr_alpha[j], int_sizex_pic_sys[i], int_sizey_tex_sys[i]
                    , iarr_tex_x[idx], iarr_tex_y[idx], iarr_tex_w[idx], iarr_tex_h[idx], iarr_win_x[j], iarr_win_y[j]
                    , Color.White, DX.dbl_zoom);
            }

            iarr_win_x = win_time_num_move_x; iarr_win_y = win_time_num_move_y;
            iarr_alpha = int_cmd_date_time_num_move_alpha;
            // The movement row uses day, hour and minute at two digits each, so 2, 2, 55 gives
            // "020255". A value above 99 adds a digit and shifts the later digits into other
            // slots, and a negative value puts a '-' into the string, which Convert.ToInt16
            // rejects with a FormatException.
            str_num = draw_move_d.ToString("00") + draw_move_h.ToString("00") + draw_move_m.ToString("00");
            for (j = 0, idx = 0; j < iarr_win_x.Length; j++)
            {
                idx = Convert.ToInt16(str_num.Substring(j, 1));
                DrawImageTrim(DX.tex_sys[i], iarr_alpha[j], int_sizex_pic_sys[i], int_sizey_tex_sys[i]
                    , iarr_tex_x[idx], iarr_tex_y[idx], iarr_tex_w[idx], iarr_tex_h[idx], iarr_win_x[j], iarr_win_y[j]
                    , Color.White, DX.dbl_zoom);
            }

            iarr_win_x = win_time_num_to_x; iarr_win_y = win_time_num_to_y;
            iarr_alpha = int_cmd_date_time_num_to_alpha;
            // A to_y of 2047 is shown as 2045; any other year is printed as given, with at least
            // four digits.
            tmp_num = to_y;
            if (tmp_num == 2047) tmp_num = 2045;
            // For example, to_y 2045 with draw_to 5 12:00 gives "204507051200".
            str_num = tmp_num.ToString("0000") + "07" + draw_to_d.ToString("00") + draw_to_h.ToString("00") + draw_to_m.ToString("00");
            for (j = 0, idx = 0; j < iarr_win_x.Length; j++)
            {
                idx = Convert.ToInt16(str_num.Substring(j, 1));
                DrawImageTrim(DX.tex_sys[i], iarr_alpha[j], int_sizex_pic_sys[i], int_sizey_tex_sys[i]
                    , iarr_tex_x[idx], iarr_tex_y[idx], iarr_tex_w[idx], iarr_tex_h[idx], iarr_win_x[j], iarr_win_y[j]
                    , Color.White, DX.dbl_zoom);
            }
            iarr_tex_x = tex_time_move_x; iarr_tex_y = tex_time_move_y; iarr_tex_w = tex_time_move_w; iarr_tex_h = tex_time_move_h; iarr_win_x = win_time_move_x; iarr_win_y = win_time_move_y;
            iarr_alpha = int_cmd_date_time_move_dhm_alpha;
            for (j = 0; j < iarr_tex_x.Length; j++)
            {
                // Entries 0 and 1 of this set are the two sign marks: entry 0 is drawn only for
                // "+" and entry 1 only for "-". The remaining entries are always drawn.
                if (j == 0 && tsm == "-") continue;
                if (j == 1 && tsm == "+") continue;
                DrawImageTrim(DX.tex_sys[i], iarr_alpha[j], int_sizex_pic_sys[i], int_sizey_tex_sys[i]
                    , iarr_tex_x[j], iarr_tex_y[j], iarr_tex_w[j], iarr_tex_h[j], iarr_win_x[j], iarr_win_y[j]
                    , Color.White, DX.dbl_zoom);
            }
            iarr_tex_x = tex_cha_x; iarr_tex_y = tex_cha_y; iarr_tex_w = tex_cha_w; iarr_tex_h = tex_cha_h; iarr_win_x = win_cha_x; iarr_win_y = win_cha_y;
            iarr_alpha = int_cmd_chara_move_alpha;
            // Both indexes start at the second-to-last name entry, which is used when nothing
            // matches. A name containing from_cha sets to_idx, a name containing to_cha sets
            // from_idx, and a later match overrides an earlier one. An empty string matches every
            // entry and so resolves to the last index; null makes IndexOf throw.
            to_idx = STR_CHARA_NAME.Length - 2; from_idx = to_idx;
            for (j = 0; j < STR_CHARA_NAME.Length; j++)
            {
                if (STR_CHARA_NAME[j].IndexOf(from_cha) >= 0) to_idx = j;
                if (STR_CHARA_NAME[j].IndexOf(to_cha) >= 0) from_idx = j;
            }
            // The portrait at to_idx (found from from_cha) goes to slot 0, and the one at from_idx
            // (found from to_cha) goes to slot 1. The cha texture tables must be as long as
            // STR_CHARA_NAME.
            DrawImageTrim(DX.tex_sys[i], iarr_alpha[0], int_sizex_pic_sys[i], int_sizey_tex_sys[i]
                , iarr_tex_x[to_idx], iarr_tex_y[to_idx], iarr_tex_w[to_idx], iarr_tex_h[to_idx], iarr_win_x[0], iarr_win_y[0]
                , Color.White, DX.dbl_zoom);
            DrawImageTrim(DX.tex_sys[i], iarr_alpha[1], int_sizex_pic_sys[i], int_sizey_tex_sys[i]
                , iarr_tex_x[from_idx], iarr_tex_y[from_idx], iarr_tex_w[from_idx], iarr_tex_h[from_idx], iarr_win_x[1], iarr_win_y[1]
                , Color.White, DX.dbl_zoom);
            iarr_tex_x = tex_loading_x; iarr_tex_y = tex_loading_y; iarr_tex_w = tex_loading_w; iarr_tex_h = tex_loading_h; iarr_win_x = win_loading_x; iarr_win_y = win_loading_y;
            iarr_alpha = int_cmd_loading_alpha;
            for (j = 0; j < iarr_tex_x.Length; j++)
                DrawImageTrim(DX.tex_sys[i], iarr_alpha[j], int_sizex_pic_sys[i], int_sizey_tex_sys[i]
                    , iarr_tex_x[j], iarr_tex_y[j], iarr_tex_w[j], iarr_tex_h[j], iarr_win_x[j], iarr_win_y[j]
                    , Color.White, DX.dbl_zoom);
            // This is drawn last so that single-color entry 1, stretched to 1280×720 at alpha
            // int_alpha_back, lies over every part drawn before it.
            i = 0;
            DrawImageTrim(DX.tex_sys[i], int_alpha_back, int_sizex_pic_sys[i], int_sizex_tex_sys[i], INT_SINGLE_COLOR_TEX_X[1], INT_SINGLE_COLOR_TEX_Y[1]
                , INT_SINGLE_COLOR_TEX_W[1], INT_SINGLE_COLOR_TEX_H[1], 0, 0, 1280, 720
                , Color.White, DX.dbl_zoom);

            // The sprite batch must End before EndScene. DrawSub runs after the scene is closed,
            // and only while int_sub_state is positive.
            DX.sprite.End();
            DX.device_3d.EndScene();
            if (int_sub_state > 0) DrawSub();
        }
#endregion
#region Move
        /// <summary>
        /// Draws one frame of normal play from two snapshots. Layers from PrevInfo are drawn before
        /// those from DrawInfo, so the current state sits on top while the change effects are still
        /// running.
        /// </summary>
        static void DrawCommand_Move()
        {
            int i;
            int width, height;
            Color bgi_col_prev, bgi_col_draw;

            DX.device_3d.Clear(ClearFlags.Target | ClearFlags.ZBuffer, Color.Black, 1.0f, 0);
            DX.device_3d.BeginScene();
            DX.sprite.Begin(SpriteFlags.AlphaBlend);

            bgi_col_prev = new Color();
            // Color.FromArgb throws ArgumentException if any col value lies outside 0–255. The
            // current tint bgi_col_draw is used for both the previous and the current characters.
            bgi_col_prev = Color.FromArgb(PrevInfo.col_r, PrevInfo.col_g, PrevInfo.col_b);
            bgi_col_draw = new Color();
            bgi_col_draw = Color.FromArgb(DrawInfo.col_r, DrawInfo.col_g, DrawInfo.col_b);

            // The previous background is drawn only while its effect is unfinished and this is not
            // the first line, and only if its texture exists and is not disposed. The current
            // background goes over it at its own alpha, so a partly transparent current image
            // blends into the previous one.
            if (flg_end_eff_bgi == false && flg_first_line == false)
            {
                if (DX.tex_bgi[PrevInfo.tex_bgi_num] != null)
                    if (DX.tex_bgi[PrevInfo.tex_bgi_num].Disposed == false)
                        DrawBGI(DX.tex_bgi[PrevInfo.tex_bgi_num], PrevInfo.alpha_bgi, bgi_col_prev);
            }
            DrawBGI(DX.tex_bgi[DrawInfo.tex_bgi_num], DrawInfo.alpha_bgi, bgi_col_draw);

            // The loop count comes from the picture list of the current page line, so the PrevInfo
            // and DrawInfo arrays must be at least that long. In each slot the previous character
            // is drawn first and the current one after it; -1 marks an empty slot.
            for(i = 0; i < DrawPagePass[int_draw_line].str_cha_pic.Length; i++){
                if (flg_end_eff_cha == false)
                {
                    //CG絵が有効の場合、前キャラクター座標へも配置
                    if (PrevInfo.tex_cha_num[i] != -1 && PrevInfo.alpha_cha[i] > 0) DrawChara(PrevInfo.tex_cha_num[i], PrevInfo.pos_x_cha[i], PrevInfo.pos_z_cha[i], PrevInfo.depth_cha[i], PrevInfo.pos_center_disp, PrevInfo.flg_cha_turn[i], PrevInfo.alpha_cha[i], bgi_col_draw);
                }
                if (DrawInfo.tex_cha_num[i] != -1) DrawChara(DrawInfo.tex_cha_num[i], DrawInfo.pos_x_cha[i], DrawInfo.pos_z_cha[i], DrawInfo.depth_cha[i], DrawInfo.pos_center_disp, DrawInfo.flg_cha_turn[i], DrawInfo.alpha_cha[i], bgi_col_draw);
            }

            // In full screen, width and height become the margins on each side of the centred game
            // area. They are added to the zoomed 1280×720 size, so the stretched dummy texture,
            // drawn from 0,0, reaches past the game area into the margins. In windowed mode they
            // stay zero. DrawInfo.white_a must be 0–255 for FromArgb.
            if (DrawInfo.flg_white == true)
            {
                width = 0; height = 0;
                if (flg_full_screen == true)
                {
                    width = (MainForm.ClientSize.Width - ConvWinSize_I2I(1280)) / 2;
                    height = (MainForm.ClientSize.Height - ConvWinSize_I2I(720)) / 2;
                }
                DX.sprite.Draw2D(DX.tex_sys[int_dummy_sys_no], System.Drawing.Rectangle.Empty
                    , new SizeF(width + Convert.ToInt16(1280 * DX.dbl_zoom), height + Convert.ToInt16(720 * DX.dbl_zoom))
                    , new Point(0, 0), 0, new Point(0, 0), Color.FromArgb(DrawInfo.white_a, Color.White)
                    );
            }
            //テキストウィンドウ＆語りべ画像の表示
            if (flg_draw_text_win == true) DrawTextWindow();            

            // In states 225 and 227 a cover at alpha int_alpha_back is laid over everything above,
            // the text window included. The cover is skipped when the alpha is zero.
            if (int_state == 225 || int_state == 227)
            {
                if (int_alpha_back > 0)
                {
                    i = 0;
                    DrawImageTrim(DX.tex_sys[i], int_alpha_back, int_sizex_pic_sys[i], int_sizex_tex_sys[i], INT_SINGLE_COLOR_TEX_X[1], INT_SINGLE_COLOR_TEX_Y[1]
                        , INT_SINGLE_COLOR_TEX_W[1], INT_SINGLE_COLOR_TEX_H[1], 0, 0, 1280, 720
                        , Color.White, DX.dbl_zoom);
                }
            }
            DX.sprite.End();
            DX.device_3d.EndScene();
        }

        /// <summary>
        /// Draws the unlock notice. Until int_loop_wk exceeds 24 only a cleared frame is produced;
        /// after that, the OK box is drawn inside a sprite batch and the notice lines are passed to
        /// ShowMessageBoxText_ADD after the batch ends.
        /// </summary>
        static void DrawAddSpecialMessage()
        {
            DX.device_3d.Clear(ClearFlags.Target | ClearFlags.ZBuffer, Color.Black, 1.0f, 0);
            DX.device_3d.BeginScene();
            if (int_loop_wk > 24)
            {
                DX.sprite.Begin(SpriteFlags.AlphaBlend);
                ShowMessageBoxOK();
                DX.sprite.End();
                // iarr_win_x is the next free slot in text, and text_count sizes the array
                // exactly, so each set flag adds one to the count and one line.
                int text_count = 0;
                string[] text = null;
                int iarr_win_x = 0;
                // Menu unlocks (gallery and dictionary) come first and need flg_tips false; the
                // gallery content unlocks (CG, music, dictionary) are checked only when that
                // branch is not taken. If neither applies, text stays null and only the OK box
                // appears. For example, with special and tips both set, the notice has two lines,
                // the gallery line first.
                if ((flg_special_upd == true || flg_tips_upd == true) && flg_tips == false)
                {
                    if (flg_special_upd == true) text_count++;
                    if (flg_tips_upd == true) text_count++;
                    text = new string[text_count];
                    if (flg_special_upd == true)
                    {
                        text[iarr_win_x] = "主菜单已解锁「鉴赏模式」。                ";
                        iarr_win_x++;
                    }
                    if (flg_tips_upd == true)
                    {
                        // The trailing-space padding of a line changes with which other lines
                        // appear in the same notice.
                        if (flg_special_upd == true) text[iarr_win_x] = "快捷菜单已解锁「词典」。                 ";
                        else text[iarr_win_x] = "快捷菜单已解锁「词典」。             ";
                        iarr_win_x++;
                    }
                    ShowMessageBoxText_ADD(text);
                }
                else if (flg_transit_eve_upd == true || flg_transit_bgm_upd == true || flg_transit_tips_upd == true)
                {
                    if (flg_transit_eve_upd == true) text_count++;
                    if (flg_transit_bgm_upd == true) text_count++;
                    if (flg_transit_tips_upd == true) text_count++;
                    text = new string[text_count];
                    if (flg_transit_eve_upd == true)
                    {
                        // As in the menu branch, the padding of the CG and music lines depends on
                        // whether the dictionary line is also present.
                        if (flg_transit_tips_upd == true) text[iarr_win_x] = "鉴赏模式已解锁 CG。            ";
                        else text[iarr_win_x] = "鉴赏模式已解锁 CG。           ";
                        iarr_win_x++;
                    }
                    if (flg_transit_bgm_upd == true)
                    {
                        if (flg_transit_tips_upd == true) text[iarr_win_x] = "鉴赏模式已解锁 音乐。            ";
                        else text[iarr_win_x] = "鉴赏模式已解锁 音乐。           ";
                        iarr_win_x++;
                    }
                    if (flg_transit_tips_upd == true)
                    {
                        text[iarr_win_x] = "鉴赏模式已解锁 词典。            ";
                        iarr_win_x++;
                    }
                    ShowMessageBoxText_ADD(text);
                }
            }
            DX.device_3d.EndScene();
        }
#endregion
    }
}
