/*
 * Drives the title screen and its loading steps as a state machine keyed on the shared int_state,
 * along with frame pacing, DirectSound volume mapping and file encryption helpers.
 * CheckExecuteProcDec runs for states 100 to 899 and uses Environment.TickCount to decide whether
 * a tick is early, on time or late. On timed ticks it advances shared cycle counters and
 * int_loop_state, which Title reads to find the first ticks of a state. Title moves through sound
 * loading, the intro fades, the cascading menu fade-in, menu input and fade-outs, and records
 * where it came from in int_state_keep before handing off to states such as 200, 260, 280, 400 and
 * 800. BGwork_DoWork loads images and save data for the same state ranges, reports completion
 * through flg_end_bgwork, and waits on flg_drawing before it changes int_state. Encode and
 * DecodeTextFile build their Rijndael key and IV the same way from the same password.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using System.Reflection;

using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX.DirectSound;

using System.Security.Cryptography;

namespace renvinix
{
    public partial class Program
    {
        /// <summary>
        /// Returns true when the cursor lies inside the "on" rectangle but not inside the "of"
        /// rectangle, after both are scaled by calc; edges count as inside for both tests.
        /// </summary>
        private static bool CheckCursorInsideRange(int cur_x, int cur_y, int range_on_x, int range_on_y, int range_on_w, int range_on_h, int range_of_x, int range_of_y, int range_of_w, int range_of_h, double calc)
        {
            bool result = false;
            bool call_range = false;

            //拡大計算処理
            range_on_x = (int)(range_on_x * calc);
            // Each value is scaled and truncated on its own, so with calc 1.5 a range at x 101
            // with width 51 becomes x 151 with width 76 and covers 151 to 227 inclusive.
            range_on_y = (int)(range_on_y * calc);
            range_on_w = (int)(range_on_w * calc);
            range_on_h = (int)(range_on_h * calc);

            range_of_x = (int)(range_of_x * calc);
            range_of_y = (int)(range_of_y * calc);
            range_of_w = (int)(range_of_w * calc);
            range_of_h = (int)(range_of_h * calc);

            //ON範囲内であったら
            if (cur_x >= range_on_x & cur_x <= range_on_x + range_on_w & cur_y >= range_on_y & cur_y <= range_on_y + range_on_h)
            {
                // Inclusive bounds make a width of 50 cover 51 pixels.
                call_range = true;
                //範囲外であったら
                if (cur_x >= range_of_x & cur_x <= range_of_x + range_of_w & cur_y >= range_of_y & cur_y <= range_of_y + range_of_h)
                {
                    // A cursor inside both rectangles gives false, so the "of" rectangle cuts a
                    // hole out of the "on" area.
                    call_range = false;
                }
            }

            result = call_range;
            return result;
        }

        /// <summary>
        /// Paces processing against Environment.TickCount for states 100 to 899 only; in any other
        /// state both skip flags stay false. Each call falls into one of three cases relative to
        /// the scheduled time dec_milsec_next: early, late (past next plus one wait), or on time.
        /// With next at 1000 and a wait of 16, a call at 990 is early, one at 1010 is on time and
        /// one at 1020 is late.
        /// </summary>
        private static void CheckExecuteProcDec()
        {
            // Both skip flags are cleared on every call, so they describe only this tick.
            flg_skip_quick = false;
            flg_skip_delay = false;

            //処理を実行
            if (int_state >= 100 & int_state <= 899)
            {
                // int_loop_all counts every paced call, early ones included; dec_milsec_run is the
                // time elapsed since dec_milsec_init.
                int_loop_all++;
                dec_milsec_now = System.Environment.TickCount;
                dec_milsec_run = (dec_milsec_now - dec_milsec_init);
                if (dec_milsec_now < dec_milsec_next)
                {
                    // Early: only flg_skip_quick and int_skip_quick change, and the cycle counters
                    // and the schedule stay as they are.
                    flg_skip_quick = true;
                    int_skip_quick++;
                }
                else if (dec_milsec_now > dec_milsec_next + dec_milsec_wait)
                {
                    // Late by more than one wait: the same counters advance as in the on-time
                    // case, and flg_skip_delay marks the tick as behind schedule.
                    int_loop_proc++;
                    int_cycle_next_mark_cnt++;
                    int_cycle_end_line_cnt++;
                    int_cycle_text_cnt++;
                    int_cycle_text_eff_stop_cnt++;
                    int_cycle_text_eff_fi_cnt++;
                    int_cycle_text_eff_fo_cnt++;
                    int_cycle_bgi_cng_cnt++;
                    int_cycle_bgi_sam_cnt++;
                    int_cycle_bgm_cnt++;
                    if (flg_draw_cursor) int_draw_cursor_cnt++;
                    // Because & binds tighter than |, this reads as: text effect finished, or
                    // state 227 or 284, or (background work finished and the current command step
                    // is "INPUT"). The non-short-circuit operators evaluate
                    // STR_CMD_STEP[int_cmd_step] on every pass.
                    if (flg_end_eff_text |
                        int_state == 227 |
                        int_state == 284 |
                        flg_end_bgwork & STR_CMD_STEP[int_cmd_step] == "INPUT")
                    {
                        int_cycle_auto_cnt++;
                    }
                    // The per-character counter arrays are skipped while they are null.
                    if (PrevInfo.cycle_cha_cnt != null) for (int i = 0; i < PrevInfo.cycle_cha_cnt.Length; i++) PrevInfo.cycle_cha_cnt[i]++;
                    if (DrawInfo.cycle_cha_cnt != null) for (int i = 0; i < DrawInfo.cycle_cha_cnt.Length; i++) DrawInfo.cycle_cha_cnt[i]++;
                    // int_loop_state restarts at 0 on the first timed tick after int_state changes
                    // and then counts up; Title uses 0 for one-time setup and 1 to reset
                    // int_loop_wk.
                    if (int_state != int_state_prev) int_loop_state = 0; else int_loop_state++;
                    if (int_sub_state != int_sub_state_prev) int_loop_sub_state = 0; else int_loop_sub_state++;
                    int_state_prev = int_state;
                    int_sub_state_prev = int_sub_state;
                    flg_skip_delay = true;
                    int_skip_delay++;

                    // Within the same whole second the schedule moves forward by only one wait, so
                    // repeated late calls step dec_milsec_next forward one wait at a time instead
                    // of jumping to now.
                    if ((int)dec_milsec_run / 1000 <= int_sec_cnt)
                    {
                        dec_milsec_next += dec_milsec_wait;
                        int_fps_proc_wk++;
                    }
                    else
                    {
                        // On a second boundary the schedule is rebased on the current time, which
                        // drops the backlog. The counts for the finished second go to int_fps_proc
                        // and int_fps_draw, and the work counts restart at 1 so this tick counts
                        // toward the new second.
                        dec_milsec_next = dec_milsec_now + dec_milsec_wait;
                        flg_skip_delay = false;
                        int_fps_draw++;
                        int_fps_proc = int_fps_proc_wk;
                        int_fps_proc_wk = 1;
                        int_fps_draw = int_fps_draw_wk;
                        int_fps_draw_wk = 1;
                        int_sec_cnt = (int)dec_milsec_run / 1000;
                    }
                }
                else     //経過時刻内だったら
                {
                    // On time: the counters advance exactly as in the late case, but
                    // flg_skip_delay stays false.
                    int_loop_proc++;
                    int_cycle_next_mark_cnt++;
                    int_cycle_end_line_cnt++;
                    int_cycle_text_cnt++;
                    int_cycle_text_eff_stop_cnt++;
                    int_cycle_text_eff_fi_cnt++;
                    int_cycle_text_eff_fo_cnt++;
                    int_cycle_bgi_cng_cnt++;
                    int_cycle_bgi_sam_cnt++;
                    int_cycle_bgm_cnt++;
                    if (flg_draw_cursor) int_draw_cursor_cnt++;
                    if (flg_end_eff_text |
                        int_state == 227 |
                        int_state == 284 |
                        flg_end_bgwork & STR_CMD_STEP[int_cmd_step] == "INPUT")
                    {
                        int_cycle_auto_cnt++;
                    }
                    if (PrevInfo.cycle_cha_cnt != null) for (int i = 0; i < PrevInfo.cycle_cha_cnt.Length; i++) PrevInfo.cycle_cha_cnt[i]++;
                    if (DrawInfo.cycle_cha_cnt != null) for (int i = 0; i < DrawInfo.cycle_cha_cnt.Length; i++) DrawInfo.cycle_cha_cnt[i]++;

                    if (int_state != int_state_prev) int_loop_state = 0; else int_loop_state++;
                    if (int_sub_state != int_sub_state_prev) int_loop_sub_state = 0; else int_loop_sub_state++;
                    int_state_prev = int_state;
                    int_sub_state_prev = int_sub_state;

                    // Adding the wait to the scheduled time rather than to now keeps the average
                    // rate fixed; with a wait of 16, calls at 1003 and 1018 still schedule 1016
                    // and 1032.
                    dec_milsec_next += dec_milsec_wait;

                    // Once the whole seconds in dec_milsec_run pass int_sec_cnt, the finished
                    // second is published; for example, a run of 2003 ms with int_sec_cnt at 1
                    // publishes and stores 2.
                    if ((int)dec_milsec_run / 1000 > int_sec_cnt)
                    {
                        int_fps_proc = int_fps_proc_wk;
                        int_fps_proc_wk = 1;
                        int_fps_draw = int_fps_draw_wk;
                        int_fps_draw_wk = 1;
                        int_sec_cnt = (int)dec_milsec_run / 1000;
                    }
                    else
                    {
                        int_fps_proc_wk++;
                        int_fps_draw_wk++;
                    }
                }
            }
        }

        //デバイスロストが発生した時
        private static void DeviceLost(Object sender, EventArgs e)
        {
        }

        //デバイスロストからリセット(復旧)した時
        private static void DeviceReset(Object sender, EventArgs e)
        {
        }

        // サウンドボリューム変換
        // 最大値セット BGM
        private static void SetMaxVolumeBGM(int set_vol)
        {
            // Converts a volume setting into DirectSound hundredths of a decibel: 0 gives the
            // -10000 floor, and any other setting gives -3000 plus 500 per step, so 1 gives -2500,
            // 4 gives -1000 and 6 gives 0.
            if (set_vol == 0) int_vol_bgm = -10000;
            else int_vol_bgm = -3000 + (500 * set_vol);
        }

        // 最大値セット SE
        private static void SetMaxVolumeSE(int set_vol)
        {
            // Same mapping for effects, stored in int_vol_se.
            if (set_vol == 0) int_vol_se = -10000;
            else int_vol_se = -3000 + (500 * set_vol);
        }

        // 設定音量取得
        private static int GetSettingVolume(int volume)
        {
            // Reverses the SetMaxVolume mapping onto the configuration marks. -10000 gives 0; any
            // other volume counts 500-unit steps down from the last INT_CONF_VMARK_BGM value, so 0
            // gives that value and -1500 gives that value minus 3. Integer division drops the
            // remainder, so -1700 also gives minus 3.
            int result = 0;
            int call_result = 0;

            // ボリュームが最低値の場合は0とする
            if (volume == -10000) call_result = 0;
            else call_result = INT_CONF_VMARK_BGM[INT_CONF_VMARK_BGM.Length - 1] - ((volume * -1) / 500);

            result = call_result;
            return result;
        }

        // BGMボリュームを変換 チェンジ
        private static int ChangeVolumeBGM(int  vol)
        {
            // A setting of 0 silences everything whatever vol is, and -10000 stays silent. A vol
            // of 0 returns the configured maximum int_vol_bgm. Any other vol is scaled by the
            // setting over 5 and truncated, so -1000 with setting 3 gives -600 and with setting 6
            // gives -1200.
            int result = 0;

            if (int_set_vol_bgm == 0) result = -10000;
            else if (vol == -10000) result = -10000;
            else if (vol == 0) result = int_vol_bgm;
            else result = (int)(vol * (int_set_vol_bgm / 5d));

            return result;
        }

        /// <summary>
        /// Same mapping as ChangeVolumeBGM, driven by the same BGM setting.
        /// </summary>
        private static int ChangeVolumeBGM_SP(int vol)
        {
            int result = 0;

            if (int_set_vol_bgm == 0) result = -10000;
            else if (vol == -10000) result = -10000;
            else if (vol == 0) result = int_vol_bgm;
            else result = (int)(vol * (int_set_vol_bgm / 5d));

            return result;
        }

        // SEボリュームを変換
        private static int ChangeVolumeSE(int vol)
        {
            int result = 0;

            // Same rules as the BGM conversion, but driven by int_set_vol_se and int_vol_se; for
            // example, -2000 with setting 5 stays -2000.
            if (int_set_vol_se == 0) result = -10000;
            else if (vol == -10000) result = -10000;
            else if (vol == 0) result = int_vol_se;
            else result = (int)(vol * (int_set_vol_se / 5d));

            return result;
        }

        // データ暗号化
        public static void Encode(string infile, string outfile)
        {
            // The key and IV are filled by DX.GenerateKeyFromPassword at the RijndaelManaged
            // default sizes, a 256-bit key and a 128-bit block, in the default CBC mode with PKCS7
            // padding; DecodeTextFile derives them the same way.
            byte[] IV;
            byte[] KEY;
            string PASSWORD = "PASSWORD_PLACEHOLDER";

            RijndaelManaged sa = new RijndaelManaged();
            DX.GenerateKeyFromPassword(PASSWORD, sa.KeySize, sa.BlockSize, out KEY, out IV);
            sa.Key = KEY;
            sa.IV = IV;

            FileStream fcIn = new FileStream(outfile, System.IO.FileMode.Create, System.IO.FileAccess.Write);
            ICryptoTransform ic = sa.CreateEncryptor();
            // Plaintext flows from infile through the encryptor into outfile in 1024-byte chunks,
            // and each write covers only the bytes the last read returned.
            CryptoStream stm = new CryptoStream(fcIn, ic, CryptoStreamMode.Write);
            FileStream fcr = new FileStream(infile, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            byte[] db = new byte[1024];
            int date = 0;
            while ((date = fcr.Read(db, 0, db.Length)) > 0)
            {
                stm.Write(db, 0, date);
            }
            fcr.Close();
            // Closing the CryptoStream writes the final padded block, so it has to come before
            // fcIn is closed. CryptoStream.Close also closes the underlying stream.
            stm.Close();
            ic.Dispose();
            fcIn.Close();
        }

        // テキストファイルでテキスト取得
        private static string[] DecodeTextFile(string infile, string outfile)
        {
            // Mirrors Encode with the same password and the same key and IV derivation, but reads
            // infile through a decryptor.
            byte[] IV;
            byte[] KEY;
            string PASSWORD = "PASSWORD_PLACEHOLDER";

            RijndaelManaged sa = new RijndaelManaged();
            DX.GenerateKeyFromPassword(PASSWORD, sa.KeySize, sa.BlockSize, out KEY, out IV);
            sa.Key = KEY;
            sa.IV = IV;

            FileStream fcIn = new FileStream(infile, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            ICryptoTransform ic = sa.CreateDecryptor();
            CryptoStream stm = new CryptoStream(fcIn, ic, CryptoStreamMode.Read);
            // When outfile is not empty, the decrypted bytes are first copied to that file through
            // the same CryptoStream that the line reader below reads from.
            if (outfile != "")
            {
                FileStream fcr = new FileStream(outfile, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                byte[] db = new byte[1024];
                int date = 0;
                while ((date = stm.Read(db, 0, db.Length)) > 0)
                {
                    fcr.Write(db, 0, date);
                }
                fcr.Close();
            }
            ArrayList list = new ArrayList();
            // Text is decoded with code page 936; ReadLine splits lines on CR, LF or CRLF.
            StreamReader sr = new StreamReader(stm, System.Text.Encoding.GetEncoding(936));
            // Lines are gathered until ReadLine returns null, and that final null is left out of
            // the result. A three-line text gives a list of four entries and an array of three; an
            // empty text gives an empty array.
            list.Add(sr.ReadLine());
            for (int i = 0; list[i] != null; i++) list.Add(sr.ReadLine());
            string[] strs = new string[list.Count - 1];
            for (int i = 0; i < list.Count - 1; i++) strs[i] = (string)list[i];
            // Closing stm also closes fcIn through the CryptoStream; the decryptor is disposed
            // separately.
            stm.Close();
            ic.Dispose();
            fcIn.Close();
            return strs;
        }

        // 指定地点のメモリ取得
        private static void GetUseMemory(string str)
        {
            // Forces a full blocking garbage collection at each labelled point, then reads the
            // managed heap size into a local.
            GC.Collect();
            long memory = GC.GetTotalMemory(false);
        }

        /// <summary>
        /// Has the signature of a BackgroundWorker DoWork handler and loops, re-reading int_state
        /// on each pass, until a branch sets flg_loop or breaks. LoadUseImage results steer every
        /// loading branch: 0 finishes that step, and a positive value leaves flg_loop false so the
        /// same call repeats. A negative value moves int_state to 800, and the next pass falls to
        /// the final else and ends the loop.
        /// </summary>
        private static void BGwork_DoWork(object sender, DoWorkEventArgs e)
        {
            // Cleared first so the work reads as pending until a branch sets it; the 100 to 109
            // branch exits without setting it.
            flg_end_bgwork = false;

            bool flg_loop = false;
            // result_cha and result_bgi keep their values across passes, so in states 200 to 210
            // character images finish loading before background images start.
            bool result_cha = false;
            bool result_bgi = false;
            int result_sys = 1;
            int result_cc = 1;
            int result_bg = 1;

            do
            {
                // 読込・初期化を行う
                // ロゴ表示 画像読込
                if (int_state >= 50 & int_state <= 99)
                {
                    bool flg_result;
                    flg_result = false;
                    result_sys = LoadUseImage("sys");
                    if (result_sys == 0) flg_result = true;
                    else if (result_sys < 0) int_state = 800;

                    if (flg_result)
                    {
                        // 実行ファイルのパスを取得
                        Assembly myAssembly = Assembly.GetEntryAssembly();
                        // The program directory comes from the entry assembly's location, cut at
                        // its last directory separator.
                        string path = myAssembly.Location;
                        path = path.Remove(path.LastIndexOf(Path.DirectorySeparatorChar));

                        // セーブデータの一番新しいもの取得
                        int_open_save_tab = 0;
                        int_new_save_data = 0;
                        // Starting from the earliest representable date lets any parsed save date
                        // win the first comparison.
                        string wk_latest_date = "0001/01/01 00:00:00";
                        // Clears the per-slot date, text and comment lists before the rescan.
                        InitializeArrayStr(str_save_data_date, "", -1);
                        InitializeArrayStr(str_save_data_text, "", -1);
                        InitializeArrayStr(str_save_data_comm, "", -1);
                        // Scans up to 100 slot files named by a two-digit ts and ep, each from 00
                        // to 09; file 0307.dat maps to slot 37.
                        for (int ts = 0; ts < 10; ts++)
                        {
                            for (int ep = 0; ep < 10; ep++)
                            {
                                if (File.Exists(path + "/objects/dat/" + ts.ToString("00") + ep.ToString("00") + ".dat"))
                                {
                                    int num = ts * 10 + ep;
                                    // The full save is read and its summary kept in SDkeep, then
                                    // SD[num] is replaced by an empty SaveData, so only the
                                    // summary stays in these arrays.
                                    SD[num] = GetSaveData(ts, ep);
                                    SDkeep[num] = KeepSaveDataInfo(SD[num]);
                                    SD[num] = new SaveData();
                                    // Dates are parsed with the exact "yyyy/MM/dd HH:mm:ss"
                                    // pattern, and a date that does not match throws. With >=, a
                                    // tie goes to the slot scanned later, so among equal dates the
                                    // highest ts and ep win.
                                    if (DateTime.ParseExact(SDkeep[num].date, "yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture) >= DateTime.ParseExact(wk_latest_date, "yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture))
                                    {
                                        int_open_save_tab = ts;
                                        int_new_save_data = ep;
                                        wk_latest_date = SDkeep[num].date;
                                    }
                                }
                            }
                        }

                        // Once the system images are loaded and the newest save is found, both
                        // flags are set and the loop ends on this pass.
                        flg_loop = true;
                        flg_end_bgwork = true;
                    }
                }
                else if (int_state >= 100 & int_state <= 109)
                {
                    // When int_state_keep is not 0, loading is skipped. The worker spins until
                    // flg_drawing is false, then moves to the intro circle at 110 the first time,
                    // or straight to the intro at 120 after that.
                    if (int_state_keep != 0)
                    {
                        if (!flg_circle_skip)
                        {
                            while (!flg_loop)
                                if (!flg_drawing)
                                {
                                    flg_loop = true;
                                    int_state = 110;
                                }

                            // Set here so later entries skip the circle step.
                            flg_circle_skip = true;
                        }
                        else
                        {
                            while (!flg_loop)
                                if (!flg_drawing)
                                {
                                    flg_loop = true;
                                    int_state = 120;
                                }
                        }

                        // break leaves the do loop at once, with flg_end_bgwork still false.
                        flg_skip_delay = false;
                        break;
                    }

                    // With int_state_keep at 0, state 101 reloads the system images and moves on
                    // to the save scan at 102 on the next pass of this same loop.
                    if (int_state == 101)
                    {
                        result_sys = LoadUseImage("sys");
                        if (result_sys == 0)
                        {
                            GetUseMemory("システム画像読み込み");
                            if (int_state_keep == 0) int_state = 102;
                            else
                            {
                                int_state = 103;
                            }
                            flg_skip_delay = false;
                        }
                        else if (result_sys < 0) int_state = 800;
                    }
                    else if (int_state == 102)
                    {
                        // Counts .dat files whose path contains neither "env" nor "glb". With 4
                        // such files step_count is 25, with 3 it is 33 (rounded), and with none it
                        // stays 100.
                        string[] files = Directory.GetFiles("./objects/dat/", "*.dat");
                        int file_cnt = files.Length;
                        for (int i = 0; i < files.Length; i++) if (files[i].IndexOf("env") >= 0 | files[i].IndexOf("glb") >= 0) file_cnt--;

                        // 1%分の処理ステップパーセント
                        int step_count = 100;
                        if (file_cnt > 0) step_count = (int)Math.Round(100 / (double)file_cnt);

                        // セーブデータ一覧を取得
                        for (int i = 1; i <= 10; i++)
                        {
                            // These slot files are numbered 01 to 10 on each part and map to k =
                            // (i - 1) * 10 + (j - 1), so 0102.dat fills SD[1]. The path is
                            // relative to the current directory.
                            for (int j = 1; j <= 10; j++)
                            {
                                if (File.Exists("./objects/dat/" + i.ToString("00") + j.ToString("00") + ".dat"))
                                {
                                    int k = (i - 1) * 10 + (j - 1);
                                    SD[k] = GetSaveData(i, j);
                                }
                            }
                        }
                        // Moving to state 103 passes sound loading to Title; flg_loop ends this
                        // worker run.
                        flg_skip_delay = false;
                        int_state = 103;
                        flg_loop = true;
                    }
                }
                else if (int_state >= 200 & int_state <= 210)
                {
                    // Coming back with int_state_keep at 259, 279, 299 or 479 skips image loading:
                    // once flg_drawing drops, the state becomes 207 and the work is flagged
                    // finished.
                    if (int_state_keep == 259 | int_state_keep == 279 | int_state_keep == 299 | int_state_keep == 479)
                    {
                        flg_loop = false;
                        while (!flg_loop) if (!flg_drawing)
                            {
                                flg_loop = true;
                                int_state = 207;
                            }
                        flg_skip_delay = false;
                        flg_end_bgwork = true;
                        break;
                    }

                    // 立ち絵読込
                    if (!result_cha)
                    {
                        // Each pass calls LoadUseImage for one category only, so a character load
                        // that takes several passes finishes before the background load starts.
                        result_cc = LoadUseImage("cha");
                        if (result_cc == 0) result_cha = true;
                        else if (result_cc < 0) int_state = 800;
                    }
                    else if (!result_bgi)
                    {
                        result_bg = LoadUseImage("bgi");
                        if (result_bg == 0)
                        {
                            result_bgi = true;
                            // flg_cmd_set_bgi is cleared together with the completion flags once
                            // the background load returns 0.
                            flg_cmd_set_bgi = false;
                            flg_loop = true;
                            flg_end_bgwork = true;
                        }
                        else if (result_bg < 0) int_state = 800;
                    }
                }
                else if (int_state >= 226 & int_state <= 228)
                {
                    // 背景画像読込
                    result_bg = LoadUseImage("bgi");
                    // States 226 to 228 load background images only; the loop ends on the pass
                    // that reaches 0.
                    if (result_bg == 0)
                    {
                        flg_cmd_set_bgi = false;
                        result_bgi = true;
                        flg_loop = true;
                        flg_end_bgwork = true;
                    }
                    else if (result_bg < 0) int_state = 800;
                }
                else flg_loop = true;
            } while (!flg_loop);
        }

        // タイトル画面
        private static int Title()
        {
            // Runs one tick of the title state machine and returns 0 from every branch.
            // Transitions only change int_state; work done on a state's first ticks keys off
            // int_loop_state, which CheckExecuteProcDec resets after a state change.
            int result = 0;
            int input_result = 0;

            // ロゴ1
            if (int_state == 100)
            {
                // On the first tick of state 100, the title fades, flags and assets are reset,
                // then the state jumps to sound loading at 103.
                if (int_loop_state == 0) InitializeTitle();
                int_state = 103;
                flg_skip_delay = false;
            }
            // ロゴ2
            else if (int_state == 101)
            {
                // Logo states 101 and 102 only forward toward 103.
                if (int_state_keep == 0) int_state = 102;
                else int_state = 103;
            }
            // ロゴ3
            else if (int_state == 102)
            {
                int_state = 103;
                flg_skip_delay = false;
            }
            // ロゴ 音楽・効果音読み込み
            else if (int_state == 103)
            {
                // LoadUseSound is called each tick, and state 103 repeats until it returns 0.
                int sel_result = LoadUseSound();
                if (sel_result == 0)
                {
                    GetUseMemory("サウンド読み込み");
                    // The intro circle at 110 plays only the first time. On a return from load
                    // (279), config (299) or special (419), every title layer is set fully visible
                    // and the menu opens at 123 with that item preselected. Otherwise the intro
                    // restarts at 120.
                    if (!flg_circle_skip)
                    {
                        int_state = 110;
                        flg_circle_skip = true;
                    }
                    else if (int_state_keep == 279)
                    {
                        int_alpha_back = 255;
                        int_alpha_base1 = 255;
                        int_alpha_base2 = 255;
                        int_alpha_title1 = 255;
                        int_alpha_title2 = 255;
                        int_alpha_title3 = 255;
                        InitializeArrayInt(int_alpha_title_menu3, 255, -1);
                        str_sel_title_menu = "load";
                        int_state = 123;
                        int_loop_msgbox = 0;
                    }
                    else if (int_state_keep == 299)
                    {
                        int_alpha_back = 255;
                        int_alpha_base1 = 255;
                        int_alpha_base2 = 255;
                        int_alpha_title1 = 255;
                        int_alpha_title2 = 255;
                        int_alpha_title3 = 255;
                        InitializeArrayInt(int_alpha_title_menu3, 255, -1);
                        str_sel_title_menu = "config";
                        int_state = 123;
                        int_loop_msgbox = 0;
                    }
                    else if (int_state_keep == 419)
                    {
                        int_alpha_back = 255;
                        int_alpha_base1 = 255;
                        int_alpha_base2 = 255;
                        int_alpha_title1 = 255;
                        int_alpha_title2 = 255;
                        int_alpha_title3 = 255;
                        InitializeArrayInt(int_alpha_title_menu3, 255, -1);
                        str_sel_title_menu = "special";
                        int_state = 123;
                        int_loop_msgbox = 0;
                    }
                    else int_state = 120;
                }
                flg_skip_delay = false;
            }
            // タイトル イントロ サークル確認
            else if (int_state == 110)
            {
                // The back alpha climbs by 1 per tick, so from 0 it takes 255 ticks to reach full,
                // then 30 more ticks before 120. Input 1 sets the alpha to full and int_loop_wk to
                // 180, which passes the 30 check on the same tick.
                if (int_loop_state == 0) int_loop_wk = 0;
                input_result = InputTitleCircle();
                if (input_result == 1)
                {
                    int_alpha_back = 255;
                    int_loop_wk = 180;
                }
                int_alpha_back++;

                if (int_alpha_back >= 255)
                {
                    int_alpha_back = 255;
                    int_loop_wk++;
                    if (int_loop_wk >= 30) int_state = 120;
                }
            }
            // タイトル イントロ
            else if (int_state == 120)
            {
                if (int_loop_state == 0) int_loop_wk = 0;
                // Base 1 steps up by 5 through ChangeAlpha, and base 2 starts only once base 1
                // reaches 100. After base 2 is at 255 the screen holds for 20 ticks before 121;
                // input 1 jumps to 121 at once.
                int_alpha_base1 = ChangeAlpha(int_alpha_base1, 5);
                if (int_alpha_base1 >= 100)
                {
                    int_alpha_base2 = ChangeAlpha(int_alpha_base2, 4);
                    if (int_alpha_base2 >= 255)
                    {
                        int_loop_wk++;
                        if (int_loop_wk >= 20)
                        {
                            int_alpha_back = 0;
                            int_state = 121;
                        }
                    }
                }
                input_result = InputTitleCircle();
                if (input_result == 1)
                {
                    int_alpha_back = 0;
                    int_state = 121;
                }
            }
            // タイトル イントロ明け
            else if (int_state == 121)
            {
                // A single tick that fixes the bases at full and clears the title and menu alphas,
                // so the cascade in 122 starts from 0.
                int_alpha_base1 = 255;
                int_alpha_base2 = 255;
                int_alpha_title1 = 0;
                int_alpha_title2 = 0;
                int_alpha_title3 = 0;
                InitializeArrayInt(int_alpha_title_menu1, 0, -1);
                InitializeArrayInt(int_alpha_title_menu2, 0, -1);
                InitializeArrayInt(int_alpha_title_menu3, 0, -1);
                int_state = 122;
            }
            // タイトル メニュー
            else if (int_state == 122)
            {
                // フェードインの後に上から下へアルファがかかるように
                // フェード(上側のアルファ)
                int_alpha_title3 += int_title_menu_sp;
                // Title 3 rises by int_title_menu_sp, which InitializeTitle sets to 5, and reaches
                // 255 in 51 ticks.
                if (int_alpha_title3 >= 255) int_alpha_title3 = 255;
                //上2つのアルファか128以上だったら下1つのアルファをかける
                if (int_alpha_title3 >= 128)
                {
                    // When flg_special is false, entry 0 is shown full at once; when flg_load is
                    // false, entry 2 is shown full once entry 1 reaches 128.
                    if (!flg_special) int_alpha_title_menu3[0] = 255;
                    if (!flg_load) if (int_alpha_title_menu3[1] >= 128) int_alpha_title_menu3[2] = 255;
                    // Entries fade in one after another, and each one starts only when the
                    // previous entry has reached 128.
                    for (int i = 0; i < int_alpha_title_menu3.Length; i++)
                    {
                        if (i >= 1) if (int_alpha_title_menu3[i - 1] < 128) break;
                        int_alpha_title_menu3[i] += int_title_menu_sp;
                        if (int_alpha_title_menu3[i] >= 255) int_alpha_title_menu3[i] = 255;
                    }
                }
                // Row 2 and title 2 start only after title 3 is full, and row 1 only after title
                // 2, so the rows appear in the order 3, 2, 1.
                if (int_alpha_title3 == 255)
                {
                    if (!flg_special) int_alpha_title_menu2[0] = 255;
                    if (!flg_load) if (int_alpha_title_menu2[1] >= 128) int_alpha_title_menu2[2] = 255;
                    int_alpha_title2 += int_title_menu_sp;
                    if (int_alpha_title2 >= 255) int_alpha_title2 = 255;
                    if (int_alpha_title2 >= 128)
                    {
                        for (int i = 0; i < int_alpha_title_menu2.Length; i++)
                        {
                            if (i >= 1) if (int_alpha_title_menu2[i - 1] < 128) break;
                            int_alpha_title_menu2[i] += int_title_menu_sp;
                            if (int_alpha_title_menu2[i] >= 255) int_alpha_title_menu2[i] = 255;
                        }
                    }
                }
                if (int_alpha_title2 == 255)
                {
                    int_alpha_title1 += int_title_menu_sp;
                    if (int_alpha_title1 >= 255) int_alpha_title1 = 255;
                    if (int_alpha_title1 >= 128)
                    {
                        if (!flg_special) int_alpha_title_menu1[0] = 255;
                        if (!flg_load) if (int_alpha_title_menu1[1] >= 128) int_alpha_title_menu1[2] = 255;
                        for (int i = 0; i < int_alpha_title_menu1.Length; i++)
                        {
                            if (i >= 1) if (int_alpha_title_menu1[i - 1] < 128) break;
                            int_alpha_title_menu1[i] += int_title_menu_sp;
                            if (int_alpha_title_menu1[i] >= 255) int_alpha_title_menu1[i] = 255;
                        }
                    }
                }
                // In every row, entry 4 copies entry 3, so each array needs at least five entries.
                int_alpha_title_menu1[4] = int_alpha_title_menu1[3];
                int_alpha_title_menu2[4] = int_alpha_title_menu2[3];
                int_alpha_title_menu3[4] = int_alpha_title_menu3[3];

                // Input 1 shows every title layer at once, so the completion check below passes on
                // this same tick.
                input_result = InputTitleCircle();
                if (input_result == 1)
                {
                    int_alpha_base1 = 255;
                    int_alpha_base2 = 255;
                    int_alpha_title1 = 255;
                    int_alpha_title2 = 255;
                    int_alpha_title3 = 255;
                    InitializeArrayInt(int_alpha_title_menu1, 255, -1);
                    InitializeArrayInt(int_alpha_title_menu2, 255, -1);
                    InitializeArrayInt(int_alpha_title_menu3, 255, -1);
                }

                // The fade-in ends when the last entry of row 1 is full, and the menu then opens
                // with the message-box counter at 0.
                if (int_alpha_title_menu1[int_alpha_title_menu1.Length - 1] == 255)
                {
                    int_loop_msgbox = 0;
                    int_state = 123;
                }
            }
            else if (int_state == 123)
            {
                // マウスカーソルを移動させる
                if (int_loop_state == 0 && int_loop_msgbox == 0)
                {
                    // On the first tick of the menu, when int_loop_msgbox is also 0, the cursor
                    // moves to the first menu position, or to the second when flg_load is set,
                    // converted through ConvWinSize_I2I.
                    int x = INT_TITLE_MENU_INPUT_CUR_X[0];
                    int y = INT_TITLE_MENU_INPUT_CUR_Y[0];

                    if (flg_load)
                    {
                        x = INT_TITLE_MENU_INPUT_CUR_X[1];
                        y = INT_TITLE_MENU_INPUT_CUR_Y[1];
                    }
                    SetAutoMoveMouseCursor(ConvWinSize_I2I(x), ConvWinSize_I2I(y));
                }

                // Menu input is read only after the back layer has faded to 0 by int_fade_sp per
                // tick. A choice sets the back alpha to 0 and picks the next state: 1 goes to 130,
                // 2 to 141, 4 to 161, 5 to 171 and 6 to 190; any other result leaves the menu
                // open.
                if (int_alpha_back <= 0)
                {
                    input_result = InputTitleMenu();
                    if (input_result > 0)
                    {
                        int_alpha_back = 0;
                        if (input_result == 1) int_state = 130;
                        else if (input_result == 2) int_state = 141;
                        else if (input_result == 4) int_state = 161;
                        else if (input_result == 5) int_state = 171;
                        else if (input_result == 6) int_state = 190;
                    }
                }
                else if (int_alpha_back > 0) int_alpha_back = ChangeAlpha(int_alpha_back, int_fade_sp * -1);
            }
            // タイトル はじめから
            else if (int_state == 130)
            {
                // int_loop_wk is reset on the state's second tick; after base 1 reaches 0 the
                // screen waits 51 more ticks before 131.
                if (int_loop_state == 1) int_loop_wk = 0;
                FadeOutTitle();
                if (int_alpha_base1 == 0)
                {
                    int_loop_wk++;
                    if (int_loop_wk > 50) int_state = 131;
                }
            }
            else if (int_state == 131)
            {
                // The first tick forces every title layer to 0. The back layer then fades by
                // int_fade_sp / 2 per tick with integer division (10 gives 5). Once it drops below
                // 0 it is clamped, 131 is stored in int_state_keep, and play moves to 200, where
                // the worker loads character and background images.
                if (int_loop_state == 0)
                {
                    int_alpha_base1 = 0;
                    int_alpha_base2 = 0;
                    int_alpha_title1 = 0;
                    int_alpha_title2 = 0;
                    int_alpha_title3 = 0;
                    InitializeArrayInt(int_alpha_title_menu1, 0, -1);
                    InitializeArrayInt(int_alpha_title_menu2, 0, -1);
                    InitializeArrayInt(int_alpha_title_menu3, 0, -1);
                }
                int_alpha_back -= int_fade_sp / 2;
                if (int_alpha_back < 0)
                {
                    int_alpha_back = 0;
                    int_state_keep = 131;
                    flg_skip_delay = false;
                    int_state = 200;
                }
            }
            else if (int_state == 140)
            {
                if (int_loop_state == 1) int_loop_wk = 0;
                FadeOutTitle();
                if (int_alpha_base1 == 0)
                {
                    int_loop_wk++;
                    if (int_loop_wk > 50) int_state = 141;
                }
            }
            // タイトル ロードタブ
            else if (int_state == 141)
            {
                // The back alpha rises by 20 per tick and is full after 13 ticks from 0 (260
                // clamped to 255); 141 is then stored in int_state_keep before state 260.
                int_alpha_back += 20;
                if (int_alpha_back >= 255)
                {
                    int_alpha_back = 255;
                    int_state_keep = 141;
                    int_state = 260;
                }
            }
            else if (int_state == 160)
            {
                if (int_loop_state == 1) int_loop_wk = 0;
                FadeOutTitle();
                if (int_alpha_base1 == 0)
                {
                    int_loop_wk++;
                    if (int_loop_wk > 50) int_state = 161;
                }
            }
            // タイトル 特別編
            else if (int_state == 161)
            {
                // Same 20-per-tick fade as 141, storing 161 before state 400.
                int_alpha_back += 20;
                if (int_alpha_back >= 255)
                {
                    int_alpha_back = 255;
                    int_state_keep = 161;
                    int_state = 400;
                }
            }
            // タイトル コンフィグ
            else if (int_state == 170)
            {
                if (int_loop_state == 1) int_loop_wk = 0;
                FadeOutTitle();
                if (int_alpha_base1 == 0)
                {
                    int_loop_wk++;
                    if (int_loop_wk > 50) int_state = 171;
                }
            }
            // タイトル コンフィグ
            else if (int_state == 171)
            {
                // Same 20-per-tick fade, storing 171 before state 280.
                int_alpha_back += 20;
                if (int_alpha_back >= 255)
                {
                    int_alpha_back = 255;
                    int_state_keep = 171;
                    int_state = 280;
                }
            }
            // タイトル
            else if (int_state >= 190 & int_state <= 199)
            {
                if (int_state == 190)
                {
                    // A box result of 1 returns to the menu, 2 fades out through 191, and any
                    // other value keeps the box open.
                    int msgbox_result = InputMessageBoxYESNO();
                    if (msgbox_result == 1) int_state = 123;
                    else if (msgbox_result == 2) int_state = 191;
                }
                else if (int_state == 191)
                {
                    // Same fade and 51-tick hold as the other fade-out states.
                    if (int_loop_state == 1) int_loop_wk = 0;
                    FadeOutTitle();
                    if (int_alpha_base1 == 0)
                    {
                        int_loop_wk++;
                        if (int_loop_wk > 50)
                        {
                            // 191 is stored in int_state_keep before the state moves to 800.
                            int_state_keep = int_state;
                            int_state = 800;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Reverses the fade-in cascade at three times the menu speed, 15 per tick at speed 5, so a
        /// title goes from 255 to 0 in 17 ticks. Row 1 and its title fade first; row 2 starts once
        /// title 1 is 0, and row 3 once title 2 is 0. Each entry starts fading only after the
        /// previous entry has dropped to 128 or less.
        /// </summary>
        private static void FadeOutTitle()
        {
            // When flg_special is false, entry 0 of each row is cleared at once; when flg_load is
            // false, entry 2 is cleared once entry 1 is at 128 or less.
            if (!flg_special) int_alpha_title_menu1[0] = 0;
            if (!flg_load) if (int_alpha_title_menu1[1] <= 128) int_alpha_title_menu1[2] = 0;
            int_alpha_title1 -= int_title_menu_sp * 3;
            if (int_alpha_title1 <= 0) int_alpha_title1 = 0;
            // Row 1 entries begin once title 1 is at 128 or less; from 255 at 15 per tick that
            // takes 9 ticks (255 - 135 = 120).
            if (int_alpha_title1 <= 128)
            {
                for (int i = 0; i < int_alpha_title_menu1.Length; i++)
                {
                    if (i >= 1) if (int_alpha_title_menu1[i - 1] > 128) break;
                    int_alpha_title_menu1[i] -= int_title_menu_sp * 3;
                    if (int_alpha_title_menu1[i] <= 0) int_alpha_title_menu1[i] = 0;
                }
            }
            if (int_alpha_title1 == 0)
            {
                if (!flg_special) int_alpha_title_menu2[0] = 0;
                if (!flg_load) if (int_alpha_title_menu2[1] <= 128) int_alpha_title_menu2[2] = 0;
                int_alpha_title2 -= int_title_menu_sp * 3;
                if (int_alpha_title2 <= 0) int_alpha_title2 = 0;
                if (int_alpha_title2 <= 128)
                {
                    for (int i = 0; i < int_alpha_title_menu2.Length; i++)
                    {
                        if (i >= 1) if (int_alpha_title_menu2[i - 1] > 128) break;
                        int_alpha_title_menu2[i] -= int_title_menu_sp * 3;
                        if (int_alpha_title_menu2[i] <= 0) int_alpha_title_menu2[i] = 0;
                    }
                }
            }
            if (int_alpha_title2 == 0)
            {
                if (!flg_special) int_alpha_title_menu3[0] = 0;
                if (!flg_load) if (int_alpha_title_menu3[1] <= 128) int_alpha_title_menu3[2] = 0;
                int_alpha_title3 -= int_title_menu_sp * 3;
                if (int_alpha_title3 <= 0) int_alpha_title3 = 0;
                if (int_alpha_title3 <= 128)
                {
                    for (int i = 0; i < int_alpha_title_menu3.Length; i++)
                    {
                        if (i >= 1) if (int_alpha_title_menu3[i - 1] > 128) break;
                        int_alpha_title_menu3[i] -= int_title_menu_sp * 3;
                        if (int_alpha_title_menu3[i] <= 0) int_alpha_title_menu3[i] = 0;
                    }
                }
            }
            // The bases fade at twice the menu speed only after entry 3 of row 3 is 0, and the
            // fade-out states wait on base 1 reaching 0.
            if (int_alpha_title_menu3[3] == 0)
            {
                int_alpha_base1 -= int_title_menu_sp * 2;
                if (int_alpha_base1 <= 0) int_alpha_base1 = 0;
                int_alpha_base2 -= int_title_menu_sp * 2;
                if (int_alpha_base2 <= 0) int_alpha_base2 = 0;
            }
        }

        /// <summary>
        /// Resets the title alphas, speed, selections, variables and command flags, then rebuilds
        /// the in-use flags for images and sounds. The flags are cleared before SetUseImage_Title
        /// and SetUseSound_Title mark the title's set, and the Dispose calls come after that
        /// marking.
        /// </summary>
        private static void InitializeTitle()
        {
            // リセット
            int_alpha_back = 0;         // 背景アルファ
            int_alpha_base1 = 0;        // タイトルベース1アルファ
            int_alpha_base2 = 0;        // タイトルベース2アルファ
            int_alpha_title1 = 0;       // タイトルロゴ1アルファ
            int_alpha_title2 = 0;       // タイトルロゴ2アルファ
            int_alpha_title3 = 0;       // タイトルロゴ3アルファ
            InitializeArrayInt(int_alpha_title_menu1, 0, -1);     // タイトルメニュー上アルファ
            InitializeArrayInt(int_alpha_title_menu2, 0, -1);     // タイトルメニュー中アルファ
            InitializeArrayInt(int_alpha_title_menu3, 0, -1);     // タイトルメニュー下アルファ
            int_array_title_menu = new int[] { 0, 1, 2, 3, 4, 5 };  // タイトルメニュー処理順番
            // Speed 5 is the per-tick step of the menu fade-in; FadeOutTitle uses three times it
            // for the titles and rows and twice it for the bases.
            int_title_menu_sp = 5;                                  // タイトルメニュー処理速度
            str_sel_title_menu = "";                                // タイトル画面の選択肢番号
            str_load_ep = "";                                       // ロード分岐先

            flg_split_ts = false;                           // セーブファイル 分割読み込みフラグ

            InitializeArrayStr(str_var, "", -1);          // 変数
            InitializeArrayInt(int_val, 0, -1);           // 汎用数値
            flg_cmd_set_bgi = false;                       // 背景画像切替フラグ
            flg_cmd_set_info_from = false;                 // 比較項目（初期化在中は、キャラ位置情報初期化範囲変更中フラグとして使用してる）
            flg_cmd_set_info_to = false;                   // 比較項目（初期化在中は、キャラ位置情報初期化範囲変更中フラグとして使用してる）

            InitializeArrayFlg(flg_use_tex_cha, false, int_dummy_cha_no); // 立ち絵画像読み込みフラグ
            InitializeArrayFlg(flg_use_tex_bgi, false, int_dummy_bgi_no); // 背景画像読み込みフラグ
            InitializeArrayFlg(flg_use_tex_cha_load, false, int_dummy_cha_no); // 立ち絵ロード時使用画像読み込みフラグ
            InitializeArrayFlg(flg_use_tex_bgi_load, false, int_dummy_bgi_no); // 背景ロード時使用画像読み込みフラグ

            InitializeArrayFlg(flg_use_bgm, false, int_dummy_bgm_no);      // サウンド読み込みフラグ
            InitializeArrayFlg(flg_use_se, false, int_dummy_se_no);        // サウンド読み込みフラグ
            InitializeArrayFlg(flg_use_bgm_load, false, int_dummy_bgm_no);      // サウンド読み込みフラグ
            InitializeArrayFlg(flg_use_se_load, false, int_dummy_se_no);        // サウンド読み込みフラグ

            // GetUseMemory forces a collection before and after each disposal round.
            GetUseMemory("ファイルメモリ解放前");

            // ゲーム用画像不要ファイルを削除
            SetUseImage_Title();
            // Images are disposed category by category after SetUseImage_Title has marked the
            // system images the title uses.
            DisposeUnuseImage("sys");
            DisposeUnuseImage("cha");
            DisposeUnuseImage("bgi");
            GetUseMemory("画像ファイルメモリ解放");

            // 音楽・効果音初期化
            SetUseSound_Title();

            // Sounds are disposed only after SetUseSound_Title has run.
            DisposeUnuseSound();
            GetUseMemory("サウンドファイルメモリ解放");
        }

        // ゲーム用画像フラグ
        private static void SetUseImage_Title()
        {
            // Marks system images 0 to 3 and the int_dummy_sys_no slot as in use. Since & binds
            // tighter than |, the test reads as (0 to 3) or the dummy index; other entries are
            // left as they are.
            for (int i = 0; i < flg_use_tex_sys.Length; i++)
                if (i >= 0 & i <= 3 | i == int_dummy_sys_no)
                    flg_use_tex_sys[i] = true;
        }
    }
}
