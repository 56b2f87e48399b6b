/*
 * Routes one call's worth of player input by screen state. A positive int_sub_state hands control
 * to the sub-screen helpers. Otherwise int_state 220–229 drives ordinary text, 231–237 drives
 * choice lists, and 238 or 239 waits on a confirm box. Inside each state an else-if chain picks at
 * most one input per call in a fixed priority. Each input sets its flg_clickkeep or flg_keyskeep
 * latch so it acts only once until the latch is cleared, while wheel flags are consumed by
 * clearing them. Most inputs first reveal a hidden page through flg_draw_text, and only a later
 * press calls GetNextLineInput, EndEffect or writes int_sub_state to open a sub-screen.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace renvinix
{
    public partial class Program
    {
        #region "入力"
		/// <summary>
		/// Takes no arguments and returns nothing; every effect goes through shared static fields
		/// of Program. When int_sub_state is positive, only the three sub-screen helpers run, in
		/// the order key handling, read-text scroll list, then scroll bar alpha, so text, choice
		/// and box input are frozen while a sub-screen is open. When int_sub_state is 0 or below
		/// and int_state is outside 220–239 or equals 230, the method does nothing.
		/// </summary>
		private static void InputNovelProc()
		{
            // 小画面
            if (int_sub_state > 0)
            {
                //---- キー入力（小画面）
                InputKeysSub();

                //---- 既読スクロールリスト（小画面）
                ScrollList_AlreadyRead();

                //---- スクロールバーを変動
                ChangeAlphaScrollBar();
            }
            else
            {
                //---- 操作（通常）
                if (int_state >= 220 && int_state <= 229)
                {
                    // フェイドアウト中は入力不可、エンドボタンも押せないように
                    if (int_alpha_back > 0) return;

                    // 改ページでクリックした場合に必ずページ送り
                    if (flg_pass_end_line)
                    {
                        // Calls only reach here once int_alpha_back is 0; a fade returns early
                        // above and also skips the auto and skip steps at the end of this branch.
                        // When flg_pass_end_line is set, this branch runs on every call without
                        // checking any click or key. Because it heads the else-if chain, it blocks
                        // every other input below while the flag stays set. The else belongs to
                        // the inner flg_draw_text test, so with flg_can_input false nothing
                        // happens at all.
                        if (flg_can_input == true)
                            if (flg_draw_text == false)
                            {
                                // DrawPagePass is indexed by int_draw_line here and throughout
                                // this state, so that index must lie inside the array whenever the
                                // state is active. The text window is raised only when the current
                                // line asks for it through flg_txtwin; flg_draw_text is set either
                                // way.
                                if (DrawPagePass[int_draw_line].flg_txtwin)
                                    flg_draw_text_win = true;

                                // This first step only reveals the page; advancing waits for a
                                // later call on which flg_draw_text is already true.
                                flg_draw_text = true;
                            }
                            else
                            {
                                // Advances from the current line index. The auto and skip steps
                                // further down may call GetNextLineInput again within the same
                                // call.
                                GetNextLineInput(int_draw_line);
                            }
                    }
                    else if (flg_click[(int)en_MOUSE_STATE.RIGHT] == true && flg_clickkeep[(int)en_MOUSE_STATE.RIGHT] == false)
                    {
                        // The latch is set before the guard below, so a press that arrives while
                        // input is blocked or the line is empty is still consumed and will not
                        // open the menu on a later call while the latch stays set.
                        flg_clickkeep[(int)en_MOUSE_STATE.RIGHT] = true;
                        //---- エンドボタンを押された
                        if (flg_can_input == true && DrawPagePass[int_draw_line].str_txt != "")
                        {
                            // The end button needs a non-empty str_txt on the current line. Both
                            // skip flags are cleared here before the sub-screen takes over.
                            if (flg_skip_btn == true) flg_skip_btn = false;     // スキップボタン
                            if (flg_skip == true) flg_skip = false;             // スキップ
                            EndEffect();                                        // エフェクトをキャンセル
                            str_sel_play_menu = "";                             // 実行したメニューのシナリオ名
                            int_sub_state = 1;                                  // メニュー画面に移行
                            // Opening the menu plays SE94 and the quit box below plays SE91; both
                            // are found by name in str_use_se through GetFileElementNum.
                            PlaySound(1, GetFileElementNum(str_use_se, "SE94"));
                        }
                    }
                    else if (flg_click[(int)en_MOUSE_STATE.LEFT] == true && flg_clickkeep[(int)en_MOUSE_STATE.LEFT] == false && flg_keyskeep[17] == false)
                    {
                        // Skipped while flg_keyskeep[17] is set, so a held skip key blocks this
                        // advance. Auto play is cancelled even when flg_can_input is false.
                        flg_clickkeep[(int)en_MOUSE_STATE.LEFT] = true;
                        //---- オートテキストをキャンセル
                        if (flg_auto == true) flg_auto = false;
                        //---- 文字送りされた
                        if (flg_can_input == true)
                        {
                            // The cursor counter and the saved mouse position are updated only
                            // when the input is accepted. The menu and quit paths set
                            // int_draw_cursor_cnt to 0 instead of INT_DRAW_CURSOR_CNT_WAIT.
                            int_draw_cursor_cnt = INT_DRAW_CURSOR_CNT_WAIT;
                            int_mouse_posx_keep = int_mouse_posx;
                            int_mouse_posy_keep = int_mouse_posy;

                            // A press on a hidden page only shows it; a press on a shown page
                            // advances.
                            if (flg_draw_text == false)
                            {
                                if (DrawPagePass[int_draw_line].flg_txtwin)
                                    flg_draw_text_win = true;

                                flg_draw_text = true;
                            }
                            else
                            {
                                // Click slot 0 and key 13 clear flg_skip before advancing, so a
                                // manual advance stops an ongoing skip. Wheel slot 1 and keys 32
                                // and 34 advance without clearing it.
                                flg_skip = false;
                                GetNextLineInput(int_draw_line);
                            }
                        }
                    }
                    else if (flg_click[2] == true && flg_clickkeep[2] == false)
                    {
                        // Latched regardless of flg_can_input, like every other latch in this
                        // chain.
                        flg_clickkeep[2] = true;
                        //---- 右クリックされた
                        if (flg_can_input == true)
                        {
                            int_mouse_posx_keep = int_mouse_posx;
                            int_mouse_posy_keep = int_mouse_posy;
                            // Right click reveals a hidden page but never advances; on a shown
                            // page it only ends running effects through EndEffect.
                            if (flg_draw_text == false)
                            {
                                if (DrawPagePass[int_draw_line].flg_txtwin)
                                    flg_draw_text_win = true;

                                flg_draw_text = true;
                            }
                            else EndEffect();
                        }
                    }
                    else if (flg_wheel[1] == true && flg_keyskeep[17] == false)
                    {
                        // Wheel flags have no latch. The flag is cleared here so each wheel event
                        // is handled once, and int_wheel_cnt[1] counts the handled events.
                        flg_wheel[1] = false;
                        int_wheel_cnt[1]++;
                        //---- オートテキストをキャンセル
                        if (flg_auto == true) flg_auto = false;
                        if (flg_can_input == true)
                        {
                            int_draw_cursor_cnt = INT_DRAW_CURSOR_CNT_WAIT;
                            int_mouse_posx_keep = int_mouse_posx;
                            int_mouse_posy_keep = int_mouse_posy;

                            // Same reveal-then-advance order as click slot 0, but flg_skip is left
                            // as it is.
                            if (flg_draw_text == false)
                            {
                                if (DrawPagePass[int_draw_line].flg_txtwin)
                                    flg_draw_text_win = true;

                                flg_draw_text = true;
                            }
                            else GetNextLineInput(int_draw_line);
                        }
                    }
                    else if (flg_keys[16] == true && flg_keyskeep[16] == false)
                    {
                        // Key 16 opens the menu under the same guard as click slot 1. It also
                        // resets int_draw_cursor_cnt to 0 and saves the mouse position, which the
                        // click path does not do.
                        flg_keyskeep[16] = true;

                        //---- エンドボタンを押された
                        if (flg_can_input == true && DrawPagePass[int_draw_line].str_txt != "")
                        {
                            int_draw_cursor_cnt = 0;
                            int_mouse_posx_keep = int_mouse_posx;
                            int_mouse_posy_keep = int_mouse_posy;

                            if (flg_skip_btn == true) flg_skip_btn = false;     // スキップボタン
                            if (flg_skip == true) flg_skip = false;             // スキップ
                            EndEffect();                                        // エフェクトをキャンセル
                            str_sel_play_menu = "";                             // 実行したメニューのシナリオ名
                            int_sub_state = 1;                                  // メニュー画面に移行
                            PlaySound(1, GetFileElementNum(str_use_se, "SE94"));
                        }
                    }
                    else if (flg_keys[(int)en_KEY_STATE.ENTER] == true && flg_keyskeep[(int)en_KEY_STATE.ENTER] == false && flg_keyskeep[17] == false)
                    {
                        // Same steps as click slot 0, including clearing flg_skip before
                        // GetNextLineInput.
                        flg_keyskeep[(int)en_KEY_STATE.ENTER] = true;
                        //---- オートテキストをキャンセル
                        if (flg_auto == true) flg_auto = false;
                        //---- 文字送りされた
                        if (flg_can_input == true)
                        {
                            int_draw_cursor_cnt = INT_DRAW_CURSOR_CNT_WAIT;
                            int_mouse_posx_keep = int_mouse_posx;
                            int_mouse_posy_keep = int_mouse_posy;

                            if (flg_draw_text == false)
                            {
                                if (DrawPagePass[int_draw_line].flg_txtwin)
                                    flg_draw_text_win = true;

                                flg_draw_text = true;
                            }
                            else
                            {
                                flg_skip = false;
                                GetNextLineInput(int_draw_line);
                            }
                        }
                    }
                    else if (flg_keys[32] == true && flg_keyskeep[32] == false && flg_keyskeep[17] == false)
                    {
                        // Key 32 matches key 13 except that it leaves flg_skip set when advancing.
                        flg_keyskeep[32] = true;
                        //---- オートテキストをキャンセル
                        if (flg_auto == true) flg_auto = false;
                        //---- 文字送りされた
                        if (flg_can_input == true)
                        {
                            int_draw_cursor_cnt = INT_DRAW_CURSOR_CNT_WAIT;
                            int_mouse_posx_keep = int_mouse_posx;
                            int_mouse_posy_keep = int_mouse_posy;

                            if (flg_draw_text == false)
                            {
                                if (DrawPagePass[int_draw_line].flg_txtwin)
                                    flg_draw_text_win = true;

                                flg_draw_text = true;
                            }
                            else GetNextLineInput(int_draw_line);
                        }
                    }
                    else if (flg_keys[17] == true)
                    {
                        // There is no latch test and no flg_can_input test. While key 17 reads as
                        // pressed, every call that reaches this branch clears flg_skip and sets
                        // flg_skip_btn, which the skip step at the end uses to advance one line
                        // when CanSkip allows. Setting flg_keyskeep[17] is what blocks the click
                        // slot 0, wheel slot 1 and key 13, 32 and 34 advances on later calls. The
                        // menu and quit inputs still take priority.
                        flg_keyskeep[17] = true;
                        flg_skip = false;
                        flg_skip_btn = true;
                        //---- オートテキストをキャンセル
                        if (flg_auto == true) flg_auto = false;

                        // Auto play is cancelled and the cursor counter and saved mouse position
                        // are refreshed on each of these calls.
                        int_draw_cursor_cnt = INT_DRAW_CURSOR_CNT_WAIT;
                        int_mouse_posx_keep = int_mouse_posx;
                        int_mouse_posy_keep = int_mouse_posy;
                    }
                    else if (flg_wheel[0] == true)
                    {
                        // Wheel slot 0 is consumed like slot 1 and counted in int_wheel_cnt[0],
                        // but it is not blocked by key 17.
                        flg_wheel[0] = false;
                        int_wheel_cnt[0]++;

                        //---- マウスホイール  上 act_backフォーム起動
                        if (flg_can_input == true)
                        {
                            int_mouse_posx_keep = int_mouse_posx;
                            int_mouse_posy_keep = int_mouse_posy;
                            // A hidden page is revealed first; the backlog opens only from a page
                            // that is already shown.
                            if (flg_draw_text == false)
                            {
                                if (DrawPagePass[int_draw_line].flg_txtwin)
                                    flg_draw_text_win = true;

                                flg_draw_text = true;
                            }
                            else
                            {
                                EndEffect();

                                // int_sub_state_keep is set to 0 on the way into the backlog
                                // states; the quit paths set -1 instead.
                                int_sub_state_keep = 0;
                                // An empty TransitPage goes straight to state 23. It also skips
                                // the scroll setup below, which divides by the entry count.
                                if (TransitPage.Length > 0)
                                    int_sub_state = 20;                 // スクロールリスト経由でACTBACKを開く
                                else
                                    int_sub_state = 23;                 // スクロールリストなしでACTBACKを開く

                                //---- スクロールバーを位置に合わせて動かし、スクロールリストを移動
                                int int_scr_frame_size_y = INT_SCR_BAR_Y_MAX - INT_SCR_BAR_Y_MIN;
                                // int_change_pos_max is the entry count n of TransitPage.
                                int int_change_pos_max = TransitPage.Length;

                                if (int_change_pos_max > 0)
                                {
                                    // The bar is placed at INT_SCR_BAR_Y_MAX and the rate at 100
                                    // before ScrollRate applies the computed change.
                                    int_scr_draw_bar_y = INT_SCR_BAR_Y_MAX;
                                    int_scr_draw_pos_rate = 100;

                                    // The frame height cancels out: valu2 is 100 / n and valu3 is
                                    // 100 * (n - 1) / n. With n = 4 that gives 25, then 75, so the
                                    // change becomes 75 - 100 = -25.
                                    double dbl_valu1 = (double)int_scr_frame_size_y / (double)int_change_pos_max;
                                    double dbl_valu2 = dbl_valu1 / (double)int_scr_frame_size_y * 100;
                                    double dbl_valu3 = dbl_valu2 * ((double)int_change_pos_max - 1);
                                    // The change ranges from -100 at n = 1 toward 0 as n grows.
                                    // For n = 3, 66.67 rounds to 67, which gives -33. Math.Round
                                    // here rounds halves to even.
                                    int_scr_draw_pos_rate_change = (int)Math.Round(dbl_valu3) - 100;

                                    // These flags mark the bar as moved by the wheel rather than
                                    // by auto scroll before ScrollRate runs with the change and a
                                    // second argument of 0.
                                    flg_mov_scr_bar = true;
                                    flg_mov_scr_bar_auto = false;
                                    flg_wheel_scr_bar = true;
                                    ScrollRate(int_scr_draw_pos_rate_change, 0);

                                    //---- スクロールバーのアルファ値
                                    int_scr_frame_alpha = 0;
                                    // Resetting these to 0 makes the frame, the bar and both
                                    // arrows start fully transparent when the backlog opens.
                                    // flg_sel_scr_arrow_up is cleared with them.
                                    int_scr_bar_alpha = 0;
                                    flg_scr_arrow_up_fi = false;
                                    int_scr_arrow_up_alpha = 0;
                                    flg_sel_scr_arrow_up = false;
                                    flg_scr_arrow_down_fi = false;
                                    int_scr_arrow_down_alpha = 0;
                                }
                            }
                        }
                    }
                    else if (flg_keys[(int)en_KEY_STATE.PGUP] == true && flg_keyskeep[(int)en_KEY_STATE.PGUP] == false)
                    {
                        // Key 33 repeats the wheel slot 0 path but needs its latch, so it acts
                        // once until the latch is cleared.
                        flg_keyskeep[(int)en_KEY_STATE.PGUP] = true;

                        //---- マウスホイール  上 act_backフォーム起動
                        if (flg_can_input == true)
                        {
                            int_mouse_posx_keep = int_mouse_posx;
                            int_mouse_posy_keep = int_mouse_posy;
                            if (flg_draw_text == false)
                            {
                                if (DrawPagePass[int_draw_line].flg_txtwin)
                                    flg_draw_text_win = true;

                                flg_draw_text = true;
                            }
                            else
                            {
                                EndEffect();

                                int_sub_state_keep = 0;
                                // Same state choice as for the wheel: 20 with entries in
                                // TransitPage, 23 without.
                                if (TransitPage.Length > 0)
                                    int_sub_state = 20;                 // スクロールリスト経由でACTBACKを開く
                                else
                                    int_sub_state = 23;                 // スクロールリストなしでACTBACKを開く

                                //---- スクロールバーを位置に合わせて動かし、スクロールリストを移動
                                int int_scr_frame_size_y = INT_SCR_BAR_Y_MAX - INT_SCR_BAR_Y_MIN;
                                int int_change_pos_max = TransitPage.Length;

                                if (int_change_pos_max > 0)
                                {
                                    int_scr_draw_bar_y = INT_SCR_BAR_Y_MAX;
                                    int_scr_draw_pos_rate = 100;
                                    double dbl_valu1 = (double)int_scr_frame_size_y / (double)int_change_pos_max;
                                    double dbl_valu2 = dbl_valu1 / (double)int_scr_frame_size_y * 100;
                                    double dbl_valu3 = dbl_valu2 * ((double)int_change_pos_max - 1);
                                    int_scr_draw_pos_rate_change = (int)Math.Round(dbl_valu3) - 100;
                                    // Only this key path zeroes int_scr_input_keep_cnt; the wheel
                                    // paths leave it unchanged.
                                    int_scr_input_keep_cnt = 0;

                                    flg_mov_scr_bar = true;
                                    flg_mov_scr_bar_auto = false;
                                    flg_wheel_scr_bar = true;
                                    ScrollRate(int_scr_draw_pos_rate_change, 0);

                                    //---- スクロールバーのアルファ値
                                    int_scr_frame_alpha = 0;
                                    int_scr_bar_alpha = 0;
                                    flg_scr_arrow_up_fi = false;
                                    int_scr_arrow_up_alpha = 0;
                                    flg_sel_scr_arrow_up = false;
                                    flg_scr_arrow_down_fi = false;
                                    int_scr_arrow_down_alpha = 0;
                                }
                            }
                        }
                    }
                    else if (flg_keys[8] == true && flg_keyskeep[8] == false)
                    {
                        // Key 8 behaves like right click: it reveals a hidden page and otherwise
                        // only calls EndEffect. It also refreshes the cursor counter, which right
                        // click does not.
                        flg_keyskeep[8] = true;
                        if (flg_can_input == true)
                        {
                            int_draw_cursor_cnt = INT_DRAW_CURSOR_CNT_WAIT;
                            int_mouse_posx_keep = int_mouse_posx;
                            int_mouse_posy_keep = int_mouse_posy;

                            if (flg_draw_text == false)
                            {
                                if (DrawPagePass[int_draw_line].flg_txtwin)
                                    flg_draw_text_win = true;

                                flg_draw_text = true;
                            }
                            else EndEffect();
                        }
                    }
                    else if (flg_keys[(int)en_KEY_STATE.ESC] == true && flg_keyskeep[(int)en_KEY_STATE.ESC] == false)
                    {
                        // Key 27 uses the end button's guard but opens the quit box.
                        // int_sub_state_keep is set to -1 and SE91 is played.
                        flg_keyskeep[(int)en_KEY_STATE.ESC] = true;
                        //---- エンドボタンを押された
                        if (flg_can_input == true && DrawPagePass[int_draw_line].str_txt != "")
                        {
                            int_draw_cursor_cnt = 0;
                            int_mouse_posx_keep = int_mouse_posx;
                            int_mouse_posy_keep = int_mouse_posy;

                            if (flg_skip_btn == true) flg_skip_btn = false;     // スキップボタン
                            if (flg_skip == true) flg_skip = false;             // スキップ
                            EndEffect();                                        // エフェクトをキャンセル
                            str_sel_play_menu = "";                             // 実行したメニューのシナリオ名
                            int_sub_state_keep = -1;
                            int_sub_state = 9;                                  // ゲーム終了メッセージボックスに移行
                            PlaySound(1, GetFileElementNum(str_use_se, "SE91"));
                        }
                    }
                    else if (flg_keys[65] == true && flg_keyskeep[65] == false)
                    {
                        // Toggles auto play regardless of flg_can_input, and starting it sets
                        // int_alpha_auto to 255. Any advancing input above cancels auto play
                        // again.
                        flg_keyskeep[65] = true;

                        //---- [A]キーでオート再生
                        if (flg_auto == true) flg_auto = false;
                        else
                        {
                            flg_auto = true;
                            int_alpha_auto = 255;
                        }
                        int_draw_cursor_cnt = INT_DRAW_CURSOR_CNT_WAIT;
                        int_mouse_posx_keep = int_mouse_posx;
                        int_mouse_posy_keep = int_mouse_posy;

                    }
                    else if (flg_keys[(int)en_KEY_STATE.PGDN] == true && flg_keyskeep[(int)en_KEY_STATE.PGDN] == false && flg_keyskeep[17] == false)
                    {
                        // Key 34 advances like key 32 and is likewise blocked while
                        // flg_keyskeep[17] is set.
                        flg_keyskeep[(int)en_KEY_STATE.PGDN] = true;
                        //---- オートテキストをキャンセル
                        if (flg_auto == true) flg_auto = false;
                        //---- 文字送りされた
                        if (flg_can_input == true)
                        {
                            int_draw_cursor_cnt = INT_DRAW_CURSOR_CNT_WAIT;
                            int_mouse_posx_keep = int_mouse_posx;
                            int_mouse_posy_keep = int_mouse_posy;

                            if (flg_draw_text == false)
                            {
                                if (DrawPagePass[int_draw_line].flg_txtwin)
                                    flg_draw_text_win = true;

                                flg_draw_text = true;
                            }
                            else GetNextLineInput(int_draw_line);
                        }
                    }
                    else if (flg_keys[(int)en_KEY_STATE.UP] == true && flg_keyskeep[(int)en_KEY_STATE.UP] == false)
                    {
                        // Keys 38, 40, 37 and 39 are only latched in this state and cause no text
                        // action. The choice branch below tests the same latches for keys 38 and
                        // 40.
                        flg_keyskeep[(int)en_KEY_STATE.UP] = true;
                    }
                    else if (flg_keys[(int)en_KEY_STATE.DOWN] == true && flg_keyskeep[(int)en_KEY_STATE.DOWN] == false)
                    {
                        flg_keyskeep[(int)en_KEY_STATE.DOWN] = true;
                    }
                    else if (flg_keys[(int)en_KEY_STATE.LEFT] == true && flg_keyskeep[(int)en_KEY_STATE.LEFT] == false)
                    {
                        flg_keyskeep[(int)en_KEY_STATE.LEFT] = true;
                    }
                    else if (flg_keys[(int)en_KEY_STATE.RIGHT] == true && flg_keyskeep[(int)en_KEY_STATE.RIGHT] == false)
                    {
                        flg_keyskeep[(int)en_KEY_STATE.RIGHT] = true;
                    }
                    //---- オートメッセージ
                    if (flg_auto == true && int_cycle_auto_cnt >= int_cycle_auto)
                    {
                        // Auto advance waits for int_cycle_auto_cnt to reach int_cycle_auto and
                        // for both flg_end_eff_bgi and flg_end_eff_cha to be true. It does not
                        // fire while either effect flag is false. This method never resets
                        // int_cycle_auto_cnt.
                        if (flg_end_eff_bgi == true && flg_end_eff_cha == true && flg_can_input == true)
                        {
                            int_draw_cursor_cnt = INT_DRAW_CURSOR_CNT_WAIT;
                            int_mouse_posx_keep = int_mouse_posx;
                            int_mouse_posy_keep = int_mouse_posy;

                            // Unlike manual input, auto play reveals a hidden page and also
                            // advances within the same call.
                            if (flg_draw_text == false)
                            {
                                if (DrawPagePass[int_draw_line].flg_txtwin)
                                    flg_draw_text_win = true;

                                flg_draw_text = true;
                            }

                            // flg_skip is cleared first, so the skip step below cannot advance on
                            // flg_skip in this call; flg_skip_btn still can.
                            flg_skip = false;
                            GetNextLineInput(int_draw_line);
                        }
                    }
                    //---- スキップ中メッセージ
                    int int_read_line_next = int_read_line + int_set_line;
                    // int_read_line_next starts as int_read_line + int_set_line and is reduced by
                    // DrawPageAll.Length - 1 and by NextPage.Length when those arrays exist.
                    // Example: 50 + 3 = 53, then 53 - 4 + 1 = 50 for a DrawPageAll of 4, then 48
                    // for a NextPage of 2. CanSkip checks that line against str_load_ep.
                    if (DrawPageAll != null) int_read_line_next = int_read_line_next - DrawPageAll.Length + 1;
                    if (NextPage != null) int_read_line_next -= NextPage.Length;
                    // Both skip modes share the CanSkip gate. flg_skip keeps advancing on later
                    // calls, while flg_skip_btn is cleared after one advance and is set again in
                    // this method only by the key 17 branch. If CanSkip refuses, flg_skip_btn
                    // stays set. This runs after the input chain, so a skip advance can follow a
                    // manual advance in the same call.
                    if ((flg_skip == true || flg_skip_btn == true) && CanSkip(str_load_ep, int_read_line_next))
                    {
                        GetNextLineInput(int_draw_line);
                        flg_skip_btn = false;
                    }
                }
                else if (int_state >= 231 && int_state <= 237)
                {
                    //--選択肢が変更された場合、自動スキップとスキップボタンを解除
                    if (flg_skip == true) flg_skip = false;
                    // Both skip flags are cleared on every call in the choice state, so skipping
                    // stops at a choice list.
                    if (flg_skip_btn == true) flg_skip_btn = false;
                    // int_draw_posx is used as a vertical position: it holds the top of the
                    // current row and is compared with int_mouse_posy below.
                    int int_draw_posx = 0;
                    // int_ym, copied to draw_ym, is the gap above a row: 14, or 12 when
                    // int_win_size is 2. It widens each hover band upward and is added to every
                    // row step.
                    int int_ym = 14;
                    if (int_win_size == 2) int_ym = 12;
                    // draw_by, draw_mx and draw_mx2 are scaled through ConvWinSize_I2I; draw_mx3
                    // is scaled through ConvWinSizeFont.
                    int draw_by = ConvWinSize_I2I(126);
                    int draw_ym = int_ym;
                    int draw_mx = ConvWinSize_I2I(10);
                    int draw_mx2 = ConvWinSize_I2I(640);
                    int draw_mx3 = ConvWinSizeFont(28);
                    // draw_mx2 becomes the scaled 640 minus 15 widths of draw_mx3 and serves as
                    // the left origin for choice text. If the conversions returned their inputs,
                    // this would be 640 - 28 * 30 / 2 = 220.
                    draw_mx2 = draw_mx2 - draw_mx3 * 30 / 2;
                    // The first row top is draw_by + draw_mx + draw_ym, which is 126 + 10 + 14 =
                    // 150 with unscaled values. Window size 2 pulls it up by 13 more, and the
                    // pointer code below subtracts the same 13 from y_return.
                    int_draw_posx = draw_by + draw_mx + draw_ym;
                    if (int_win_size == 2) int_draw_posx = int_draw_posx - 13;
                    // Locals for the pointer code below. x_return and y_return hold the client
                    // point the system pointer is moved to.
                    int int_loop;
                    int cycle2;
                    double d;
                    int cel;
                    int xmax;
                    int xwork;
                    int xwork2;
                    int i;
                    bool j;
                    int x_return;
                    int y_return;
                    // str_sel_no is rebuilt on every call, so it is empty whenever the pointer is
                    // over no row. The key 38 and 40 code treats an empty value as no current
                    // choice. A keyboard move carries over to later calls only through the moved
                    // pointer.
                    str_sel_no = "";
                    for (int_loop = 0; int_loop <= int_draw_line; int_loop++)
                    {
                        // A row's band runs from draw_ym above its top to draw_mx below its text
                        // height. Unscaled with text size 28, a top of 150 gives the band [136,
                        // 188), and the next row's top is 150 + 28 + 10 + 14 = 202. Only the
                        // vertical position is tested.
                        if (int_mouse_posy >= int_draw_posx - draw_ym && int_mouse_posy < int_draw_posx + ConvWinSizeFont(int_text_size[int_loop]) + draw_mx)
                        {
                            // When bands overlap, the last matching line in the walk sets
                            // str_sel_no.
                            str_sel_no = DrawPagePass[int_loop].str_select_num;//カソール移動用の選択肢番号格納
                            //---- クリック
                            if (flg_click[(int)en_MOUSE_STATE.LEFT] == true && flg_clickkeep[(int)en_MOUSE_STATE.LEFT] == false)
                            {
                                // The latch is set inside the loop, so only the first hovered line
                                // in the walk can act on a click.
                                flg_clickkeep[(int)en_MOUSE_STATE.LEFT] = true;
                                //---- 文字送り
                                if (flg_can_input == true)
                                {
                                    // The advance passes int_loop, the hovered line, to
                                    // GetNextLineInput instead of int_draw_line, and that is how
                                    // the choice under the pointer is taken. The flg_txtwin test
                                    // still reads int_draw_line.
                                    if (!flg_draw_text)
                                    {
                                        if (DrawPagePass[int_draw_line].flg_txtwin)
                                            flg_draw_text_win = true;

                                        flg_draw_text = true;
                                    }
                                    else GetNextLineInput(int_loop);

                                }

                            }
                            //------------Enter---------------
                            else if (flg_keys[(int)en_KEY_STATE.ENTER] == true && flg_keyskeep[(int)en_KEY_STATE.ENTER] == false)
                            {
                                // Here key 13 takes the choice under the pointer exactly like a
                                // click, and key 17 does not block it as it does in the text
                                // state.
                                flg_keyskeep[(int)en_KEY_STATE.ENTER] = true;
                                //---- 文字送り
                                if (flg_can_input == true)
                                {
                                    if (!flg_draw_text)
                                    {
                                        if (DrawPagePass[int_draw_line].flg_txtwin)
                                            flg_draw_text_win = true;

                                        flg_draw_text = true;
                                    }
                                    else GetNextLineInput(int_loop);
                                }
                            }
                        }
                        //次の行に入り、次の行が表示中の場合X軸を増やす
                        if (DrawPagePass[int_loop].flg_next_line)
                        {
                            // The row top moves down only for a line marked flg_next_line that is
                            // also drawn through flg_draw_line; other lines share the current
                            // row's top.
                            if (DrawPagePass[int_loop].flg_draw_line == true)
                            {
                                int_draw_posx = int_draw_posx + ConvWinSizeFont(int_text_size[int_loop]) + draw_mx + draw_ym;
                            }
                        }
                    }
                    //---">"キー入力イベント------------------------------------------------------------------------------
                    if (flg_keys[(int)en_KEY_STATE.UP] == true && flg_keyskeep[(int)en_KEY_STATE.UP] == false)
                    {
                        // Key 38 moves the pointer to the previous choice, after revealing a
                        // hidden page if needed. This if heads a chain through keys 40, click slot
                        // 1, key 16, wheel slot 0, key 33 and key 27, so only one of them acts per
                        // call. The chain runs after the hover loop, so a click and one of these
                        // can both act in one call.
                        flg_keyskeep[(int)en_KEY_STATE.UP] = true;
                        //---- 文字送り
                        if (flg_draw_text == false)
                        {
                            if (DrawPagePass[int_draw_line].flg_txtwin)
                                flg_draw_text_win = true;

                            flg_draw_text = true;
                        }
                        else
                        {
                            //-----選択肢の処理　カーソル移動-----
                            if (str_sel_no == "")//カーソル移動用に追加
                            {
                                // With nothing hovered, key 38 starts from the choice of the last
                                // line and moves the pointer onto the first line that carries that
                                // number.
                                str_sel_no = DrawPagePass[int_draw_line].str_select_num;
                                x_return = draw_mx2;
                                // y_return starts at the first row top and grows by one full row
                                // for every line index passed before the target, without the
                                // flg_next_line test the hover loop uses.
                                y_return = draw_by + draw_mx + draw_ym;
                                if (int_win_size == 2) y_return = y_return - 13;
                                for (i = 0; i <= int_draw_line; i++)
                                {
                                    if (str_sel_no == DrawPagePass[i].str_select_num)
                                    {
                                        // The stored int_txt_posx picks one of three ways to find
                                        // x. For -4108, x is the scaled 640 minus half the text
                                        // width: GetByteText gives the width in half cells and cel
                                        // is half the scaled font. With 20 bytes at size 28
                                        // unscaled, cel is 14 and x is 640 - 20 * 14 / 2 = 500.
                                        if (DrawPagePass[i].int_txt_posx == -4108)
                                        {
                                            x_return = ConvWinSize_I2I(640);
                                            cycle2 = GetByteText(DrawPagePass[i].str_txt);
                                            cel = ConvWinSizeFont((int)DrawPagePass[i].dbl_txt_size) / 2;
                                            x_return = x_return - cycle2 * cel / 2;
                                        }
                                        else if (DrawPagePass[i].int_txt_posx == -4152)//@@@000012(4) 追加
                                        {
                                            // For -4152, x starts at draw_mx2 plus int_text_st_cel
                                            // steps of draw_mx3 * 29 / 19. It then moves left by
                                            // the full text width and right by two cels. Unscaled,
                                            // with draw_mx3 at 28, int_text_st_cel at 5 and 10
                                            // bytes at size 28: 812 / 19 * 5 truncates to 213, and
                                            // 220 + 213 - 140 + 28 = 321.
                                            xmax = draw_mx3 * 29;
                                            d = (double)xmax / 19d;
                                            xwork = (int)(d * DrawPagePass[i].int_text_st_cel);
                                            x_return = draw_mx2 + xwork;
                                            xwork2 = GetByteText(DrawPagePass[i].str_txt);
                                            cel = ConvWinSizeFont((int)DrawPagePass[i].dbl_txt_size) / 2;
                                            x_return = x_return - xwork2 * cel;
                                            x_return = x_return + cel * 2;//@@@000012(7) 修正
                                        }
                                        else
                                        {
                                            // For any other value, x is draw_mx2 plus the cell
                                            // offset. This x is written back to int_txt_posx, so
                                            // the entry keeps a pixel position in place of the
                                            // value the tests above compared.
                                            xmax = draw_mx3 * 29;
                                            d = (double)xmax / 19d;
                                            xwork = (int)(d * DrawPagePass[i].int_text_st_cel);
                                            x_return = draw_mx2 + xwork;
                                            DrawPagePass[i].int_txt_posx = x_return;
                                        }
                                        // Half the scaled line text size is added to both
                                        // coordinates; with size 28 unscaled, the point moves 14
                                        // right and 14 down.
                                        x_return = x_return + ConvWinSizeFont(int_text_size[i]) / 2;
                                        y_return = y_return + ConvWinSizeFont(int_text_size[i]) / 2;
                                        // PointToScreen turns the MainForm client point into
                                        // screen coordinates before Cursor.Position moves the
                                        // system pointer.
                                        System.Windows.Forms.Cursor.Position = MainForm.PointToScreen(new Point(x_return, y_return));
                                        break;
                                    }
                                    y_return = y_return + ConvWinSizeFont(int_text_size[i]) + draw_mx + draw_ym;
                                }
                            }
                            else
                            {
                                // With a hovered choice, the walk runs backward from the last
                                // line. j turns true on the first line of the current choice that
                                // it meets, and the next line visited with another number belongs
                                // to the previous choice.
                                j = false;
                                bool is_found = false;//カーソル位置検索フラグ
                                x_return = draw_mx2;
                                y_return = draw_by + draw_mx + draw_ym;
                                if (int_win_size == 2) y_return = y_return - 13;
                                for(int k = int_draw_line; k >= 0; k -= 1)
                                {
                                    // Lines below the current choice are passed over while j is
                                    // still false.
                                    if (str_sel_no == DrawPagePass[k].str_select_num)
                                    {
                                        j = true;
                                    }
                                    else if (j)
                                    {
                                        str_sel_no = DrawPagePass[k].str_select_num;
                                        // A forward walk from 0 to k finds the first line of the
                                        // new choice, so the pointer lands on its top line.
                                        for (i = 0; i <= k; i++)
                                        {
                                            if (str_sel_no == DrawPagePass[i].str_select_num)
                                            {
                                                // The forward walk meets the new number at index k
                                                // at the latest, so is_found is set whenever a
                                                // previous choice exists.
                                                is_found = true;
                                                if (DrawPagePass[i].int_txt_posx == -4108)
                                                {
                                                    x_return = ConvWinSize_I2I(640);
                                                    cycle2 = GetByteText(DrawPagePass[i].str_txt);
                                                    cel = ConvWinSizeFont((int)DrawPagePass[i].dbl_txt_size) / 2;
                                                    x_return = x_return - cycle2 * cel / 2;
                                                }
                                                else if (DrawPagePass[i].int_txt_posx == -4152) //@@@000012(4) 追加
                                                {
                                                    xmax = draw_mx3 * 29;
                                                    d = (double)xmax / 19d;
                                                    xwork = (int)(d * DrawPagePass[i].int_text_st_cel);
                                                    x_return = draw_mx2 + xwork;
                                                    xwork2 = GetByteText(DrawPagePass[i].str_txt);
                                                    cel = ConvWinSizeFont((int)DrawPagePass[i].dbl_txt_size) / 2;
                                                    x_return = x_return - xwork2 * cel;
                                                    x_return = x_return + cel * 2;//@@@000012(7) 修正
                                                }
                                                else
                                                {
                                                    xmax = draw_mx3 * 29;
                                                    d = (double)xmax / 19d;
                                                    xwork = (int)(d * DrawPagePass[i].int_text_st_cel);
                                                    x_return = draw_mx2 + xwork;
                                                    DrawPagePass[i].int_txt_posx = x_return;
                                                }
                                                x_return = x_return + ConvWinSizeFont(int_text_size[i]) / 2;
                                                y_return = y_return + ConvWinSizeFont(int_text_size[i]) / 2;
                                                System.Windows.Forms.Cursor.Position = MainForm.PointToScreen(new Point(x_return, y_return));
                                                break;
                                            }
                                            y_return = y_return + ConvWinSizeFont(int_text_size[i]) + draw_mx + draw_ym;
                                        }
                                        // This break ends the backward walk at the first different
                                        // choice.
                                        break;
                                    }
                                }

                                // カーソル未移行時に対応
                                if(!is_found)
                                {
                                    //---- カーソル移動位置 初期化
                                    str_sel_no = DrawPagePass[int_draw_line].str_select_num;
                                    // No previous choice exists when the current one is the
                                    // topmost, so key 38 wraps to the choice of the last line,
                                    // placed exactly as in the no-hover case.
                                    x_return = draw_mx2;
                                    y_return = draw_by + draw_mx + draw_ym;
                                    if (int_win_size == 2) y_return = y_return - 13;
                                    for (i = 0; i <= int_draw_line; i++)
                                    {
                                        if (str_sel_no == DrawPagePass[i].str_select_num)
                                        {
                                            if (DrawPagePass[i].int_txt_posx == -4108)
                                            {
                                                x_return = ConvWinSize_I2I(640);
                                                cycle2 = GetByteText(DrawPagePass[i].str_txt);
                                                cel = ConvWinSizeFont((int)DrawPagePass[i].dbl_txt_size) / 2;
                                                x_return = x_return - cycle2 * cel / 2;
                                            }
                                            else if (DrawPagePass[i].int_txt_posx == -4152) //@@@000012(4) 追加
                                            {
                                                xmax = draw_mx3 * 29;
                                                d = (double)xmax / 19d;
                                                xwork = (int)(d * DrawPagePass[i].int_text_st_cel);
                                                x_return = draw_mx2 + xwork;
                                                xwork2 = GetByteText(DrawPagePass[i].str_txt);
                                                cel = ConvWinSizeFont((int)DrawPagePass[i].dbl_txt_size) / 2;
                                                x_return = x_return - xwork2 * cel;
                                                x_return = x_return + cel * 2;//@@@000012(7) 修正
                                            }
                                            else
                                            {
                                                xmax = draw_mx3 * 29;
                                                d = (double)xmax / 19d;
                                                xwork = (int)(d * DrawPagePass[i].int_text_st_cel);
                                                x_return = draw_mx2 + xwork;
                                                DrawPagePass[i].int_txt_posx = x_return;
                                            }
                                            x_return = x_return + ConvWinSizeFont(int_text_size[i]) / 2;
                                            y_return = y_return + ConvWinSizeFont(int_text_size[i]) / 2;
                                            System.Windows.Forms.Cursor.Position = MainForm.PointToScreen(new Point(x_return, y_return));
                                            break;
                                        }
                                        y_return = y_return + ConvWinSizeFont(int_text_size[i]) + draw_mx + draw_ym;
                                    }
                                }
                            }
                            //-----選択肢の処理ここまで-----
                        }
                    }
                    //--カーソル移動 <----------
                    //---">"キー入力イベントここまで----------------------------------------------------------------------------------------


                    //---"<"キー入力イベント--------------------------------------------------------------------------------------------------
                    else if (flg_keys[(int)en_KEY_STATE.DOWN] == true && flg_keyskeep[(int)en_KEY_STATE.DOWN] == false)
                    {
                        // Key 40 moves the pointer to the next choice, after revealing a hidden
                        // page if needed.
                        flg_keyskeep[(int)en_KEY_STATE.DOWN] = true;
                        //---- 文字送り
                        if (flg_draw_text == false)
                        {
                            if (DrawPagePass[int_draw_line].flg_txtwin)
                                flg_draw_text_win = true;

                            flg_draw_text = true;
                        }
                        else
                        {
                            //-----選択肢の処理-----
                            if (str_sel_no == "")
                            {
                                str_sel_no = DrawPagePass[0].str_select_num;
                                i = 0;
                                x_return = draw_mx2;
                                y_return = draw_by + draw_mx + draw_ym;
                                if (int_win_size == 2) y_return = y_return - 13;
                                if (DrawPagePass[i].int_txt_posx == -4108)
                                {
                                    x_return = ConvWinSize_I2I(640);
                                    cycle2 = GetByteText(DrawPagePass[i].str_txt);
                                    cel = ConvWinSizeFont((int)DrawPagePass[i].dbl_txt_size) / 2;
                                    x_return = x_return - cycle2 * cel / 2;
                                }
                                else if (DrawPagePass[i].int_txt_posx == -4152) //@@@000012(4) 追加
                                {
                                    xmax = draw_mx3 * 29;
                                    d = (double)xmax / 19d;
                                    xwork = (int)(d * DrawPagePass[i].int_text_st_cel);
                                    x_return = draw_mx2 + xwork;
                                    xwork2 = GetByteText(DrawPagePass[i].str_txt);
                                    cel = ConvWinSizeFont((int)DrawPagePass[i].dbl_txt_size) / 2;
                                    x_return = x_return - xwork2 * cel;
                                    x_return = x_return + cel * 2;//@@@000012(7) 修正
                                }
                                else
                                {
                                    xmax = draw_mx3 * 29;
                                    d = (double)xmax / 19d;
                                    xwork = (int)(d * DrawPagePass[i].int_text_st_cel);
                                    x_return = draw_mx2 + xwork;
                                    DrawPagePass[i].int_txt_posx = x_return;
                                }
                                x_return = x_return + ConvWinSizeFont(int_text_size[i]) / 2;
                                y_return = y_return + ConvWinSizeFont(int_text_size[i]) / 2;
                                System.Windows.Forms.Cursor.Position = MainForm.PointToScreen(new Point(x_return, y_return));
                            }
                            else
                            {
                                // With a hovered choice, the walk runs forward. j marks the
                                // current choice, and the first line after it with another number
                                // becomes the next choice, with the pointer placed on that very
                                // line.
                                j = false;
                                bool is_found = false;//カーソル位置検索フラグ
                                x_return = draw_mx2;
                                y_return = draw_by + draw_mx + draw_ym;
                                if (int_win_size == 2) y_return = y_return - 13;
                                for (i = 0; i <= int_draw_line; i++)
                                {
                                    if (str_sel_no == DrawPagePass[i].str_select_num)
                                    {
                                        j = true;
                                    }
                                    else if (j)
                                    {
                                        str_sel_no = DrawPagePass[i].str_select_num;
                                        is_found = true;
                                        if (DrawPagePass[i].int_txt_posx == -4108)
                                        {
                                            x_return = ConvWinSize_I2I(640);
                                            cycle2 = GetByteText(DrawPagePass[i].str_txt);
                                            cel = ConvWinSizeFont((int)DrawPagePass[i].dbl_txt_size) / 2;
                                            x_return = x_return - cycle2 * cel / 2;
                                        }
                                        else if (DrawPagePass[i].int_txt_posx == -4152) //@@@000012(4) 追加
                                        {
                                            xmax = draw_mx3 * 29;
                                            d = (double)xmax / 19d;
                                            xwork = (int)(d * DrawPagePass[i].int_text_st_cel);
                                            x_return = draw_mx2 + xwork;
                                            xwork2 = GetByteText(DrawPagePass[i].str_txt);
                                            cel = ConvWinSizeFont((int)DrawPagePass[i].dbl_txt_size) / 2;
                                            x_return = x_return - xwork2 * cel;
                                            x_return = x_return + cel * 2;//@@@000012(7) 修正
                                        }
                                        else
                                        {
                                            xmax = draw_mx3 * 29;
                                            d = (double)xmax / 19d;
                                            xwork = (int)(d * DrawPagePass[i].int_text_st_cel);
                                            x_return = draw_mx2 + xwork;
                                            DrawPagePass[i].int_txt_posx = x_return;
                                        }
                                        x_return = x_return + ConvWinSizeFont(int_text_size[i]) / 2;
                                        y_return = y_return + ConvWinSizeFont(int_text_size[i]) / 2;
                                        System.Windows.Forms.Cursor.Position = MainForm.PointToScreen(new Point(x_return, y_return));
                                        break;
                                    }
                                    // y_return grows by one row for each line passed, so it is
                                    // already at the target row when the match breaks out.
                                    y_return = y_return + ConvWinSizeFont(int_text_size[i]) + draw_mx + draw_ym;
                                }
                                if(!is_found)
                                {
                                    //---- 移動位置初期化
                                    str_sel_no = DrawPagePass[0].str_select_num;
                                    i = 0;
                                    x_return = draw_mx2;
                                    y_return = draw_by + draw_mx + draw_ym;
                                    if (int_win_size == 2) y_return = y_return - 13;
                                    if (DrawPagePass[i].int_txt_posx == -4108)
                                    {
                                        x_return = ConvWinSize_I2I(640);
                                        cycle2 = GetByteText(DrawPagePass[i].str_txt);
                                        cel = ConvWinSizeFont((int)DrawPagePass[i].dbl_txt_size) / 2;
                                        x_return = x_return - cycle2 * cel / 2;
                                    }
                                    else if (DrawPagePass[i].int_txt_posx == -4152) //@@@000012(4) 追加
                                    {
                                        xmax = draw_mx3 * 29;
                                        d = (double)xmax / 19d;
                                        xwork = (int)(d * DrawPagePass[i].int_text_st_cel);
                                        x_return = draw_mx2 + xwork;
                                        xwork2 = GetByteText(DrawPagePass[i].str_txt);
                                        cel = ConvWinSizeFont((int)DrawPagePass[i].dbl_txt_size) / 2;
                                        x_return = x_return - xwork2 * cel;
                                        x_return = x_return + cel * 2;//@@@000012(7) 修正
                                    }
                                    else
                                    {
                                        xmax = draw_mx3 * 29;
                                        d = (double)xmax / 19d;
                                        xwork = (int)(d * DrawPagePass[i].int_text_st_cel);
                                        x_return = draw_mx2 + xwork;
                                        DrawPagePass[i].int_txt_posx = x_return;
                                    }
                                    x_return = x_return + ConvWinSizeFont(int_text_size[i]) / 2;
                                    y_return = y_return + ConvWinSizeFont(int_text_size[i]) / 2;
                                    System.Windows.Forms.Cursor.Position = MainForm.PointToScreen(new Point(x_return, y_return));
                                }
                            }
                            //-----選択肢の処理ここまで-----
                        }
                    }
                    //----"<"キー入力イベントここまで---------------------------------------------------------------------

                    //---- 選択されました
                    else if (flg_click[(int)en_MOUSE_STATE.RIGHT] == true && flg_clickkeep[(int)en_MOUSE_STATE.RIGHT] == false)
                    {
                        // In the choice state the menu opens without the non-empty text test of
                        // the text state, and int_loop_wk and str_sel_no are reset. The skip flags
                        // were already cleared at the top of this branch.
                        flg_clickkeep[(int)en_MOUSE_STATE.RIGHT] = true;

                        if (flg_can_input)
                        {
                            int_loop_wk = 0;
                            str_sel_no = "";
                            str_sel_play_menu = "";                      // 実行したメニューのシナリオ名
                            int_sub_state = 1;                              // メニュー画面に移行
                            PlaySound(1, GetFileElementNum(str_use_se, "SE94"));
                        }
                    }
                    //---- 選択されました
                    else if (flg_keys[16] == true && flg_keyskeep[16] == false)
                    {
                        // Key 16 repeats the click slot 1 menu path and, unlike the text state,
                        // leaves the cursor counter and the saved mouse position alone.
                        flg_keyskeep[16] = true;

                        if (flg_can_input)
                        {
                            int_loop_wk = 0;
                            str_sel_no = "";
                            str_sel_play_menu = "";                      // 実行したメニューのシナリオ名
                            int_sub_state = 1;                              // メニュー画面に移行
                            PlaySound(1, GetFileElementNum(str_use_se, "SE94"));
                        }
                    }
                    else if (flg_wheel[0] == true)
                    {
                        // Wheel slot 0 and key 33 open the backlog as in the text state but set
                        // int_draw_cursor_cnt to 0. They reset only the frame and bar alphas and
                        // leave the arrow fields and int_scr_input_keep_cnt untouched.
                        flg_wheel[0] = false;
                        int_wheel_cnt[0]++;
                        //---- マウスホイール  上 act_backフォーム起動
                        if (flg_can_input == true)
                        {
                            int_draw_cursor_cnt = 0;
                            int_mouse_posx_keep = int_mouse_posx;
                            int_mouse_posy_keep = int_mouse_posy;
                            if (flg_draw_text == false)
                            {
                                if (DrawPagePass[int_draw_line].flg_txtwin)
                                    flg_draw_text_win = true;

                                flg_draw_text = true;
                            }
                            else
                            {
                                EndEffect();

                                int_sub_state_keep = 0;
                                // An empty TransitPage goes to state 23 and skips the scroll
                                // setup, exactly as in the text state.
                                if (TransitPage.Length > 0)
                                    int_sub_state = 20;                 // スクロールリスト経由でACTBACKを開く
                                else
                                    int_sub_state = 23;                 // スクロールリストなしでACTBACKを開く

                                //---- スクロールバーを位置に合わせて動かし、スクロールリストを移動
                                int int_scr_frame_size_y = INT_SCR_BAR_Y_MAX - INT_SCR_BAR_Y_MIN;
                                int int_change_pos_max = TransitPage.Length;

                                if (int_change_pos_max > 0)
                                {
                                    int_scr_draw_bar_y = INT_SCR_BAR_Y_MAX;
                                    int_scr_draw_pos_rate = 100;

                                    // Same change formula as above: round(100 * (n - 1) / n) -
                                    // 100, for example -25 for 4 entries.
                                    double dbl_valu1 = (double)int_scr_frame_size_y / (double)int_change_pos_max;
                                    double dbl_valu2 = dbl_valu1 / (double)int_scr_frame_size_y * 100;
                                    double dbl_valu3 = dbl_valu2 * ((double)int_change_pos_max - 1);
                                    int_scr_draw_pos_rate_change = (int)Math.Round(dbl_valu3) - 100;

                                    flg_mov_scr_bar = true;
                                    flg_mov_scr_bar_auto = false;
                                    flg_wheel_scr_bar = true;
                                    ScrollRate(int_scr_draw_pos_rate_change, 0);

                                    //---- スクロールバーのアルファ値
                                    int_scr_frame_alpha = 0;
                                    int_scr_bar_alpha = 0;
                                }
                            }
                        }
                    }
                    else if (flg_keys[(int)en_KEY_STATE.PGUP] == true && flg_keyskeep[(int)en_KEY_STATE.PGUP] == false)
                    {
                        // Needs its latch, unlike wheel slot 0.
                        flg_keyskeep[(int)en_KEY_STATE.PGUP] = true;

                        //---- マウスホイール  上 act_backフォーム起動
                        if (flg_can_input == true)
                        {
                            int_draw_cursor_cnt = 0;
                            int_mouse_posx_keep = int_mouse_posx;
                            int_mouse_posy_keep = int_mouse_posy;
                            if (flg_draw_text == false)
                            {
                                if (DrawPagePass[int_draw_line].flg_txtwin)
                                    flg_draw_text_win = true;

                                flg_draw_text = true;
                            }
                            else
                            {
                                EndEffect();

                                int_sub_state_keep = 0;
                                if (TransitPage.Length > 0)
                                    int_sub_state = 20;                 // スクロールリスト経由でACTBACKを開く
                                else
                                    int_sub_state = 23;                 // スクロールリストなしでACTBACKを開く

                                //---- スクロールバーを位置に合わせて動かし、スクロールリストを移動
                                int int_scr_frame_size_y = INT_SCR_BAR_Y_MAX - INT_SCR_BAR_Y_MIN;
                                int int_change_pos_max = TransitPage.Length;

                                if (int_change_pos_max > 0)
                                {
                                    int_scr_draw_bar_y = INT_SCR_BAR_Y_MAX;
                                    int_scr_draw_pos_rate = 100;
                                    double dbl_valu1 = (double)int_scr_frame_size_y / (double)int_change_pos_max;
                                    double dbl_valu2 = dbl_valu1 / (double)int_scr_frame_size_y * 100;
                                    double dbl_valu3 = dbl_valu2 * ((double)int_change_pos_max - 1);
                                    int_scr_draw_pos_rate_change = (int)Math.Round(dbl_valu3) - 100;

                                    flg_mov_scr_bar = true;
                                    flg_mov_scr_bar_auto = false;
                                    flg_wheel_scr_bar = true;
                                    ScrollRate(int_scr_draw_pos_rate_change, 0);

                                    //---- スクロールバーのアルファ値
                                    int_scr_frame_alpha = 0;
                                    int_scr_bar_alpha = 0;
                                }
                            }
                        }
                    }
                    else if (flg_keys[(int)en_KEY_STATE.ESC] == true && flg_keyskeep[(int)en_KEY_STATE.ESC] == false)
                    {
                        // The quit box opens here without the non-empty line test of the text
                        // state, and int_loop_wk is reset as well.
                        flg_keyskeep[(int)en_KEY_STATE.ESC] = true;
                        //---- エンドボタンを押された
                        if (flg_can_input)
                        {
                            int_draw_cursor_cnt = 0;
                            int_mouse_posx_keep = int_mouse_posx;
                            int_mouse_posy_keep = int_mouse_posy;
                            int_loop_wk = 0;
                            if (flg_skip_btn == true) flg_skip_btn = false;     // スキップボタン
                            if (flg_skip == true) flg_skip = false;             // スキップ
                            EndEffect();                                        // エフェクトをキャンセル
                            str_sel_play_menu = "";                             // 実行したメニューのシナリオ名
                            int_sub_state_keep = -1;
                            int_sub_state = 9;                                  // ゲーム終了メッセージボックスに移行
                            PlaySound(1, GetFileElementNum(str_use_se, "SE91"));
                        }
                    }
                }
                //---- 条件分岐メッセージボックス
                else if (int_state == 238 || int_state == 239)
                {
                    // An int_loop_wk of 0 marks the start of the box: flg_end_mesbox is cleared
                    // and the box is requested for drawing. This method only ever resets
                    // int_loop_wk and never raises it.
                    if (int_loop_wk == 0)
                    {
                        flg_end_mesbox = false;
                        flg_draw_mesbox = true;
                    }

                    // All input is ignored until int_loop_wk reaches 24.
                    if (int_loop_wk < 24)
                        return;

                    // SE89 plays on a call where int_loop_wk is exactly 24 and the box has not
                    // been ended.
                    if (int_loop_wk == 24 && flg_end_mesbox == false) PlaySound(1, GetFileElementNum(str_use_se, "SE89"));

                    // Once the box has ended, flg_skip_delay is cleared, and the state switches
                    // only after flg_draw_mesbox turns false: 238 returns to 200 and 239 to 100.
                    // Until then these calls do nothing more.
                    if(flg_end_mesbox)
                    {
                        flg_skip_delay = false;
                        if (!flg_draw_mesbox)
                        {
                            if (int_state == 238)
                                int_state = 200;
                            else if (int_state == 239)
                                int_state = 100;
                        }
                    }
                    else if (InputMessageBoxOK() > 0)
                    {
                        // When to_front is true, this OK does not end the box, and another round
                        // starts from int_loop_wk 0.
                        bool to_front = false;
                        //---- メッセージボックスの座標を保持
                        int_mouse_posx_keep = int_mouse_posx;
                        int_mouse_posy_keep = int_mouse_posy;
                        //---- 特殊UPDがTRUEの場合
                        if ((flg_special_upd || flg_tips_upd) && !flg_tips)
                        { //修正箇所（HPA+UPDべた表示対応）
                            // Pending special or tips updates are promoted to their active flags
                            // only while flg_tips is false. If flg_tips is already true, a pending
                            // special update is not promoted here either.
                            if (flg_special_upd)
                            {
                                flg_special_upd = false;
                                flg_special = true;
                            }
                            if (flg_tips_upd)
                            {
                                flg_tips_upd = false;
                                flg_tips = true;
                            }
                            // Resetting int_loop_wk restarts the box sequence. If any transit
                            // update flag is also pending, to_front becomes true and the next OK
                            // clears those flags below. Example: with flg_special_upd and
                            // flg_transit_eve_upd pending, the first OK sets flg_special and keeps
                            // the box open, and the second OK clears flg_transit_eve_upd and ends
                            // it.
                            int_loop_wk = 0;
                            if (flg_transit_eve_upd || flg_transit_bgm_upd || flg_transit_tips_upd)//修正箇所（HPA+UPDべた表示対応）
                                to_front = true;
                        }
                        else if (flg_transit_eve_upd || flg_transit_bgm_upd || flg_transit_tips_upd)
                        {
                            // All three transit update flags are cleared together on one OK.
                            if (flg_transit_eve_upd) flg_transit_eve_upd = false;
                            if (flg_transit_bgm_upd) flg_transit_bgm_upd = false;
                            if (flg_transit_tips_upd) flg_transit_tips_upd = false;
                            int_loop_wk = 0;
                        }
                        // Without to_front, the OK ends the box. flg_end_mesbox lets the branch
                        // above switch int_state on a later call, and CreateGlobalData runs once
                        // for this ending.
                        if (!to_front)
                        {
                            //---- エンドボタン
                            flg_end_mesbox = true;
                            flg_skip_delay = false;
                            CreateGlobalData();
                        }
                    }
                }
            }
		}
        #endregion
    }
}
