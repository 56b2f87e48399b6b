/*
 * Runs one frame of input and highlight fading for the image-gallery screen. InputSpecialEventCG
 * first hit-tests the mouse against the scene frame, scroll arrows, scroll bar, dial, thumbnails
 * and back button, and stores the results in shared flags. It then acts on at most one input per
 * call through a single else-if chain: left click, Enter, right click, Esc, wheel, Page Up/Down,
 * then arrow keys. Arrow keys move the real mouse cursor onto a thumbnail or the back button, so
 * the next call's hit tests select it. ChangeAlphaSpecialEventCG reads the flags the input pass
 * leaves and steps each element's alpha toward a fade-in or fade-out target.
 */
namespace renvinix {
    public partial class Program {
        /// <summary>
        /// Hit-tests every control against the current mouse position, then handles one pending
        /// input. Thumbnails form a grid indexed row-major with four columns, so index i sits at
        /// row i / 4, column i % 4 (index 46 is row 11, column 2). Keyboard navigation treats row
        /// 12 as holding only columns 0 and 1, so the last row ends at index 49.
        /// </summary>
        static void InputSpecialEventCG() {
            // Reused as a scratch y value: first for the scroll bar's hit rectangle, later for
            // each thumbnail's scrolled hit rectangle.
            int scr_bar_ry = 0;
            // The _cur_ arrays and values give the points the cursor is moved to by the arrow
            // keys. The _on_ values give the rectangles used for mouse hit tests.
            int[] sp_bgi_frame_input_cur_x = INT_SP_BGI_FRAME_INPUT_CUR_X;
            int[] sp_bgi_frame_input_cur_y = INT_SP_BGI_FRAME_INPUT_CUR_Y;
            int sp_bgi_btn_back_input_cur_x = INT_SP_BGI_BTN_BACK_INPUT_CUR_X, sp_bgi_btn_back_input_cur_y = INT_SP_BGI_BTN_BACK_INPUT_CUR_Y;
            int sp_bgi_scr_frame_input_on_x = INT_SP_BGI_SCR_FRAME_INPUT_ON_X, sp_bgi_scr_frame_input_on_y = INT_SP_BGI_SCR_FRAME_INPUT_ON_Y, sp_bgi_scr_frame_input_on_w = INT_SP_BGI_SCR_FRAME_INPUT_ON_W, sp_bgi_scr_frame_input_on_h = INT_SP_BGI_SCR_FRAME_INPUT_ON_H;
            int sp_bgi_scr_bar_input_on_x = INT_SP_BGI_SCR_BAR_INPUT_ON_X, sp_bgi_scr_bar_input_on_y = INT_SP_BGI_SCR_BAR_INPUT_ON_Y, sp_bgi_scr_bar_input_on_w = INT_SP_BGI_SCR_BAR_INPUT_ON_W, sp_bgi_scr_bar_input_on_h = INT_SP_BGI_SCR_BAR_INPUT_ON_H;
            int sp_bgi_scr_arc_input_on_x = INT_SP_BGI_SCR_ARC_INPUT_ON_X, sp_bgi_scr_arc_input_on_y = INT_SP_BGI_SCR_ARC_INPUT_ON_Y, sp_bgi_scr_arc_input_on_w = INT_SP_BGI_SCR_ARC_INPUT_ON_W, sp_bgi_scr_arc_input_on_h = INT_SP_BGI_SCR_ARC_INPUT_ON_H;
            // Only the dial's circle is passed through ConvWinSize_I2I here; the rectangles are
            // handed to CheckCursorInsideRange together with DX.dbl_zoom instead.
            int sp_bgi_scr_arc_input_circle_x = ConvWinSize_I2I(INT_SP_BGI_SCR_ARC_INPUT_CIRCLE_X), sp_bgi_scr_arc_input_circle_y = ConvWinSize_I2I(INT_SP_BGI_SCR_ARC_INPUT_CIRCLE_Y), sp_bgi_scr_arc_input_circle_r = ConvWinSize_I2I(INT_SP_BGI_SCR_ARC_INPUT_CIRCLE_R);
            int sp_bgi_scr_arrow_up_input_on_x = INT_SP_BGI_SCR_ARROW_UP_INPUT_ON_X, sp_bgi_scr_arrow_up_input_on_y = INT_SP_BGI_SCR_ARROW_UP_INPUT_ON_Y, sp_bgi_scr_arrow_up_input_on_w = INT_SP_BGI_SCR_ARROW_UP_INPUT_ON_W, sp_bgi_scr_arrow_up_input_on_h = INT_SP_BGI_SCR_ARROW_UP_INPUT_ON_H;
            int sp_bgi_scr_arrow_down_input_on_x = INT_SP_BGI_SCR_ARROW_DOWN_INPUT_ON_X, sp_bgi_scr_arrow_down_input_on_y = INT_SP_BGI_SCR_ARROW_DOWN_INPUT_ON_Y, sp_bgi_scr_arrow_down_input_on_w = INT_SP_BGI_SCR_ARROW_DOWN_INPUT_ON_W, sp_bgi_scr_arrow_down_input_on_h = INT_SP_BGI_SCR_ARROW_DOWN_INPUT_ON_H;
            int[] sp_bgi_frame_input_on_x = INT_SP_BGI_FRAME_INPUT_ON_X; int[] sp_bgi_frame_input_on_y = INT_SP_BGI_FRAME_INPUT_ON_Y;
            int sp_bgi_frame_input_on_w = INT_SP_BGI_FRAME_INPUT_ON_W, sp_bgi_frame_input_on_h = INT_SP_BGI_FRAME_INPUT_ON_H;
            int sp_bgi_btn_back_input_on_x = INT_SP_BGI_BTN_BACK_INPUT_ON_X, sp_bgi_btn_back_input_on_y = INT_SP_BGI_BTN_BACK_INPUT_ON_Y, sp_bgi_btn_back_input_on_w = INT_SP_BGI_BTN_BACK_INPUT_ON_W, sp_bgi_btn_back_input_on_h = INT_SP_BGI_BTN_BACK_INPUT_ON_H;

            //＊中身シーン枠選択判定
            if (CheckCursorInsideRange(int_mouse_posx, int_mouse_posy, sp_bgi_scr_frame_input_on_x, sp_bgi_scr_frame_input_on_y, sp_bgi_scr_frame_input_on_w, sp_bgi_scr_frame_input_on_h, DX.dbl_zoom)) flg_scr_frame_fi = true;
            else { flg_scr_frame_fi = false; int_sel_sp_eve_pic = -1; }
            //＊スクロール上矢印選択判定
            flg_sel_scr_arrow_up = false;
            // An arrow counts as hovered only while the scroll bar is not being dragged, so
            // dragging across an arrow neither highlights nor triggers it.
            if (CheckCursorInsideRange(int_mouse_posx, int_mouse_posy, sp_bgi_scr_arrow_up_input_on_x, sp_bgi_scr_arrow_up_input_on_y, sp_bgi_scr_arrow_up_input_on_w, sp_bgi_scr_arrow_up_input_on_h, DX.dbl_zoom))
                if (!flg_drag_scr_bar) flg_sel_scr_arrow_up = true;
            //＊スクロール下矢印選択判定
            flg_sel_scr_arrow_down = false;
            if (CheckCursorInsideRange(int_mouse_posx, int_mouse_posy, sp_bgi_scr_arrow_down_input_on_x, sp_bgi_scr_arrow_down_input_on_y, sp_bgi_scr_arrow_down_input_on_w, sp_bgi_scr_arrow_down_input_on_h, DX.dbl_zoom))
                if (!flg_drag_scr_bar) flg_sel_scr_arrow_down = true;
            //＊スクロールバー選択判定
            scr_bar_ry = int_scr_draw_bar_y + (INT_SCR_BAR1_TEX_H - sp_bgi_scr_bar_input_on_h - ConvWinSize_I2I(20));
            // The bar's hit rectangle follows the drawn bar: its top is the bar's draw y plus the
            // texture height, minus the hit height and a 20-unit converted margin. Hovering an
            // arrow suppresses the bar, so overlapping areas resolve to the arrow.
            if (CheckCursorInsideRange(int_mouse_posx, int_mouse_posy, sp_bgi_scr_bar_input_on_x, scr_bar_ry, sp_bgi_scr_bar_input_on_w, sp_bgi_scr_bar_input_on_h, DX.dbl_zoom) && !flg_sel_scr_arrow_up && !flg_sel_scr_arrow_down) flg_sel_scr_bar = true;
            else flg_sel_scr_bar = false;
            //＊スクロール円選択判定
            flg_sel_scr_arc = false;
            // The dial is tested only when the bar is not hovered, so the bar wins where the two
            // overlap.
            if (!flg_sel_scr_bar) {
                if (CheckCursorInsideRange(int_mouse_posx, int_mouse_posy, sp_bgi_scr_arc_input_on_x, sp_bgi_scr_arc_input_on_y, sp_bgi_scr_arc_input_on_w, sp_bgi_scr_arc_input_on_h, DX.dbl_zoom)) {
                    // Circle test without a square root: squared dx plus squared dy is compared
                    // with the squared radius. With dx 3, dy 4 and radius 6, 9 + 16 = 25 is below
                    // 36, so the cursor counts as on the dial. A point exactly on the rim (sum
                    // equal to r²) does not count because the comparison is strict.
                    int cur_point_x = int_mouse_posx - sp_bgi_scr_arc_input_circle_x;
                    cur_point_x *= cur_point_x;
                    int cur_point_y = int_mouse_posy - sp_bgi_scr_arc_input_circle_y;
                    cur_point_y *= cur_point_y;
                    int cur_point_r = sp_bgi_scr_arc_input_circle_r * sp_bgi_scr_arc_input_circle_r;
                    if (cur_point_x + cur_point_y < cur_point_r) flg_sel_scr_arc = true;
                }
            }
            //＊回想選択選択判定
            bool flg_sel = false;
            // Thumbnail hover is recomputed only while the view is not scrolling. During a scroll
            // the previous selection and highlight flags are left as they were.
            if (!flg_mov_scr_bar) {
                // All highlight flags are cleared first so that at most one thumbnail is lit after
                // this loop.
                InitializeArrayFlg(flg_sp_bgi_sel_fi, false, -1);
                if (flg_scr_frame_fi) {
                    // Each thumbnail's rectangle is shifted by the current scroll offset
                    // int_scr_draw_st_y before testing. The first hit wins and the loop stops.
                    for (int i = 0; i < sp_bgi_frame_input_on_x.Length; i++) {
                        scr_bar_ry = int_scr_draw_st_y + sp_bgi_frame_input_on_y[i];
                        if (CheckCursorInsideRange(int_mouse_posx, int_mouse_posy, sp_bgi_frame_input_on_x[i], scr_bar_ry, sp_bgi_frame_input_on_w, sp_bgi_frame_input_on_h, DX.dbl_zoom)) {
                            // The cursor sound plays only when the hovered index changes, not on
                            // every frame the cursor rests on the same thumbnail.
                            if (int_sel_sp_eve_pic != i) PlaySound(1, GetFileElementNum(str_use_se, "SE90"));
                            int_sel_sp_eve_pic = i; flg_sp_bgi_sel_fi[i] = true;
                            int_sel_sp_eve_row = i / 4; int_sel_sp_eve_col = i % 4;
                            flg_sel = true;
                            break;
                        }
                    }
                }
                // Clearing to -1 when nothing is hovered means a click over empty space cannot
                // open a thumbnail chosen earlier.
                if (!flg_sel) int_sel_sp_eve_pic = -1;//マウスクリックで回想シーンの読み込みのとき、選択エラー状態で選択しないように
            }
            //＊回想画像閉じる選択判定
            if (CheckCursorInsideRange(int_mouse_posx, int_mouse_posy, sp_bgi_btn_back_input_on_x, sp_bgi_btn_back_input_on_y, sp_bgi_btn_back_input_on_w, sp_bgi_btn_back_input_on_h, DX.dbl_zoom)) {
                // The hover sound plays only on the frame the cursor first enters the back button,
                // because flg_sel_cancel still holds last frame's state at this point.
                if (!flg_sel_cancel) PlaySound(1, GetFileElementNum(str_use_se, "SE90"));
                flg_sel_cancel = true;
                flg_sp_bgi_back_fi = true;
            }
            else {
                flg_sel_cancel = false;
                flg_sp_bgi_back_fi = false;
            }
            //＊スクロールバー移動判定
            if (flg_drag_scr_bar) {
                // While the drag flag stays set, every call re-positions the view from the bar via
                // ScrollPos_BAR and marks the view as moving.
                flg_mov_scr_bar = true;
                ScrollPos_BAR(INT_SCR_BGI_ST_Y_MAX);
            }
            //＊入力待ち値の有無判定
            if (flg_click[(int)en_MOUSE_STATE.LEFT]) {
                // A left click on the bar sets the held-click flag and starts a drag. Because the
                // flag is set, the thumbnail and button branches below ignore this click.
                if (flg_sel_scr_bar) {
                    flg_clickkeep[(int)en_MOUSE_STATE.LEFT] = true;
                    flg_drag_scr_bar = true;
                }
                // A click on the dial jumps the view through ScrollPos_BAR at once and also marks
                // the click as held, so it cannot open a thumbnail in the same frame.
                if (flg_sel_scr_arc && !flg_sel_scr_arrow_up && !flg_sel_scr_arrow_down) {
                    flg_clickkeep[(int)en_MOUSE_STATE.LEFT] = true; flg_mov_scr_bar = true;
                    ScrollPos_BAR(INT_SCR_BGI_ST_Y_MAX);
                }
                // Opening happens only on a fresh click. A click already held, or one used by the
                // bar or dial above, is skipped.
                if (int_sel_sp_eve_pic >= 0 && !flg_clickkeep[(int)en_MOUSE_STATE.LEFT]) {
                    flg_sel = false;
                    // Every enabled entry of the chosen thumbnail has its image loaded, but only
                    // the first enabled entry is recorded as the element to show and triggers the
                    // confirm sound. If no entry is enabled, nothing opens and the state does not
                    // change.
                    for (int i = 0; i < flg_sp_use_bgi[int_sel_sp_eve_pic].Length; i++) {
                        if (flg_sp_use_bgi[int_sel_sp_eve_pic][i]) {
                            if (!flg_sel) {
                                flg_sel = true;
                                int_sel_sp_eve_pic_element = i;
                                PlaySound(1, GetFileElementNum(str_use_se, "SE91"));
                            }
                            // Only the first string of each entry is used as the texture name
                            // looked up in str_use_tex_bgi.
                            string my_str_tex_dir = str_sp_use_bgi[int_sel_sp_eve_pic][i][0];
                            bool flg_fns_exist_us = false;
                            int my_use_img_no = GetFileElementNum(str_use_tex_bgi, my_str_tex_dir, out flg_fns_exist_us);
                            // For entry 0 only, a failed lookup is retried with the name's first
                            // five characters, and a second failure falls back to
                            // int_dummy_bgi_no. Substring(0, 5) requires that name to have at
                            // least five characters or it throws ArgumentOutOfRangeException.
                            if (i == 0 && !flg_fns_exist_us) {
                                my_str_tex_dir = my_str_tex_dir.Substring(0, 5);
                                my_use_img_no = GetFileElementNum(str_use_tex_bgi, my_str_tex_dir, out flg_fns_exist_us);
                                if (!flg_fns_exist_us) my_use_img_no = int_dummy_bgi_no;
                            }
                            GetUseImage("bgi", my_use_img_no);
                        }
                    }
                    // The viewer fade starts from alpha 0 and the state switches to 425. The 300
                    // ms Sleep blocks the calling thread, pausing everything that runs on it.
                    if (flg_sel) { flg_sp_bgi_image_fi = true; int_sp_bgi_image_alpha = 0; int_state = 425; int_alpha_back = 0; System.Threading.Thread.Sleep(300); }
                }
                else if (flg_sel_scr_arrow_up && !flg_clickkeep[(int)en_MOUSE_STATE.LEFT]) {
                    flg_clickkeep[(int)en_MOUSE_STATE.LEFT] = true;
                    flg_mov_scr_bar = true;
                    ScrollOnePage_BGI(true);
                }
                else if (flg_sel_scr_arrow_down && !flg_clickkeep[(int)en_MOUSE_STATE.LEFT]) {
                    flg_clickkeep[(int)en_MOUSE_STATE.LEFT] = true;
                    flg_mov_scr_bar = true;
                    ScrollOnePage_BGI(false);
                }
                else if (flg_sel_cancel && !flg_clickkeep[(int)en_MOUSE_STATE.LEFT]) {
                    PlaySound(1, GetFileElementNum(str_use_se, "SE91"));
                    // State 439 is the same state set by the right click and Esc branches below.
                    int_state = 439;
                }
            }
            else if (flg_keys[(int)en_KEY_STATE.ENTER] && !flg_keyskeep[(int)en_KEY_STATE.ENTER]) {
                flg_keyskeep[(int)en_KEY_STATE.ENTER] = true;
                if (int_sel_sp_eve_pic >= 0) {
                    flg_sel = false;
                    for (int i = 0; i < flg_sp_use_bgi[int_sel_sp_eve_pic].Length; i++) {
                        if (flg_sp_use_bgi[int_sel_sp_eve_pic][i]) {
                            if (!flg_sel) {
                                flg_sel = true;
                                int_sel_sp_eve_pic_element = i;
                                PlaySound(1, GetFileElementNum(str_use_se, "SE91"));
                            }
                            string my_str_tex_dir = str_sp_use_bgi[int_sel_sp_eve_pic][i][0];
                            bool flg_fns_exist_us = false;
                            int my_use_img_no = GetFileElementNum(str_use_tex_bgi, my_str_tex_dir, out flg_fns_exist_us);
                            if (i == 0 && !flg_fns_exist_us) {
                                my_str_tex_dir = my_str_tex_dir.Substring(0, 5);
                                my_use_img_no = GetFileElementNum(str_use_tex_bgi, my_str_tex_dir, out flg_fns_exist_us);
                                if (!flg_fns_exist_us) my_use_img_no = int_dummy_bgi_no;
                            }
                            GetUseImage("bgi", my_use_img_no);
                        }
                    }
                    if (flg_sel) { flg_sp_bgi_image_fi = true; int_sp_bgi_image_alpha = 0; int_state = 425; int_alpha_back = 0; System.Threading.Thread.Sleep(300); }
                }
                else if (flg_sel_cancel) {
                    PlaySound(1, GetFileElementNum(str_use_se, "SE91"));
                    int_state = 439;
                }
            }
            else if (flg_click[(int)en_MOUSE_STATE.RIGHT] && !flg_clickkeep[(int)en_MOUSE_STATE.RIGHT]) {
                flg_clickkeep[(int)en_MOUSE_STATE.RIGHT] = true;
                PlaySound(1, GetFileElementNum(str_use_se, "SE91"));
                int_state = 439;
            }
            else if (flg_keys[(int)en_KEY_STATE.ESC] && !flg_keyskeep[(int)en_KEY_STATE.ESC]) {
                flg_keyskeep[(int)en_KEY_STATE.ESC] = true;
                PlaySound(1, GetFileElementNum(str_use_se, "SE91"));
                int_state = 439;
            }
            else if (flg_wheel[(int)en_MOUSE_STATE.WHEEL_M]) {
                // The wheel flag is consumed here, so each wheel notch scrolls once. WHEEL_M
                // scrolls by the negated rate and WHEEL_P by the positive rate, and both count the
                // notch in int_wheel_cnt.
                flg_wheel[(int)en_MOUSE_STATE.WHEEL_M] = false;
                int_wheel_cnt[(int)en_MOUSE_STATE.WHEEL_M] += 1;
                flg_mov_scr_bar = true; flg_wheel_scr_bar = true;
                ScrollRate(int_scr_draw_pos_rate_change * -1, INT_SCR_BGI_ST_Y_MAX);
            }
            else if (flg_wheel[(int)en_MOUSE_STATE.WHEEL_P]) {
                flg_wheel[(int)en_MOUSE_STATE.WHEEL_P] = false;
                int_wheel_cnt[(int)en_MOUSE_STATE.WHEEL_P] += 1;
                flg_mov_scr_bar = true; flg_wheel_scr_bar = true;
                ScrollRate(int_scr_draw_pos_rate_change, INT_SCR_BGI_ST_Y_MAX);
            }
            else if (flg_keys[(int)en_KEY_STATE.PGUP] && !flg_keyskeep[(int)en_KEY_STATE.PGUP]) {
                // Page keys mark the view as wheel-moved, which sets the same flags as the wheel,
                // and scroll a full page per fresh press.
                flg_keyskeep[(int)en_KEY_STATE.PGUP] = true;
                flg_mov_scr_bar = true; flg_wheel_scr_bar = true;
                ScrollOnePage_BGI(true);
            }
            else if (flg_keys[(int)en_KEY_STATE.PGDN] && !flg_keyskeep[(int)en_KEY_STATE.PGDN]) {
                flg_keyskeep[(int)en_KEY_STATE.PGDN] = true;
                flg_mov_scr_bar = true; flg_wheel_scr_bar = true;
                ScrollOnePage_BGI(false);
            }
            //＊操作
            else if (flg_keys[(int)en_KEY_STATE.UP]) {
                // Key repeat for held arrows: the first press resets the shared counter and acts
                // at once. While the key stays held, every 15th call clears the keep flag so the
                // move repeats. The counter is shared by all four arrow keys.
                if (flg_keyskeep[(int)en_KEY_STATE.UP]) {
                    int_scr_input_keep_cnt += 1;
                    if (int_scr_input_keep_cnt % 15 == 0) {
                        flg_keyskeep[(int)en_KEY_STATE.UP] = false;
                    }
                } else int_scr_input_keep_cnt = 0;
                if (!flg_keyskeep[(int)en_KEY_STATE.UP]) {
                    flg_keyskeep[(int)en_KEY_STATE.UP] = true;
                    int new_mouse_posx = int_mouse_posx;
                    int new_mouse_posy = int_mouse_posy;
                    // With no thumbnail selected, a cursor on the back button jumps into the grid.
                    // Otherwise the cursor is sent to the back button.
                    if (int_sel_sp_eve_pic < 0) {
                        if (flg_sel_cancel) {
                            int per_bgi_data_no = 0;
                            // Up from the back button lands on the bottom cell of the remembered
                            // column. Columns 0 and 1 reach row 12 (48 + col) and columns 2 and 3
                            // reach row 11 (44 + col), so column 3 gives index 47.
                            if (int_sel_sp_eve_col <= 1) per_bgi_data_no = 48;
                            else per_bgi_data_no = 44;
                            per_bgi_data_no += int_sel_sp_eve_col;
                            if (int_sel_sp_eve_pic != per_bgi_data_no) PlaySound(1, GetFileElementNum(str_use_se, "SE90"));
                            new_mouse_posx = sp_bgi_frame_input_cur_x[per_bgi_data_no];
                            // The target y adds the current scroll shift int_scr_draw_st_move_y to
                            // the thumbnail's unscrolled cursor point.
                            new_mouse_posy = sp_bgi_frame_input_cur_y[per_bgi_data_no] + int_scr_draw_st_move_y;
                            int_sel_sp_eve_pic = per_bgi_data_no; int_sel_sp_eve_row = per_bgi_data_no / 4; int_sel_sp_eve_col = per_bgi_data_no % 4;
                            flg_sp_bgi_sel_fi[per_bgi_data_no] = true;
                            // If the target falls outside the visible rows, the cursor is clamped
                            // to the nearer edge and the view is scrolled so the thumbnail lands
                            // there. The draw offset is clampedY − thumbY: a thumbnail at 900
                            // clamped to 700 gives −200.
                            if (new_mouse_posy < INT_SCR_BGI_ROW_MIN_Y || new_mouse_posy > INT_SCR_BGI_ROW_MAX_Y) {
                                flg_mov_scr_bar = true;
                                int te_int = 0;
                                if (new_mouse_posy < INT_SCR_BGI_ROW_MIN_Y) te_int = INT_SCR_BGI_ROW_MIN_Y;
                                else te_int = INT_SCR_BGI_ROW_MAX_Y;
                                new_mouse_posy = te_int;
                                int my_int_scr_draw_st_y = sp_bgi_frame_input_cur_y[per_bgi_data_no] - new_mouse_posy;
                                my_int_scr_draw_st_y *= -1;
                                ScrollPos_DRAW(INT_SCR_BGI_ST_Y_MAX, my_int_scr_draw_st_y);
                            }
                        }
                        else { new_mouse_posx = sp_bgi_btn_back_input_cur_x; new_mouse_posy = sp_bgi_btn_back_input_cur_y; }
                    }
                    else {
                        // Up from the top row leaves the grid for the back button. Any other row
                        // moves one row up, to index − 4.
                        if (int_sel_sp_eve_row == 0) {
                            new_mouse_posx = sp_bgi_btn_back_input_cur_x; new_mouse_posy = sp_bgi_btn_back_input_cur_y;
                        } else {
                            flg_sp_bgi_sel_fi[int_sel_sp_eve_pic] = false;
                            int per_bgi_data_no = int_sel_sp_eve_pic - 4;
                            new_mouse_posx = sp_bgi_frame_input_cur_x[per_bgi_data_no];
                            new_mouse_posy = sp_bgi_frame_input_cur_y[per_bgi_data_no] + int_scr_draw_st_move_y;
                            if (int_sel_sp_eve_pic != per_bgi_data_no) PlaySound(1, GetFileElementNum(str_use_se, "SE90"));
                            int_sel_sp_eve_pic = per_bgi_data_no; int_sel_sp_eve_row = per_bgi_data_no / 4; int_sel_sp_eve_col = per_bgi_data_no % 4;
                            flg_sp_bgi_sel_fi[per_bgi_data_no] = true;
                            if (new_mouse_posy < INT_SCR_BGI_ROW_MIN_Y || new_mouse_posy > INT_SCR_BGI_ROW_MAX_Y) {
                                flg_mov_scr_bar = true;
                                int te_int = 0;
                                if (new_mouse_posy < INT_SCR_BGI_ROW_MIN_Y) te_int = INT_SCR_BGI_ROW_MIN_Y;
                                else te_int = INT_SCR_BGI_ROW_MAX_Y;
                                new_mouse_posy = te_int;
                                int my_int_scr_draw_st_y = sp_bgi_frame_input_cur_y[per_bgi_data_no] - new_mouse_posy;
                                my_int_scr_draw_st_y *= -1;
                                ScrollPos_DRAW(INT_SCR_BGI_ST_Y_MAX, my_int_scr_draw_st_y);
                            }
                        }
                    }
                    MoveMouseCursor(new_mouse_posx, new_mouse_posy, DX.dbl_zoom);
                }
            }
            else if (flg_keys[(int)en_KEY_STATE.DOWN]) {
                if (flg_keyskeep[(int)en_KEY_STATE.DOWN]) {
                    int_scr_input_keep_cnt += 1;
                    if (int_scr_input_keep_cnt % 15 == 0) {
                        flg_keyskeep[(int)en_KEY_STATE.DOWN] = false;
                    }
                } else int_scr_input_keep_cnt = 0;
                if (!flg_keyskeep[(int)en_KEY_STATE.DOWN]) {
                    flg_keyskeep[(int)en_KEY_STATE.DOWN] = true;
                    int new_mouse_posx = int_mouse_posx;
                    int new_mouse_posy = int_mouse_posy;
                    if (int_sel_sp_eve_pic < 0) {
                        if (flg_sel_cancel) {
                            // Down from the back button lands on the top cell of the remembered
                            // column, so the index equals the column.
                            int per_bgi_data_no = int_sel_sp_eve_col;
                            new_mouse_posx = sp_bgi_frame_input_cur_x[per_bgi_data_no];
                            new_mouse_posy = sp_bgi_frame_input_cur_y[per_bgi_data_no] + int_scr_draw_st_move_y;
                            if (int_sel_sp_eve_pic != per_bgi_data_no) PlaySound(1, GetFileElementNum(str_use_se, "SE90"));
                            int_sel_sp_eve_pic = per_bgi_data_no; int_sel_sp_eve_row = per_bgi_data_no / 4; int_sel_sp_eve_col = per_bgi_data_no % 4;
                            flg_sp_bgi_sel_fi[per_bgi_data_no] = true;
                            if (new_mouse_posy < INT_SCR_BGI_ROW_MIN_Y || new_mouse_posy > INT_SCR_BGI_ROW_MAX_Y) {
                                flg_mov_scr_bar = true;
                                int te_int = 0;
                                if (new_mouse_posy < INT_SCR_BGI_ROW_MIN_Y) te_int = INT_SCR_BGI_ROW_MIN_Y;
                                else te_int = INT_SCR_BGI_ROW_MAX_Y;
                                new_mouse_posy = te_int;
                                int my_int_scr_draw_st_y = sp_bgi_frame_input_cur_y[per_bgi_data_no] - new_mouse_posy;
                                my_int_scr_draw_st_y *= -1;
                                ScrollPos_DRAW(INT_SCR_BGI_ST_Y_MAX, my_int_scr_draw_st_y);
                            }
                        }
                        else { new_mouse_posx = sp_bgi_btn_back_input_cur_x; new_mouse_posy = sp_bgi_btn_back_input_cur_y; }
                    }
                    else {
                        // Down from the last cell of a column (row 12 for columns 0–1, row 11 for
                        // columns 2–3) goes to the back button. Otherwise the selection moves to
                        // index + 4.
                        if ((int_sel_sp_eve_col <= 1 && int_sel_sp_eve_row == 12) || (int_sel_sp_eve_col >= 2 && int_sel_sp_eve_row == 11)) { new_mouse_posx = sp_bgi_btn_back_input_cur_x; new_mouse_posy = sp_bgi_btn_back_input_cur_y; }
                        else {
                            flg_sp_bgi_sel_fi[int_sel_sp_eve_pic] = false;
                            int per_bgi_data_no = int_sel_sp_eve_pic + 4;
                            new_mouse_posx = sp_bgi_frame_input_cur_x[per_bgi_data_no];
                            new_mouse_posy = sp_bgi_frame_input_cur_y[per_bgi_data_no] + int_scr_draw_st_move_y;
                            if (int_sel_sp_eve_pic != per_bgi_data_no) PlaySound(1, GetFileElementNum(str_use_se, "SE90"));
                            int_sel_sp_eve_pic = per_bgi_data_no; int_sel_sp_eve_row = per_bgi_data_no / 4; int_sel_sp_eve_col = per_bgi_data_no % 4;
                            flg_sp_bgi_sel_fi[per_bgi_data_no] = true;
                            if (new_mouse_posy < INT_SCR_BGI_ROW_MIN_Y || new_mouse_posy > INT_SCR_BGI_ROW_MAX_Y) {
                                flg_mov_scr_bar = true;
                                int te_int = 0;
                                if (new_mouse_posy < INT_SCR_BGI_ROW_MIN_Y) te_int = INT_SCR_BGI_ROW_MIN_Y;
                                else te_int = INT_SCR_BGI_ROW_MAX_Y;
                                new_mouse_posy = te_int;
                                int my_int_scr_draw_st_y = sp_bgi_frame_input_cur_y[per_bgi_data_no] - new_mouse_posy;
                                my_int_scr_draw_st_y *= -1;
                                ScrollPos_DRAW(INT_SCR_BGI_ST_Y_MAX, my_int_scr_draw_st_y);
                            }
                        }
                    }
                    MoveMouseCursor(new_mouse_posx, new_mouse_posy, DX.dbl_zoom);
                }
            }
            else if (flg_keys[(int)en_KEY_STATE.LEFT]) {
                if (flg_keyskeep[(int)en_KEY_STATE.LEFT]) {
                    int_scr_input_keep_cnt += 1;
                    if (int_scr_input_keep_cnt % 15 == 0) {
                        flg_keyskeep[(int)en_KEY_STATE.LEFT] = false;
                    }
                } else int_scr_input_keep_cnt = 0;
                if (!flg_keyskeep[(int)en_KEY_STATE.LEFT]) {
                    flg_keyskeep[(int)en_KEY_STATE.LEFT] = true;
                    int new_mouse_posx = int_mouse_posx;
                    int new_mouse_posy = int_mouse_posy;
                    if (int_sel_sp_eve_pic < 0) {
                        if (flg_sel_cancel) {
                            // Left from the back button lands on the rightmost cell of the
                            // remembered row: column 3, or column 1 on row 12. Row 5 gives 5 * 4 +
                            // 3 = 23.
                            int per_bgi_data_no = int_sel_sp_eve_row * 4;
                            if (int_sel_sp_eve_row == 12) per_bgi_data_no += 1;
                            else per_bgi_data_no += 3;
                            new_mouse_posx = sp_bgi_frame_input_cur_x[per_bgi_data_no];
                            new_mouse_posy = sp_bgi_frame_input_cur_y[per_bgi_data_no] + int_scr_draw_st_move_y;
                            if (int_sel_sp_eve_pic != per_bgi_data_no) PlaySound(1, GetFileElementNum(str_use_se, "SE90"));
                            int_sel_sp_eve_pic = per_bgi_data_no; int_sel_sp_eve_row = per_bgi_data_no / 4; int_sel_sp_eve_col = per_bgi_data_no % 4;
                            flg_sp_bgi_sel_fi[per_bgi_data_no] = true;
                            if (new_mouse_posy < INT_SCR_BGI_ROW_MIN_Y || new_mouse_posy > INT_SCR_BGI_ROW_MAX_Y) {
                                flg_mov_scr_bar = true;
                                int te_int = 0;
                                if (new_mouse_posy < INT_SCR_BGI_ROW_MIN_Y) te_int = INT_SCR_BGI_ROW_MIN_Y;
                                else te_int = INT_SCR_BGI_ROW_MAX_Y;
                                new_mouse_posy = te_int;
                                int my_int_scr_draw_st_y = sp_bgi_frame_input_cur_y[per_bgi_data_no] - new_mouse_posy;
                                my_int_scr_draw_st_y *= -1;
                                ScrollPos_DRAW(INT_SCR_BGI_ST_Y_MAX, my_int_scr_draw_st_y);
                            }
                        }
                        else { new_mouse_posx = sp_bgi_btn_back_input_cur_x; new_mouse_posy = sp_bgi_btn_back_input_cur_y; }
                    }
                    else {
                        // Left from any column but 0 moves to index − 1. Column 0 goes to the back
                        // button.
                        if (int_sel_sp_eve_col != 0) {
                            flg_sp_bgi_sel_fi[int_sel_sp_eve_pic] = false;
                            int per_bgi_data_no = int_sel_sp_eve_pic - 1;
                            new_mouse_posx = sp_bgi_frame_input_cur_x[per_bgi_data_no];
                            new_mouse_posy = sp_bgi_frame_input_cur_y[per_bgi_data_no] + int_scr_draw_st_move_y;
                            if (int_sel_sp_eve_pic != per_bgi_data_no) PlaySound(1, GetFileElementNum(str_use_se, "SE90"));
                            int_sel_sp_eve_pic = per_bgi_data_no; int_sel_sp_eve_row = per_bgi_data_no / 4; int_sel_sp_eve_col = per_bgi_data_no % 4;
                            flg_sp_bgi_sel_fi[per_bgi_data_no] = true;
                            if (new_mouse_posy < INT_SCR_BGI_ROW_MIN_Y || new_mouse_posy > INT_SCR_BGI_ROW_MAX_Y) {
                                flg_mov_scr_bar = true;
                                int te_int = 0;
                                if (new_mouse_posy < INT_SCR_BGI_ROW_MIN_Y) te_int = INT_SCR_BGI_ROW_MIN_Y;
                                else te_int = INT_SCR_BGI_ROW_MAX_Y;
                                new_mouse_posy = te_int;
                                int my_int_scr_draw_st_y = sp_bgi_frame_input_cur_y[per_bgi_data_no] - new_mouse_posy;
                                my_int_scr_draw_st_y *= -1;
                                ScrollPos_DRAW(INT_SCR_BGI_ST_Y_MAX, my_int_scr_draw_st_y);
                            }
                        }
                        else { new_mouse_posx = sp_bgi_btn_back_input_cur_x; new_mouse_posy = sp_bgi_btn_back_input_cur_y; }
                    }
                    MoveMouseCursor(new_mouse_posx, new_mouse_posy, DX.dbl_zoom);
                }
            }
            else if (flg_keys[(int)en_KEY_STATE.RIGHT]) {
                if (flg_keyskeep[(int)en_KEY_STATE.RIGHT]) {
                    int_scr_input_keep_cnt += 1;
                    if (int_scr_input_keep_cnt % 15 == 0) {
                        flg_keyskeep[(int)en_KEY_STATE.RIGHT] = false;
                    }
                } else int_scr_input_keep_cnt = 0;
                if (!flg_keyskeep[(int)en_KEY_STATE.RIGHT]) {
                    flg_keyskeep[(int)en_KEY_STATE.RIGHT] = true;
                    int new_mouse_posx = int_mouse_posx;
                    int new_mouse_posy = int_mouse_posy;
                    if (int_sel_sp_eve_pic < 0) {
                        if (flg_sel_cancel) {
                            // Right from the back button lands on column 0 of the remembered row.
                            int per_bgi_data_no = int_sel_sp_eve_row * 4;
                            new_mouse_posx = sp_bgi_frame_input_cur_x[per_bgi_data_no];
                            new_mouse_posy = sp_bgi_frame_input_cur_y[per_bgi_data_no] + int_scr_draw_st_move_y;
                            if (int_sel_sp_eve_pic != per_bgi_data_no) PlaySound(1, GetFileElementNum(str_use_se, "SE90"));
                            int_sel_sp_eve_pic = per_bgi_data_no; int_sel_sp_eve_row = per_bgi_data_no / 4; int_sel_sp_eve_col = per_bgi_data_no % 4;
                            flg_sp_bgi_sel_fi[per_bgi_data_no] = true;
                            if (new_mouse_posy < INT_SCR_BGI_ROW_MIN_Y || new_mouse_posy > INT_SCR_BGI_ROW_MAX_Y) {
                                flg_mov_scr_bar = true;
                                int te_int = 0;
                                if (new_mouse_posy < INT_SCR_BGI_ROW_MIN_Y) te_int = INT_SCR_BGI_ROW_MIN_Y;
                                else te_int = INT_SCR_BGI_ROW_MAX_Y;
                                new_mouse_posy = te_int;
                                int my_int_scr_draw_st_y = sp_bgi_frame_input_cur_y[per_bgi_data_no] - new_mouse_posy;
                                my_int_scr_draw_st_y *= -1;
                                ScrollPos_DRAW(INT_SCR_BGI_ST_Y_MAX, my_int_scr_draw_st_y);
                            }
                        }
                        else { new_mouse_posx = sp_bgi_btn_back_input_cur_x; new_mouse_posy = sp_bgi_btn_back_input_cur_y; }
                    }
                    else {
                        // Right from the last cell of a row (column 3, or column 1 on row 12) goes
                        // to the back button. Otherwise the selection moves to index + 1. As in
                        // the other directions, this path clears the old cell's highlight flag
                        // itself.
                        if (int_sel_sp_eve_col == 3 || (int_sel_sp_eve_row == 12 && int_sel_sp_eve_col == 1)) { new_mouse_posx = sp_bgi_btn_back_input_cur_x; new_mouse_posy = sp_bgi_btn_back_input_cur_y; }
                        else {
                            flg_sp_bgi_sel_fi[int_sel_sp_eve_pic] = false;
                            int per_bgi_data_no = int_sel_sp_eve_pic + 1;
                            new_mouse_posx = sp_bgi_frame_input_cur_x[per_bgi_data_no];
                            new_mouse_posy = sp_bgi_frame_input_cur_y[per_bgi_data_no] + int_scr_draw_st_move_y;
                            if (int_sel_sp_eve_pic != per_bgi_data_no) PlaySound(1, GetFileElementNum(str_use_se, "SE90"));
                            int_sel_sp_eve_pic = per_bgi_data_no; int_sel_sp_eve_row = per_bgi_data_no / 4; int_sel_sp_eve_col = per_bgi_data_no % 4;
                            flg_sp_bgi_sel_fi[per_bgi_data_no] = true;
                            if (new_mouse_posy < INT_SCR_BGI_ROW_MIN_Y || new_mouse_posy > INT_SCR_BGI_ROW_MAX_Y) {
                                flg_mov_scr_bar = true;
                                int te_int = 0;
                                if (new_mouse_posy < INT_SCR_BGI_ROW_MIN_Y) te_int = INT_SCR_BGI_ROW_MIN_Y;
                                else te_int = INT_SCR_BGI_ROW_MAX_Y;
                                new_mouse_posy = te_int;
                                int my_int_scr_draw_st_y = sp_bgi_frame_input_cur_y[per_bgi_data_no] - new_mouse_posy;
                                my_int_scr_draw_st_y *= -1;
                                ScrollPos_DRAW(INT_SCR_BGI_ST_Y_MAX, my_int_scr_draw_st_y);
                            }
                        }
                    }
                    // Moving the real cursor lets the next call's mouse hit tests confirm the
                    // selection, so keyboard and mouse share one selection state.
                    MoveMouseCursor(new_mouse_posx, new_mouse_posy, DX.dbl_zoom);
                }
            }
        }
        /// <summary>
        /// Steps every element's alpha once per call from the flags set by InputSpecialEventCG. A
        /// negative speed is passed whenever an element should fade out.
        /// </summary>
        static void ChangeAlphaSpecialEventCG() {
            // speed, min and max are scratch values that each block below resets before use.
            int speed = 20; int min = 0, max = 255;
            //＊中身シーン枠α値操作
            speed = 20;
            // The scene frame stays lit while the cursor is inside it or the view is scrolling,
            // and fades toward INT_TEXT_CLEAR otherwise.
            if (!flg_scr_frame_fi && !flg_mov_scr_bar) speed *= -1;
            int_scr_frame_alpha = ChangeAlpha(int_scr_frame_alpha, speed, INT_TEXT_CLEAR, 255);
            //＊スクロールバーα値操作
            speed = 10; min = 0; max = 255;
            // When the bar is hovered, flg_scr_bar_fi is left unchanged. The bounce below then
            // flips it at 0 and 255, so the bar pulses across the full range at speed 10. The
            // other cases fade it in (frame or scrolling) or fade it out at speed 20 down to
            // INT_TEXT_CLEAR.
            if (flg_sel_scr_bar) { min = 0; max = 255; }
            else if (flg_scr_frame_fi) { min = INT_TEXT_CLEAR; max = 255; flg_scr_bar_fi = true; }
            else if (flg_mov_scr_bar) { max = 255; flg_scr_bar_fi = true; }
            else { min = INT_TEXT_CLEAR; max = 255; flg_scr_bar_fi = false; speed = 20; }
            if (!flg_scr_bar_fi) speed *= -1;
            int_scr_bar_alpha = ChangeAlpha(int_scr_bar_alpha, speed, min, max);
            // The bounce: reaching 0 switches to fading in, reaching 255 switches to fading out.
            // Outside hover, the next call's branch overwrites the flag again.
            if (int_scr_bar_alpha <= 0) flg_scr_bar_fi = true;
            else if (int_scr_bar_alpha >= 255) flg_scr_bar_fi = false;
            //＊スクロール上矢印選択判定
            speed = 10; min = 0; max = 255;
            // The up arrow follows the bar's pattern: it pulses while hovered, stays lit while the
            // frame is hovered or the view scrolls, and fades out otherwise.
            if (flg_sel_scr_arrow_up) { min = 0; max = 255; }
            else if (flg_scr_frame_fi || flg_mov_scr_bar) { min = INT_TEXT_CLEAR; max = 255; flg_scr_arrow_up_fi = true; }
            else { min = INT_TEXT_CLEAR; max = 255; speed = 20; flg_scr_arrow_up_fi = false; }
            if (!flg_scr_arrow_up_fi) speed *= -1;
            int_scr_arrow_up_alpha = ChangeAlpha(int_scr_arrow_up_alpha, speed, min, max);
            if (int_scr_arrow_up_alpha <= 0) flg_scr_arrow_up_fi = true;
            else if (int_scr_arrow_up_alpha >= 255) flg_scr_arrow_up_fi = false;
            //＊スクロール下矢印選択判定
            speed = 10; min = 0; max = 255;
            // The down arrow uses the same rules as the up arrow, driven by its own hover flag.
            if (flg_sel_scr_arrow_down) { min = 0; max = 255; }
            else if (flg_scr_frame_fi || flg_mov_scr_bar) { min = INT_TEXT_CLEAR; max = 255; flg_scr_arrow_down_fi = true; }
            else { min = INT_TEXT_CLEAR; max = 255; speed = 20; flg_scr_arrow_down_fi = false; }
            if (!flg_scr_arrow_down_fi) speed *= -1;
            int_scr_arrow_down_alpha = ChangeAlpha(int_scr_arrow_down_alpha, speed, min, max);
            if (int_scr_arrow_down_alpha <= 0) flg_scr_arrow_down_fi = true;
            else if (int_scr_arrow_down_alpha >= 255) flg_scr_arrow_down_fi = false;
            //＊回想選択α値操作
            min = 0;
            for (int i = 0; i < flg_sp_bgi_sel_fi.Length; i++) {
                min = 0;
                bool my_bgi_flg = false;
                // A thumbnail with at least one enabled entry fades down only to INT_TEXT_CLEAR.
                // One with none is forced unhighlighted and fades to 0. flg_sp_use_bgi needs at
                // least as many rows as flg_sp_bgi_sel_fi has entries.
                for (int j = 0; j < flg_sp_use_bgi[i].Length; j++) if (flg_sp_use_bgi[i][j]) { min = INT_TEXT_CLEAR; my_bgi_flg = true; }
                if (!my_bgi_flg) flg_sp_bgi_sel_fi[i] = false;
                speed = 20;
                if (!flg_sp_bgi_sel_fi[i]) speed *= -1;
                int_sp_bgi_sel_alpha[i] = ChangeAlpha(int_sp_bgi_sel_alpha[i], speed, min, 255);
            }
            //＊回想選択範囲選択α値操作
            speed = 20;
            // The back button brightens while hovered and dims toward INT_TEXT_CLEAR otherwise.
            if (!flg_sp_bgi_back_fi) speed *= -1;
            int_sp_bgi_back_alpha = ChangeAlpha(int_sp_bgi_back_alpha, speed, INT_TEXT_CLEAR, 255);
        }
    }
}
