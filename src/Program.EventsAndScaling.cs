/*
 * Static helpers of the partial Program class that connect Windows Forms input events to polling
 * code through shared fields. The handlers wired by CreateEvent only set or clear flags in
 * flg_keys, flg_click and flg_wheel. Polling code such as InputInitEyecatch reads those flags and
 * sets the matching *keep flags, so one press counts once until the release handler clears them.
 * The scroll helpers keep a 0–100 percent rate, a bar position and a negative content offset in
 * step for the shared list view, the tips data and the tips list, and the page-scroll methods move
 * the selection and mouse cursor along with them. The remaining helpers scale sizes by
 * DX.dbl_zoom, clamp alpha values, translate between old and new resource names, and find indexes
 * in name arrays.
 */
using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.IO;
using Microsoft.DirectX.DirectSound;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX.AudioVideoPlayback;
using System.Reflection;

namespace renvinix {
    public partial class Program {
        /// <summary>
        /// ゲーム初期時のSE・BGMキープ確認（一度キープすると消去されないため）
        /// </summary>
        /// <returns>処理結果（0=OK）</returns>
        private static int LoadKeepSound() {
            // s is never changed, so the method reports 0 (OK) on every call.
            int s = 0;

            // Every per-sound array is sized from the name tables str_use_bgm and str_use_se, so
            // index n in these arrays refers to the same sound as str_use_bgm[n] or str_use_se[n].
            DX.bgm_eff = new string[str_use_bgm.Length];    // 再生エフェクトはメソッド内で初期化
            DX.se_eff = new string[str_use_se.Length];
            DX.bgm_play = new bool[str_use_bgm.Length];
            DX.se_play = new bool[str_use_se.Length];
            // The arrays only reserve one Audio slot per sound name; no player instance is created
            // here, so every entry starts as null.
            DX.bgm = new Audio[str_use_bgm.Length];                        // サウンド再生用インスタンス変数（多重再生できない）
            DX.se = new Audio[str_use_se.Length];
            DX.bgm_eff_keep = new string[str_use_bgm.Length];

            // GetFileElementNum returns 0 when a name is absent, so a table without a BGMdummy or
            // SEdummy entry falls back to index 0.
            int_dummy_bgm_no = GetFileElementNum(str_use_bgm, "BGMdummy");  // キープサウンド削除時に戻す番号
            int_dummy_se_no = GetFileElementNum(str_use_se, "SEdummy");

            // Runs after the arrays are allocated and the dummy indexes are stored, and
            // GetUseSound receives that dummy index as its argument.
            GetUseSound("bgm", int_dummy_bgm_no);        // BGM全体で使用するサウンド
            GetUseSound("se", int_dummy_se_no);          // SE全体で使用するサウンド

            return s;
        }

        /// <summary>
        /// イベントを作成
        /// </summary>
        private static void CreateEvent() {
            // The handlers only record state in flags that polling code reads later. Calling this
            // method a second time would attach each handler again, and each event would then run
            // its handler twice.
            MainForm.KeyDown += new KeyEventHandler(KeyDown);
            MainForm.KeyUp += new KeyEventHandler(KeyUp);
            MainForm.MouseDown += new MouseEventHandler(ClickDown);
            MainForm.MouseUp += new MouseEventHandler(ClickUp);
            MainForm.MouseWheel += new MouseEventHandler(SpinWheel);
            // The DoWork handler is only attached here; nothing in this method starts BGwork.
            BGwork.DoWork += new System.ComponentModel.DoWorkEventHandler(BGwork_DoWork);
        }


        /// <summary>
        /// キーが押された時の処理
        /// </summary>
        private static void KeyDown(object sender, KeyEventArgs e) {
            // flg_keys is indexed directly by the numeric Keys value, so key codes at or beyond
            // its length are ignored and the array size sets the highest key that can be tracked.
            if ((int)e.KeyCode < flg_keys.Length) {
                flg_keys[(int)e.KeyCode] = true;
            }

            // 特定の操作で発生する不要な音を止める
            if (e.KeyCode == Keys.Return | e.KeyCode == Keys.Escape) {
                // SuppressKeyPress keeps the KeyPress event for Enter and Escape from reaching the
                // form, while the held flag set above is still recorded.
                e.SuppressKeyPress = true;
            }
        }


        /// <summary>
        /// キーが離された時の処理
        /// </summary>
        private static void KeyUp(object sender, KeyEventArgs e) {
            // Releasing a key clears both its held flag and its keep flag, which re-arms the key
            // so polling code accepts the next press.
            if ((int)e.KeyCode < flg_keys.Length) {
                flg_keys[(int)e.KeyCode] = false;
                flg_keyskeep[(int)e.KeyCode] = false;
            }
        }


        /// <summary>
        /// クリックが押された時の処理
        /// </summary>
        private static void ClickDown(object sender, MouseEventArgs e) {
            // Only the left, right and middle buttons are mapped, to slots 0, 1 and 2. Other
            // buttons, such as the side buttons, match no case and leave every flag unchanged.
            switch (e.Button) {
                case MouseButtons.Left: flg_click[(int)en_MOUSE_STATE.LEFT] = true; break;             // 左クリック
                case MouseButtons.Right: flg_click[(int)en_MOUSE_STATE.RIGHT] = true; break;            // 右クリック
                case MouseButtons.Middle: flg_click[2] = true; break;           // 中央クリック
            }
        }


        /// <summary>
        /// クリックが離された時の処理
        /// </summary>
        private static void ClickUp(object sender, MouseEventArgs e) {
            switch (e.Button) {
                case MouseButtons.Left:
                    // Clearing flg_clickkeep[(int)en_MOUSE_STATE.LEFT] re-arms the left button for the next press.
                    // Releasing the left button also ends any drag of the three scroll bars.
                    flg_click[(int)en_MOUSE_STATE.LEFT] = false;
                    flg_clickkeep[(int)en_MOUSE_STATE.LEFT] = false;
                    // スクロールキーのドラッグ終了
                    if (flg_drag_scr_bar == true) flg_drag_scr_bar = false;
                    if (flg_drag_data_scr_bar == true) flg_drag_data_scr_bar = false;
                    if (flg_drag_list_scr_bar == true) flg_drag_list_scr_bar = false;
                    break;
                case MouseButtons.Right: flg_click[(int)en_MOUSE_STATE.RIGHT] = false; flg_clickkeep[(int)en_MOUSE_STATE.RIGHT] = false; break;     // 右クリック
                case MouseButtons.Middle: flg_click[2] = false; flg_clickkeep[2] = false; break;    // 中央クリック
            }
        }


        /// <summary>
        /// ホイールを動かした時の処理
        /// </summary>
        private static void SpinWheel(object sender, MouseEventArgs e) {
            // Only one flag per direction is set and the size of Delta is ignored, so several
            // notches before the next poll count as one until polling code clears the flag.
            if (e.Delta > 0) flg_wheel[0] = true;       // ホイールを上に動かした（大きい値の方へ）
            else if (e.Delta < 0) flg_wheel[1] = true;  // ホイールを下に動かした（小さい値の方へ）
        }


        /// <summary>
        /// タイトル初期時の入力
        /// </summary>
        /// <returns>処理結果（0=OK）</returns>
        private static int InputInitEyecatch() {
            // Returns 0 when an accepted input arrives on this poll and 1 otherwise. The else-if
            // chain accepts at most one input per call, checked in this order: left click, wheel
            // down, Space (32), Enter (13), Ctrl (17).
            int s = 1;
            bool get = false;

            // The click counts only on its first poll, because flg_clickkeep[(int)en_MOUSE_STATE.LEFT] is set here and
            // cleared only in ClickUp. It is also blocked while flg_keyskeep[17] marks Ctrl as
            // held.
            if (flg_click[(int)en_MOUSE_STATE.LEFT] & !flg_clickkeep[(int)en_MOUSE_STATE.LEFT] & !flg_keyskeep[17]) {
                flg_clickkeep[(int)en_MOUSE_STATE.LEFT] = true;
                get = true;
            }

            else if (flg_wheel[1] & !flg_keyskeep[17]) {
                // The wheel-down flag is consumed here, and int_wheel_cnt[1] counts each accepted
                // down movement.
                flg_wheel[1] = false;
                int_wheel_cnt[1]++;
                get = true;
            }

            else if (flg_keys[32] & !flg_keyskeep[32]) {
                // Space is edge-triggered like the click: its keep flag blocks repeats until KeyUp
                // clears it. Unlike the click, wheel and Enter, Space is not blocked by a held
                // Ctrl.
                flg_keyskeep[32] = true;
                get = true;
            }

            else if (flg_keys[(int)en_KEY_STATE.ENTER] & !flg_keyskeep[(int)en_KEY_STATE.ENTER] & !flg_keyskeep[17]) {
                flg_keyskeep[(int)en_KEY_STATE.ENTER] = true;
                get = true;
            }

            else if (flg_keys[17]) {
                // Ctrl is not edge-triggered. While flg_keys[17] stays true and no earlier branch
                // fires, this branch succeeds on every poll. It also sets flg_keyskeep[17], which
                // blocks the click, wheel and Enter branches until KeyUp clears it.
                flg_keyskeep[17] = true;
                get = true;
            }

            if (get) s = 0;
            return s;
        }


        /// <summary>
        /// ウィンドウの大きさにあわせる（int→int）
        /// </summary>
        /// <param name="val">値</param>
        private static int ConvWinSize_I2I(int val) {
            // Scales a design-size value by the window zoom. Convert.ToInt32 rounds to the nearest
            // integer and sends ties to the even one, so at zoom 1.25 the value 10 gives 12.5 →
            // 12, while 14 gives 17.5 → 18.
            return Convert.ToInt32(val * DX.dbl_zoom);
        }
        /// <summary>
        /// Same scaling and ties-to-even rounding as ConvWinSize_I2I, but it accepts a double.
        /// </summary>
        private static int ConvWinSize_D2I(double val) {
            return Convert.ToInt32(val * DX.dbl_zoom);
        }

        /// <summary>
        /// ウィンドウの大きさにあわせる（int→double）
        /// </summary>
        /// <param name="val">値</param>
        private static double ConvWinSize_I2D(int val) {
            // No rounding: the result keeps its fraction, so 3 at zoom 1.25 gives 3.75.
            return val * DX.dbl_zoom;
        }

        /// <summary>
        /// ウィンドウの大きさにあわせる（double→double）
        /// </summary>
        /// <param name="val">値</param>
        private static double ConvWinSize_D2D(double val) {
            return val * DX.dbl_zoom;
        }

        /// <summary>
        /// ウィンドウの大きさにあわせる（int→int）
        /// </summary>
        /// <param name="val">値</param>
        private static int ConvWinBig_I2I(int val) {
            // Uses the fixed factor 1.25 instead of DX.dbl_zoom, with ties-to-even rounding, so 2
            // gives 2.5 → 2 and 6 gives 7.5 → 8.
            return Convert.ToInt32(val * 1.25);
        }
        private static int ConvWinBig_D2I(double val) {
            return Convert.ToInt32(val * 1.25);
        }

        /// <summary>
        /// ウィンドウの大きさにあわせる（int→double）
        /// </summary>
        /// <param name="val">値</param>
        private static double ConvWinBig_I2D(int val) {
            // Fixed factor 1.25 with no rounding, so 3 gives 3.75.
            return val * 1.25;
        }

        /// <summary>
        /// ウィンドウの大きさにあわせる（double→double）
        /// </summary>
        /// <param name="val">値</param>
        private static double ConvWinBig_D2D(double val) {
            return val * 1.25;
        }

        /// <summary>
        /// ウィンドウの大きさにあわせる（int→int）
        /// </summary>
        /// <param name="val">値</param>
        private static int ConvWinSmall_I2I(int val) {
            // Uses the fixed factor 0.8, the reciprocal of 1.25, so it undoes ConvWinBig up to
            // rounding: 100 → 125 → 100.
            return Convert.ToInt32(val * 0.8);
        }
        private static int ConvWinSmall_D2I(double val) {
            return Convert.ToInt32(val * 0.8);
        }

        /// <summary>
        /// ウィンドウの大きさにあわせる（int→double）
        /// </summary>
        /// <param name="val">値</param>
        private static double ConvWinSmall_I2D(int val) {
            // Fixed factor 0.8 with no rounding, so 3 gives 2.4.
            return val * 0.8;
        }

        /// <summary>
        /// ウィンドウの大きさにあわせる（double→double）
        /// </summary>
        /// <param name="val">値</param>
        private static double ConvWinSmall_D2D(double val) {
            return val * 0.8;
        }

        /// <summary>
        /// マウスのポインタを移動する
        /// </summary>
        /// <param name="x">X方向の位置</param>
        /// <param name="y">Y方向の位置</param>
        private static void MoveMouseCursor(int x, int y) {
            // PointToScreen turns a point in MainForm's client area into the screen coordinates
            // that Cursor.Position expects. x and y must therefore already be in window pixels.
            Cursor.Position = MainForm.PointToScreen(new Point(x, y));
        }

        /// <summary>
        /// マウスのポインタを移動する（ズームを使用）
        /// </summary>
        /// <param name="x">X方向の位置</param>
        /// <param name="y">Y方向の位置</param>
        /// <param name="zoom">縮尺</param>
        private static void MoveMouseCursor(int x, int y, double zoom) {
            // Converts design coordinates to window pixels by truncating toward zero after the
            // zoom, not by rounding: 101 at zoom 1.25 gives 126.25 → 126.
            int mov_x = (int)(x * zoom);
            int mov_y = (int)(y * zoom);
            MoveMouseCursor(mov_x, mov_y);
        }

        /// <summary>
        /// マウスカーソルを自動で移動設定
        /// </summary>
        /// <param name="pos_ed_x">X方向の位置（終了位置）</param>
        /// <param name="pos_ed_y">Y方向の位置（終了位置）</param>
        private static void SetAutoMoveMouseCursor(int pos_ed_x, int pos_ed_y) {
            // Nothing moves the cursor here. The method only stores the start, the target and the
            // per-frame step in the shared int_mouse_auto_* fields and raises flg_auto_set_cursor.
            flg_auto_set_cursor = true;                             // マウスカーソル自動移動設定
            int_mouse_auto_posx_now = int_mouse_posx;               // 自動移動用現在位置
            int_mouse_auto_posy_now = int_mouse_posy;
            int_mouse_auto_posx_ed = pos_ed_x;                      // 自動移動用終了位置
            int_mouse_auto_posy_ed = pos_ed_y;
            // 自動移動用1フレーム当たりの移動回数
            int sa = int_mouse_auto_posx_ed - int_mouse_auto_posx_now;
            // Integer division truncates toward zero, and int_mouse_auto_move_frame must be
            // nonzero. A distance shorter than the frame count would give a step of 0, so the next
            // line uses the whole distance as one step instead. With 10 frames: dx 35 → step 3; dx
            // 7 → step 7; dx -7 → step -7.
            int_mouse_auto_posx_move = sa / int_mouse_auto_move_frame;
            if (sa != 0 & int_mouse_auto_posx_move == 0) int_mouse_auto_posx_move = sa;
            sa = int_mouse_auto_posy_ed - int_mouse_auto_posy_now;
            int_mouse_auto_posy_move = sa / int_mouse_auto_move_frame;
            if (sa != 0 & int_mouse_auto_posy_move == 0) int_mouse_auto_posy_move = sa;
            // 自動移動用次の移動位置
            int_mouse_auto_posx_next = int_mouse_auto_posx_now + int_mouse_auto_posx_move;
            int_mouse_auto_posy_next = int_mouse_auto_posy_now + int_mouse_auto_posy_move;
        }

        // スクロールバーの場所でスクロールする
        // ※スクロールバーを一定間隔でずらす（Webブラウザの下部ジャンプメニュー一緒）
        private static void ScrollRate(int change, int max_y) {
            // change is added to the percent rate, which is clamped to 0..100; the bar top and
            // content offset are then both derived from that rate. Example with bar range 100..300
            // and max_y 800: a rate of 25 puts the bar at 100 + 200 × 0.25 = 150 and the offset at
            // -(800 × 0.25) = -200.
            int pos = int_scr_draw_pos_rate;

            pos += change;
            if (pos > 100) pos = 100;
            else if (pos < 0) pos = 0;
            int_scr_draw_pos_rate = pos;

            int bar_length = INT_SCR_BAR_Y_MAX - INT_SCR_BAR_Y_MIN;       // スクロールバーの移動可能範囲
            int_scr_draw_bar_move_y = INT_SCR_BAR_Y_MIN;
            int_scr_draw_bar_move_y += (int)(bar_length * (int_scr_draw_pos_rate / 100.0));
            int_scr_draw_st_move_y = (int)(max_y * (int_scr_draw_pos_rate / 100.0));
            // The content offset is stored as a negative value: 0 at the top and -max_y at 100
            // percent.
            int_scr_draw_st_move_y *= -1;
        }

        // スクロールバーの場所でスクロールする
        // （説明書データ・一定間隔）
        private static void ScrollRate_TipsData(int change, int max_y) {
            // Same rate → bar → offset mapping as ScrollRate, applied to the tips data fields
            // int_data_scr_*.
            int pos = int_data_scr_draw_pos_rate;

            pos += change;
            if (pos > 100) pos = 100;
            else if (pos < 0) pos = 0;
            int_data_scr_draw_pos_rate = pos;

            int bar_length = INT_DATA_SCR_BAR_Y_MAX - INT_DATA_SCR_BAR_Y_MIN;     // スクロールバーの移動可能範囲
            int_data_scr_draw_bar_move_y = INT_DATA_SCR_BAR_Y_MIN;
            int_data_scr_draw_bar_move_y += (int)(bar_length * (int_data_scr_draw_pos_rate / 100.0));
            int_data_scr_draw_st_move_y = (int)(max_y * (int_data_scr_draw_pos_rate / 100.0));
            int_data_scr_draw_st_move_y *= -1;
        }

                // スクロールバーの場所でスクロールする
        // （説明書リスト・一定間隔）
        private static void ScrollRate_TipsList(int change, int max_y) {
            // Same rate → bar → offset mapping as ScrollRate, applied to the tips list fields
            // int_list_scr_*.
            int pos = int_list_scr_draw_pos_rate;

            pos += change;
            if (pos > 100) pos = 100;
            else if (pos < 0) pos = 0;
            int_list_scr_draw_pos_rate = pos;

            int bar_length = INT_LIST_SCR_BAR_Y_MAX - INT_LIST_SCR_BAR_Y_MIN;     // スクロールバーの移動可能範囲
            int_list_scr_draw_bar_move_y = INT_LIST_SCR_BAR_Y_MIN;
            int_list_scr_draw_bar_move_y += (int)(bar_length * (int_list_scr_draw_pos_rate / 100.0));
            int_list_scr_draw_st_move_y = (int)(max_y * (int_list_scr_draw_pos_rate / 100.0));
            int_list_scr_draw_st_move_y *= -1;
        }

        /// <summary>
        /// その場所にあわせてスクロールの値を加算する
        /// </summary>
        private static int AddScrTipsDataSpace() {
            int space = 0;
            // Only window size 2 gets the extra 7; every other value of int_win_size gets 0.
            if (int_win_size == 2) space = 7;               // それぞれの表示位置に合わせて加算する
            return space;
        }

        /// <summary>
        /// 指定値の間まで加算移動
        /// </summary>
        /// <param name="now">位置</param>
        /// <param name="mov">移動先の位置</param>
        private static int MoveScrollRate(int pos_now, int pos_mov) {
            // Eases toward the target by a tenth of the remaining gap per call, at least 1, and
            // never overshoots. From 0 toward 100 the values go 10, 19, 27. From 95 toward 100 the
            // gap 5 / 10 is 0, so the step becomes 1. Equal inputs are returned unchanged.
            int max = 0;
            int pos = pos_now;

            if (pos_now < pos_mov) {     // 下に移動
                // 移動先まで移動する速さ
                int sa = (int)((pos_mov - pos_now) / 10);
                if (sa == 0) sa = 1;

                pos = pos_now + sa;

                if (pos > pos_mov) pos = pos_mov;
            }
            else if (pos_now > pos_mov) {    // 上に移動
                // 移動先まで移動する速さ
                int sa = (int)((pos_now - pos_mov) / 10);
                if (sa == 0) sa = 1;

                pos = pos_now - sa;

                if (pos < pos_mov) pos = pos_mov;
            }

            max = pos;
            return max;
        }

        private static void ScrollPos_BAR(int max_y) {
            // The mouse Y is treated as the centre of the bar texture and clamped so that the bar
            // top stays between INT_SCR_BAR_Y_MIN and INT_SCR_BAR_Y_MAX. The rate and the content
            // offset are then derived from that bar top.
            int pos_y = int_mouse_posy;
            // 大きさ別にポイントを変更する
            if (int_win_size == 2) pos_y = (int)(int_mouse_posy * 1.25);
            if (pos_y <= (INT_SCR_BAR_Y_MIN + INT_SCR_BAR3_TEX_H / 2)) pos_y = INT_SCR_BAR_Y_MIN + INT_SCR_BAR3_TEX_H / 2;
            else if (pos_y >= (INT_SCR_BAR_Y_MAX + INT_SCR_BAR3_TEX_H / 2)) pos_y = INT_SCR_BAR_Y_MAX + INT_SCR_BAR3_TEX_H / 2;
            // Subtracting half the texture height turns the clamped centre into the bar top, so
            // the bar is held at its middle.
            int_scr_draw_bar_move_y = pos_y - INT_SCR_BAR3_TEX_H / 2;
            // スクロール位置をバーにあわせる
            int bar_length = INT_SCR_BAR_Y_MAX - INT_SCR_BAR_Y_MIN;       // スクロールバーの移動可能範囲
            int sa = int_scr_draw_pos_rate;
            // The rate is the bar top's share of the bar range, truncated: with MIN 100, MAX 300
            // and the bar top at 250, (150 / 200) × 100 = 75.
            sa = (int)((((double)(int_scr_draw_bar_move_y) - INT_SCR_BAR_Y_MIN) / bar_length) * 100.0);
            int_scr_draw_pos_rate = sa;
            int_scr_draw_st_move_y = (int)(max_y * (int_scr_draw_pos_rate / 100.0));
            int_scr_draw_st_move_y *= -1;
        }

        /// <summary>
        /// Same bar and rate update as ScrollPos_BAR, but int_scr_draw_st_move_y is left as it is,
        /// so the content offset is not recomputed.
        /// </summary>
        private static void ScrollPos_BAR_AlreadyRead() {
            int pos_y = int_mouse_posy;
            // 大きさ別にポイントを変更する
            if (int_win_size == 2) pos_y = (int)(int_mouse_posy * 1.25);
            if (pos_y <= (INT_SCR_BAR_Y_MIN + INT_SCR_BAR3_TEX_H / 2)) pos_y = INT_SCR_BAR_Y_MIN + INT_SCR_BAR3_TEX_H / 2;
            else if (pos_y >= (INT_SCR_BAR_Y_MAX + INT_SCR_BAR3_TEX_H / 2)) pos_y = INT_SCR_BAR_Y_MAX + INT_SCR_BAR3_TEX_H / 2;
            int_scr_draw_bar_move_y = pos_y - INT_SCR_BAR3_TEX_H / 2;
            // スクロール位置をバーにあわせる
            int bar_length = INT_SCR_BAR_Y_MAX - INT_SCR_BAR_Y_MIN;       // スクロールバーの移動可能範囲
            int sa = int_scr_draw_pos_rate;
            sa = (int)((((double)(int_scr_draw_bar_move_y) - INT_SCR_BAR_Y_MIN) / bar_length) * 100.0);
            int_scr_draw_pos_rate = sa;
        }

        private static void ScrollPos_BAR_TipsData(int max_y) {
            // The tips data range is reduced by 130 design pixels scaled by the zoom, and a
            // negative result is replaced by -1 before the offset is derived.
            max_y -= ConvWinSize_I2I(130);
            if (max_y < 0) max_y = -1;
            int pos_y = int_mouse_posy;
            // 大きさ別にポイントを変更する
            if (int_win_size == 2) pos_y = (int)(int_mouse_posy * 1.25);
            if (pos_y <= (INT_DATA_SCR_BAR_Y_MIN + INT_SCR_BAR3_TEX_H / 2)) pos_y = INT_DATA_SCR_BAR_Y_MIN + INT_SCR_BAR3_TEX_H / 2;
            else if (pos_y >= (INT_DATA_SCR_BAR_Y_MAX + INT_SCR_BAR3_TEX_H / 2)) pos_y = INT_DATA_SCR_BAR_Y_MAX + INT_SCR_BAR3_TEX_H / 2;
            int_data_scr_draw_bar_move_y = pos_y - INT_SCR_BAR3_TEX_H / 2;
            // スクロール位置をバーにあわせる
            int bar_length = INT_DATA_SCR_BAR_Y_MAX - INT_DATA_SCR_BAR_Y_MIN;     // スクロールバーの移動可能範囲
            int sa = int_data_scr_draw_pos_rate;
            sa = (int)((((double)(int_data_scr_draw_bar_move_y) - INT_DATA_SCR_BAR_Y_MIN) / bar_length) * 100.0);
            int_data_scr_draw_pos_rate = sa;
            int_data_scr_draw_st_move_y = (int)(max_y * (int_data_scr_draw_pos_rate / 100.0));
            int_data_scr_draw_st_move_y *= -1;
        }

        /// <summary>
        /// Same bar-drag mapping as ScrollPos_BAR, applied to the tips list bar limits and the
        /// int_list_scr_* fields.
        /// </summary>
        private static void ScrollPos_BAR_TipsList(int max_y) {
            int pos_y = int_mouse_posy;
            // 大きさ別にポイントを変更する
            if (int_win_size == 2) pos_y = (int)(int_mouse_posy * 1.25);
            if (pos_y <= (INT_LIST_SCR_BAR_Y_MIN + INT_SCR_BAR3_TEX_H / 2)) pos_y = INT_LIST_SCR_BAR_Y_MIN + INT_SCR_BAR3_TEX_H / 2;
            else if (pos_y >= (INT_LIST_SCR_BAR_Y_MAX + INT_SCR_BAR3_TEX_H / 2)) pos_y = INT_LIST_SCR_BAR_Y_MAX + INT_SCR_BAR3_TEX_H / 2;
            int_list_scr_draw_bar_move_y = pos_y - INT_SCR_BAR3_TEX_H / 2;
            // スクロール位置をバーにあわせる
            int bar_length = INT_LIST_SCR_BAR_Y_MAX - INT_LIST_SCR_BAR_Y_MIN;     // スクロールバーの移動可能範囲
            int sa = int_list_scr_draw_pos_rate;
            sa = (int)((((double)(int_list_scr_draw_bar_move_y) - INT_LIST_SCR_BAR_Y_MIN) / bar_length) * 100.0);
            int_list_scr_draw_pos_rate = sa;
            int_list_scr_draw_st_move_y = (int)(max_y * (int_list_scr_draw_pos_rate / 100.0));
            int_list_scr_draw_st_move_y *= -1;
        }

        /// <summary>
        /// The reverse of ScrollRate: it takes a content offset and derives the rate and bar
        /// position from it. The offset is stored as given, without clamping, and Abs turns the
        /// negative ratio into a positive percent. With max_y 800 and pos_y -200 the rate is 25.
        /// max_y must be nonzero.
        /// </summary>
        private static void ScrollPos_DRAW(int max_y, int pos_y) {
            int_scr_draw_st_move_y = pos_y;
            // スクロール位置をバーにあわせる
            int_scr_draw_pos_rate = (int)(((double)int_scr_draw_st_move_y / max_y) * 100.0);
            int_scr_draw_pos_rate = System.Math.Abs(int_scr_draw_pos_rate);
            int bar_length = INT_SCR_BAR_Y_MAX - INT_SCR_BAR_Y_MIN;       // スクロールバーの移動可能範囲
            int_scr_draw_bar_move_y = INT_SCR_BAR_Y_MIN;
            int_scr_draw_bar_move_y += (int)(bar_length * (int_scr_draw_pos_rate / 100.0));
        }

        private static void ScrollPos_DRAW_TipsData(int max_y, int pos_y) {
            // Derives the rate from the offset as ScrollPos_DRAW does, against a range reduced by
            // 130; a negative range is replaced by -1.
            max_y -= 130;
            if (max_y < 0) max_y = -1;
            int_data_scr_draw_st_move_y = pos_y;
            // スクロール位置をバーにあわせる
            int_data_scr_draw_pos_rate = (int)(((double)int_data_scr_draw_st_move_y / max_y) * 100.0);
            int_data_scr_draw_pos_rate = System.Math.Abs(int_data_scr_draw_pos_rate);
            int bar_length = INT_DATA_SCR_BAR_Y_MAX - INT_DATA_SCR_BAR_Y_MIN;     // スクロールバーの移動可能範囲
            int_data_scr_draw_bar_move_y = INT_DATA_SCR_BAR_Y_MIN;
            int_data_scr_draw_bar_move_y += (int)(bar_length * (int_data_scr_draw_pos_rate / 100.0));
        }

        /// <summary>
        /// Same offset → rate → bar mapping as ScrollPos_DRAW, applied to the tips list fields.
        /// </summary>
        private static void ScrollPos_DRAW_TipsList(int max_y, int pos_y) {
            int_list_scr_draw_st_move_y = pos_y;
            // スクロール位置をバーにあわせる
            int_list_scr_draw_pos_rate = (int)(((double)int_list_scr_draw_st_move_y / max_y) * 100.0);
            int_list_scr_draw_pos_rate = System.Math.Abs(int_list_scr_draw_pos_rate);
            int bar_length = INT_LIST_SCR_BAR_Y_MAX - INT_LIST_SCR_BAR_Y_MIN;     // スクロールバーの移動可能範囲
            int_list_scr_draw_bar_move_y = INT_LIST_SCR_BAR_Y_MIN;
            int_list_scr_draw_bar_move_y += (int)(bar_length * (int_list_scr_draw_pos_rate / 100.0));
        }

        /// <summary>
        /// 指定値の間まで加算移動
        /// </summary>
        /// <param name="now">位置</param>
        /// <param name="mov">移動先の位置</param>
        private static int MoveScrollPos(int pos_now, int pos_mov) {
            // Same easing as MoveScrollRate: a tenth of the gap per call, at least 1, and clamped
            // at the target. From 0 toward -50 the values go -5, then -9.
            int max = 0;
            int pos = pos_now;

            if (pos_now < pos_mov) { // 下に移動
                // 移動先まで移動する速さ
                int sa = (int)((pos_mov - pos_now) / 10);
                if (sa == 0) sa = 1;

                pos = pos_now + sa;

                if (pos > pos_mov) pos = pos_mov;
            }
            else if (pos_now > pos_mov) { // 上に移動
                // 移動先まで移動する速さ
                int sa = (int)((pos_now - pos_mov) / 10);
                if (sa == 0) sa = 1;

                pos = pos_now - sa;

                if (pos < pos_mov) pos = pos_mov;
            }
            max = pos;
            return max;
        }

        // 1ページ分スクロールする（区切り付き）
        private static void ScrollOnePage_BGI(bool up) {
            // 移動距離
            int dis_y = INT_SP_BGI_FRAME_INPUT_CUR_Y[8] - INT_SP_BGI_FRAME_INPUT_CUR_Y[0];
            // ページ移動範囲内の時
            if (up) {
                // The page height is the Y distance between layout cell 0 and cell 8, which is two
                // rows of four. Scrolling up adds it to the negative offset but stops at 0: at
                // offset -100 with a page of 300, the step becomes 100.
                if ((int_scr_draw_st_move_y + dis_y) > 0) dis_y = int_scr_draw_st_move_y * -1;
            }
            else {
                // Scrolling down subtracts the page height but stops at -INT_SCR_BGI_ST_Y_MAX:
                // with max 1000, offset -900 and a page of 300, the step becomes -(1000 - 900) =
                // -100.
                dis_y *= -1;
                if ((int_scr_draw_st_move_y + dis_y) < (INT_SCR_BGI_ST_Y_MAX * -1)) {
                    dis_y = INT_SCR_BGI_ST_Y_MAX - System.Math.Abs(int_scr_draw_st_move_y);
                    dis_y *= -1;
                }
            }
            // 目盛り付バーの移動
            ScrollPos_DRAW(INT_SCR_BGI_ST_Y_MAX, int_scr_draw_st_move_y + dis_y);
            // 選択アイテムの位置
            if (int_sel_sp_eve_pic >= 0) {
                // 選択アイテムの最大移動位置を取得する
                int pos_now = int_sel_sp_eve_row * 4 + int_sel_sp_eve_col;
                // 選択アイテムの移動位置を取得する
                int pos_mov = pos_now;
                // pos_now is row × 4 + col, and the selection jumps 8 cells, two rows, to match
                // the page. Going up, row 0 stays where it is and row 1 moves only one row.
                if (up) pos_mov -= 8;
                else pos_mov += 8;
                // ページ移動範囲内の時
                if (up) {
                    // 1行目だった場合、最大位置に
                    if (int_sel_sp_eve_row == 0) pos_mov = pos_now;
                    else if (int_sel_sp_eve_row == 1) pos_mov = pos_now - 4;
                }
                else {
                    // Near the bottom the jump is shortened. For columns 0–1 the last row checked
                    // is 12, and for columns 2–3 it is 11. A selection one row above the last
                    // moves one row, and a selection in the last row stays.
                    if (int_sel_sp_eve_row >= 11 && int_sel_sp_eve_col <= 1) {
                        if (int_sel_sp_eve_row == 11) pos_mov = pos_now + 4;
                        else if (int_sel_sp_eve_row == 12) pos_mov = pos_now;
                    }
                    else if (int_sel_sp_eve_row >= 10 && int_sel_sp_eve_col >= 2) {
                        if (int_sel_sp_eve_row == 10) pos_mov = pos_now + 4;
                        else if (int_sel_sp_eve_row == 11) pos_mov = pos_now;
                    }
                }
                int pos = pos_mov;
                // 選択アイテムの取得
                if (int_sel_sp_eve_pic != pos) {
                    // The target cell is taken only if at least one entry of flg_sp_use_bgi[pos]
                    // is true. In that case SE90 plays and the row and column are recomputed from
                    // pos (pos / 4 and pos % 4). Otherwise int_sel_sp_eve_pic stays on the old
                    // cell.
                    flg_sp_bgi_sel_fi[int_sel_sp_eve_pic] = false;
                    for (int i = 0; i < flg_sp_use_bgi[pos].Length; i++) {
                        if (flg_sp_use_bgi[pos][i]) {
                            PlaySound(1, GetFileElementNum(str_use_se, "SE90"));
                            flg_sp_bgi_sel_fi[pos] = true;
                            int_sel_sp_eve_pic = pos;
                            int_sel_sp_eve_row = pos / 4;
                            int_sel_sp_eve_col = pos % 4;
                            break;
                        }
                    }
                }
                // 座標位置の変更
                int x = INT_SP_BGI_FRAME_INPUT_CUR_X[pos];
                // The cursor is placed on the target cell, shifted by the new scroll offset,
                // clamped to the visible row band, and then scaled by the zoom.
                int y = INT_SP_BGI_FRAME_INPUT_CUR_Y[pos] + int_scr_draw_st_move_y;
                if (y <= INT_SCR_BGI_ROW_MIN_Y) y = INT_SCR_BGI_ROW_MIN_Y;
                else if (y >= INT_SCR_BGI_ROW_MAX_Y) y = INT_SCR_BGI_ROW_MAX_Y;
                MoveMouseCursor(x, y, DX.dbl_zoom);
            }
        }

        // 1ページ分スクロールする（BGMメニュー）
        private static void ScrollOnePage_BGM(bool up) {
            // 移動距離
            int dis_y = INT_SP_BGM_NAME_INPUT_CUR_Y[8] - INT_SP_BGM_NAME_INPUT_CUR_Y[0];
            // ページ移動範囲内の時
            if (up) {
                // Same page limits as ScrollOnePage_BGI, but on the BGM list, which has one entry
                // per row, so the page spans 8 rows.
                if ((int_scr_draw_st_move_y + dis_y) > 0) dis_y = int_scr_draw_st_move_y * -1;
            }
            else {
                dis_y *= -1;
                if ((int_scr_draw_st_move_y + dis_y) < (INT_SCR_BGM_ST_Y_MAX * -1)) {
                    dis_y = INT_SCR_BGM_ST_Y_MAX - System.Math.Abs(int_scr_draw_st_move_y);
                    dis_y *= -1;
                }
            }
            // 目盛り付バーの移動
            ScrollPos_DRAW(INT_SCR_BGM_ST_Y_MAX, int_scr_draw_st_move_y + dis_y);
            // 選択アイテムの位置
            if (int_sel_sp_bgm >= 0) {
                // 選択アイテムの最大移動位置を取得する
                int pos_now = int_sel_sp_bgm_row;
                // 選択アイテムの移動位置を取得する
                int pos_mov = pos_now;
                // The selection moves 8 rows and is clamped to 0..flg_sp_use_bgm.Length - 1, so
                // pos always indexes an existing entry.
                if (up) pos_mov -= 8;
                else pos_mov += 8;
                if (pos_mov < 0) pos_mov = 0;
                else if (pos_mov > flg_sp_use_bgm.Length - 1) pos_mov = flg_sp_use_bgm.Length - 1;
                // 選択アイテムの取得
                int pos = pos_mov;
                flg_sp_bgm_sel_fi[int_sel_sp_bgm] = false;
                // The new entry is taken only if it differs from the current one and
                // flg_sp_use_bgm marks it usable; otherwise int_sel_sp_bgm and its row keep their
                // values. SE90 plays only when the selection actually changes.
                if (int_sel_sp_bgm != pos && flg_sp_use_bgm[pos]) {
                    PlaySound(1, GetFileElementNum(str_use_se, "SE90"));
                    flg_sp_bgm_sel_fi[pos] = true;
                    int_sel_sp_bgm = pos;
                    int_sel_sp_bgm_row = pos;
                }
                // 座標位置の変更
                int x = INT_SP_BGM_NAME_INPUT_CUR_X;
                // The cursor keeps the fixed list X and moves to the target row, shifted by the
                // scroll offset and clamped to the visible band.
                int y = INT_SP_BGM_NAME_INPUT_CUR_Y[pos] + int_scr_draw_st_move_y;
                if (y <= INT_SCR_BGM_ROW_MIN_Y) y = INT_SCR_BGM_ROW_MIN_Y;
                else if (y >= INT_SCR_BGM_ROW_MAX_Y) y = INT_SCR_BGM_ROW_MAX_Y;
                MoveMouseCursor(x, y, DX.dbl_zoom);
            }
        }

        // 1ページ分スクロールする（説明書リスト）
        private static void ScrollOnePage_TipsList(bool up) {
            // Tips pages are 4 rows long: cnt sets both the scroll distance and the selection
            // step.
            int cnt = 4;                                // 1移動ごとにいくつ動かすか
            // 移動距離
            int dis_y = INT_SP_TIPS_NAME_INPUT_CUR_Y[cnt] - INT_SP_TIPS_NAME_INPUT_CUR_Y[0];
            // ページ移動範囲内の時
            if (up) {
                // Uses the list offset int_list_scr_draw_st_move_y, and the bar update goes
                // through ScrollPos_DRAW_TipsList rather than ScrollPos_DRAW.
                if ((int_list_scr_draw_st_move_y + dis_y) > 0) dis_y = int_list_scr_draw_st_move_y * -1;
            }
            else {
                dis_y *= -1;
                if ((int_list_scr_draw_st_move_y + dis_y) < (INT_SCR_TIPS_ST_Y_MAX * -1)) {
                    dis_y = INT_SCR_TIPS_ST_Y_MAX - System.Math.Abs(int_list_scr_draw_st_move_y);
                    dis_y *= -1;
                }
            }
            // 目盛り付バーの移動
            ScrollPos_DRAW_TipsList(INT_SCR_TIPS_ST_Y_MAX, int_list_scr_draw_st_move_y + dis_y);
            // 選択アイテムの位置
            if (int_sel_sp_tips >= 0) {
                // 選択アイテムの最大移動位置を取得する
                int pos_now = int_sel_sp_tips_row;
                // 選択アイテムの移動位置を取得する
                int pos_mov = pos_now;
                if (up) pos_mov -= cnt;
                else pos_mov += cnt;
                if (pos_mov < 0) pos_mov = 0;
                else if (pos_mov > flg_transit_tips.Length - 1) pos_mov = flg_transit_tips.Length - 1;
                // 選択アイテムの取得
                int pos = pos_mov;
                flg_sp_tips_sel_fi[int_sel_sp_tips] = false;
                // The entry is taken only if it differs from the current one and flg_transit_tips
                // marks it. SE90 plays only when the selection changes.
                if (int_sel_sp_tips != pos && flg_transit_tips[pos]) {
                    PlaySound(1, GetFileElementNum(str_use_se, "SE90"));
                    flg_sp_tips_sel_fi[pos] = true;
                    int_sel_sp_tips = pos;
                    int_sel_sp_tips_row = pos;
                }
                // 座標位置の変更
                int x = INT_SP_TIPS_NAME_INPUT_CUR_X;
                // The cursor moves to the target row of the tips list, shifted by the list offset
                // and clamped to the visible tips band.
                int y = INT_SP_TIPS_NAME_INPUT_CUR_Y[pos] + int_list_scr_draw_st_move_y;
                if (y <= INT_SCR_TIPS_ROW_MIN_Y) y = INT_SCR_TIPS_ROW_MIN_Y;
                else if (y >= INT_SCR_TIPS_ROW_MAX_Y) y = INT_SCR_TIPS_ROW_MAX_Y;
                MoveMouseCursor(x, y, DX.dbl_zoom);
            }
        }

        /// <summary>
        /// メニューの配列要素番号をString→intに変換(ﾌﾟﾚｲ画面)
        /// </summary>
        /// <param name="menu">メニュー名文字列</param>
        private static int ConvStoI_PM(string menu) {
            // Linear search over the first INT_PLAY_MENU_CNT names. It returns the first matching
            // index, or -1 when the name is not found.
            int result = 0;                // 正常終了
            int pos = -1;
            for (int i = 0; i < INT_PLAY_MENU_CNT; i++) {
                if (STR_PLAY_MENU[i] == menu) {
                    pos = i;
                    break;
                }
            }
            result = pos;
            return result;
        }

        /// <summary>
        /// メニューの配列要素番号をString→intに変換(ﾀｲﾄﾙ画面)
        /// </summary>
        /// <param name="menu">メニュー名文字列</param>
        private static int ConvStoI_TM(string menu) {
            // Linear search over the first INT_TITLE_MENU_CNT names. It returns the first matching
            // index, or -1 when the name is not found.
            int result = 0;                // 正常終了
            int pos = -1;
            for (int i = 0; i < INT_TITLE_MENU_CNT; i++) {
                if (STR_TITLE_MENU[i] == menu) {
                    pos = i;
                    break;
                }
            }
            result = pos;
            return result;
        }

        /// <summary>
        /// メニューの配列要素番号をInt→stringに変換(ﾌﾟﾚｲ画面)
        /// </summary>
        /// <param name="menu">メニュー番号</param>
        private static string ConvItoS_PM(int menu) {
            // Returns STR_PLAY_MENU[menu] when 0 <= menu < INT_PLAY_MENU_CNT, and an empty string
            // for any other number, so an out-of-range number never indexes the array.
            string result = "";             // 正常終了
            string dat = "";
            for (int i = 0; i < INT_PLAY_MENU_CNT; i++) {
                if (i == menu) {
                    dat = STR_PLAY_MENU[i];
                    break;
                }
            }
            result = dat;
            return result;
        }

        /// <summary>
        /// メニューの配列要素番号をInt→stringに変換(ﾀｲﾄﾙ画面)
        /// </summary>
        /// <param name="menu">メニュー番号</param>
        private static string ConvItoS_TM(int menu) {
            // Returns STR_TITLE_MENU[menu] when 0 <= menu < INT_TITLE_MENU_CNT, and an empty
            // string for any other number.
            string result = "";             // 正常終了
            string dat = "";
            for (int i = 0; i < INT_TITLE_MENU_CNT; i++) {
                if (i == menu) {
                    dat = STR_TITLE_MENU[i];
                    break;
                }
            }
            result = dat;
            return result;
        }

        /// <summary>
        /// ウィンドウの大きさにあわせる
        /// </summary>
        /// <param name="size">表示文字ﾌｫﾝﾄｻｲｽﾞ</param>
        private static int ConvWinSizeFont(int size) {
            // Scales the font size by the zoom, rounds half away from zero, and adds 1 to odd
            // results so the size is even. Results of 16 or 22 are moved 2 further: up if rounding
            // went down or stayed, down if it went up. Example: 13 at zoom 1.25 → 16.25 → 16, and
            // since 16 ≤ 16.25 the result is 18.
            int result = 0;                           // 正常終了
            // ウィンドウの拡大比
            double reg = size * DX.dbl_zoom;
            // 四捨五入し、数値を丸める
            int cnt = (int)Math.Round(reg, MidpointRounding.AwayFromZero);
            // 数値を偶数にする
            int dif = 0;                // フォント＋差値用変数
            // In C#, cnt % 2 is -1 for negative odd values, so only positive odd sizes receive the
            // +1.
            if (cnt % 2 == 1) dif = 1;
            // 16と22だけ少し違う
            if ((cnt + dif) == 16 || (cnt + dif) == 22) {
                if (cnt <= reg) cnt += 2;
                else cnt -= 2;
            }
            result = cnt + dif;
            return result;
        }

        /// <summary>
        /// 文章のバイト数（GBK）を取得する
        /// </summary>
        /// <param name="in_txt">文章</param>
        private static int GetByteText(string in_txt) {
            // GBK
            return System.Text.Encoding.GetEncoding("GBK").GetByteCount(in_txt);
        }

        /// <summary>
        /// アルファ値を変更する
        /// </summary>
        /// <param name="alpha">アルファ値</param>
        /// <param name="change">変化させる値</param>
        private static int ChangeAlpha(int alpha, int change) {
            // Adds change and clamps the result to 0..255: 250 + 10 gives 255, and 5 - 10 gives 0.
            int result = 255;            // 正常終了
            alpha += change;
            if (alpha <= 0) alpha = 0;
            else if (alpha >= 255) alpha = 255;
            result = alpha;
            return result;
        }

        /// <summary>
        /// アルファ値を変更する
        /// </summary>
        /// <param name="alpha">アルファ値</param>
        /// <param name="change">変化させる値</param>
        /// <param name="min">変化する最小値</param>
        /// <param name="max">変化する最大値</param>
        private static int ChangeAlpha(int alpha, int change, int min, int max) {
            // Clamps only in the direction of travel: a positive change stops at max and a
            // negative change stops at min. A value outside the range that moves the other way is
            // not pulled back, so alpha 300 with change -10 and min 0 gives 290. A change of 0
            // returns alpha unchanged.
            int result = 255;            // 正常終了
            alpha += change;
            if (change > 0 && alpha >= max) alpha = max;
            else if (change < 0 && alpha <= min) alpha = min;
            result = alpha;
            return result;
        }

        /// <summary>
        /// アルファ値を変更する（比率から）
        /// </summary>
        /// <param name="alpha">アルファ値</param>
        /// <param name="rate">割合値（%）</param>
        /// <param name="min">変化する最小値</param>
        /// <param name="max">変化する最大値</param>
        private static int ChangeAlpha(int alpha, int rate, int min, int max, int dummy) {
            // The incoming alpha and the last argument are not used; the last argument only
            // selects this overload. The result is min plus rate percent of the range: min 50, max
            // 250 and rate 30 give 50 + 60 = 110. Rates above 100 or below 0 are clamped to max or
            // min.
            int result = 255;            // 正常終了
            int diff = (int)((max - min) * (rate / 100.0));
            alpha = min + diff;
            if (alpha <= min) alpha = min;
            else if (alpha >= max) alpha = max;
            result = alpha;
            return result;
        }

        /// <summary>
        /// 旧データのリソース名を新データの名前に変換する
        /// </summary>
        /// <param name="old_name">旧データの名前</param>
        private static string ConvName_OtoN(string old_name) {
            // Searches six parallel pairs of tables in a fixed order (BGI, CHA, SYS, BGM, SE,
            // tips) and returns the partner at the same index from the first table that contains
            // the name. An unknown name is returned unchanged. Each partner table must be at least
            // as long as the table it is indexed from.
            string result = "";            // 正常終了
            string new_name = "";
            // BGI
            for (int i = 0; i < str_use_tex_bgi.Length; i++) {
                if (old_name == str_use_tex_bgi[i]) {
                    new_name = str_use_tex_bgi_file[i];
                    break;
                }
            }
            // ＣＨＡ（色変化も含む）
            if (new_name == "") {
                for (int i = 0; i < str_use_tex_cha.Length; i++) {
                    if (old_name == str_use_tex_cha[i]) {
                        new_name = str_use_tex_cha_file[i];
                        break;
                    }
                }
            }
            // ＳＹＳ
            if (new_name == "") {
                for (int i = 0; i < str_use_tex_sys.Length; i++) {
                    if (old_name == str_use_tex_sys[i]) {
                        new_name = str_use_tex_sys_file[i];
                        break;
                    }
                }
            }
            // ＢＧＭ
            if (new_name == "") {
                for (int i = 0; i < str_use_bgm.Length; i++) {
                    if (old_name == str_use_bgm[i]) {
                        new_name = str_use_bgm_file[i];
                        break;
                    }
                }
            }
            // ＳＥ
            if (new_name == "") {
                for (int i = 0; i < str_use_se.Length; i++) {
                    if (old_name == str_use_se[i]) {
                        new_name = str_use_se_file[i];
                        break;
                    }
                }
            }
            // TIPS
            if (new_name == "") {
                for (int i = 0; i < str_ts_name_old.Length; i++) {
                    if (old_name == str_ts_name_old[i]) {
                        new_name = str_ts_name_new[i];
                        break;
                    }
                }
            }
            if (new_name != "") result = new_name;
            else result = old_name;
            return result;
        }//ConvName_OtoN

        /// <summary>
        /// 新データのリソース名を旧データの名前に変換する
        /// </summary>
        /// <param name="new_name">新データの名前</param>
        private static string ConvName_NtoO(string new_name) {
            // Mirror of ConvName_OtoN: it searches the new-name side of the same six pairs in the
            // same order and returns the old name, or the input unchanged. If two old names share
            // one new name, the first index wins, so OtoN followed by NtoO need not give back the
            // original name.
            string result = "";            // 正常終了
            string old_name = "";
            // BGI
            for (int i = 0; i < str_use_tex_bgi_file.Length; i++) {
                if (new_name == str_use_tex_bgi_file[i]) {
                    old_name = str_use_tex_bgi[i];
                    break;
                }
            }
            // ＣＨＡ（色変化も含む）
            if (old_name == "") {
                for (int i = 0; i < str_use_tex_cha_file.Length; i++) {
                    if (new_name == str_use_tex_cha_file[i]) {
                        old_name = str_use_tex_cha[i];
                        break;
                    }
                }
            }
            // ＳＹＳ
            if (old_name == "") {
                for (int i = 0; i < str_use_tex_sys_file.Length; i++) {
                    if (new_name == str_use_tex_sys_file[i]) {
                        old_name = str_use_tex_sys[i];
                        break;
                    }
                }
            }
            // ＢＧＭ
            if (old_name == "") {
                for (int i = 0; i < str_use_bgm_file.Length; i++) {
                    if (new_name == str_use_bgm_file[i]) {
                        old_name = str_use_bgm[i];
                        break;
                    }
                }
            }
            // ＳＥ
            if (old_name == "") {
                for (int i = 0; i < str_use_se_file.Length; i++) {
                    if (new_name == str_use_se_file[i]) {
                        old_name = str_use_se[i];
                        break;
                    }
                }
            }
            // TIPS
            if (old_name == "") {
                for (int i = 0; i < str_ts_name_new.Length; i++) {
                    if (new_name == str_ts_name_new[i]) {
                        old_name = str_ts_name_old[i];
                        break;
                    }
                }
            }
            if (old_name != "") result = old_name;
            else result = new_name;
            return result;
        }

        /// <summary>
        /// 指定フォルダ内のファイルを取得する
        /// </summary>
        /// <param name="obj_path">objのフォルダ名</param>
        /// <param name="find_name">探すファイル名</param>
        /// <param name="flg_file">ファイルの有無</param>
        /// <param name="flg_load">読み込み状況</param>
        /// <param name="obj_name">オブジェクト名（拡張子無）</param>
        /// <param name="file_name">読み込んだファイル名</param>
        private static void GetObjectsFile(string obj_path, string find_name, out bool[] flg_file, out bool[] flg_load, out string[] obj_name, out string[] file_name) {
            // ファイルパス
            Assembly myAssembly = Assembly.GetEntryAssembly();
            // The folder is built from the entry assembly's location, so it is relative to the
            // executable and not to the current directory.
            string path = myAssembly.Location;
            path = path.Remove(path.LastIndexOf(Path.DirectorySeparatorChar));
            // A missing folder makes Directory.GetFileSystemEntries throw
            // DirectoryNotFoundException.
            path = path + "/objects/" + obj_path + "/";
            // ファイル名取得
            string[] file = Directory.GetFileSystemEntries(path, find_name);
            // All four arrays are sized to the number of entries matching find_name.
            // GetFileSystemEntries returns matching directories as well as files.
            flg_load = new bool[file.Length];
            InitializeArrayFlg(flg_load, false, -1);
            flg_file = new bool[file.Length];
            InitializeArrayFlg(flg_file, false, -1);
            // obj_name gets each entry's name with the path and the last extension removed, so
            // scene.v2.dat becomes scene.v2. An entry with no period makes LastIndexOf return -1,
            // and Remove then throws ArgumentOutOfRangeException.
            obj_name = new string[file.Length];
            InitializeArrayStr(obj_name, "", -1);
            file_name = new string[file.Length];
            InitializeArrayStr(file_name, "", -1);
            // ファイル名をフルパスから取得
            for (int i = 0; i < file.Length; i++) {
                // 最後の右スラッシュ以前の左文を消す
                obj_name[i] = file[i].Substring(file[i].LastIndexOf(Path.DirectorySeparatorChar) + 1);
                // 最後のピリオド右文を消す
                obj_name[i] = obj_name[i].Remove(obj_name[i].LastIndexOf("."));
            }
        }

        /// <summary>
        /// 辞書文字列から、配列番号を取得する
        /// </summary>
        /// <param name="in_name">配列要素を探す文字列</param>
        /// <param name="file">探す文字列</param>
        private static int GetFileElementNum(string[] in_name, string file) {
            // Returns the first index whose name equals file, or 0 when none matches. A miss
            // therefore looks the same as a match at index 0; the overload with find tells the two
            // apart.
            int result = 0;
            int pos = 0;
            for (int i = 0; i < in_name.Length; i++) {
                if (in_name[i] == file) {
                    pos = i;
                    break;
                }
            }
            result = pos;
            return result;
        }

        /// <summary>
        /// 辞書文字列から、配列番号を取得する
        /// </summary>
        /// <param name="in_name">配列要素を探す文字列</param>
        /// <param name="file">探す文字列</param>
        /// <param name="find">結果存在したか</param>
        private static int GetFileElementNum(string[] in_name, string file, out bool find) {
            // find is true only when a match exists. When it is false the returned index is still
            // 0.
            find = false;
            int result = 0;
            int pos = 0;
            for (int i = 0; i < in_name.Length; i++) {
                if (in_name[i] == file) {
                    pos = i;
                    find = true;
                    break;
                }
            }
            result = pos;
            return result;
        }
    }
}
