/*
 * Drives the game's screens as a state machine. Each call looks at int_state, runs the one case
 * that matches, and usually sets int_state to the case that should run next. Cases that wait on a
 * fade, a load or a message box leave int_state as it is, so the next call repeats them. The
 * ranges 200–239, 240–259, 260–279 and 280–299 are separate screens. int_state_keep records where
 * a screen was entered from; the fade-outs at 259, 279 and 299 read it to pick the next state and
 * then set it to their own number. int_alpha_back is the background fade level that all screens
 * share, kept between 0 and 255.
 */
using System;
using System.Globalization;
using System.IO;

namespace renvinix
{
    /// <summary>
    /// 
    /// require directX9  setup library.
    /// 
    /// </summary>
    public partial class Program
    {
        /// <summary>
        /// Runs one step per call; if int_state is outside 200–299, nothing runs. Within a range
        /// the cases form a single if/else chain, so at most one case runs per call. A state set by
        /// one case is acted on only at the next call. The exceptions are the EffBGM and EffSE
        /// calls after the 240, 260 and 280 ranges, which may run on the same call.
        /// </summary>
        static int NomalMode()
        {
            // Nothing below assigns wk_return, so the method returns 0 on every path.
            int wk_return = 0;
            // Scratch value reused from case to case. It holds the line count of the next page at
            // 201, the message-box answer at 249, 253, 258 and the later boxes, the image-load
            // result at 261 and 281, the sound-load result at 262 and 282, and the cursor-table
            // index at 283.
            int int_wk = 0;

            //======================================================================
            // ノーマル・モード
            //======================================================================
            if (int_state >= 200 && int_state <= 239)
            {
                //--------------------------------------------------
                // フェードイン準備
                //--------------------------------------------------
                if (int_state == 200)
                {
                    // Clears the sub-state before playback starts. In 210–239, NovelProc draws
                    // only on calls where neither int_state nor int_sub_state differs from its
                    // _prev copy, so this value takes part in that check.
                    int_sub_state = 0;
                    // A result of 0 from InitializeNomal counts as success: the background worker
                    // is started and the step moves on to set up the chapter card. Any other
                    // result sends the machine to state 100 without starting the worker.
                    if (InitializeNomal() == 0)
                    {
                        int_state = 201;
                        // BackgroundWorker.RunWorkerAsync throws InvalidOperationException if the
                        // worker is still busy from an earlier start, so it matters when state 200
                        // can be reached again from 259, 270, 279 and 299.
                        BGwork.RunWorkerAsync();
                    }
                    else
                    {
                        // Initialization did not return 0, so the state jumps to 100 and state 201
                        // is never reached on this path.
                        int_state = 100;
                    }
                }
                //--------------------------------------------------
                // EYE_CATCH情報の設定
                //--------------------------------------------------
                else if (int_state == 201)
                {
                    // EYE_CATCH情報(初期化用)
                    string ec_ts = "aaa";
                    // These defaults are passed to SetEyeChatchInfo unchanged when the step is
                    // entered from 270 or from any origin other than 131 and 220. For a reload
                    // from 131 or 220, most of them are replaced by the fields of an EYE command
                    // at the head of PlayTS.
                    string ec_c_name = "观测者";
                    string ec_c_text = "礼堂";
                    int ec_s_day = 2045;
                    int ec_s_hou = 20;
                    int ec_s_min = 0;
                    int ec_s_se_no = 0;
                    int ec_d_day = 2045;
                    int ec_d_hou = 20;
                    int ec_d_min = 0;
                    int ec_e_day = 0;

                    // 再読み込みか
                    if (int_state_keep == 131 || int_state_keep == 220)
                    {
                        // 現在のシナリオと再読み込みするシナリオのシナリオ番号が異なる場合はクリアしておく
                        if (str_keep_ep.Substring(0, 4) != str_load_ep.Substring(0, 4))
                        {
                            // A reload into a different scenario drops the collected TransitPage
                            // history and resets the two split flags. Scenarios are compared by
                            // the first four characters of the kept and the loaded episode
                            // strings. A reload within the same scenario keeps the history.
                            // Substring(0, 4) throws ArgumentOutOfRangeException if either string
                            // has fewer than four characters.
                            TransitPage = null;
                            // After this TransitPage is an empty jagged array of length 0, so the
                            // next append in the END step writes row 0.
                            TransitPage = new TransitPage[0][];
                            flg_eye_next_part = false;
                            flg_split_ts = true;
                        }

                        // DrawPagePass is released and a full garbage collection is forced before
                        // the next page array is built.
                        DrawPagePass = null;
                        System.GC.Collect();

                        // NEXT_PAGE初期化
                        NextPage = null;
                        // int_wk counts the lines scanned for the next page. Both offsets become 1
                        // when PlayTS starts with an EYE command, so that command is neither
                        // scanned nor copied.
                        int_wk = 0;
                        int int_line_eye = 0;
                        int int_line_mdr = 0;

                        // EYE_CATCH情報取得
                        if (PlayTS[0].str_command == "EYE")
                        {
                            // Skips the EYE line: scanning starts at PlayTS[1], and copying starts
                            // one line after int_read_line.
                            int_line_eye = int_line_eye + 1;
                            int_line_mdr = int_line_mdr + 1;
                            ec_s_day = 2045;
                            // The EYE fields are read by position. Fields 1–3 fill the start hour,
                            // minute and sound number. Fields 4, 6 and 7 fill the destination day,
                            // hour and minute. Field 8 fills ec_e_day, and fields 9 and 10 the two
                            // texts. Field 5 is not read, and the start day keeps its fixed value.
                            // Convert.ToInt16 throws FormatException on text that is not a number
                            // and OverflowException outside the Int16 range.
                            ec_s_hou = Convert.ToInt16(PlayTS[0].str_command_text[1]);
                            ec_s_min = Convert.ToInt16(PlayTS[0].str_command_text[2]);
                            ec_s_se_no = Convert.ToInt16(PlayTS[0].str_command_text[3]);
                            ec_d_day = Convert.ToInt16(PlayTS[0].str_command_text[4]);
                            ec_d_hou = Convert.ToInt16(PlayTS[0].str_command_text[6]);
                            ec_d_min = Convert.ToInt16(PlayTS[0].str_command_text[7]);
                            ec_e_day = Convert.ToInt16(PlayTS[0].str_command_text[8]);
                            ec_c_name = PlayTS[0].str_command_text[9];
                            ec_c_text = PlayTS[0].str_command_text[10];
                        }

                        // 次ページ情報取得
                        if (str_cmd_keep_next_ts != "") ec_ts = str_cmd_keep_next_ts;
                        // Scans forward from the first text line. It stops at a line flagged
                        // flg_next_page, at a line whose successor starts a selection (non-empty
                        // str_select_num), or at the last line. Example: PlayTS = [EYE, a, b with
                        // flg_next_page, c] starts at i=1. For a nothing matches, so int_wk
                        // becomes 1. At i=2, b has the flag, and the loop breaks with int_wk 1.
                        for (int i = int_line_eye; i < PlayTS.Length; i++, int_wk++)
                        {
                            // Breaks before PlayTS[i + 1] would run past the end. The copy loop
                            // below runs to int_wk inclusive, so the last line is still taken into
                            // the page.
                            if ((i + 1) >= PlayTS.Length) break; ;
                            if (PlayTS[i].flg_next_page || PlayTS[i + 1].str_select_num != "") break;
                        }
                        // Holds the counted lines plus the line that stopped the scan. In the
                        // example above it has two entries, a and b, when int_read_line is 0.
                        NextPage = new TimeSheet[int_wk + 1];
                        for (int i = 0, j = int_read_line + int_line_mdr; i <= int_wk; i++, j++)
                        {
                            NextPage[i] = PlayTS[j];
                            // Lines not meant to be drawn have their text emptied before the page
                            // is shown.
                            if (NextPage[i].flg_draw_line == false) NextPage[i].str_txt = "";
                        }
                        // int_read_line is set to int_wk plus the EYE offset. In the example above
                        // that gives 1 + 1 = 2, the index of b in PlayTS.
                        int_read_line = int_wk + int_line_mdr;

                        // A reload goes to 202 so the chapter card plays before the text.
                        int_state = 202;
                    }
                    // セーブデータのロード
                    else if (int_state_keep == 270)
                    {
                        // Arrival from the load at 270 also shows the chapter card. The values
                        // passed below are the defaults declared at the top of this case.
                        int_state = 202;
                    }
                    // スタート
                    else
                    {
                        // Any other origin skips the card and goes to 207. In all three cases
                        // SetEyeChatchInfo then receives the values gathered here together with
                        // the two flg_cmd_set_info flags.
                        int_state = 207;
                    }
                    // EYE_CATCH情報設定
                    SetEyeChatchInfo(flg_cmd_set_info_from, flg_cmd_set_info_to, ec_ts,
                                     ec_s_day, ec_s_hou, ec_s_min, ec_s_se_no, ec_d_day, ec_d_hou, ec_d_min, ec_e_day,
                                     ec_c_name, ec_c_text);
                }
                //--------------------------------------------------
                // EYE_CATCH表示(1)
                //--------------------------------------------------
                else if (int_state >= 202 && int_state <= 206)
                {
                    // EYE_CATCH情報初期化
                    if (int_state == 203) InputTSInitEyecatch();
                    // 指示コードのカウント
                    int_cmd_step = EffCommandEyeCatch(int_cmd_step);

                    // 指示コードによるブレーク(1)
                    if (STR_CMD_STEP[int_cmd_step] == "FI-all" && int_alpha_back >= 255)
                    {
                        // States 202–206 share one body. InputTSInitEyecatch runs only at 203, and
                        // EffCommandEyeCatch returns the updated index into STR_CMD_STEP on every
                        // call. At the FI-all step with the background fully opaque, the sounds
                        // are loaded. A result of 0 moves to 203; any other result sets
                        // int_cmd_step back to 0, so the card's command steps run again from the
                        // start.
                        if (LoadUseSound() == 0)
                        {
                            // 次の画面へ
                            int_state = 203;
                        }
                        else
                        {
                            // カウントリセット
                            int_cmd_step = 0;
                        }
                    }
                    // 指示コードによるブレーク(2)
                    else if (STR_CMD_STEP[int_cmd_step] == "FINALIZE" && int_alpha_back >= 255)
                    {
                        // At the FINALIZE step with the background opaque, the state becomes 206.
                        // That is still inside this shared body, so the command steps keep running
                        // until END.
                        int_state = 206;
                    }
                    // 指示コードによるブレーク(3)
                    else if (STR_CMD_STEP[int_cmd_step] == "END" && int_alpha_back <= 0)
                    {
                        // セーブデータのロード
                        if (flg_cmd_data_load == false)
                        {
                            // セーブデータに書く情報
                            if (PlayTS[0].str_command == "EYE")
                                UpdGlobalData_Line(str_load_ep, 0);
                            // ロード情報の現在行を置換
                            int int_loop_max = TransitPage.Length;
                            // Unless flg_cmd_data_load is set (it is raised at 270 after a slot is
                            // loaded), TransitPage grows by one row. The new row holds a single
                            // EYE entry rebuilt from the kept from/to values. Before that,
                            // UpdGlobalData_Line runs when PlayTS starts with EYE. Array.Resize
                            // copies the existing rows into a new array one element longer, and
                            // the new last row is filled in below.
                            Array.Resize<TransitPage[]>(ref TransitPage, int_loop_max + 1);
                            TransitPage[int_loop_max] = new TransitPage[1];
                            TransitPage[int_loop_max][0] = new TransitPage();
                            TransitPage[int_loop_max][0].str_command = "EYE";
                            // Fields are written in this order: 1–3 the kept from-day, hour and
                            // minute; 4 the to-year; 5 a fixed text; 6–8 the to-day, hour and
                            // minute; 9 and 10 the from and to names. Size, positions and ruby are
                            // zeroed or emptied, and both line flags are set.
                            TransitPage[int_loop_max][0].str_command_text[1] = int_cmd_keep_from_d.ToString();
                            TransitPage[int_loop_max][0].str_command_text[2] = int_cmd_keep_from_h.ToString();
                            TransitPage[int_loop_max][0].str_command_text[3] = int_cmd_keep_from_m.ToString();
                            TransitPage[int_loop_max][0].str_command_text[4] = int_cmd_keep_to_y.ToString();
                            TransitPage[int_loop_max][0].str_command_text[5] = "7";
                            TransitPage[int_loop_max][0].str_command_text[6] = int_cmd_keep_to_d.ToString();
                            TransitPage[int_loop_max][0].str_command_text[7] = int_cmd_keep_to_h.ToString();
                            TransitPage[int_loop_max][0].str_command_text[8] = int_cmd_keep_to_m.ToString();
                            TransitPage[int_loop_max][0].str_command_text[9] = str_cmd_keep_from_cha;
                            TransitPage[int_loop_max][0].str_command_text[10] = str_cmd_keep_to_cha;
                            TransitPage[int_loop_max][0].dbl_txt_size = 0;
                            TransitPage[int_loop_max][0].flg_draw_line = true;
                            TransitPage[int_loop_max][0].flg_next_line = true;
                            TransitPage[int_loop_max][0].int_text_st_cel = 0;
                            TransitPage[int_loop_max][0].int_txt_posx = 0;
                            TransitPage[int_loop_max][0].int_txt_posy = 0;
                            TransitPage[int_loop_max][0].str_ruby = "";
                            TransitPage[int_loop_max][0].str_txt = null;
                            TransitPage[int_loop_max][0].str_txt_font = null;
                        }
                        // EYE_CATCH情報(次行を設定)
                        flg_cmd_set_info_from = true;
                        // The to-values become the from-values for the next card.
                        // flg_cmd_set_info_from is raised, so the next SetEyeChatchInfo call at
                        // 201 receives it set.
                        int_cmd_keep_from_y = int_cmd_keep_to_y;
                        int_cmd_keep_from_d = int_cmd_keep_to_d;
                        int_cmd_keep_from_h = int_cmd_keep_to_h;
                        int_cmd_keep_from_m = int_cmd_keep_to_m;
                        str_cmd_keep_from_cha = str_cmd_keep_to_cha;
                        // int_cmd_step is reset so the next card starts at its first command step.
                        // At 207, a non-load arrival from 131, 205, 220 or 226 goes to 210 to show
                        // control commands and text; anything else goes to 211 for text only.
                        int_state = 207;
                        int_cmd_step = 0;
                    }
                }
                //--------------------------------------------------
                // EYE_CATCH表示終了
                //--------------------------------------------------
                else if (int_state == 207)
                {
                    // (再読み込みでない＆EYE_CATCHから4パターン)場合
                    if (flg_cmd_data_load == false && (int_state_keep == 131 || int_state_keep == 205 ||
                    int_state_keep == 220 || int_state_keep == 226))
                    {
                        // 制御コマンドとテキストの表示
                        int_state = 210;
                    }
                    else
                    {
                        // テキストの表示
                        int_state = 211;
                    }
                }
                //--------------------------------------------------
                // 通常モード
                //--------------------------------------------------
                else if (int_state >= 210 && int_state <= 239)
                {
                    // コマンド入力＆実行
                    if (int_state == 226) InputNovelProcCommand();
                    else if (int_state >= 220 && int_state <= 224) InputNovelProc();
                    else if (int_state >= 230 && int_state <= 239) InputNovelProc();

                    // テキスト表示処理
                    if (int_state == int_state_prev && int_sub_state == int_sub_state_prev) NovelProc();
                }
            }
            //======================================================================
            // データ呼び出しメニューモード
            //======================================================================
            else if (int_state >= 240 && int_state <= 259)
            {
                //--------------------------------------------------
                // フェードイン準備
                //--------------------------------------------------
                if (int_state == 240)
                {
                    // As with the other work gated on int_loop_state, InitializeManageSaveData
                    // runs only while that shared counter is 0. flg_skip_delay is cleared on every
                    // call that passes through here.
                    if (int_loop_state == 0) InitializeManageSaveData();

                    // A cleared flg_skip_delay is what lets the fade-out at 259 pick a next state
                    // once the background is opaque.
                    flg_skip_delay = false;
                    int_state = 241;
                }
                //--------------------------------------------------
                // セーブデータ構築
                //--------------------------------------------------
                else if (int_state == 241)
                {
                    // The slot list is rebuilt only when int_loop_state is 0. Otherwise this case
                    // does nothing and int_state stays 241 until a later call.
                    if (int_loop_state == 0)
                    {
                        // Tab 0, slot 0 is the default opening position when no slot holds a date.
                        int_open_save_tab = 0;
                        int_new_save_data = 0;

                        // The earliest value the date pattern can express. Any stored date
                        // compares greater or equal, so the first filled slot replaces it.
                        string dt_wk = "0001/01/01 00:00:00";

                        // (セーブデータの初期化)
                        InitializeArrayStr(str_save_data_date, "");
                        // Clears the per-slot display texts so that empty slots show nothing.
                        InitializeArrayStr(str_save_data_text, "");
                        InitializeArrayStr(str_save_data_comm, "");

                        // 最新のnoをタブにセット
                        for (int i = 0; i < 10; i++)
                        {
                            // Slots are numbered tab * 10 + slot over 10 tabs of 10, so SDkeep
                            // needs at least 100 entries. Every slot with a date copies its ts and
                            // cmd_to_d into the arrays indexed by that number. The newest date
                            // picks the tab to open and the slot to highlight. Because the test is
                            // >=, a later slot wins a tie. Example: if ss_no 27 holds the newest
                            // date, int_open_save_tab becomes 2 and int_new_save_data becomes 7.
                            for (int j = 0; j < 10; j++)
                            {
                                int ss_no = i * 10 + j;
                                if (SDkeep[ss_no].date != null)
                                {
                                    str_save_data_ep[ss_no] = SDkeep[ss_no].ts;
                                    int_save_data_ep_day[ss_no] = SDkeep[ss_no].cmd_to_d;

                                    // ParseExact throws FormatException when a stored date does
                                    // not match the pattern exactly, for example when the seconds
                                    // are missing.
                                    if (DateTime.ParseExact(SDkeep[ss_no].date, "yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture) >=
                                        DateTime.ParseExact(dt_wk, "yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture))
                                    {
                                        int_open_save_tab = i;
                                        int_new_save_data = j;
                                        dt_wk = SDkeep[ss_no].date;
                                    }
                                }
                            }
                        }

                        // SDkeepの情報からSDの情報を抜出してセット
                        for (int j = 0; j < 10; j++)
                        {
                            // Only the ten slots of the opened tab fill the display arrays, which
                            // are indexed by slot 0–9. Substring(0, 16) cuts a 19-character stored
                            // date down to yyyy/MM/dd HH:mm, dropping the seconds.
                            int ss_no = int_open_save_tab * 10 + j;
                            if (SDkeep[ss_no].date != null)
                            {
                                if (SDkeep[ss_no].date != null) str_save_data_date[j] = SDkeep[ss_no].date.Substring(0, 16);
                                if (SDkeep[ss_no].text != null) str_save_data_text[j] = SDkeep[ss_no].text;
                            }
                        }
                        // SetUseData_ManageSaveData runs once the display arrays are filled.
                        // Unused images of the sys, cha and bgi groups are then disposed before
                        // the screen's sounds load at 242.
                        SetUseData_ManageSaveData();
                        // 使用しないCLIP画像はdestroyしておく
                        DisposeUnuseImage("sys");
                        DisposeUnuseImage("cha");
                        DisposeUnuseImage("bgi");
                        int_state = 242;
                    }
                }
                //--------------------------------------------------
                // SOUND_CLIPを作成
                //--------------------------------------------------
                else if (int_state == 242)
                {
                    // int_loop_wk is cleared on the first pass. This case repeats until
                    // LoadUseSound returns 0, then makes the background fully opaque so the
                    // fade-in at 243 starts from 255.
                    if (int_loop_state == 0) int_loop_wk = 0;
                    if (LoadUseSound() == 0)
                    {
                        int_alpha_back = 255;
                        int_state = 243;
                    }
                }
                //--------------------------------------------------
                // フェードイン
                //--------------------------------------------------
                else if (int_state == 243)
                {
                    if (int_loop_state == 0)
                    {
                        // A negative highlight index is clamped to 0 before it indexes the
                        // cursor-position tables.
                        if (int_new_save_data < 0) int_new_save_data = 0;
                        // マウスカーソルを自動移動させる
                        SetAutoMoveMouseCursor(
                            ConvWinSize_I2I(INT_SVLD_INFO_INPUT_CUR_X[int_new_save_data]),
                            ConvWinSize_I2I(INT_SVLD_INFO_INPUT_CUR_Y[int_new_save_data])
                            );
                    }
                    // Each call lowers the background level by int_fade_sp. At a speed of 15, it
                    // takes 17 calls to go from 255 to 0. The value is then clamped at 0 and input
                    // begins.
                    int_alpha_back -= int_fade_sp;
                    if (int_alpha_back <= 0)
                    {
                        int_alpha_back = 0;
                        int_state = 244;
                    }
                }
                //--------------------------------------------------
                // セーブデータ説明モード
                //--------------------------------------------------
                else if (int_state == 244)
                {
                    // State 244 only passes straight through to 245.
                    int_state = 245;
                }
                //--------------------------------------------------
                // セーブデータ 入力チェック
                //--------------------------------------------------
                else if (int_state == 245)
                {
                    // 入力
                    InputManageSaveData();

                    // セーブデータ未選択の数字テキストをフェードさせる
                    if (int_state == 245)
                    {
                        // The pulse of the numbers of unselected slots runs only if
                        // InputManageSaveData left the state at 245. The alpha moves by
                        // int_save_data_num1_alpha_sp between the limits 0 and 100. The direction
                        // flag flips when the value reaches 100 on the way up or 0 on the way
                        // down, so the numbers fade back and forth.
                        if (flg_save_data_num1_fi == true)
                        {
                            int_save_data_num1_alpha = ChangeAlpha(
                                int_save_data_num1_alpha, int_save_data_num1_alpha_sp, 0, 100);
                            if (int_save_data_num1_alpha >= 100) flg_save_data_num1_fi = false;
                        }
                        else
                        {
                            int_save_data_num1_alpha = ChangeAlpha(
                                int_save_data_num1_alpha, int_save_data_num1_alpha_sp * -1, 0, 100);
                            if (int_save_data_num1_alpha <= 0) flg_save_data_num1_fi = true;
                        }
                    }
                }
                //--------------------------------------------------
                // セーブデータの説明を消す
                //--------------------------------------------------
                else if (int_state == 246)
                {
                    // This case does not change int_state itself; FadeOutSaveDataInfo does the
                    // work.
                    FadeOutSaveDataInfo();
                }
                //--------------------------------------------------
                // セーブデータを選択する
                //--------------------------------------------------
                else if (int_state == 247)
                {
                    // Loading the chosen tab is left to LoadSaveData_Tab; int_state is not changed
                    // here.
                    LoadSaveData_Tab();
                }
                //--------------------------------------------------
                // セーブデータの説明を表示する
                //--------------------------------------------------
                else if (int_state == 248)
                {
                    // Showing the slot info again is left to FadeInSaveDataInfo; int_state is not
                    // changed here.
                    FadeInSaveDataInfo();
                }
                //--------------------------------------------------
                // メッセージボックス(ロードしますか？)
                //--------------------------------------------------
                else if (int_state == 249)
                {
                    // InputMessageBoxYESNO returns 1 or 2 for the two answers; any other value
                    // keeps the box open. An answer of 1 returns to slot input and puts the cursor
                    // back on the selected slot. An answer of 2 goes on to 250.
                    int_wk = InputMessageBoxYESNO();
                    if (int_wk == 1)
                    {
                        int_state = 245;
                        SetAutoMoveMouseCursor(
                            ConvWinSize_I2I(INT_SVLD_INFO_INPUT_CUR_X[int_sel_save_data]),
                            ConvWinSize_I2I(INT_SVLD_INFO_INPUT_CUR_Y[int_sel_save_data])
                            );
                    }
                    else if (int_wk == 2)
                    {
                        int_state = 250;
                    }
                }
                //--------------------------------------------------
                // ゲーム 呼び出し
                //--------------------------------------------------
                else if (int_state == 250)
                {
                    // セーブデータ作成とロード
                    int tab_wk = int_open_save_tab * 10 + int_sel_save_data;
                    // The slot index is tab * 10 + slot, so tab 3, slot 4 gives 34. flg_load is
                    // set, and the result of CreateSaveData is placed in that slot and summarized
                    // into SDkeep. The SD entry is then replaced by a new SaveData, so only the
                    // summary stays in memory. CreateGlobalData runs after that.
                    flg_load = true;
                    SD[tab_wk] = CreateSaveData();
                    SDkeep[tab_wk] = KeepSaveDataInfo(SD[tab_wk]);

                    SD[tab_wk] = new SaveData();
                    CreateGlobalData();

                    flg_skip_delay = false;

                    // この後フェードアウトさせるので、リセットしておく
                    int_save_data_info_alpha[int_sel_save_data] = 0;
                    int_save_data_text_alpha[int_sel_save_data] = 0;
                    if (int_save_data_del_alpha[int_sel_save_data] == 0) int_save_data_del_alpha[int_sel_save_data] = 0;

                    // The slot's display entries are refreshed from the new summary. The episode
                    // arrays use the 0–99 index, while date, text and comment use the slot index
                    // 0–9. Each of the last three is overwritten only when the summary value is
                    // not null.
                    str_save_data_ep[tab_wk] = SDkeep[tab_wk].ts;
                    int_save_data_ep_day[tab_wk] = SDkeep[tab_wk].cmd_to_d;
                    if (SDkeep[tab_wk].date != null) str_save_data_date[int_sel_save_data] = SDkeep[tab_wk].date.Substring(0, 16);
                    if (SDkeep[tab_wk].text != null) str_save_data_text[int_sel_save_data] = SDkeep[tab_wk].text;
                    if (SDkeep[tab_wk].comm != null) str_save_data_comm[int_sel_save_data] = SDkeep[tab_wk].comm;

                    int_state = 251;
                }
                //--------------------------------------------------
                // セーブデータの説明をフェードイン
                //--------------------------------------------------
                else if (int_state == 251)
                {
                    // On the first pass int_loop_wk restarts and the cursor moves to the selected
                    // slot.
                    if (int_loop_state == 0)
                    {
                        int_loop_wk = 0;
                        // マウスカーソルを自動移動させる
                        SetAutoMoveMouseCursor(
                            ConvWinSize_I2I(INT_SVLD_INFO_INPUT_CUR_X[int_sel_save_data]),
                            ConvWinSize_I2I(INT_SVLD_INFO_INPUT_CUR_Y[int_sel_save_data])
                            );
                    }

                    // The first ten calls only count. From the eleventh call on, the info and text
                    // alphas rise by 5 toward 255, and the delete alpha rises toward
                    // INT_TEXT_CLEAR. When the info alpha reaches 255, input resumes at 245;
                    // starting from 0, that takes 51 of these calls.
                    int_loop_wk++;
                    if (int_loop_wk > 10)
                    {
                        int int_sp = 5;
                        int_save_data_info_alpha[int_sel_save_data] =
                            ChangeAlpha(int_save_data_info_alpha[int_sel_save_data], int_sp, 0, 255);
                        int_save_data_text_alpha[int_sel_save_data] =
                            ChangeAlpha(int_save_data_text_alpha[int_sel_save_data], int_sp, 0, 255);
                        int_save_data_del_alpha[int_sel_save_data] =
                            ChangeAlpha(int_save_data_del_alpha[int_sel_save_data], int_sp, 0, INT_TEXT_CLEAR);
                        if (int_save_data_info_alpha[int_sel_save_data] >= 255) int_state = 245;
                    }
                }
                //--------------------------------------------------
                // メッセージボックス(削除しますか？)
                //--------------------------------------------------
                else if (int_state == 253)
                {
                    // This box uses the same answer codes as the box at 249: 1 returns to input
                    // with the cursor restored, and 2 deletes the slot at 254.
                    int_wk = InputMessageBoxYESNO();
                    if (int_wk == 1)
                    {
                        int_state = 245;
                        // マウスカーソルを自動移動させる
                        SetAutoMoveMouseCursor(
                            ConvWinSize_I2I(INT_SVLD_INFO_INPUT_CUR_X[int_sel_save_data]),
                            ConvWinSize_I2I(INT_SVLD_INFO_INPUT_CUR_Y[int_sel_save_data])
                            );
                    }
                    else if (int_wk == 2)
                    {
                        int_state = 254;
                    }
                }
                //--------------------------------------------------
                // セーブデータ削除
                //--------------------------------------------------
                else if (int_state == 254)
                {
                    // セーブデータ削除
                    int tab_wk = int_open_save_tab * 10 + int_sel_save_data;
                    // The save file path is the entry assembly's folder (Location with its last
                    // directory-separator part removed), then objects/dat/, then the tab and the slot, each
                    // as two digits. Example: tab 1, slot 5 gives objects/dat/0105.dat. The file
                    // is deleted only if it exists, and only then are the SD and SDkeep entries
                    // replaced with an empty SaveData and its summary.
                    System.Reflection.Assembly asm = System.Reflection.Assembly.GetEntryAssembly();
                    string cur_dir = asm.Location;
                    cur_dir = cur_dir.Remove(cur_dir.LastIndexOf(Path.DirectorySeparatorChar));
                    if (File.Exists(cur_dir + "/objects/dat/" + int_open_save_tab.ToString("00")
                        + int_sel_save_data.ToString("00") + ".dat") == true)
                    {
                        File.Delete(cur_dir + "/objects/dat/" + int_open_save_tab.ToString("00")
                            + int_sel_save_data.ToString("00") + ".dat");
                        SD[tab_wk] = new SaveData();
                        SDkeep[tab_wk] = KeepSaveDataInfo(SD[tab_wk]);
                    }

                    // The three alphas are set fully opaque so that 255 fades them out from 255,
                    // whether or not a file was deleted.
                    int_save_data_info_alpha[int_sel_save_data] = 255;
                    int_save_data_text_alpha[int_sel_save_data] = 255;
                    int_save_data_del_alpha[int_sel_save_data] = 255;

                    int_state = 255;
                }
                //--------------------------------------------------
                // セーブデータの説明をフェードアウト
                //--------------------------------------------------
                else if (int_state == 255)
                {
                    // On the first pass int_loop_wk restarts and the cursor moves back to the
                    // selected slot.
                    if (int_loop_state == 0)
                    {
                        int_loop_wk = 0;
                        // マウスカーソルを自動移動させる
                        SetAutoMoveMouseCursor(
                            ConvWinSize_I2I(INT_SVLD_INFO_INPUT_CUR_X[int_sel_save_data]),
                            ConvWinSize_I2I(INT_SVLD_INFO_INPUT_CUR_Y[int_sel_save_data])
                            );
                    }

                    // After the same ten-call wait, the three alphas drop by 15 per call, so they
                    // go from 255 to 0 in 17 calls. At 0 the slot's texts are emptied, its episode
                    // day is set to -1 and its delete mark is cleared. The info alpha is put back
                    // to 255 before input resumes at 245.
                    int_loop_wk++;
                    if (int_loop_wk > 10)
                    {
                        int int_sp = -15;
                        int_save_data_info_alpha[int_sel_save_data] =
                            ChangeAlpha(int_save_data_info_alpha[int_sel_save_data], int_sp, 0, 255);
                        int_save_data_text_alpha[int_sel_save_data] =
                            ChangeAlpha(int_save_data_text_alpha[int_sel_save_data], int_sp, 0, 255);
                        int_save_data_del_alpha[int_sel_save_data] =
                            ChangeAlpha(int_save_data_del_alpha[int_sel_save_data], int_sp, 0, 255);
                        if (int_save_data_info_alpha[int_sel_save_data] == 0)
                        {
                            int tab_wk = int_open_save_tab * 10 + int_sel_save_data;
                            str_save_data_ep[tab_wk] = "";
                            int_save_data_ep_day[tab_wk] = -1;
                            str_save_data_date[int_sel_save_data] = "";
                            str_save_data_text[int_sel_save_data] = "";
                            str_save_data_comm[int_sel_save_data] = "";
                            flg_sel_del[int_sel_save_data] = false;

                            int_save_data_info_alpha[int_sel_save_data] = 255;
                            int_state = 245;
                        }
                    }
                }
                //--------------------------------------------------
                // メッセージボックス(戻りますか？)
                //--------------------------------------------------
                else if (int_state == 258)
                {
                    // An answer of 1 returns to slot input; 2 goes to the fade-out at 259.
                    int_wk = InputMessageBoxYESNO();
                    if (int_wk == 1) int_state = 245;
                    else if (int_wk == 2) int_state = 259;
                }
                //--------------------------------------------------
                // フェードアウト
                //--------------------------------------------------
                else if (int_state == 259)
                {
                    // Raises the background level by int_fade_sp until it is opaque. If
                    // flg_skip_delay is clear, arrival from 141 goes to state 100. Arrival from
                    // 220–239 zeroes every text alpha and restarts playback at 200. From any other
                    // origin int_state stays 259. In all cases int_state_keep is then set to 259.
                    int_alpha_back += int_fade_sp;
                    if (int_alpha_back >= 255)
                    {
                        int_alpha_back = 255;
                        if (flg_skip_delay == false)
                        {
                            if (int_state_keep == 141) int_state = 100;
                            else if (int_state_keep >= 220 && int_state_keep <= 239)
                            {
                                for (int i = 0; i < int_text_alpha.Length; i++) int_text_alpha[i] = 0;
                                DrawInfo.alpha_text = 0;

                                int_state = 200;
                            }

                            int_state_keep = 259;
                        }
                    }
                }
                // EffBGM and EffSE run on every call in 240–259, after whichever case ran.
                EffBGM();
                EffSE();
            }
            //======================================================================
            // 強制終了
            //======================================================================
            else if (int_state >= 260 && int_state <= 279)
            {
                //--------------------------------------------------
                // フェードイン準備
                //--------------------------------------------------
                if (int_state == 260)
                {
                    // Same entry as 240: InitializeManageSaveData is gated on int_loop_state being
                    // 0.
                    if (int_loop_state == 0) InitializeManageSaveData();

                    // Cleared so that the image-load and fade steps that follow can move on.
                    flg_skip_delay = false;
                    int_state = 261;
                }
                //--------------------------------------------------
                // セーブデータ構築
                //--------------------------------------------------
                else if (int_state == 261)
                {
                    // ここは特殊なんよ
                    if (int_loop_state == 0)
                    {
                        // Tab 0, slot 0 again serves as the default when no slot holds a date.
                        int_open_save_tab = 0;
                        int_new_save_data = 0;

                        string dt_wk = "0001/01/01 00:00:00";

                        // (セーブデータの初期化)
                        InitializeArrayStr(str_save_data_date, "");
                        // Text, date and comment arrays are emptied before the scan refills them.
                        InitializeArrayStr(str_save_data_text, "");
                        InitializeArrayStr(str_save_data_comm, "");

                        // 最新のnoをタブにセット
                        System.Reflection.Assembly asm = System.Reflection.Assembly.GetEntryAssembly();
                        // The folder path is computed here in the same way as at 254.
                        string cur_dir = asm.Location;
                        cur_dir = cur_dir.Remove(cur_dir.LastIndexOf(Path.DirectorySeparatorChar));
                        // This is the same newest-date scan as at 273. For every filled slot, an
                        // extra pass over str_use_tex_sys may then replace that slot's
                        // str_save_data_ep entry.
                        for (int i = 0; i < 10; i++)
                        {
                            for (int j = 0; j < 10; j++)
                            {
                                int ss_no = i * 10 + j;
                                if (SDkeep[ss_no].date != null)
                                {
                                    // 降順・配列セットのために、暗黙的に降順で設定
                                    // EYE-CATCHデータは、それほど生成されないと思われので、
                                    // それの暗黙的な方向転換はやらないでおく
                                    str_save_data_ep[ss_no] = SDkeep[ss_no].ts;
                                    // ts and cmd_to_d are copied first, so if the pass below makes
                                    // no change, the slot keeps its own ts.
                                    int_save_data_ep_day[ss_no] = SDkeep[ss_no].cmd_to_d;

                                    if (DateTime.ParseExact(SDkeep[ss_no].date, "yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture) >=
                                        DateTime.ParseExact(dt_wk, "yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture))
                                    {
                                        int_open_save_tab = i;
                                        int_new_save_data = j;
                                        dt_wk = SDkeep[ss_no].date;
                                    }
                                    // The pass walks str_use_tex_sys from index 321 to its end; if
                                    // the array is no longer than 321, nothing happens. sstk is
                                    // the same tab * 10 + slot index as ss_no.
                                    for (int k = 321; k < str_use_tex_sys.Length; k++)
                                    {
                                        int sstk = i * 10 + j;
                                        // If ts has fewer than 14 characters, or contains "tryal"
                                        // anywhere after its first character, the entry is set to
                                        // "dummy" and the pass ends at once.
                                        if (SDkeep[ss_no].ts.Length < 14)
                                        {
                                            // コンパチ外部リソースのデータを想定
                                            str_save_data_ep[sstk] = "dummy";
                                            break;
                                        }
                                        else if (SDkeep[ss_no].ts.IndexOf("tryal") > 0)
                                        {
                                            // 生成物データを想定
                                            str_save_data_ep[sstk] = "dummy";
                                            break;
                                        }
                                        // Entries of str_use_tex_sys with fewer than 14 characters
                                        // are skipped. If ts has 14 to 18 characters, the entry is
                                        // set to "dummy" and the pass moves on to the next k.
                                        if (str_use_tex_sys[k].Length < 14)
                                        {
                                            // コンパチ外部リソースとも思われるので飛ばす
                                            continue;
                                        }
                                        else if (SDkeep[ss_no].ts.Length >= 19)
                                        {
                                            // 生成物データを想定
                                            if (SDkeep[ss_no].ts.IndexOf("tryal") < 0)
                                            {
                                                // For a ts of 19 or more characters, the text of the
                                                // table entry from index 19 on is compared, ignoring
                                                // case, with three cuts of ts in turn. The cuts are
                                                // characters 9–13 plus character 15, then characters
                                                // 11–15, then characters 9–13. The first match
                                                // writes the entry and ends the pass.
                                                if (SDkeep[ss_no].ts.Substring(9, 5).ToLower()
                                                    + SDkeep[ss_no].ts.Substring(15, 1).ToLower()
                                                    == str_use_tex_sys[k].Substring(19).ToLower())
                                                {
                                                    // The entry is built as "SYSTEM-", then k as three
                                                    // digits, then "-DATA_id_", then the matched part in
                                                    // lowercase. Example: k 325 and a matched part
                                                    // "abcde" give SYSTEM-325-DATA_id_abcde. In this
                                                    // first case the whole tail of ts from character 15
                                                    // is appended.
                                                    str_save_data_ep[sstk] = "SYSTEM-" + k.ToString("000") + "-DATA_id_"
                                                        + SDkeep[ss_no].ts.Substring(9, 5).ToLower()
                                                        + SDkeep[ss_no].ts.Substring(15).ToLower();
                                                    break;
                                                }
                                                if (SDkeep[ss_no].ts.Substring(11, 5).ToLower()
                                                    == str_use_tex_sys[k].Substring(19).ToLower())
                                                {
                                                    str_save_data_ep[sstk] = "SYSTEM-" + k.ToString("000") + "-DATA_id_"
                                                        + SDkeep[ss_no].ts.Substring(11, 5).ToLower();
                                                    break;
                                                }
                                                else if (SDkeep[ss_no].ts.Substring(9, 5).ToLower()
                                                    == str_use_tex_sys[k].Substring(19).ToLower())
                                                {
                                                    str_save_data_ep[sstk] = "SYSTEM-" + k.ToString("000") + "-DATA_id_"
                                                        + SDkeep[ss_no].ts.Substring(9, 5).ToLower();
                                                    break;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // コンパチ外部リソースのデータを想定
                                            str_save_data_ep[sstk] = "dummy";
                                        }
                                    }
                                }
                            }
                        }

                        // SDkeepの情報から情報を抜出してセット
                        for (int j = 0; j < 10; j++)
                        {
                            // This is the same copy as at 295, except that the comment text is
                            // also filled here.
                            int ss_no = int_open_save_tab * 10 + j;
                            if (SDkeep[ss_no].date != null)
                            {
                                if (SDkeep[ss_no].date != null) str_save_data_date[j] = SDkeep[ss_no].date.Substring(0, 16);
                                if (SDkeep[ss_no].text != null) str_save_data_text[j] = SDkeep[ss_no].text;
                                if (SDkeep[ss_no].comm != null) str_save_data_comm[j] = SDkeep[ss_no].comm;
                            }
                        }
                        // As at 302, the use data is set and unused sys, cha and bgi images are
                        // disposed, but only on the first pass.
                        SetUseData_ManageSaveData();
                        DisposeUnuseImage("sys");
                        DisposeUnuseImage("cha");
                        DisposeUnuseImage("bgi");
                    }
                    // Unlike 241, this case loads the sys images on every call, not only the
                    // first. A result of 0 moves on to the sounds. A negative result stores 261 in
                    // int_state_keep and jumps to 800. A positive result leaves the state at 261,
                    // so the load is tried again on the next call.
                    int_wk = LoadUseImage("sys");
                    if (int_wk == 0)
                    {
                        int_state = 262;
                        flg_skip_delay = false;
                    }
                    else if (int_wk < 0)
                    {
                        // 外部リソースがない
                        int_state_keep = int_state;
                        int_state = 800;
                    }
                }
                //--------------------------------------------------
                // SOUND_CLIPを作成
                //--------------------------------------------------
                else if (int_state == 262)
                {
                    // LoadUseSound is called, and if it returns 0 it is called a second time. Only
                    // a second 0 makes the background opaque and moves the state to 263.
                    if (int_loop_state == 0) int_loop_wk = 0;
                    if (LoadUseSound() == 0)
                    {
                        int_wk = LoadUseSound();
                        if (int_wk == 0)
                        {
                            int_alpha_back = 255;
                            int_state = 263;
                        }
                    }
                }
                //--------------------------------------------------
                // フェードイン
                //--------------------------------------------------
                else if (int_state == 263)
                {
                    if (int_loop_state == 0)
                    {
                        // A negative highlight index is clamped to 0 before it indexes the cursor
                        // tables.
                        if (int_new_save_data < 0) int_new_save_data = 0;
                        // マウスカーソルを自動移動させる
                        SetAutoMoveMouseCursor(
                            ConvWinSize_I2I(INT_SVLD_INFO_INPUT_CUR_X[int_new_save_data]),
                            ConvWinSize_I2I(INT_SVLD_INFO_INPUT_CUR_Y[int_new_save_data])
                            );
                    }
                    // This fade-in is the same as the one at 243: the background level drops by
                    // int_fade_sp per call and is clamped at 0.
                    int_alpha_back -= int_fade_sp;
                    if (int_alpha_back <= 0)
                    {
                        int_alpha_back = 0;
                        int_state = 264;
                    }
                }
                //--------------------------------------------------
                // セーブデータ説明モード
                //--------------------------------------------------
                else if (int_state == 264)
                {
                    // State 264 only passes straight through to 265.
                    int_state = 265;
                }
                //--------------------------------------------------
                // セーブデータ 入力チェック
                //--------------------------------------------------
                else if (int_state == 265)
                {
                    // 入力
                    InputManageSaveData();

                    // セーブデータ未選択の数字テキストをフェードさせる
                    if (flg_save_data_num1_fi == true)
                    {
                        // Unlike 245, the pulse here runs even on the call in which
                        // InputManageSaveData has just changed the state.
                        int_save_data_num1_alpha = ChangeAlpha(
                            int_save_data_num1_alpha, int_save_data_num1_alpha_sp, 0, 100);
                        if (int_save_data_num1_alpha >= 100) flg_save_data_num1_fi = false;
                    }
                    else
                    {
                        int_save_data_num1_alpha = ChangeAlpha(
                            int_save_data_num1_alpha, int_save_data_num1_alpha_sp * -1, 0, 100);
                        if (int_save_data_num1_alpha <= 0) flg_save_data_num1_fi = true;
                    }
                }
                //--------------------------------------------------
                // セーブデータの説明を消す
                //--------------------------------------------------
                else if (int_state == 266)
                {
                    // As at 246, the helper does the work and int_state is not changed here.
                    FadeOutSaveDataInfo();
                }
                //--------------------------------------------------
                // セーブデータを選択する
                //--------------------------------------------------
                else if (int_state == 267)
                {
                    // As at 247, LoadSaveData_Tab handles the tab change.
                    LoadSaveData_Tab();
                }
                //--------------------------------------------------
                // セーブデータの説明を表示する
                //--------------------------------------------------
                else if (int_state == 268)
                {
                    // As at 248, FadeInSaveDataInfo shows the slot info again.
                    FadeInSaveDataInfo();
                }
                //--------------------------------------------------
                // メッセージボックス(ロードしますか？)
                //--------------------------------------------------
                else if (int_state == 269)
                {
                    // An answer of 1 returns to slot input with the cursor restored; 2 goes to
                    // 270.
                    int_wk = InputMessageBoxYESNO();
                    if (int_wk == 1)
                    {
                        int_state = 265;
                        // マウスカーソルを自動移動させる
                        SetAutoMoveMouseCursor(
                            ConvWinSize_I2I(INT_SVLD_INFO_INPUT_CUR_X[int_sel_save_data]),
                            ConvWinSize_I2I(INT_SVLD_INFO_INPUT_CUR_Y[int_sel_save_data])
                            );
                    }
                    else if (int_wk == 2)
                    {
                        // State 270 fades out first and then starts playback.
                        int_state = 270;
                    }
                }
                //--------------------------------------------------
                // ゲーム 呼び出し
                //--------------------------------------------------
                else if (int_state == 270)
                {
                    // フェードアウト
                    int_alpha_back += 5;
                    // This fade-out adds a fixed 5 per call instead of int_fade_sp, so it takes 51
                    // calls to go from 0 to 255. Once the background is opaque, SetSDinfo applies
                    // the selected slot and the background texture number is set to 902. Every bgm
                    // and se index is stopped, and the text alphas are zeroed if that array
                    // exists.
                    if (int_alpha_back >= 255)
                    {
                        int_alpha_back = 255;

                        // セーブデータの設定
                        int tab_wk = int_open_save_tab * 10 + int_sel_save_data;
                        // The slot index is tab * 10 + slot, as in the other slot cases.
                        SetSDinfo(tab_wk);

                        // 背景の設定
                        PrevInfo.tex_bgi_num = 902;
                        // 黒い背景でフェードイン
                        for (int i = 0; i < DX.bgm.Length; i++) StopSound(0, i);
                        // Sound effects are stopped in the same way as the background music above,
                        // one index at a time.
                        for (int i = 0; i < DX.se.Length; i++) StopSound(1, i);
                        // int_text_alpha is checked for null here before its elements are cleared.
                        if (int_text_alpha != null) for (int i = 0; i < int_text_alpha.Length; i++) int_text_alpha[i] = 0;
                        // 情報ロードフラグ：TRUE
                        flg_cmd_data_load = true;
                        // When the save screen was entered from 141, a fixed chapter card is set,
                        // with the from flag clear and the to flag set.
                        if (int_state_keep == 141)
                        {
                            SetEyeChatchInfo(false, true, "", 2045, 20, 0, 0, 2045, 20, 0, 0, "观测者", "blank");
                        }

                        // Playback restarts at 200 with int_state_keep set to 270, so state 201
                        // goes straight to the chapter card. Because flg_cmd_data_load is set, the
                        // END step does not append a TransitPage row.
                        flg_skip_delay = false;
                        int_state = 200;
                        int_state_keep = 270;
                    }
                }
                //--------------------------------------------------
                // メッセージボックス(戻りますか？)
                //--------------------------------------------------
                else if (int_state == 278)
                {
                    // An answer of 1 returns to slot input; 2 goes to the fade-out at 279.
                    int_wk = InputMessageBoxYESNO();
                    if (int_wk == 1) int_state = 265;
                    else if (int_wk == 2) int_state = 279;
                }
                //--------------------------------------------------
                // フェードアウト
                //--------------------------------------------------
                else if (int_state == 279)
                {
                    // This works like the fade-out at 259, except that only arrivals from 220 and
                    // 231 return to playback at 200.
                    int_alpha_back += int_fade_sp;
                    if (int_alpha_back >= 255)
                    {
                        int_alpha_back = 255;
                        if (flg_skip_delay == false)
                        {
                            if (int_state_keep == 141) int_state = 100;
                            else if (int_state_keep == 220 || int_state_keep == 231)
                            {
                                for (int i = 0; i < int_text_alpha.Length; i++) int_text_alpha[i] = 0;
                                DrawInfo.alpha_text = 0;

                                flg_skip_delay = false;
                                int_state = 200;
                            }

                            // int_state_keep becomes 279 whether or not a next state was chosen.
                            int_state_keep = 279;
                        }
                    }
                }
                // EffBGM and EffSE are skipped on a call that moves to 100 or 200, and on every
                // call while int_state_keep is 141.
                if ((int_state != 100) && (int_state_keep != 141) && (int_state != 200))
                {
                    EffBGM();
                    EffSE();
                }
            }
            //======================================================================
            // オプションメニューモード
            //======================================================================
            else if (int_state >= 280 && int_state <= 299)
            {
                //--------------------------------------------------
                // フェードイン準備
                //--------------------------------------------------
                if (int_state == 280)
                {
                    // InitializeSettingConfig runs on the one call spent at 280. Unlike the save
                    // screens, it is not gated on int_loop_state.
                    InitializeSettingConfig();
                    int_state = 281;
                }
                //--------------------------------------------------
                // 読込画像をロード
                //--------------------------------------------------
                else if (int_state == 281)
                {
                    // As at 261: 0 moves on, a negative result stores 281 in int_state_keep and
                    // jumps to 800, and a positive result waits at 281.
                    int_wk = LoadUseImage("sys");
                    if (int_wk == 0)
                    {
                        int_state = 282;
                        flg_skip_delay = false;
                    }
                    else if (int_wk < 0)
                    {
                        // 外部リソースがない
                        int_state_keep = int_state;
                        int_state = 800;
                    }
                }
                //--------------------------------------------------
                // SOUND_CLIPを作成
                //--------------------------------------------------
                else if (int_state == 282)
                {
                    // int_loop_wk is cleared on the first pass, and the case repeats until
                    // LoadUseSound returns 0.
                    if (int_loop_state == 0) int_loop_wk = 0;
                    int_wk = LoadUseSound();
                    if (int_wk == 0)
                    {
                        // With the background opaque, every menu alpha and every fade flag is
                        // reset, so the menu fades in from transparent. Of the rate flags, only
                        // the main rate's flag starts as true.
                        int_alpha_back = 255;

                        InitializeArrayInt(int_config_menu_alpha, 0);
                        InitializeArrayFlg(flg_config_menu_spnum_text_fi, false);
                        InitializeArrayInt(int_config_menu_spnum_text_alpha, 0);
                        InitializeArrayFlg(flg_config_menu_spnum_auto_fi, false);
                        InitializeArrayInt(int_config_menu_spnum_auto_alpha, 0);

                        int_config_menu_sp_alpha[0] = 0;
                        int_config_menu_sp_alpha[1] = 0;

                        flg_config_menu_alpha_rate_fi = true;
                        int_config_menu_alpha_rate = 0;
                        flg_config_menu_sp_text1_alpha_rate_fi = false;
                        flg_config_menu_sp_text2_alpha_rate_fi = false;
                        int_config_menu_sp_text1_alpha_rate = 0;
                        int_config_menu_sp_text2_alpha_rate = 0;
                        flg_config_menu_sp_auto1_alpha_rate_fi = false;
                        flg_config_menu_sp_auto2_alpha_rate_fi = false;
                        int_config_menu_sp_auto1_alpha_rate = 0;
                        int_config_menu_sp_auto2_alpha_rate = 0;
                        int_state = 283;
                    }
                }
                //--------------------------------------------------
                // オプションメニュー フェードイン
                //--------------------------------------------------
                else if (int_state == 283)
                {
                    if (int_loop_state == 0)
                    {
                        // Picks the cursor target from the current display mode: index 1 for full
                        // screen, 3 for windowed with int_win_size 2, and 2 for any other window
                        // size.
                        int_wk = 2;
                        if (flg_full_screen) int_wk = 1;
                        else if (int_win_size == 2) int_wk = 3;

                        // マウスカーソルを自動移動させる
                        SetAutoMoveMouseCursor(
                            ConvWinSize_I2I(INT_CONF_SCREEN_INPUT_CUR_X[int_wk]),
                            ConvWinSize_I2I(INT_CONF_SCREEN_INPUT_CUR_Y[int_wk])
                            );
                    }
                    // The background level drops by int_fade_sp per call. The menu's own fades
                    // start only on calls where the background has reached 0.
                    int_alpha_back -= int_fade_sp;
                    if (int_alpha_back <= 0)
                    {
                        int_alpha_back = 0;
                        // 調整徐数を加算するのは30fps程度なれば速すぎになるので対応
                        int_config_menu_alpha_rate = ChangeAlpha(int_config_menu_alpha_rate, 4, 0, 100);
                        if (int_config_menu_alpha_rate == 100)
                            flg_config_menu_alpha_rate_fi = false;
                        // Each of the five rates climbs by 4 toward 100, which takes 25 calls from
                        // 0. Each rate clears its flag on the call where it reaches 100.
                        int_config_menu_sp_text1_alpha_rate = ChangeAlpha(int_config_menu_sp_text1_alpha_rate, 4, 0, 100);
                        if (int_config_menu_sp_text1_alpha_rate == 100)
                            flg_config_menu_sp_text1_alpha_rate_fi = false;
                        int_config_menu_sp_text2_alpha_rate = ChangeAlpha(int_config_menu_sp_text2_alpha_rate, 4, 0, 100);
                        if (int_config_menu_sp_text2_alpha_rate == 100)
                            flg_config_menu_sp_text2_alpha_rate_fi = false;
                        int_config_menu_sp_auto1_alpha_rate = ChangeAlpha(int_config_menu_sp_auto1_alpha_rate, 4, 0, 100);
                        if (int_config_menu_sp_auto1_alpha_rate == 100)
                            flg_config_menu_sp_auto1_alpha_rate_fi = false;
                        int_config_menu_sp_auto2_alpha_rate = ChangeAlpha(int_config_menu_sp_auto2_alpha_rate, 4, 0, 100);
                        if (int_config_menu_sp_auto2_alpha_rate == 100)
                            flg_config_menu_sp_auto2_alpha_rate_fi = false;
                        // Menu alphas 0 and 1 climb by 5 toward INT_TEXT_CLEAR.
                        int_config_menu_alpha[0] = ChangeAlpha(int_config_menu_alpha[0], 5, 0, INT_TEXT_CLEAR);
                        int_config_menu_alpha[1] = ChangeAlpha(int_config_menu_alpha[1], 5, 0, INT_TEXT_CLEAR);
                        int_config_menu_alpha[4] = ChangeAlpha(int_config_menu_alpha[0], 5, 0, INT_TEXT_CLEAR);
                        int_config_menu_alpha[5] = ChangeAlpha(int_config_menu_alpha[0], 5, 0, INT_TEXT_CLEAR);
                        // Once alpha 0 reaches INT_TEXT_CLEAR, the text and auto cycle counters
                        // are preset and the menu becomes active at 284.
                        if (int_config_menu_alpha[0] >= INT_TEXT_CLEAR)
                        {
                            int_cycle_text_cnt = 0;
                            int_cycle_auto_cnt = 999;
                            int_state = 284;
                        }
                    }
                }
                //--------------------------------------------------
                // オプションメニュー動作
                //--------------------------------------------------
                else if (int_state == 284)
                {
                    // 濁っていく
                    SetAlpha_ConfigMenu();
                    // 入力
                    InputSettingConfig();
                }
                //--------------------------------------------------
                // メッセージボックス(戻りますか？)
                //--------------------------------------------------
                else if (int_state == 285)
                {
                    // An answer of 1 returns to the menu; 2 goes to 286, where CreateConfigData
                    // runs before the fade-out at 299.
                    int_wk = InputMessageBoxYESNO();
                    if (int_wk == 1) int_state = 284;
                    else if (int_wk == 2) int_state = 286;
                }
                //--------------------------------------------------
                // CONF_DATA作成
                //--------------------------------------------------
                else if (int_state == 286)
                {
                    // After this the state goes straight to the fade-out at 299.
                    CreateConfigData();

                    int_state = 299;
                }
                //--------------------------------------------------
                // メッセージボックス(決定しますか？)
                //--------------------------------------------------
                else if (int_state == 298)
                {
                    // An answer of 1 returns to the menu. An answer of 2 applies the values held
                    // in CDwk and then fades out.
                    int_wk = InputMessageBoxYESNO();
                    if (int_wk == 1)
                    {
                        int_state = 284;
                    }
                    else if (int_wk == 2)
                    {
                        // The Direct3D device is rebuilt only when the chosen full-screen flag or
                        // window size differs from the current one. The fields are copied first,
                        // so SetDeviceD3D sees the new values. SetDeviceD3D returns the form
                        // through its out parameter, and the device is then reset with DX.pp. Full
                        // screen removes the border. Windowed mode uses a fixed single border,
                        // sizes the client area to the back buffer and places the form at 30, 30.
                        if (flg_full_screen != CDwk.full_screen || int_win_size != CDwk.scr_size)
                        {
                            flg_full_screen = CDwk.full_screen;
                            int_win_size = CDwk.scr_size;

                            DX.SetDeviceD3D(MainForm, int_win_size, flg_full_screen, out MainForm);
                            DX.device_3d.Reset(new Microsoft.DirectX.Direct3D.PresentParameters[] { DX.pp });
                            if (flg_full_screen) MainForm.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
                            else
                            {
                                MainForm.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
                                MainForm.ClientSize = new System.Drawing.Size(DX.pp.BackBufferWidth, DX.pp.BackBufferHeight);
                                MainForm.Top = 30;
                                MainForm.Left = 30;
                            }                            
                        }

                        // Each volume is stored and then passed to its max-volume setter.
                        // flg_change_vol_se is raised after the SE volume is set.
                        int_set_vol_bgm = CDwk.vol_bgm;
                        SetMaxVolumeBGM(int_set_vol_bgm);
                        int_set_vol_se = CDwk.vol_se;
                        SetMaxVolumeSE(int_set_vol_se);
                        flg_change_vol_se = true;

                        int_text_sp = CDwk.text_sp;
                        // At INT_CONF_SPEED_MAX the text cycle is 0. Below that it is 6 minus the
                        // speed, so speed 2 gives 4.
                        if (int_text_sp == INT_CONF_SPEED_MAX) int_cycle_text = 0;
                        else int_cycle_text = 6 - int_text_sp;
                        int_auto_sp = CDwk.auto_sp;
                        // The auto cycle is int_auto_wait times (INT_CONF_SPEED_MAX minus the
                        // speed). A product of 0, which happens at the maximum speed or when
                        // int_auto_wait is 0, is replaced by half of int_auto_wait. Example: a
                        // wait of 30, a maximum of 5 and speed 3 give 60; speed 5 gives 0, which
                        // becomes 15.
                        int_cycle_auto = int_auto_wait * (INT_CONF_SPEED_MAX - int_auto_sp);
                        if (int_cycle_auto == 0) int_cycle_auto = int_auto_wait / 2;
                        // The skip setting is copied last, and the options screen then fades out
                        // at 299.
                        flg_skip_all = CDwk.skip_all;
                        int_state = 299;
                    }
                }
                //--------------------------------------------------
                // フェードアウト
                //--------------------------------------------------
                else if (int_state == 299)
                {
                    // This works like the fade-out at 279, except that arrival from 171 goes to
                    // state 100. Arrival from 220 or 231 zeroes the text alphas and restarts
                    // playback at 200, and int_state_keep then becomes 299.
                    int_alpha_back += int_fade_sp;
                    if (int_alpha_back >= 255)
                    {
                        int_alpha_back = 255;
                        if (flg_skip_delay == false)
                        {
                            if (int_state_keep == 171) int_state = 100;
                            else if (int_state_keep == 220 || int_state_keep == 231)
                            {
                                for (int i = 0; i < int_text_alpha.Length; i++) int_text_alpha[i] = 0;
                                DrawInfo.alpha_text = 0;

                                flg_skip_delay = false;
                                int_state = 200;
                            }

                            int_state_keep = 299;
                        }
                    }
                }
                // EffBGM and EffSE run unless this call moved to 100 or the screen was entered
                // from 171. Because 200 is not above 299, they also run on the call that returns
                // to playback.
                if (int_state != 100 && int_state <= 299 && int_state_keep != 171)
                {
                    EffBGM();
                    EffSE();
                }
            }

            // wk_return still holds its initial 0.
            return wk_return;
        }
    }
}
