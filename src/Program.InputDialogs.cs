/*
 * Turns the mouse and key flags into game actions. It handles the pause menu, the scroll bar fade
 * and three dialog kinds, and each handler is polled once per frame. Input is edge-triggered: a
 * press counts only while its flg_clickkeep or flg_keyskeep entry is still false, and the handler
 * then sets that entry so one press acts once. Results pass through shared static fields:
 * int_sub_state picks the next screen, str_sel_mes holds the hovered dialog button across frames,
 * and return codes go to the caller.
 */
using System.Windows.Forms;

namespace renvinix {
    public partial class Program {
        /// <summary>
        /// 左クリック：メニュー決定
        /// </summary>
        private static void InputPlayMenu_LeftClick() {
            // Each menu choice sets int_sub_state and plays a confirm sound. Save, load and config
            // store their base code plus 8, so save ends at 3 + 8 = 11, load at 12 and config at
            // 13.
            if (str_sel_play_menu == "save") {
                int_sub_state = 3;
                int_sub_state += 8;
                // SE再生
                PlaySound(1, GetFileElementNum(str_use_se, "SE91"));
            }
            else if (str_sel_play_menu == "load") {
                int_sub_state = 4;
                int_sub_state += 8;
                // SE再生
                PlaySound(1, GetFileElementNum(str_use_se, "SE91"));
            }
            else if (str_sel_play_menu == "config") {
                int_sub_state = 5;
                int_sub_state += 8;
                // SE再生
                PlaySound(1, GetFileElementNum(str_use_se, "SE91"));
            }
            else if (str_sel_play_menu == "display") {
                // The text window flag is toggled only when the current line is shown with a
                // window. The text flag itself is toggled every time, so the two can drift apart
                // on lines without a window.
                if (DrawPagePass[int_draw_line].flg_txtwin) {
                    if (flg_draw_text_win) flg_draw_text_win = false;
                    else flg_draw_text_win = true;
                }
                if (flg_draw_text) flg_draw_text = false;
                else flg_draw_text = true;
                // SE再生
                PlaySound(1, GetFileElementNum(str_use_se, "SE91"));
            }
            else if (str_sel_play_menu == "auto") {
                // Turning auto on also sets int_alpha_auto to full, 255. Either way the text is
                // forced visible again, so auto never runs with the text hidden, and the state
                // goes to 10.
                if (!flg_auto) {
                    flg_auto = true;
                    int_alpha_auto = 255;
                }
                else flg_auto = false;
                if (!flg_draw_text) {
                    if (DrawPagePass[int_draw_line].flg_txtwin) flg_draw_text_win = true;
                    flg_draw_text = true;
                }
                int_sub_state = 10;
                // SE再生
                PlaySound(1, GetFileElementNum(str_use_se, "SE91"));
            }
            else if (str_sel_play_menu == "skip") {
                // Switching skip either way also clears auto, so the two modes are never left on
                // together by this menu.
                if (!flg_skip) flg_skip = true;
                else flg_skip = false;
                int_sub_state = 10;
                // SE再生
                PlaySound(1, GetFileElementNum(str_use_se, "SE91"));
                // 自動送りマーク
                flg_auto = false;
            }
            else if (str_sel_play_menu == "tips") {
                // When flg_tips is false this takes the same path as an unknown choice: state 19
                // with the SE95 sound. Only when it is true does it open state 14 with the normal
                // confirm sound.
                if (!flg_tips) {
                    int_sub_state = 19;
                    // SE再生
                    PlaySound(1, GetFileElementNum(str_use_se, "SE95"));
                }
                else {
                    int_sub_state = 14;
                    // SE再生
                    PlaySound(1, GetFileElementNum(str_use_se, "SE91"));
                }
            }
            else if (str_sel_play_menu == "title") {
                int_sub_state = 8;
                // SE再生
                PlaySound(1, GetFileElementNum(str_use_se, "SE91"));
            }
            else if (str_sel_play_menu == "exit") {
                int_sub_state = 9;
                // SE再生
                PlaySound(1, GetFileElementNum(str_use_se, "SE91"));
            }
            else {
                // Any value of str_sel_mes that matches no branch, including an empty one, lands
                // here with state 19 and the SE95 sound.
                int_sub_state = 19;
                // SE再生
                PlaySound(1, GetFileElementNum(str_use_se, "SE95"));
            }
        }

        /// <summary>
        /// スクロールバーのアルファ値変化
        /// </summary>
        private static void ChangeAlphaScrollBar() {
            // frame
            int wait = 20;
            // The frame fades in with a step of 20. In state 29 the step is negated to 20 × -1 =
            // -20, so the frame fades out instead.
            int min = 0;
            int max = 255;
            wait = 20;
            if (int_sub_state == 29) wait *= -1;
            int_scr_frame_alpha = ChangeAlpha(int_scr_frame_alpha, wait, min, max);

            // up arrow
            wait = 10;
            min = 0;
            max = 255;
            // When the arrow is hovered, its range stays 0–255 and the direction flag is left as
            // the bounce checks below set it. At 255 the flag clears, so the step turns negative;
            // at 0 it sets again. The arrow therefore pulses between the two ends. Any other case
            // forces the flag true, so the arrow rises toward 255 with a floor of INT_TEXT_CLEAR.
            // The step is 10 while the frame fades in or the bar is dragged, and 20 otherwise.
            if (flg_sel_scr_arrow_up) {
                min = 0; max = 255;
            }
            else if (flg_scr_frame_fi || flg_mov_scr_bar) {
                min = INT_TEXT_CLEAR; max = 255; flg_scr_arrow_up_fi = true;
            }
            else {
                min = INT_TEXT_CLEAR; max = 255; wait = 20; flg_scr_arrow_up_fi = true;
            }
            if (!flg_scr_arrow_up_fi) wait *= -1;
            int_scr_arrow_up_alpha = ChangeAlpha(int_scr_arrow_up_alpha, wait, min, max);
            if (int_scr_arrow_up_alpha <= 0) flg_scr_arrow_up_fi = true;
            else if (int_scr_arrow_up_alpha >= 255) flg_scr_arrow_up_fi = false;

            // down arrow
            wait = 10;
            min = 0;
            max = 255;
            // Same pulse-or-rise logic as the up arrow, kept in its own alpha and direction
            // fields.
            if (flg_sel_scr_arrow_down) {
                min = 0; max = 255;
            }
            else if (flg_scr_frame_fi || flg_mov_scr_bar) {
                min = INT_TEXT_CLEAR; max = 255; flg_scr_arrow_down_fi = true;
            }
            else {
                min = INT_TEXT_CLEAR; max = 255; wait = 20; flg_scr_arrow_down_fi = true;
            }
            if (!flg_scr_arrow_down_fi) wait *= -1;
            int_scr_arrow_down_alpha = ChangeAlpha(int_scr_arrow_down_alpha, wait, min, max);
            if (int_scr_arrow_down_alpha <= 0) flg_scr_arrow_down_fi = true;
            else if (int_scr_arrow_down_alpha >= 255) flg_scr_arrow_down_fi = false;

            // bar
            wait = 10;
            min = 0;
            max = 255;
            // A bar still below INT_TEXT_CLEAR only fades up, and is capped at INT_TEXT_CLEAR
            // until it reaches that level. After that the hover, frame-fade, drag and idle cases
            // pick its range. The drag case leaves the floor at 0.
            if (int_scr_bar_alpha < INT_TEXT_CLEAR) {
                min = 0;
                max = INT_TEXT_CLEAR;
                flg_scr_bar_fi = true;
            }
            else {
                if (flg_sel_scr_bar) {
                    min = 0; max = 255;
                }
                else if (flg_scr_frame_fi) {
                    min = INT_TEXT_CLEAR; max = 255; flg_scr_bar_fi = true;
                }
                else if (flg_mov_scr_bar) {
                    max = 255; flg_scr_bar_fi = true;
                }
                else {
                    min = INT_TEXT_CLEAR; max = 255; flg_scr_bar_fi = true; wait = 20;
                }
            }
            // In state 29 the bar is forced to fade down to 0, whatever range was chosen above.
            if (int_sub_state == 29) {
                flg_scr_bar_fi = false;
                min = 0;
            }
            if (!flg_scr_bar_fi) wait *= -1;
            int_scr_bar_alpha = ChangeAlpha(int_scr_bar_alpha, wait, min, max);
            if (int_scr_bar_alpha <= 0) flg_scr_bar_fi = true;
            else if (int_scr_bar_alpha >= 255) flg_scr_bar_fi = false;

            // finalize
            if (int_sub_state == 29 & int_scr_frame_alpha <= 0 & int_scr_bar_alpha <= 0) {
                flg_draw_text = true; int_sub_state = 0;
            }
        }

        /// <summary>
        /// ダイアログの入力を受け付ける 0：なし、1：キャンセル、2：ＯＫ、3：クリック、4：右クリック、5：ホイール回転、6：スペース
        /// </summary>
        /// <returns></returns>
        private static int InputMessageBoxOK() {
            // str_sel_mes is cleared because the OK box has no button hover. The first input that
            // matches in this order wins, so only one code comes back per frame: left click 1, key
            // 13 gives 2, right click 3, key 16 gives 4, wheel 5, key 32 gives 6.
            int r = 0;
            str_sel_mes = "";

            // 左クリック
            if (flg_click[(int)en_MOUSE_STATE.LEFT] && !flg_clickkeep[(int)en_MOUSE_STATE.LEFT]) {
                flg_clickkeep[(int)en_MOUSE_STATE.LEFT] = true;
                r = 1;
            }
            // エンターキー
            else if (flg_keys[(int)en_KEY_STATE.ENTER] && !flg_keyskeep[(int)en_KEY_STATE.ENTER]) {
                flg_keyskeep[(int)en_KEY_STATE.ENTER] = true;
                r = 2;
            }
            // 右クリック
            else if (flg_click[(int)en_MOUSE_STATE.RIGHT] && !flg_clickkeep[(int)en_MOUSE_STATE.RIGHT]) {
                flg_clickkeep[(int)en_MOUSE_STATE.RIGHT] = true;
                r = 3;
            }
            // Shiftキー
            else if (flg_keys[16] && !flg_keyskeep[16]) {
                flg_keyskeep[16] = true;
                r = 4;
            }
            // ホイール回転
            else if (flg_wheel[1]) {
                // The wheel flag is consumed here and counted in int_wheel_cnt[1]. Each wheel
                // event therefore yields one result.
                flg_wheel[1] = false;
                int_wheel_cnt[1]++;
                r = 5;
            }
            // スペースキー
            else if (flg_keys[32] && !flg_keyskeep[32]) {
                // The space branch tests its keep entry like the other keys.
                flg_keyskeep[32] = true;
                r = 6;
            }
            return r;
        }

        /// <summary>
        /// ダイアログの入力を受け付ける
        /// </summary>
        /// <returns>0：なし、1：キャンセル、2：ＹＥＳ</returns>
        private static int InputMessageBoxYESNO() {
            int r = 0;

            // Index 1 of these tables is the yes button and index 2 is the no button. The same
            // indices hold in the cursor tables, which ConvWinSize_I2I converts into window-size
            // coordinates.
            int[] pos_x_sel = INT_MESBOX_YN_INPUT_ON_X;
            int[] pos_y_sel = INT_MESBOX_YN_INPUT_ON_Y;
            int[] pos_w_sel = INT_MESBOX_YN_INPUT_ON_W;
            int[] pos_h_sel = INT_MESBOX_YN_INPUT_ON_H;
            int[] cur_x = new int[INT_MESBOX_YN_INPUT_CUR_X.Length];
            for (int count = 0; count < cur_x.Length; count++) {
                cur_x[count] = ConvWinSize_I2I(INT_MESBOX_YN_INPUT_CUR_X[count]);
            }
            int[] cur_y = new int[INT_MESBOX_YN_INPUT_CUR_Y.Length];
            for (int count = 0; count < cur_y.Length; count++) {
                cur_y[count] = ConvWinSize_I2I(INT_MESBOX_YN_INPUT_CUR_Y[count]);
            }

            // マウス
            if (CheckCursorInsideRange(int_mouse_posx, int_mouse_posy,
                    pos_x_sel[1], pos_y_sel[1],
                    pos_w_sel[1], pos_h_sel[1], DX.dbl_zoom)) {
                // The hover sound plays only when str_sel_mes changes. Because that value lasts
                // from frame to frame, resting on a button sounds once rather than every frame.
                if (str_sel_mes != "yes") PlaySound(1, GetFileElementNum(str_use_se, "SE90"));
                str_sel_mes = "yes";
            }
            else if (CheckCursorInsideRange(int_mouse_posx, int_mouse_posy,
                    pos_x_sel[2], pos_y_sel[2],
                    pos_w_sel[2], pos_h_sel[2], DX.dbl_zoom)) {
                if (str_sel_mes != "no") PlaySound(1, GetFileElementNum(str_use_se, "SE90"));
                str_sel_mes = "no";
            }
            else {
                str_sel_mes = "";
            }
            // int_loop_msgbox counts frames since the box opened. It is held at 0 while the loop
            // states are at their start. On that first frame the cursor is moved onto yes, so yes
            // is the default choice.
            if (int_loop_state == 0 || (int_sub_state >= 3 && int_loop_sub_state == 0)) {
                int_loop_msgbox = 0;
            }
            else {
                int_loop_msgbox++;
            }
            if (int_loop_msgbox == 0) SetAutoMoveMouseCursor(cur_x[1], cur_y[1]);
            // 右クリック
            if (flg_click[(int)en_MOUSE_STATE.RIGHT] && !flg_clickkeep[(int)en_MOUSE_STATE.RIGHT]) {
                flg_clickkeep[(int)en_MOUSE_STATE.RIGHT] = true;
                // SE再生
                PlaySound(1, GetFileElementNum(str_use_se, "SE92"));
                str_sel_mes = "";
                r = 1;
            }
            // Shiftキー
            else if (flg_keys[16] && !flg_keyskeep[16]) {
                flg_keyskeep[16] = true;
                // SE再生
                PlaySound(1, GetFileElementNum(str_use_se, "SE92"));
                str_sel_mes = "";
                r = 1;
            }
            // Escキー
            else if (flg_keys[(int)en_KEY_STATE.ESC] && !flg_keyskeep[(int)en_KEY_STATE.ESC]) {
                flg_keyskeep[(int)en_KEY_STATE.ESC] = true;
                // SE再生
                PlaySound(1, GetFileElementNum(str_use_se, "SE92"));
                str_sel_mes = "";
                r = 1;
            }
            // 左クリック
            else if (flg_click[(int)en_MOUSE_STATE.LEFT] && !flg_clickkeep[(int)en_MOUSE_STATE.LEFT]) {
                // Left click and Enter confirm only when a button is hovered: yes returns 2, no
                // returns 1. With nothing hovered the press is used up and 0 is returned.
                flg_clickkeep[(int)en_MOUSE_STATE.LEFT] = true;
                if (str_sel_mes == "yes") {
                    PlaySound(1, GetFileElementNum(str_use_se, "SE91"));
                    r = 2;
                }
                else if (str_sel_mes == "no") {
                    PlaySound(1, GetFileElementNum(str_use_se, "SE92"));
                    r = 1;
                }
            }
            // Enterキー
            else if (flg_keys[(int)en_KEY_STATE.ENTER] && !flg_keyskeep[(int)en_KEY_STATE.ENTER]) {
                flg_keyskeep[(int)en_KEY_STATE.ENTER] = true;
                if (str_sel_mes == "yes") {
                    PlaySound(1, GetFileElementNum(str_use_se, "SE91"));
                    r = 2;
                }
                else if (str_sel_mes == "no") {
                    PlaySound(1, GetFileElementNum(str_use_se, "SE92"));
                    r = 1;
                }
            }
            //　←ボタン
            else if (flg_keys[(int)en_KEY_STATE.LEFT] && !flg_keyskeep[(int)en_KEY_STATE.LEFT]) {
                // The arrow keys move the real cursor to the other button, so the next frame's
                // hover check changes the selection. With nothing hovered, left jumps to yes and
                // right jumps to no.
                flg_keyskeep[(int)en_KEY_STATE.LEFT] = true;
                if (str_sel_mes == "yes") {
                    Cursor.Position = MainForm.PointToScreen(new System.Drawing.Point(cur_x[2], cur_y[2]));
                }
                else if (str_sel_mes == "no") {
                    Cursor.Position = MainForm.PointToScreen(new System.Drawing.Point(cur_x[1], cur_y[1]));
                }
                else if (str_sel_mes == "") {
                    Cursor.Position = MainForm.PointToScreen(new System.Drawing.Point(cur_x[1], cur_y[1]));
                }
            }
            //　→ボタン
            else if (flg_keys[(int)en_KEY_STATE.RIGHT] && !flg_keyskeep[(int)en_KEY_STATE.RIGHT]) {
                flg_keyskeep[(int)en_KEY_STATE.RIGHT] = true;
                if (str_sel_mes == "yes") {
                    Cursor.Position = MainForm.PointToScreen(new System.Drawing.Point(cur_x[2], cur_y[2]));
                }
                else if (str_sel_mes == "no") {
                    Cursor.Position = MainForm.PointToScreen(new System.Drawing.Point(cur_x[1], cur_y[1]));
                }
                else if (str_sel_mes == "") {
                    Cursor.Position = MainForm.PointToScreen(new System.Drawing.Point(cur_x[2], cur_y[2]));
                }
            }
            return r;
        }

        /// <summary>
        /// メッセージボックスコメント入力を受け付ける
        /// </summary>
        /// <returns></returns>
        private static string InputMessageBoxComment() {
            string r = "";
            // The OK box sits at a fixed offset from the scaled centre. At zoom 1.0, w_base = 640
            // − 175 = 465 and h_base = 360 − 75 = 285, so the box spans x 689–791 and y 385–412.
            // cy (102) serves as its width and cx (27) as its height.
            int w_base = (int)(640d * DX.dbl_zoom) - 175;
            int h_base = (int)(360d * DX.dbl_zoom) - 75;
            int x_sel_2 = w_base + 224;
            int y_sel_2 = h_base + 100;
            int cx = 27;
            int cy = 102;
            // マウス
            if (int_mouse_posx >= x_sel_2 && int_mouse_posx <= x_sel_2 + cy && int_mouse_posy >= y_sel_2 && int_mouse_posy <= y_sel_2 + cx) {
                if (str_sel_mes != "ok") PlaySound(1, GetFileElementNum(str_use_se, "SE90"));
                str_sel_mes = "ok";
            }
            else {
                str_sel_mes = "";
            }
            // 左クリック
            if (flg_click[(int)en_MOUSE_STATE.LEFT] && !flg_clickkeep[(int)en_MOUSE_STATE.LEFT]) {
                flg_clickkeep[(int)en_MOUSE_STATE.LEFT] = true;
                if (str_sel_mes == "ok") {
                    PlaySound(1, GetFileElementNum(str_use_se, "SE91"));
                    // A confirm returns a single space; any other frame returns an empty string.
                    // The caller can therefore tell a confirm from no input by whether the string
                    // is empty.
                    r = " ";
                    if (r == "") r = " ";
                }
            }
            // Enterキー
            else if (flg_keys[(int)en_KEY_STATE.ENTER] && !flg_keyskeep[(int)en_KEY_STATE.ENTER]) {
                flg_keyskeep[(int)en_KEY_STATE.ENTER] = true;
                if (str_sel_mes == "ok") {
                    PlaySound(1, GetFileElementNum(str_use_se, "SE91"));
                    r = " ";
                    if (r == "") r = " ";
                }
                // ダミー
                else {
                    // Enter with nothing hovered confirms nothing and moves the cursor to the box
                    // centre. At zoom 1.0 that is (689 + 51, 385 + 13) = (740, 398), so the next
                    // Enter confirms.
                    Cursor.Position = MainForm.PointToScreen(new System.Drawing.Point(x_sel_2 + (cy / 2), y_sel_2 + (cx / 2)));
                }
            }
            return r;
        }
    }
}
