/*
 * Turns each frame's mouse and key flags into actions for three screens: the novel text screen, an
 * episode title screen, and the save and load screen. A press is detected by pairing each
 * flg_click or flg_keys entry with a keep flag, which a handler sets when it consumes the press,
 * so most held buttons act only once; wheel flags are cleared instead. Text advances from clicks,
 * auto mode and skip mode all go through ProcEyechatch. ProcEyechatch either jumps the command
 * step to the INPUT step with every animation element made visible, or moves one step on. CanSkip
 * decides from Global.transit_ep and Global.transit_line whether a line may be skipped. On the
 * save screen, hover tests pick the tab, slot, delete and cancel targets, arrow and Tab keys move
 * the system cursor onto a target for a later frame's hover test, and
 * InputManageSaveData_LeftClick turns the selection into a state change.
 */
using System;  // 句点プロセス用ヘッダファイル
using System.Windows.Forms;  // 句点プロセス用ヘッダファイル
using System.Threading;  // 句点プロセス用ヘッダファイル
using System.IO;  // 句点プロセス用ヘッダファイル
using Microsoft.DirectX;  // 句点プロセス用ヘッダファイル
using Microsoft.DirectX.Direct3D;  // 句点プロセス用ヘッダファイル=inputのみ
using Microsoft.DirectX.DirectSound;  // 句点プロセス用ヘッダファイル


//---------------------------------------------------------------------
// [ cファイルで取得した情報を再現する ]
//---------------------------------------------------------------------
namespace renvinix {

    public partial class Program {

       // プロセス-コマンド入力-[通常小説画面]
        static void InputNovelProcCommand() {
            // A positive int_sub_state means the scroll list opened by the wheel and PageUp
            // branches below is active. While it is, input goes only to these three list handlers
            // in this fixed order, and no text advance, auto step or skip step runs.
            if ( int_sub_state > 0 ) {
                InputKeysSub();
                ScrollList_AlreadyRead();
                ChangeAlphaScrollBar();
            } else {
                // flg_proc records that a manual advance was accepted this frame. The else-if
                // chain lets only one input act per frame, in this priority: left click, wheel
                // index 1, Space, Enter, Ctrl, then wheel index 0 and PageUp.
                bool flg_proc = false;
                // A click counts only on its first frame because flg_clickkeep[(int)en_MOUSE_STATE.LEFT] is set here, so
                // holding the button does not advance again. The click is ignored while Ctrl's
                // keep flag 17 is set.
                if ( flg_click[(int)en_MOUSE_STATE.LEFT] & !flg_clickkeep[(int)en_MOUSE_STATE.LEFT] & !flg_keyskeep[17] ) {
                    flg_clickkeep[(int)en_MOUSE_STATE.LEFT] = true;
                    // Every branch that sets flg_proc also turns off auto mode, and all of them
                    // except Ctrl turn off skip mode here, so a manual advance hands control back
                    // to the player.
                    if ( flg_auto ) flg_auto = false;
                    if ( flg_skip ) flg_skip = false;
                    flg_proc = true;
                } else if ( flg_wheel[1] & !flg_keyskeep[17] ) {
                    // Wheel flags are one-off events rather than held states, so the flag itself
                    // is cleared instead of a keep flag being set; int_wheel_cnt[1] counts the
                    // notches consumed.
                    flg_wheel[1] = false;
                    int_wheel_cnt[1] ++;
                    if ( flg_auto ) flg_auto = false;
                    if ( flg_skip ) flg_skip = false;
                    flg_proc = true;
                } else if ( flg_keys[32] & !flg_keyskeep[32] ) {  // space on
                    // Space has no Ctrl guard, unlike click and Enter, so it still advances while
                    // Ctrl's keep flag is set.
                    flg_keyskeep[32] = true;
                    if ( flg_auto ) flg_auto = false;
                    if ( flg_skip ) flg_skip = false;
                    flg_proc = true;
                } else if ( flg_keys[(int)en_KEY_STATE.ENTER] & !flg_keyskeep[(int)en_KEY_STATE.ENTER] & !flg_keyskeep[17] ) {  //Enter on
                    flg_keyskeep[(int)en_KEY_STATE.ENTER] = true;
                    if ( flg_auto ) flg_auto = false;
                    if ( flg_skip ) flg_skip = false;
                    flg_proc = true;
                } else if ( flg_keys[17] ) {
                    // Ctrl has no keep test, so this branch runs again on every frame the key is
                    // held. flg_skip is cleared, leaving the held key as the only skip source, and
                    // flg_skip_btn is set. Because flg_proc is also set, the call at the end fires
                    // each frame whether or not CanSkip accepts the line.
                    flg_keyskeep[17] = true;
                    flg_skip = false;
                    flg_skip_btn = true;
                    if ( flg_auto ) flg_auto = false;
                    flg_proc = true;
                } else if ( flg_wheel[0] & int_state == 227 ) {
                    // Wheel index 0 (and PageUp below) opens the scroll list only in state 227,
                    // which ProcEyechatch sets after state 226. It chooses sub state 20 when
                    // TransitPage has entries and 23 when it is empty. It never sets flg_proc, so
                    // no text advances on that frame.
                    flg_wheel[0] = false;
                    int_wheel_cnt[0] ++;
                    int_sub_state_keep = 0;
                    if ( TransitPage.Length > 0 ) {
                        int_sub_state = 20;  // enable click : list
                    } else {
                        int_sub_state = 23;  // enable click : no list
                    }

                    int int_scr_bar_y_height;
                    int int_scr_bar_y_keisu;
                    double dbl_scr_temp_num;
                    double dbl_scr_temp_per;
                    double dbl_scr_temp_per_one;

                    // The bar height H cancels out of steps ① to ③: num = H/n, per_one = num/H*100
                    // = 100/n, and per = 100(n-1)/n, where n is TransitPage.Length. For n = 4:
                    // per_one = 25, per = 75, and the change is 75 - 100 = -25. For n = 1 the
                    // change is -100.
                    int_scr_bar_y_height = INT_SCR_BAR_Y_MAX - INT_SCR_BAR_Y_MIN;
                    int_scr_bar_y_keisu = TransitPage.Length ;
                    // With no TransitPage entries nothing is positioned, which also keeps step ①
                    // from dividing by zero.
                    if ( int_scr_bar_y_keisu > 0 ) {
                        // スクロールバー-サブ-位置補正
                        int_scr_draw_bar_y = INT_SCR_BAR_Y_MAX;
                        // The bar is set to INT_SCR_BAR_Y_MAX and the rate to 100 before
                        // ScrollRate is called, so each opening starts from the same position no
                        // matter where the list was left.
                        int_scr_draw_pos_rate = 100;
                        // 計算①
                        dbl_scr_temp_num = (double)(int_scr_bar_y_height) / (double)(int_scr_bar_y_keisu);
                        // 計算②
                        dbl_scr_temp_per_one = (dbl_scr_temp_num / (double)int_scr_bar_y_height) * 100;
                        // 計算③
                        dbl_scr_temp_per = dbl_scr_temp_per_one * ((double)int_scr_bar_y_keisu -1);
        
                        // Math.Round uses banker's rounding by default. For n = 8, per = 87.5
                        // rounds to 88, giving -12; for n = 3, per = 66.67 rounds to 67, giving
                        // -33.
                        int_scr_draw_pos_rate_change = (int)Math.Round(dbl_scr_temp_per) - 100;
                        // The bar is marked as moving, as not auto-moving and as wheel-driven
                        // before ScrollRate is called with the change and 0.
                        flg_mov_scr_bar = true;
                        flg_mov_scr_bar_auto = false;
                        flg_wheel_scr_bar = true;
        
                        ScrollRate( int_scr_draw_pos_rate_change, 0);
        
                        // The frame and bar alphas restart at 0, so both begin fully transparent
                        // when the list opens.
                        int_scr_frame_alpha = 0;
                        int_scr_bar_alpha = 0;
                    }
                } else if ( flg_keys[(int)en_KEY_STATE.PGUP] & !flg_keyskeep[(int)en_KEY_STATE.PGUP] & int_state == 227 ) {  // PageUP
                    // PageUp repeats the wheel branch's work exactly. Its keep flag is set first,
                    // so holding the key opens the list only once.
                    flg_keyskeep[(int)en_KEY_STATE.PGUP] = true;
                    if (int_state != 227) return;  // ※正常系では起こりえないが、PageUPを連打した時に異常終了するので、保険をかけて戻す。
                    int_sub_state_keep = 0;
                    if ( TransitPage.Length > 0 ) {
                        int_sub_state = 20;  // enable click : list
                    } else {
                        int_sub_state = 23;  // enable click : no list
                    }
                    
                    int int_scr_bar_y_height;
                    int int_scr_bar_y_keisu;
                    double dbl_scr_temp_num;
                    double dbl_scr_temp_per;
                    double dbl_scr_temp_per_one;
                    
                    int_scr_bar_y_height = INT_SCR_BAR_Y_MAX - INT_SCR_BAR_Y_MIN;
                    int_scr_bar_y_keisu = TransitPage.Length ;
                    if ( int_scr_bar_y_keisu > 0 ) {  // 念のために 0 なら処理しない
                        // スクロールバー-サブ-位置補正
                        int_scr_draw_bar_y = INT_SCR_BAR_Y_MAX;
                        int_scr_draw_pos_rate = 100;
                        // 計算①
                        dbl_scr_temp_num = (double)(int_scr_bar_y_height) / (double)(int_scr_bar_y_keisu);
                        // 計算②
                        dbl_scr_temp_per_one = (dbl_scr_temp_num / (double)int_scr_bar_y_height) * 100;
                        // 計算③
                        dbl_scr_temp_per = dbl_scr_temp_per_one * ((double)int_scr_bar_y_keisu -1);
        
                       
                        int_scr_draw_pos_rate_change = (int)Math.Round(dbl_scr_temp_per) - 100;
                        flg_mov_scr_bar = true;
                        flg_mov_scr_bar_auto = false;
                        flg_wheel_scr_bar = true;
        
                        ScrollRate( int_scr_draw_pos_rate_change, 0);
                        
                        int_scr_frame_alpha = 0;
                        int_scr_bar_alpha = 0;
                    }
                }
                // オート処理
                if ( flg_auto & int_cycle_auto_cnt >= int_cycle_auto ) {  // オート時は、順次実行させる。
                    ProcEyechatch();
                }
                // スキップ処理
                int iz_sum = int_read_line + int_set_line;
                if ( DrawPageAll != null ) iz_sum = iz_sum - DrawPageAll.Length + 1;  // シナリオで初めて出すときはNull。掲載済みの場合はそのまま
                if ( NextPage != null ) iz_sum -= NextPage.Length;
                // The single & and | do not short-circuit, so CanSkip is evaluated every frame
                // even when flg_proc alone decides. Skip mode advances one line per frame for as
                // long as CanSkip accepts the computed index.
                if ( ( flg_proc ) | ( ( flg_skip | flg_skip_btn ) & CanSkip( str_load_ep, iz_sum ) ) ) {
                    ProcEyechatch();
                    // Only flg_skip_btn is consumed here. flg_skip stays on, so toggle skipping
                    // keeps firing each frame, while Ctrl must set flg_skip_btn again on the next
                    // frame.
                    flg_skip_btn = false;
                }
            }
        }


        // プロセス-コマンド入力-[体験版タイトル]
        static void InputTSInitEyecatch() {
            // Uses the same one-shot press detection as the text screen, but a manual press here
            // leaves auto and skip modes unchanged.
            bool flg_eyecatch_proc = false;
            if ( flg_click[(int)en_MOUSE_STATE.LEFT] & !flg_clickkeep[(int)en_MOUSE_STATE.LEFT] & !flg_keyskeep[17] ) {
                flg_clickkeep[(int)en_MOUSE_STATE.LEFT] = true;
                flg_eyecatch_proc = true;  // 次のタイトル
            } else if ( flg_wheel[1] & !flg_keyskeep[17] ) {
                flg_wheel[1] = false;
                int_wheel_cnt[1] ++;
                flg_eyecatch_proc = true;  // 次のタイトル
            } else if ( flg_keys[32] & !flg_keyskeep[32] ) {  // space on
                flg_keyskeep[32] = true;
                flg_eyecatch_proc = true;  // 次のタイトル
            } else if ( flg_keys[(int)en_KEY_STATE.ENTER] & !flg_keyskeep[(int)en_KEY_STATE.ENTER] & !flg_keyskeep[17] ) {  //Enter on
                flg_keyskeep[(int)en_KEY_STATE.ENTER] = true;
                flg_eyecatch_proc = true;  // 次のタイトル
            }

            if ( flg_auto & int_cycle_auto_cnt >= int_cycle_auto ) {  // オート時は、順次実行させる。
                flg_eyecatch_proc = true;  // 次のタイトル
            } else if ( CanSkip( str_load_ep, 0) ) {
                // Held Ctrl has no keep test, so it advances every frame. It leaves flg_skip_btn
                // set, and the next frame without Ctrl consumes that flag through the else branch
                // for one more advance, provided CanSkip still allows it.
                if ( flg_keys[17] ) {  // Ctrl-key
                    flg_keyskeep[17] = true;
                    if ( CanSkip( str_load_ep, 0) ) flg_eyecatch_proc = true;  // 次のタイトル
                    flg_skip = false;
                    flg_skip_btn = true;
                } else if (flg_skip | flg_skip_btn) {
                    flg_eyecatch_proc = true;  // 次のタイトル
                    flg_skip_btn = false;
                }
            }

            // ProcEyechatch is called at most once per frame, however many inputs matched.
            if ( flg_eyecatch_proc ) {
                ProcEyechatch();
            }
        }


        // ◆スキップ処理
        static void CancelAutoSkipMode() {
            // Any fresh press of mouse buttons 0 to 2, either wheel flag, or Enter, Space, PageUp,
            // PageDown, Shift, Ctrl or Esc counts as manual input. A press is fresh only while its
            // keep flag is still clear, so this must run before a screen handler consumes the
            // press in the same frame.
            bool flg_manual = false;
            for (int i = 0; i < 3; i++) {
                if ( flg_click[i] & !flg_clickkeep[i] ) {
                    flg_manual = true;
                }
            }
            for (int i = 0; i < 2; i++) {
                if ( flg_wheel[i] ) {
                    flg_manual = true;
                }
            }
            // The else-if chain stops at the first new key, which is enough because one key is all
            // it takes to set flg_manual.
            if ( flg_keys[(int)en_KEY_STATE.ENTER] & !flg_keyskeep[(int)en_KEY_STATE.ENTER] ) flg_manual = true;  // Enter on
            else if ( flg_keys[32] & !flg_keyskeep[32] ) flg_manual = true;  // space on
            else if ( flg_keys[(int)en_KEY_STATE.PGUP] & !flg_keyskeep[(int)en_KEY_STATE.PGUP] ) flg_manual = true;  // PageUp on
            else if ( flg_keys[(int)en_KEY_STATE.PGDN] & !flg_keyskeep[(int)en_KEY_STATE.PGDN] ) flg_manual = true;  // PageDown on
            else if ( flg_keys[16] & !flg_keyskeep[16] ) flg_manual = true;  // shift-key on
            else if ( flg_keys[17] & !flg_keyskeep[17] ) flg_manual = true;  // Ctrl-key on
            else if ( flg_keys[(int)en_KEY_STATE.ESC] & !flg_keyskeep[(int)en_KEY_STATE.ESC] ) flg_manual = true;  // Esc-key on
            
            // Modes are only switched off here, never on. No wheel, click or key flag is changed,
            // so the same press still reaches the screen's own handler.
            if ( flg_manual ) {
                flg_auto = false;
                flg_skip = false;
            }
        }


       // プロセス-エピソードタイトル演出の表示へ回す
        static void ProcEyechatch() {
            int_draw_cursor_cnt = 0;  // カーソルが消えているのを、プレーヤーが動いたと認識させ、カーソルを表示させる。
            int_mouse_posx_keep = int_mouse_posx;
            int_mouse_posy_keep = int_mouse_posy;

            // Everything that follows depends on flg_end_bgwork. While it is false, a call only
            // refreshes the cursor fields above, and the step and state stay unchanged.
            if ( flg_end_bgwork ) {  // 読み込みが終わっていなければ、上に上げる必要はない
                // int_step_input becomes the index of "INPUT" in STR_CMD_STEP. If no entry matches
                // it stays 0, and the jump branch is then taken only for a negative int_cmd_step.
                int int_step_input = 0;
                for ( int i = 0; i < STR_CMD_STEP.Length; i++ ) if ( STR_CMD_STEP[i] == "INPUT" ) {
                    int_step_input = i;
                    break;
                }
                // A call made before the INPUT step finishes the remaining animation at once:
                // every element it would reveal is set to full alpha and the step jumps to INPUT.
                // From INPUT onward, each call moves just one step.
                if ( int_cmd_step < int_step_input ) {
                    int_alpha_back = 0;  // τでゼロにする処理は入れない＝アイキャッチは黒画面のまま
                    if ( ( int_cmd_keep_from_y == 2045 ) & ( int_cmd_keep_to_y == 2045 ) ) {  // 未使用の場合は、全カウンタのアルファを255に設定する
                        // In this branch all seven counter alpha arrays are set to 255 in full.
                        // The day, hour and minute circle arrays below are lit only as far as the
                        // move requires.
                        for ( int i = 0; i <int_cmd_tra_line_alpha.Length; i++ ) int_cmd_tra_line_alpha[i] = 255;
                        for ( int i = 0; i <int_cmd_date_time_base_alpha.Length; i++ ) int_cmd_date_time_base_alpha[i] = 255;
                        for ( int i = 0; i <int_cmd_date_time_num_from_alpha.Length; i++ ) int_cmd_date_time_num_from_alpha[i] = 255;
                        for ( int i = 0; i <int_cmd_date_time_num_move_alpha.Length; i++ ) int_cmd_date_time_num_move_alpha[i] = 255;
                        for ( int i = 0; i <int_cmd_date_time_num_to_alpha.Length; i++ ) int_cmd_date_time_num_to_alpha[i] = 255;
                        for ( int i = 0; i <int_cmd_chara_move_alpha.Length; i++ ) int_cmd_chara_move_alpha[i] = 255;
                        for ( int i = 0; i <int_cmd_circle_dhm_alpha.Length; i++ ) int_cmd_circle_dhm_alpha[i] = 255;
                        
                        int str_move_keisu_pm, str_move_keisu, int_cmd_d, int_cmd_h, int_cmd_m;
                        
                        // Both stay at -1 unless a loop below runs; each loop resets the start to
                        // 0 and the end to its own last index.
                        str_move_keisu_pm = -1;
                        str_move_keisu = -1;
                        // The month is fixed at 7 and the seconds at 0, so only the kept year,
                        // day, hour and minute vary. A day outside 1 to 31, or an hour or minute
                        // out of range, makes the DateTime constructor throw
                        // ArgumentOutOfRangeException.
                        DHM_from = new DateTime( int_cmd_keep_from_y, 7, int_cmd_keep_from_d, int_cmd_keep_from_h, int_cmd_keep_from_m, 0);
                        DHM_to = new DateTime( int_cmd_keep_to_y, 7, int_cmd_keep_to_d, int_cmd_keep_to_h, int_cmd_keep_to_m, 0);
                        // DHM_draw starts at the target, so when from equals to and no loop runs,
                        // the displayed time is already correct.
                        DHM_draw = DHM_to;
                        // 増加か減少か
                        if ( DHM_from < DHM_to ) {
                            DHM_move_mark = "+";
                            DHM_move = DHM_to - DHM_from;
                            DHM_move_power = 1;
                        } else {
                            // Equal times also land here, with mark "-", a zero move and power -1.
                            // Every component is then 0, so no day, hour or minute circle is lit.
                            DHM_move_mark = "-";
                            DHM_move = DHM_from - DHM_to;
                            DHM_move_power = -1;
                        }

                        // DHMの適用箇所の増減を出すために、日の矢印を表示する
                        int_cmd_circle_dhm_alpha[0] = 255;
                        // Each loop lights one circle per unit and leaves int_cmd_draw_move_* and
                        // DHM_draw at the values from its last pass. Example: day 3 10:00 to day 5
                        // 12:20 is a move of 2 days 2 hours 20 minutes. This loop lights d circles
                        // 0 and 1, sets int_cmd_draw_move_d to 2 and DHM_draw to day 5 10:00.
                        // int_cmd_circle_d_alpha needs at least Days entries.
                        if ( DHM_move.Days > 0 ) {
                            str_move_keisu_pm = 0;
                            str_move_keisu = DHM_move.Days -1;
                            for ( int i = str_move_keisu_pm; i <= str_move_keisu; i++ ) {
                                int_cmd_circle_d_alpha[i] = 255;
                                int_cmd_draw_move_d = i+1;
                                DHM_draw = DHM_from.AddDays( int_cmd_draw_move_d * DHM_move_power );
                            }
                        }
                        int_cmd_circle_dhm_alpha[1] = 255;
                        // The hour pass adds the whole day move on top of its hours, so it ends at
                        // from plus days plus hours. In the example that is day 5 12:00, with h
                        // circles 0 and 1 lit.
                        if ( DHM_move.Hours > 0 ) {
                            str_move_keisu_pm = 0;
                            str_move_keisu = DHM_move.Hours -1;
                            for ( int i = str_move_keisu_pm; i <= str_move_keisu; i++ ) {
                                int_cmd_circle_h_alpha[i] = 255;
                                int_cmd_draw_move_h = i+1;
                                DHM_draw = DHM_from.AddHours( int_cmd_draw_move_h * DHM_move_power );
                                DHM_draw += new TimeSpan( DHM_move.Days * DHM_move_power, 0, 0, 0);
                            }
                        }
                        int_cmd_circle_dhm_alpha[2] = 255;
                        if ( DHM_move.Minutes > 0 ) {
                            str_move_keisu_pm = 0;
                            // One minute circle stands for each started block of five minutes.
                            // Integer division gives (20 - 1) / 5 = 3, so circles 0 to 3 for 20
                            // minutes, and (7 - 1) / 5 = 1, so circles 0 and 1 for 7 minutes.
                            str_move_keisu = ( DHM_move.Minutes - 1 ) / 5;      // 余りの計算は、C#では不要
                            for ( int i = str_move_keisu_pm; i <= str_move_keisu; i++ ) {
                                int_cmd_circle_m_alpha[i] = 255;
                                int_cmd_draw_move_m = ( i+1 ) * 5;                  // 余りの計算は、C#では不要
                                // The last block is capped at the real minute count: for 7 minutes
                                // the passes give 5, then 10, which is capped to 7.
                                if ( int_cmd_draw_move_m >= DHM_move.Minutes ) int_cmd_draw_move_m = DHM_move.Minutes;
                                // The day and hour parts of the move are added back, so the final
                                // pass lands on day 5 12:20 in the example. Whichever loop runs
                                // last, DHM_draw ends at DHM_from shifted by the full move, which
                                // equals DHM_to.
                                DHM_draw = DHM_from.AddMinutes( int_cmd_draw_move_m * DHM_move_power );
                                DHM_draw += new TimeSpan( DHM_move.Days * DHM_move_power, 0, 0, 0);
                                DHM_draw += new TimeSpan( DHM_move.Hours * DHM_move_power, 0, 0);
                            }
                        }
                        
                        // ●　移動後の日時は、後の表示で直接参照するため、DHM_to は使わない
                        int_cmd_draw_to_d = DHM_draw.Day;
                        // Only the day, hour and minute are copied out of DHM_draw; its year and
                        // month are not kept anywhere here.
                        int_cmd_draw_to_h = DHM_draw.Hour;
                        int_cmd_draw_to_m = DHM_draw.Minute;
                    } else {  // 全を表示させないアニメーションを使う場合
                        // 線を移動する前+移動後の線を表示
                        for ( int i = 0; i <int_cmd_tra_line_alpha.Length; i++ ) {
                            // Line alpha index 2 is the only line left unlit in this branch. All
                            // day, hour and minute circles are lit in full rather than according
                            // to the size of a move.
                            if ( i == 2 ) continue;
                            int_cmd_tra_line_alpha[i] = 255;
                        }
                        // サークルを表示
                        for ( int i = 0; i <int_cmd_circle_d_alpha.Length; i++ ) int_cmd_circle_d_alpha[i] = 255;
                        for ( int i = 0; i <int_cmd_circle_h_alpha.Length; i++ ) int_cmd_circle_h_alpha[i] = 255;
                        for ( int i = 0; i <int_cmd_circle_m_alpha.Length; i++ ) int_cmd_circle_m_alpha[i] = 255;
                        int_cmd_date_time_base_alpha[1] = 255;  // → はすべて表示とする
                        for ( int i = 0; i <int_cmd_circle_m_alpha.Length; i++ ) int_cmd_date_time_num_to_alpha[i] = 255;  //   はすべて表示とする
                    }
                    // Setting int_cmd_step straight to the INPUT index skips every step in
                    // between, so one call ends the whole animation.
                    int_cmd_step = int_step_input;
                } else {
                    int_cmd_step++;
                    // 同時アニメ対応
                    if ( int_state == 203 ) {
                        // Only states 203 and 226 move on, to 205 and 227, in the same call that
                        // advances the step; every other state is left as it is.
                        int_state = 205;
                    } else if ( int_state == 226 ) {
                        int_state = 227;
                    }
                }
            }
        }


       // プロセス-スキップ判定 -作品内での指定で、スキップを判定する
        static bool CanSkip( string ep, int line ) {

            // 処理済み箇所は、どこでもスキップ可にする判定
            bool flg_return = false;
            // flg_skip_all makes every line of every episode skippable, ahead of any table lookup.
            if ( flg_skip_all ) return true;

            // 指定場所からスキップ可にする判定
            int int_pos_ep = 0;
            // The episode is found by a linear search of Global.transit_ep. A null entry ends the
            // search with false, and reaching the last index also returns false before that entry
            // is compared, so only entries before the last can match. Example: with {"a", "b",
            // null}, ep "b" matches index 1.
            for (int i = 0; i < Global.transit_ep.Length; i++) {
                if ( Global.transit_ep[i] == null) return flg_return;
                if ( i == Global.transit_ep.Length - 1) return flg_return;
                if ( Global.transit_ep[i] == ep ) {
                    int_pos_ep = i;
                    break;
                }
            }
            // transit_line[int_pos_ep] holds one flag per line. A line at or past its end is not
            // skippable; otherwise the stored flag is returned. Example: a table of 50 flags
            // answers only for indices 0 to 49.
            if ( line < Global.transit_line[int_pos_ep].Length ) {
                if ( Global.transit_line[int_pos_ep][line] ) flg_return = true;
                else                     flg_return = false;
            } else {
                flg_return = false;
            }
            return flg_return;
        }


       // プロセス-コマンド入力-[管理 セーブデータ画面または確認メッセージ画面]
        static void InputManageSaveData() {

            // These locals alias the layout tables; they are references, not copies. The X, Y, W
            // and H groups give hit boxes for the tabs (no suffix), the slots (2), the delete
            // buttons (3), the cancel button (4, element 2 of the text tables) and the whole slot
            // area (5). The CUR tables give where the arrow and Tab keys place the cursor.
            int[] int_CurWinSizeX = INT_SVLD_NUM1_INPUT_ON_X;
            int[] int_CurWinSizeX2 = INT_SVLD_INFO_INPUT_ON_X;
            int[] int_CurWinSizeX3 = INT_SVLD_DEL_INPUT_ON_X;
            int[] int_CurWinSizeY = INT_SVLD_NUM1_INPUT_ON_Y;
            int[] int_CurWinSizeY2 = INT_SVLD_INFO_INPUT_ON_Y;
            int[] int_CurWinSizeY3 = INT_SVLD_DEL_INPUT_ON_Y;
            int[] int_CurWinSizeW = INT_SVLD_NUM1_INPUT_ON_W;
            int[] int_CurWinSizeW2 = INT_SVLD_INFO_INPUT_ON_W;
            int[] int_CurWinSizeW3 = INT_SVLD_DEL_INPUT_ON_W;
            int[] int_CurWinSizeH = INT_SVLD_NUM1_INPUT_ON_H;
            int[] int_CurWinSizeH2 = INT_SVLD_INFO_INPUT_ON_H;
            int[] int_CurWinSizeH3 = INT_SVLD_DEL_INPUT_ON_H;

            int int_CurWinSizeX4 = INT_SVLD_TEXT_INPUT_ON_X[2];
            int int_CurWinSizeY4 = INT_SVLD_TEXT_INPUT_ON_Y[2];
            int int_CurWinSizeW4 = INT_SVLD_TEXT_INPUT_ON_W[2];
            int int_CurWinSizeH4 = INT_SVLD_TEXT_INPUT_ON_H[2];

            int int_CurWinSizeX5 = INT_SVLD_INFO_SEL_ON_X;
            int int_CurWinSizeY5 = INT_SVLD_INFO_SEL_ON_Y;
            int int_CurWinSizeW5 = INT_SVLD_INFO_SEL_ON_W;
            int int_CurWinSizeH5 = INT_SVLD_INFO_SEL_ON_H;

            int[] int_CurPosX = INT_SVLD_NUM1_INPUT_CUR_X;
            int[] int_CurPosX2 = INT_SVLD_INFO_INPUT_CUR_X;
            int[] int_CurPosX3 = INT_SVLD_DEL_INPUT_CUR_X;
            int[] int_CurPosY = INT_SVLD_NUM1_INPUT_CUR_Y;
            int[] int_CurPosY2 = INT_SVLD_INFO_INPUT_CUR_Y;
            int[] int_CurPosY3 = INT_SVLD_DEL_INPUT_CUR_Y;

            int int_CurPosX4 = INT_SVLD_TEXT_INPUT_CUR_X[2];
            int int_CurPosY4 = INT_SVLD_TEXT_INPUT_CUR_Y[2];


            // Tab hover is checked every frame, and the first box containing the mouse wins. SE90
            // plays only when the hovered tab changes, and -1 means no tab is under the mouse.
            for ( int i = 0; i < int_CurWinSizeX.Length; i++ ) {
                if ( CheckCursorInsideRange( int_mouse_posx, int_mouse_posy, int_CurWinSizeX[i], int_CurWinSizeY[i], int_CurWinSizeW[i], int_CurWinSizeH[i], DX.dbl_zoom ) ) {  // Tag選択メニュー表示
                    if ( i != int_sel_save_tab ) PlaySound(1, GetFileElementNum( str_use_se, "SE90") );
                    int_sel_save_tab = i;
                    break;
                } else if ( i == int_CurWinSizeX.Length - 1 ) {  // Tagがどこにも選択されていない場合
                    int_sel_save_tab = -1;
                }
            }
            // Slot, delete and fade handling below runs only while the mouse is over the whole
            // slot area.
            if ( CheckCursorInsideRange( int_mouse_posx, int_mouse_posy, int_CurWinSizeX5, int_CurWinSizeY5, int_CurWinSizeW5, int_CurWinSizeH5, DX.dbl_zoom ) ) {  // セーブデータ情報のホイール効果
                flg_save_info_sel = true;
            } else                                                   flg_save_info_sel = false;
            if ( flg_save_info_sel ) {
                // The first slot under the mouse becomes int_sel_save_data and the loop breaks. If
                // the loop reaches the last slot without a hit, the else branch clears the
                // selection and fades everything.
                for ( int i = 0; i < int_CurWinSizeX2.Length; i++ ) {
                    if ( CheckCursorInsideRange( int_mouse_posx, int_mouse_posy, int_CurWinSizeX2[i], int_CurWinSizeY2[i], int_CurWinSizeW2[i], int_CurWinSizeH2[i], DX.dbl_zoom ) ) {  // セーブデータ選択
                        if ( i != int_sel_save_data ) PlaySound(1, GetFileElementNum( str_use_se, "SE90") );
                        int_sel_save_data = i;
                        int int_temp_save_alp;
                        int int_temp_end;
                        int_temp_save_alp = int_save_data_info_alpha_sp;
                        int_temp_end = INT_TEXT_CLEAR;
                        // Each frame, every slot's info and text alpha is moved through
                        // ChangeAlpha. The hovered slot gets the unchanged step and the others get
                        // the negated step. Slots already below INT_TEXT_CLEAR get end value 0 and
                        // keep the unchanged step.
                        for ( int j = 0; j < int_save_data_info_alpha.Length; j++ ) {
                            int_temp_save_alp = int_save_data_info_alpha_sp;
                            int_temp_end = INT_TEXT_CLEAR;
                            if (int_save_data_info_alpha[j] < INT_TEXT_CLEAR) {
                                int_temp_end = 0;
                            } else if ( j != i ) {
                                int_temp_save_alp *= -1;
                            }
                            int_save_data_info_alpha[j] = ChangeAlpha( int_save_data_info_alpha[j], int_temp_save_alp, int_temp_end, 255 );
                        }
                        for ( int j = 0; j < int_save_data_text_alpha.Length; j++ ) {
                            int_temp_save_alp = int_save_data_text_alpha_sp;
                            int_temp_end = INT_TEXT_CLEAR;
                            if (int_save_data_info_alpha[j] < INT_TEXT_CLEAR) {
                                int_temp_end = 0;
                            } else if ( j != i ) {
                                int_temp_save_alp *= -1;
                            }
                            int_save_data_text_alpha[j] = ChangeAlpha( int_save_data_text_alpha[j], int_temp_save_alp, int_temp_end, 255 );
                        }

                        // Delete buttons can be hovered only in state 245, and only for a slot
                        // whose date string is non-empty. SE90 plays when the button first becomes
                        // selected.
                        if ( int_state == 245 ) {
                            if ( CheckCursorInsideRange( int_mouse_posx, int_mouse_posy, int_CurWinSizeX3[i], int_CurWinSizeY3[i], int_CurWinSizeW3[i], int_CurWinSizeH3[i], DX.dbl_zoom ) & str_save_data_date[i] != "" ) {  // セーブデータ削除ボタン
                                if (flg_sel_del[i] == false) PlaySound(1, GetFileElementNum( str_use_se, "SE90") );
                                flg_sel_del[i] = true;
                                for ( int j = 0; j < int_save_data_del_alpha.Length; j++ ) {
                                    int_temp_save_alp = int_save_data_info_alpha_sp;
                                    int_temp_end = INT_TEXT_CLEAR;
                                    if (int_save_data_info_alpha[j] < INT_TEXT_CLEAR) {
                                        int_temp_end = 0;
                                    } else if ( j != i ) {
                                        int_temp_save_alp *= -1;
                                    }
                                    int_save_data_del_alpha[j] = ChangeAlpha( int_save_data_del_alpha[j], int_temp_save_alp, int_temp_end, 255 );
                                }

                            } else {
                                // When the mouse is off the delete button, its flag clears and
                                // every delete alpha gets the negated step, with end 0 for slots
                                // already below INT_TEXT_CLEAR.
                                flg_sel_del[i] = false;
                                int_temp_save_alp = int_save_data_info_alpha_sp * -1;
                                for ( int j = 0; j < int_save_data_del_alpha.Length; j++ ) {
                                    int_temp_end = INT_TEXT_CLEAR;
                                    if (int_save_data_info_alpha[j] < INT_TEXT_CLEAR) {
                                        int_temp_end = 0;
                                    }
                                    int_save_data_del_alpha[j] = ChangeAlpha( int_save_data_del_alpha[j], int_temp_save_alp, int_temp_end, 255 );
                                }
                            }
                        }
                        // 他の欄のDel押下を止める
                        for (int j = 0; j < flg_sel_del.Length; j++ ) if ( j != i) flg_sel_del[j] = false;
                        // After a hit, together with the clearing loop just above, at most one
                        // delete flag remains set: the hovered slot's.
                        break;

                    } else {  // ★表示切替用
                        // A slot not under the mouse loses its delete flag. The fade-out below
                        // runs only at the last slot, which the loop reaches only if no earlier
                        // slot matched.
                        flg_sel_del[i] = false;
                        if ( i == int_CurWinSizeX2.Length - 1 ) {
                            int_sel_save_data = -1;
                            int int_temp_save_alp;
                            int int_temp_end;
                            int_temp_save_alp = int_save_data_info_alpha_sp * -1;
                            int_temp_end = INT_TEXT_CLEAR;
                            for ( int j = 0; j < int_save_data_info_alpha.Length; j++ ) {
                                int_temp_end = INT_TEXT_CLEAR;
                                if (int_save_data_info_alpha[j] < INT_TEXT_CLEAR) {
                                    int_temp_save_alp *= -1;
                                    int_temp_end = 0;
                                }
                                int_save_data_info_alpha[j] = ChangeAlpha( int_save_data_info_alpha[j], int_temp_save_alp, int_temp_end, 255 );
                            }
                            int_temp_save_alp = int_save_data_text_alpha_sp * -1;
                            for ( int j = 0; j < int_save_data_text_alpha.Length; j++ ) {
                                int_temp_end = INT_TEXT_CLEAR;
                                if (int_save_data_info_alpha[j] < INT_TEXT_CLEAR) {
                                    int_temp_save_alp *= -1;
                                    int_temp_end = 0;
                                }
                                int_save_data_text_alpha[j] = ChangeAlpha( int_save_data_text_alpha[j], int_temp_save_alp, int_temp_end, 255 );
                            }
                            int_temp_save_alp = int_save_data_info_alpha_sp * -1;
                            for ( int j = 0; j < int_save_data_del_alpha.Length; j++ ) {
                                int_temp_end = INT_TEXT_CLEAR;
                                if (int_save_data_info_alpha[j] < INT_TEXT_CLEAR) {
                                    int_temp_save_alp *= -1;
                                    int_temp_end = 0;
                                }
                                int_save_data_del_alpha[j] = ChangeAlpha( int_save_data_del_alpha[j], int_temp_save_alp, int_temp_end, 255 );
                            }
                        }
                    }
                }
            } else {
                // Outside the slot area nothing is selected: all delete flags clear, and every
                // info, text and delete alpha is given the unchanged step with INT_TEXT_CLEAR as
                // the end value.
                int_sel_save_data = -1;
                for (int j = 0; j < flg_sel_del.Length; j++ ) flg_sel_del[j] = false;
                int int_temp_save_alp;
                int_temp_save_alp = int_save_data_info_alpha_sp;
                for ( int j = 0; j < int_save_data_info_alpha.Length; j++ ) {
                    int_save_data_info_alpha[j] = ChangeAlpha( int_save_data_info_alpha[j], int_temp_save_alp, INT_TEXT_CLEAR, 255 );
                }
                int_temp_save_alp = int_save_data_text_alpha_sp;
                for ( int j = 0; j < int_save_data_text_alpha.Length; j++ ) {
                    int_save_data_text_alpha[j] = ChangeAlpha( int_save_data_text_alpha[j], int_temp_save_alp, INT_TEXT_CLEAR, 255 );
                }
                int_temp_save_alp = int_save_data_info_alpha_sp;
                for ( int j = 0; j < int_save_data_del_alpha.Length; j++ ) {
                    int_save_data_del_alpha[j] = ChangeAlpha( int_save_data_del_alpha[j], int_temp_save_alp, INT_TEXT_CLEAR, 255 );
                }
            }

            // Cancel hover is tested every frame, independently of the slot area, and SE90 plays
            // only on the frame it becomes hovered.
            if ( CheckCursorInsideRange( int_mouse_posx, int_mouse_posy, int_CurWinSizeX4, int_CurWinSizeY4, int_CurWinSizeW4, int_CurWinSizeH4, DX.dbl_zoom ) ) {  // キャンセルボタン
                if (flg_sel_cancel == false) PlaySound(1, GetFileElementNum( str_use_se, "SE90") );
                flg_sel_cancel = true;
            } else flg_sel_cancel = false;

            // Only one action runs per frame. Left click and Enter both go to
            // InputManageSaveData_LeftClick, right click and Shift back out, and the arrow and Tab
            // keys only set Cursor.Position, leaving the hover tests above to pick up the new
            // target on a later frame.
            if ( flg_click[(int)en_MOUSE_STATE.LEFT] & !flg_clickkeep[(int)en_MOUSE_STATE.LEFT] ) {  // マウスの左ボタン
                flg_clickkeep[(int)en_MOUSE_STATE.LEFT] = true;
                InputManageSaveData_LeftClick();
            } else if ( flg_keys[(int)en_KEY_STATE.ENTER] & !flg_keyskeep[(int)en_KEY_STATE.ENTER] ) {  // Enter キー入力で
                flg_keyskeep[(int)en_KEY_STATE.ENTER] = true;
                InputManageSaveData_LeftClick();
            } else if ( flg_click[(int)en_MOUSE_STATE.RIGHT] & !flg_clickkeep[(int)en_MOUSE_STATE.RIGHT] ) {  // マウスの右ボタン
                flg_clickkeep[(int)en_MOUSE_STATE.RIGHT] = true;
                // Backing out plays SE91 and maps state 245 to 259 and state 265 to 279; in any
                // other state only the sound plays.
                PlaySound(1, GetFileElementNum( str_use_se, "SE91") );
                if ( int_state == 245 ) int_state = 259;
                else if ( int_state == 265 ) int_state = 279;
            } else if ( flg_keys[16] & !flg_keyskeep[16] ) {  // shift-key
                flg_keyskeep[16] = true;
                PlaySound(1, GetFileElementNum( str_use_se, "SE91") );
                if ( int_state == 245 ) int_state = 259;
                else if ( int_state == 265 ) int_state = 279;
            } else if ( flg_keys[(int)en_KEY_STATE.UP] & !flg_keyskeep[(int)en_KEY_STATE.UP] ) {  // 上矢印
                // Up moves within a column and wraps. Tab 0 goes to tab 9, slot 0 to slot 4, slot
                // 5 to the cancel button, and other tabs and slots to the previous index. Cancel
                // goes to slot 9, and with nothing selected the cursor goes to the cancel button.
                // Index 9 is hard-coded, so the tab and slot position tables need at least ten
                // entries.
                flg_keyskeep[(int)en_KEY_STATE.UP] = true;
                bool flg_check;
                int int_pos_x;
                int int_pos_y;
                flg_check = false;
                // Starting from the mouse position means the cursor stays where it is unless a
                // rule below overrides it.
                int_pos_x = int_mouse_posx;
                int_pos_y = int_mouse_posy;
                for ( int i = 0; i < int_CurWinSizeX.Length; i++ ) {
                    if ( int_sel_save_tab == i ) {
                        if ( i == 0 ) {
                            int_pos_x = int_CurPosX[9];
                            int_pos_y = int_CurPosY[9];
                        } else {
                            int_pos_x = int_CurPosX[i-1];
                            int_pos_y = int_CurPosY[i-1];
                        }
                        flg_check = true;
                        break;
                    }
                }
                if ( flg_check != true ) {
                    for ( int i = 0; i < int_CurWinSizeX2.Length; i++ ) {
                        if ( int_sel_save_data == i ) {
                            if ( i == 0 ) {
                                int_pos_x = int_CurPosX2[4];
                                int_pos_y = int_CurPosY2[4];
                            } else if ( i == 5 ) {
                                int_pos_x = int_CurPosX4;
                                int_pos_y = int_CurPosY4;
                            } else {
                                int_pos_x = int_CurPosX2[i-1];
                                int_pos_y = int_CurPosY2[i-1];
                            }
                            flg_check = true;
                            break;
                        }
                    }
                }
                if ( flg_check != true ) {
                    if ( flg_sel_cancel ) {
                        int_pos_x = int_CurPosX2[9];
                        int_pos_y = int_CurPosY2[9];
                        flg_check = true;
                    }
                }
                if ( flg_check != true ) {
                    int_pos_x = int_CurPosX4;
                    int_pos_y = int_CurPosY4;
                }
                // The chosen point passes through ConvWinSize_I2I and then MainForm.PointToScreen,
                // so it is treated as a client point of the main form before the system cursor is
                // moved.
                int_pos_x = ConvWinSize_I2I( int_pos_x );
                int_pos_y = ConvWinSize_I2I( int_pos_y );
                Cursor.Position = MainForm.PointToScreen(new System.Drawing.Point(int_pos_x, int_pos_y));
            } else if ( flg_keys[(int)en_KEY_STATE.DOWN] & !flg_keyskeep[(int)en_KEY_STATE.DOWN] ) {  // 下矢印
                // Down mirrors Up. Tab 9 goes to tab 0, slot 4 to slot 0, slot 9 to the cancel
                // button, cancel to slot 5, and everything else to the next index. With nothing
                // selected the cursor goes to tab 0.
                flg_keyskeep[(int)en_KEY_STATE.DOWN] = true;
                bool flg_check;
                int int_pos_x;
                int int_pos_y;
                flg_check = false;
                int_pos_x = int_mouse_posx;
                int_pos_y = int_mouse_posy;
                for ( int i = 0; i < int_CurWinSizeX.Length; i++ ) {
                    if ( int_sel_save_tab == i ) {
                        if ( i == 9 ) {
                            int_pos_x = int_CurPosX[0];
                            int_pos_y = int_CurPosY[0];
                        } else {
                            int_pos_x = int_CurPosX[i+1];
                            int_pos_y = int_CurPosY[i+1];
                        }
                        flg_check = true;
                        break;
                    }
                }
                if ( flg_check != true ) {
                    for ( int i = 0; i < int_CurWinSizeX2.Length; i++ ) {
                        if ( int_sel_save_data == i ) {
                            if ( i == 4 ) {
                                int_pos_x = int_CurPosX2[0];
                                int_pos_y = int_CurPosY2[0];
                            } else if ( i == 9 ) {
                                int_pos_x = int_CurPosX4;
                                int_pos_y = int_CurPosY4;
                            } else {
                                int_pos_x = int_CurPosX2[i+1];
                                int_pos_y = int_CurPosY2[i+1];
                            }
                            flg_check = true;
                            break;
                        }
                    }
                }
                if ( flg_check != true ) {
                    if ( flg_sel_cancel ) {
                        int_pos_x = int_CurPosX2[5];
                        int_pos_y = int_CurPosY2[5];
                        flg_check = true;
                    }
                }
                if ( flg_check != true ) {
                    int_pos_x = int_CurPosX[0];
                    int_pos_y = int_CurPosY[0];
                }
                int_pos_x = ConvWinSize_I2I( int_pos_x );
                int_pos_y = ConvWinSize_I2I( int_pos_y );
                Cursor.Position = MainForm.PointToScreen(new System.Drawing.Point(int_pos_x, int_pos_y));
            } else if ( flg_keys[(int)en_KEY_STATE.LEFT] & !flg_keyskeep[(int)en_KEY_STATE.LEFT] ) {  // 左矢印
                // Left walks a ring of three columns. Tabs go in pairs to the right slot column
                // (tabs 0 and 1 to slot 5, through tabs 8 and 9 to slot 9). Slots 0 to 4 go to the
                // open tab int_open_save_tab, and slots 5 to 9 go to the slot five lower. When
                // cancel is hovered, the cursor is re-placed from its own mouse position; with
                // nothing hovered, it goes to the open tab.
                flg_keyskeep[(int)en_KEY_STATE.LEFT] = true;
                bool flg_check;
                int int_pos_x;
                int int_pos_y;
                flg_check = false;
                int_pos_x = int_mouse_posx;
                int_pos_y = int_mouse_posy;
                for ( int i = 0; i < int_CurWinSizeX.Length; i++ ) {
                    if ( int_sel_save_tab == i ) {
                        if ( i == 0 | i == 1 ) {
                            int_pos_x = int_CurPosX2[5];
                            int_pos_y = int_CurPosY2[5];
                        } else if ( i == 2 | i == 3 ) {
                            int_pos_x = int_CurPosX2[6];
                            int_pos_y = int_CurPosY2[6];
                        } else if ( i == 4 | i == 5 ) {
                            int_pos_x = int_CurPosX2[7];
                            int_pos_y = int_CurPosY2[7];
                        } else if ( i == 6 | i == 7 ) {
                            int_pos_x = int_CurPosX2[8];
                            int_pos_y = int_CurPosY2[8];
                        } else if ( i == 8 | i == 9 ) {
                            int_pos_x = int_CurPosX2[9];
                            int_pos_y = int_CurPosY2[9];
                        }
                        flg_check = true;
                        break;
                    }
                }
                if ( flg_check != true ) {
                    for ( int i = 0; i < int_CurWinSizeX2.Length; i++ ) {
                        if ( int_sel_save_data == i ) {
                            if ( i >= 0 & i <= 4 ) {
                                int_pos_x = int_CurPosX[int_open_save_tab];
                                int_pos_y = int_CurPosY[int_open_save_tab];
                            } else {
                                int_pos_x = int_CurPosX2[int_sel_save_data - 5];
                                int_pos_y = int_CurPosY2[int_sel_save_data - 5];
                            }
                            flg_check = true;
                            break;
                        }
                    }
                }
                if ( flg_check != true ) {
                    if ( flg_sel_cancel ) {
                        flg_check = true;
                    }
                }
                if ( flg_check != true ) {
                    int_pos_x = int_CurPosX[int_open_save_tab];
                    int_pos_y = int_CurPosY[int_open_save_tab];
                }
                int_pos_x = ConvWinSize_I2I( int_pos_x );
                int_pos_y = ConvWinSize_I2I( int_pos_y );
                Cursor.Position = MainForm.PointToScreen(new System.Drawing.Point(int_pos_x, int_pos_y));
            } else if ( flg_keys[(int)en_KEY_STATE.RIGHT] & !flg_keyskeep[(int)en_KEY_STATE.RIGHT] ) {  // 右矢印
                // Right runs the ring the other way. Tab pairs go to the left slot column (tabs 0
                // and 1 to slot 0, through tabs 8 and 9 to slot 4). Slots 0 to 4 go to the slot
                // five higher, and slots 5 to 9 go to the open tab. Cancel and no selection behave
                // as they do for Left.
                flg_keyskeep[(int)en_KEY_STATE.RIGHT] = true;
                bool flg_check;
                int int_pos_x;
                int int_pos_y;
                flg_check = false;
                int_pos_x = int_mouse_posx;
                int_pos_y = int_mouse_posy;
                for ( int i = 0; i < int_CurWinSizeX.Length; i++ ) {
                    if ( int_sel_save_tab == i ) {
                        if ( i == 0 | i == 1 ) {
                            int_pos_x = int_CurPosX2[0];
                            int_pos_y = int_CurPosY2[0];
                        } else if ( i == 2 | i == 3 ) {
                            int_pos_x = int_CurPosX2[1];
                            int_pos_y = int_CurPosY2[1];
                        } else if ( i == 4 | i == 5 ) {
                            int_pos_x = int_CurPosX2[2];
                            int_pos_y = int_CurPosY2[2];
                        } else if ( i == 6 | i == 7 ) {
                            int_pos_x = int_CurPosX2[3];
                            int_pos_y = int_CurPosY2[3];
                        } else if ( i == 8 | i == 9 ) {
                            int_pos_x = int_CurPosX2[4];
                            int_pos_y = int_CurPosY2[4];
                        }
                        flg_check = true;
                        break;
                    }
                }
                if ( flg_check != true ) {
                    for ( int i = 0; i < int_CurWinSizeX2.Length; i++ ) {
                        if ( int_sel_save_data == i ) {
                            if ( i >= 0 & i <= 4 ) {
                                int_pos_x = int_CurPosX2[int_sel_save_data + 5];
                                int_pos_y = int_CurPosY2[int_sel_save_data + 5];
                            } else {
                                int_pos_x = int_CurPosX[int_open_save_tab];
                                int_pos_y = int_CurPosY[int_open_save_tab];
                            }
                            flg_check = true;
                            break;
                        }
                    }
                }
                if ( flg_check != true ) {
                    if ( flg_sel_cancel ) {
                        flg_check = true;
                    }
                }
                if ( flg_check != true ) {
                    int_pos_x = int_CurPosX[int_open_save_tab];
                    int_pos_y = int_CurPosY[int_open_save_tab];
                }
                int_pos_x = ConvWinSize_I2I( int_pos_x );
                int_pos_y = ConvWinSize_I2I( int_pos_y );
                Cursor.Position = MainForm.PointToScreen(new System.Drawing.Point(int_pos_x, int_pos_y));
            } else if ( flg_keys[9] & !flg_keyskeep[9] && int_state == 245 ) {  // tabキー From Y1 to Y2
                // Tab works only in state 245 and toggles between the selected slot and its delete
                // button. With the delete flag clear, the cursor goes to the delete button if the
                // slot has a date; with it set, the cursor returns to the slot box. With no
                // selected slot nothing moves, and for an empty selected slot the cursor is
                // re-placed from the current mouse position.
                flg_keyskeep[9] = true;
                bool flg_check;
                int int_pos_x;
                int int_pos_y;
                flg_check = false;
                int_pos_x = int_mouse_posx;
                int_pos_y = int_mouse_posy;
                for ( int i = 0; i < flg_sel_del.Length; i++ ) {
                    if ( int_sel_save_data == i ) {
                        flg_check = true;
                        if ( flg_sel_del[i] != true ) {
                            if ( str_save_data_date[i] != "" ) {
                                int_pos_x = int_CurPosX3[i];
                                int_pos_y = int_CurPosY3[i];
                            }
                            break;
                        } else {
                            int_pos_x = int_CurPosX2[i];
                            int_pos_y = int_CurPosY2[i];
                            break;
                        }
                    }
                }
                if ( flg_check ) {
                    int_pos_x = ConvWinSize_I2I( int_pos_x );
                    int_pos_y = ConvWinSize_I2I( int_pos_y );
                    Cursor.Position = MainForm.PointToScreen(new System.Drawing.Point(int_pos_x, int_pos_y));
                }
            }
        }


        //--------------------------------------------------------------
        // プロセス-コマンド入力-[管理 セーブデータ画面または確認メッセージ画面]-マウス左を押下時
        //--------------------------------------------------------------
        static void InputManageSaveData_LeftClick() {
            // Clicks are handled in priority order: the cancel button first, then a hovered tab
            // other than the open one, then a hovered slot. Hovering the already-open tab with no
            // slot does nothing, and cancel backs out exactly like a right click.
            if ( flg_sel_cancel ) {
                PlaySound(1, GetFileElementNum( str_use_se, "SE91") );
                if ( int_state == 245 ) int_state = 259;
                else if ( int_state == 265 ) int_state = 279;
            } else if ( int_sel_save_tab >= 0 && int_open_save_tab != int_sel_save_tab ) {  // オプションの選択
                // A tab change only records the wanted tab in int_wk_save_tab, sets the number
                // alpha to 100 and clears its fade-in flag before handing over to state 246 or
                // 266; int_open_save_tab is not changed here.
                int_wk_save_tab = int_sel_save_tab;
                int_save_data_num1_alpha = 100;
                flg_save_data_num1_fi = false;
                if ( int_state == 245 ) int_state = 246;
                else if ( int_state == 265 ) int_state = 266;
            } else if ( int_sel_save_data >= 0 ) {
                // クリックした場所を255のままにする
                for ( int i = 0; i < int_save_data_info_alpha.Length; i++ ) {
                    // The clicked slot's info and text snap to full alpha and every other slot
                    // snaps to INT_TEXT_CLEAR, so the choice shows at once without waiting for the
                    // per-frame fades.
                    if ( i == int_sel_save_data ) int_save_data_info_alpha[i] = 255;
                    else int_save_data_info_alpha[i] = INT_TEXT_CLEAR;
                }
                for ( int i = 0; i < int_save_data_text_alpha.Length; i++ ) {
                    if ( i == int_sel_save_data ) int_save_data_text_alpha[i] = 255;
                    else int_save_data_text_alpha[i] = INT_TEXT_CLEAR;
                }
                bool flg = false;
                // If any delete flag is set, the click means delete: the delete alphas are frozen
                // the same way, and the state goes to 253 from either save state.
                for ( int i = 0; i < flg_sel_del.Length; i++ ) {
                    if (flg_sel_del[i]) {
                        for ( int j = 0; j < int_save_data_del_alpha.Length; j++ ) {
                            if ( j == int_sel_save_data ) int_save_data_del_alpha[j] = 255;
                            else int_save_data_del_alpha[j] = INT_TEXT_CLEAR;
                        }
                        PlaySound(1, GetFileElementNum( str_use_se, "SE91") );
                        int_state = 253;
                        flg = true;
                        break;
                    }
                }
                // Otherwise the click selects the slot. State 245 goes to 249, and state 265 goes
                // to 269 only for a slot whose date string is non-empty. SE91 plays even when an
                // empty slot leaves state 265 unchanged.
                if ( flg != true ) {
                    PlaySound(1, GetFileElementNum( str_use_se, "SE91") );
                    if ( int_state == 245 ) int_state = 249;
                    else if ( int_state == 265 ) {
                        if ( str_save_data_date[int_sel_save_data] != "" ) int_state = 269;
                    }
                }
            }
        }

    }
}
