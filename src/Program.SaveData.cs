/*
 * Saves, loads and restores the player's state, and animates the save menu. A save slot is
 * captured by copying the live play globals into a SaveData, which is written as XML to a .tmp
 * file, encoded to .dat, and the .tmp deleted. Loading runs the reverse path (decode, deserialize,
 * delete .tmp) and copies every array back into the globals, so that saved and live data never
 * share arrays. Settings (env) and unlock records (glb) use the same file round trip. The menu
 * animation methods advance int_state through one cycle: 245 to 246 (fade out or tab slide), 247
 * (tab reload), 248 (fade in) and back to 245, or through the same steps at 265 to 268.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using System.Reflection;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX.DirectSound;

namespace renvinix {
    public partial class Program {
        /// <summary>セーブデータ情報を変数にセットします</summary>
        private static void SetSDinfo(int num) {
            // Reads the slot at the open tab and selected row into SD[num]. It then copies that
            // data out into the live globals, and at the end replaces SD[num] with an empty
            // SaveData so the loaded instance is not kept. Any missing array in the slot, other
            // than the sound effect pair, page arrays and transit page array, fails with a
            // NullReferenceException in the copy helpers.
            SD[num] = GetSaveData(int_open_save_tab, int_sel_save_data);
            //進行情報
            int_read_line = SD[num].int_read_line;
            int_set_line = SD[num].int_set_line;
            int_draw_line = SD[num].int_draw_line;
            int_draw_char = SD[num].int_draw_char;
            int_draw_char_ruby = SD[num].int_draw_char_ruby;
            flg_draw_end_line = SD[num].flg_draw_end_line;
            flg_split_ts = SD[num].flg_split_ts;
            //テキスト関連
            flg_text_fo = SetSDinfo_ArrayFlg(SD[num].flg_text_fo);
            int_text_alpha = SetSDinfo_ArrayInt(SD[num].int_text_alpha);
            int_text_size = SetSDinfo_ArrayInt(SD[num].int_text_size);
            //話数
            str_load_ep = SD[num].ts;
            //音声関連
            if (SD[num].bgm_eff != null) {
                // Sound effects are restored only when the slot holds bgm_eff. Otherwise
                // DX.bgm_eff and DX.se_eff keep their current values, and se_eff is never read on
                // its own.
                DX.bgm_eff = SetSDinfo_ArrayStr(SD[num].bgm_eff);
                DX.se_eff = SetSDinfo_ArrayStr(SD[num].se_eff);
            }
            //変数関連
            int_val = SetSDinfo_ArrayInt(SD[num].int_val);
            str_var = SetSDinfo_ArrayStr(SD[num].str_var);
            //表示情報
            DrawInfo = SetSDinfo_PI(SD[num].PI_Draw);
            PrevInfo = SetSDinfo_PI(SD[num].PI_Prev);
            //ページ情報
            DrawPageAll = SetSDinfo_ArrayTS(SD[num].draw_page_all);
            DrawPagePass = SetSDinfo_ArrayTS(SD[num].draw_page_pas);
            PrevPage = SetSDinfo_ArrayTS(SD[num].prev_page);
            NextPage = SetSDinfo_ArrayTS(SD[num].next_page);
            //遷移ページ
            TransitPage = SetSDinfo_ArrayTP(SD[num].transit_page);
            // The saved rows are copied into the existing rows of flg_transit_eve_add, so the live
            // array must have at least as many rows as the slot.
            for (int i = 0; i < SD[num].transit_eve_add.Length; i++) flg_transit_eve_add[i] = SetSDinfo_ArrayFlg(SD[num].transit_eve_add[i]);
            flg_transit_bgm_add = SetSDinfo_ArrayFlg(SD[num].transit_bgm_add);
            flg_transit_tips_add = SetSDinfo_ArrayFlg(SD[num].transit_tips_add);
            //CommandReceive 私信情報(Toの記録が必要)
            flg_cmd_set_info_from = true;
            flg_cmd_set_info_to = true;
            int_cmd_keep_to_y = SD[num].cmd_to_y;
            int_cmd_keep_to_d = SD[num].cmd_to_d;
            int_cmd_keep_to_h = SD[num].cmd_to_h;
            int_cmd_keep_to_m = SD[num].cmd_to_m;
            str_cmd_keep_to_cha = SD[num].cmd_to_cha;
            //背景読み込みフラグ
            InitializeArrayFlg(flg_use_tex_bgi, false, int_dummy_bgi_no);
            InitializeArrayFlg(flg_use_tex_bgi_load, false, int_dummy_bgi_no);
            // use_bgi stores background names, not indices. Each name is matched against
            // str_use_tex_bgi, and every matching index is set, so a name with no match is
            // ignored.
            for (int i = 0; i < SD[num].use_bgi.Length; i++) {
                for (int o = 0; o < str_use_tex_bgi.Length; o++) if (SD[num].use_bgi[i] == str_use_tex_bgi[o]) flg_use_tex_bgi[o] = true;
            }
            SD[num] = new SaveData();
        }

        /// <summary>
        /// Returns a new array of the same length with the elements copied over, so later changes
        /// to either array don't show in the other. A null argument throws on sd.Length.
        /// </summary>
        private static bool[] SetSDinfo_ArrayFlg(bool[] sd) {
            bool[] wk = new bool[sd.Length];
            sd.CopyTo(wk, 0);
            return wk;
        }

        private static int[] SetSDinfo_ArrayInt(int[] sd) {
            int[] wk = new int[sd.Length];
            sd.CopyTo(wk, 0);
            return wk;
        }

        private static string[] SetSDinfo_ArrayStr(string[] sd) {
            string[] wk = new string[sd.Length];
            sd.CopyTo(wk, 0);
            return wk;
        }

        /// <summary>
        /// Builds a new PlayInfo with scalar fields assigned and each array field copied through
        /// the array helpers. Every array field of the source must therefore be non-null.
        /// </summary>
        private static PlayInfo SetSDinfo_PI(PlayInfo sd) {
            PlayInfo wk = new PlayInfo();
            wk.alpha_text = sd.alpha_text;
            wk.alpha_bgi = sd.alpha_bgi;
            wk.alpha_cha = SetSDinfo_ArrayInt(sd.alpha_cha); 
            wk.alpha_cha_add = SetSDinfo_ArrayInt(sd.alpha_cha_add); 
            wk.alpha_cha_end = SetSDinfo_ArrayInt(sd.alpha_cha_end); 
            wk.col_r = sd.col_r; 
            wk.col_g = sd.col_g; 
            wk.col_b = sd.col_b; 
            wk.col_cha = SetSDinfo_ArrayStr(sd.col_cha);
            wk.cycle_cha = SetSDinfo_ArrayInt(sd.cycle_cha); 
            wk.cycle_cha_cnt = SetSDinfo_ArrayInt(sd.cycle_cha_cnt); 
            wk.white_a = sd.white_a; 
            wk.flg_white = sd.flg_white; 
            wk.int_change_val = sd.int_change_val; 
            wk.int_pass_val = sd.int_pass_val; 
            wk.shk_cnt = sd.shk_cnt; 
            wk.posx_shk = sd.posx_shk; 
            wk.snd_bgm_num = sd.snd_bgm_num; 
            wk.snd_bgm_vol = sd.snd_bgm_vol; 
            wk.snd_se_num = SetSDinfo_ArrayInt(sd.snd_se_num); 
            wk.str_change_proc = sd.str_change_proc; 
            wk.str_change_var = sd.str_change_var; 
            wk.str_pass_var = sd.str_pass_var; 
            wk.tex_bgi_num = sd.tex_bgi_num; 
            wk.pos_x_cha = SetSDinfo_ArrayInt(sd.pos_x_cha); 
            wk.pos_z_cha = SetSDinfo_ArrayInt(sd.pos_z_cha); 
            wk.tex_cha_num = SetSDinfo_ArrayInt(sd.tex_cha_num);
            wk.eff_cha = SetSDinfo_ArrayStr(sd.eff_cha);
            wk.depth_cha = SetSDinfo_ArrayStr(sd.depth_cha);
            wk.flg_cha_turn = SetSDinfo_ArrayFlg(sd.flg_cha_turn);
            return wk;
        }

        /// <summary>
        /// A null array stays null and null elements stay null; other entries are replaced by their
        /// Clone().
        /// </summary>
        private static TimeSheet[] SetSDinfo_ArrayTS(TimeSheet[] sd) {
            TimeSheet[] wk = null;
            if (sd != null) {
                wk = new TimeSheet[sd.Length];
                for (int i = 0; i < sd.Length; i++) { if (sd[i] != null) wk[i] = sd[i].Clone(); }
            }
            return wk;
        }

        /// <summary>
        /// Same null handling as the TimeSheet copy, applied to both levels of the jagged array.
        /// </summary>
        private static TransitPage[][] SetSDinfo_ArrayTP(TransitPage[][] sd) {
            TransitPage[][] wk = null;
            if (sd != null) {
                wk = new TransitPage[sd.Length][];
                for (int i = 0; i < sd.Length; i++) {
                    if (sd[i] != null) {
                        wk[i] = new TransitPage[sd[i].Length];
                        for (int j = 0; j < sd[i].Length; j++) { if (sd[i][j] != null) wk[i][j] = sd[i][j].Clone(); }
                    }
                }
            }
            return wk;
        }

        /// <summary>指定バイト数をもとに文字列を取得する(全角2/半角1)</summary>
        private static string GetTextByteLength(string str, int int_start, int byte_len) {
            // Lengths are measured in GBK bytes, where a double-byte character counts 2 and a
            // single-byte one counts 1.
            Encoding en = Encoding.GetEncoding("GBK");
            byte[] returnText = en.GetBytes(str);

            // Strings that already fit are returned whole, even when int_start is not zero.
            if (returnText.Length <= byte_len) return str;

            // The first byte_len bytes are decoded to find how many characters fit. The character
            // count is taken from the start of the string while the Substring begins at int_start,
            // and every call here passes 0.
            string line = str.Substring(int_start, en.GetString(returnText, 0, byte_len).Length);
            // If the cut falls inside a double-byte character, the decoded prefix can count that
            // half as a character. Example: 39 single-byte characters then a double-byte one with
            // byte_len 40 gives a 40-character substring of 41 bytes, and this loop trims it to
            // the 39 that fit.
            while (en.GetByteCount(line) > byte_len) { line = line.Substring(0, line.Length - 1); }

            return line;
        }

        /// <summary>セーブ管理に関する情報を初期化します</summary>
        private static void InitializeManageSaveData() {
            // Resets the save management screen: no pending tab (-1), empty slot summaries, row
            // text fully visible at 255, and info and delete labels at INT_TEXT_CLEAR.
            flg_sel_cancel = false;
            InitializeArrayFlg(flg_sel_del, false, -1);

            int_wk_save_tab = -1;
            int_wk_save_state = 0;

            InitializeArrayStr(str_save_data_ep, "", -1);
            InitializeArrayInt(int_save_data_ep_day, -1, -1);
            InitializeArrayStr(str_save_data_date, "", -1);
            InitializeArrayStr(str_save_data_text, "", -1);
            InitializeArrayStr(str_save_data_comm, "", -1);

            InitializeArrayInt(int_save_data_text_alpha, 255, -1);
            int_save_data_num1_alpha = 255;
            flg_save_data_num1_fi = false;
            InitializeArrayInt(int_save_data_info_alpha, INT_TEXT_CLEAR, -1);
            InitializeArrayInt(int_save_data_del_alpha, INT_TEXT_CLEAR, -1);
        }

        /// <summary>設定情報を初期化します</summary>
        private static void InitializeSettingConfig() {
            str_sel_config_menu = "";
            str_sel_config_screen = "";
            int_sel_config_vol_bgm = -1;
            int_sel_config_vol_se = -1;
            int_sel_config_text_sp = -1;
            int_sel_config_auto_sp = -1;
            str_sel_config_skip = "";

            flg_sel_cancel = false;
            flg_sel_save = false;
            flg_save_info_sel = false;

            // CDwk takes a copy of the settings currently in force, and the config screen works on
            // this copy.
            CDwk.full_screen = flg_full_screen;
            CDwk.scr_size = int_win_size;
            CDwk.vol_bgm = int_set_vol_bgm;
            CDwk.vol_se = int_set_vol_se;
            CDwk.text_sp = int_text_sp;
            CDwk.auto_sp = int_auto_sp;
            CDwk.skip_all = flg_skip_all;

            // The settings screen resources are marked before the three dispose calls, so the
            // dispose step for the "sys", "cha" and "bgi" groups sees the new flags.
            SetUseData_SettingConfig();
            DisposeUnuseImage("sys"); DisposeUnuseImage("cha"); DisposeUnuseImage("bgi");
        }

        /// <summary>セーブデータを作成します</summary>
        private static SaveData CreateSaveData() {
            Assembly asm = Assembly.GetEntryAssembly();
            string exePath = asm.Location;
            exePath = exePath.Remove(exePath.LastIndexOf(Path.DirectorySeparatorChar));

            XmlSerializer serializer = new XmlSerializer(typeof(SaveData));

            //XMLファイルの生成
            string file = exePath + "/objects/dat/" + int_open_save_tab.ToString("00") + int_sel_save_data.ToString("00");
            // FileMode.Create truncates any .tmp left behind by an earlier save of the same slot.
            FileStream fs = new FileStream(file + ".tmp", FileMode.Create);
            SaveData sd;
            sd = new SaveData();

            sd.ts = str_load_ep;
            //進行情報
            sd.int_draw_char = int_draw_char;
            sd.int_draw_char_ruby = int_draw_char_ruby;
            sd.int_draw_line = int_draw_line;
            sd.int_read_line = int_read_line;
            sd.int_set_line = int_set_line;
            sd.flg_draw_end_line = flg_draw_end_line;
            sd.flg_split_ts = flg_split_ts;
            //テキスト関連
            sd.flg_text_fo = SetSDinfo_ArrayFlg(flg_text_fo);
            sd.int_text_alpha = SetSDinfo_ArrayInt(int_text_alpha);
            sd.int_text_size = SetSDinfo_ArrayInt(int_text_size);
            //音声関連
            sd.bgm_eff = SetSDinfo_ArrayStr(DX.bgm_eff);
            sd.se_eff = SetSDinfo_ArrayStr(DX.se_eff);
            //CALLのみの臨時処理
            if (int_state_keep == 231) sd.text = GetTextByteLength(DrawPagePass[0].str_txt, 0, 40);
            else sd.text = GetTextByteLength(DrawPagePass[int_draw_line].str_txt, 0, 40);
            sd.comm = "";
            // The stamp is year/MM/dd HH:mm followed by :ss. LoadSaveData_Tab shows only the first
            // 16 characters, which cut off the seconds when the year has four digits.
            sd.date = DateTime.Now.Year + "/" + DateTime.Now.Month.ToString("00") + "/" + DateTime.Now.Day.ToString("00") + " " + DateTime.Now.Hour.ToString("00") + ":" + DateTime.Now.Minute.ToString("00");
            sd.date += ":" + DateTime.Now.Second.ToString("00");
            //ページ情報
            sd.draw_page_all = SetSDinfo_ArrayTS(DrawPageAll);
            sd.draw_page_pas = SetSDinfo_ArrayTS(DrawPagePass);
            sd.next_page = SetSDinfo_ArrayTS(NextPage);
            sd.prev_page = SetSDinfo_ArrayTS(PrevPage);
            sd.transit_page = SetSDinfo_ArrayTP(TransitPage);
            //変数関連
            sd.int_val = SetSDinfo_ArrayInt(int_val);
            sd.str_var = SetSDinfo_ArrayStr(str_var);
            //表示情報
            sd.PI_Draw = SetSDinfo_PI(DrawInfo);
            sd.PI_Prev = SetSDinfo_PI(PrevInfo);
            //遷移ページ
            sd.transit_eve_add = new bool[flg_transit_eve_add.Length][];
            for (int i = 0; i < flg_transit_eve_add.Length; i++) sd.transit_eve_add[i] = SetSDinfo_ArrayFlg(flg_transit_eve_add[i]);
            sd.transit_bgm_add = SetSDinfo_ArrayFlg(flg_transit_bgm_add);
            sd.transit_tips_add = SetSDinfo_ArrayFlg(flg_transit_tips_add);
            //CommandReceive 私信情報(Fromの記録が必要)
            sd.cmd_mark = "";
            sd.cmd_from_d = 0;
            sd.cmd_from_h = 0;
            sd.cmd_from_m = 0;
            sd.cmd_from_cha = "";
            sd.cmd_to_y = int_cmd_keep_to_y;
            sd.cmd_to_d = int_cmd_keep_to_d;
            sd.cmd_to_h = int_cmd_keep_to_h;
            sd.cmd_to_m = int_cmd_keep_to_m;
            sd.cmd_to_cha = str_cmd_keep_to_cha;
            //背景読み込みフラグ
            sd.use_bgi = new string[0];
            for (int i = 0, j = 0; i < flg_use_tex_bgi.Length; i++) {
                if (flg_use_tex_bgi[i]) {
                    Array.Resize(ref sd.use_bgi, j + 1);
                    sd.use_bgi[j] = str_use_tex_bgi[i];
                    j++;
                }
            }

            // The XML is written and closed before Encode reads the .tmp into the .dat, and the
            // .tmp is deleted afterwards.
            serializer.Serialize(fs, sd);
            fs.Close();

            //セーブデータ暗号化
            Encode(file + ".tmp", file + ".dat");
            //一時ファイルを削除
            File.Delete(file + ".tmp");

            return sd;
        }

        /// <summary>セーブデータを取得します</summary>
        private static SaveData GetSaveData(int tab, int save) {
            // Uses the same tab and row file naming as CreateSaveData, but takes the tab and row
            // as arguments instead of reading the open selection.
            Assembly asm = Assembly.GetEntryAssembly();
            string exePath = asm.Location;
            exePath = exePath.Remove(exePath.LastIndexOf(Path.DirectorySeparatorChar));

            // Nothing here checks that the slot file exists.
            string file = exePath + "/objects/dat/" + tab.ToString("00") + save.ToString("00");

            //セーブデータ復号
            DecodeTextFile(file + ".dat", file + ".tmp");

            XmlSerializer serializer = new XmlSerializer(typeof(SaveData));
            // The .tmp written by DecodeTextFile is opened, deserialized and closed before it is
            // deleted.
            FileStream fs = new FileStream(file + ".tmp", FileMode.Open);
            SaveData sd;
            try { sd = (SaveData)serializer.Deserialize(fs); }
            //一時ファイルを削除
            finally { fs.Close(); File.Delete(file + ".tmp"); }

            return sd;
        }

        /// <summary>セーブデータから情報を抽出して返します</summary>
        private static SaveDataKeep KeepSaveDataInfo(SaveData sd) {
            // Keeps only the fields the slot list shows: episode, date, comment, preview text and
            // cmd_to_d. The page and display arrays are left out.
            SaveDataKeep sdk = new SaveDataKeep();
            sdk.ts = sd.ts;
            sdk.date = sd.date;
            sdk.comm = sd.comm;
            sdk.text = sd.text;
            sdk.cmd_to_d = sd.cmd_to_d;
            return sdk;
        }

        private static void SetAlpha_ConfigMenu() {
            //メニュー
            int int_ch = 3;
            // The menu highlight moves 3 per call toward 100 or 0 and reverses at each end, which
            // gives a pulse. The other rates below use the same bounce with their own direction
            // flags.
            if (!flg_config_menu_alpha_rate_fi) int_ch *= -1;
            int_config_menu_alpha_rate = ChangeAlpha(int_config_menu_alpha_rate, int_ch, 0, 100);
            if (int_config_menu_alpha_rate >= 100) flg_config_menu_alpha_rate_fi = false;
            else if (int_config_menu_alpha_rate <= 0) flg_config_menu_alpha_rate_fi = true;
            //文字速度(選択中)
            if (int_sel_config_text_sp + 1 == 3) int_config_menu_sp_text1_alpha_rate = int_config_menu_alpha_rate;
            else {
                // The step equals the speed level, so faster speeds pulse faster; level 2 moves 2
                // per call, 50 calls per sweep. The selection indices are one below the stored
                // speeds, as the +1 comparisons show. Level 3 reuses the menu rate.
                int_ch = int_sel_config_text_sp + 1;
                if (!flg_config_menu_sp_text1_alpha_rate_fi) int_ch *= -1;
                int_config_menu_sp_text1_alpha_rate = ChangeAlpha(int_config_menu_sp_text1_alpha_rate, int_ch, 0, 100);
            }
            // The direction flag is checked even when the rate was copied from another rate, so it
            // stays in line with the value it now has.
            if (int_config_menu_sp_text1_alpha_rate >= 100) flg_config_menu_sp_text1_alpha_rate_fi = false;
            else if (int_config_menu_sp_text1_alpha_rate <= 0) flg_config_menu_sp_text1_alpha_rate_fi = true;
            //文字速度(設定値)
            if (int_text_sp == 3) int_config_menu_sp_text2_alpha_rate = int_config_menu_alpha_rate;
            else {
                // The stored text speed uses its value directly as the step; a speed of 0 would
                // leave the rate unchanged.
                int_ch = int_text_sp;
                if (!flg_config_menu_sp_text2_alpha_rate_fi) int_ch *= -1;
                int_config_menu_sp_text2_alpha_rate = ChangeAlpha(int_config_menu_sp_text2_alpha_rate, int_ch, 0, 100);
            }
            if (int_config_menu_sp_text2_alpha_rate >= 100) flg_config_menu_sp_text2_alpha_rate_fi = false;
            else if (int_config_menu_sp_text2_alpha_rate <= 0) flg_config_menu_sp_text2_alpha_rate_fi = true;
            //自動送り(選択中)
            if (int_sel_config_auto_sp + 1 == 3) int_config_menu_sp_auto1_alpha_rate = int_config_menu_alpha_rate;
            else if (int_sel_config_auto_sp == int_sel_config_text_sp) int_config_menu_sp_auto1_alpha_rate = int_config_menu_sp_text1_alpha_rate;
            else if (int_sel_config_auto_sp + 1 == int_text_sp) int_config_menu_sp_auto1_alpha_rate = int_config_menu_sp_text2_alpha_rate;
            else {
                // An auto speed that matches a text speed reuses that rate (the chains above), so
                // equal levels blink in phase. Only an unmatched level gets its own step.
                int_ch = int_sel_config_auto_sp + 1;
                if (!flg_config_menu_sp_auto1_alpha_rate_fi) int_ch *= -1;
                int_config_menu_sp_auto1_alpha_rate = ChangeAlpha(int_config_menu_sp_auto1_alpha_rate, int_ch, 0, 100);
            }
            // The same end-of-range flip as above, for the selected auto speed.
            if (int_config_menu_sp_auto1_alpha_rate >= 100) flg_config_menu_sp_auto1_alpha_rate_fi = false;
            else if (int_config_menu_sp_auto1_alpha_rate <= 0) flg_config_menu_sp_auto1_alpha_rate_fi = true;
            //自動送り(設定値)
            if (int_auto_sp == 3) int_config_menu_sp_auto2_alpha_rate = int_config_menu_alpha_rate;
            else if (int_auto_sp == int_sel_config_text_sp + 1) int_config_menu_sp_auto2_alpha_rate = int_config_menu_sp_text1_alpha_rate;
            else if (int_auto_sp == int_text_sp) int_config_menu_sp_auto2_alpha_rate = int_config_menu_sp_text2_alpha_rate;
            else {
                // The stored auto speed pulses on its own only when it matches neither text rate
                // nor the menu rate.
                int_ch = int_auto_sp;
                if (!flg_config_menu_sp_auto2_alpha_rate_fi) int_ch *= -1;
                int_config_menu_sp_auto2_alpha_rate = ChangeAlpha(int_config_menu_sp_auto2_alpha_rate, int_ch, 0, 100);
            }
            if (int_config_menu_sp_auto2_alpha_rate >= 100) flg_config_menu_sp_auto2_alpha_rate_fi = false;
            else if (int_config_menu_sp_auto2_alpha_rate <= 0) flg_config_menu_sp_auto2_alpha_rate_fi = true;
        }

        /// <summary>環境情報を出力します</summary>
        private static void CreateConfigData() {
            // Writes the settings and the current window position to objects/dat/env.dat through
            // the same tmp, encode and delete steps as a save slot.
            Assembly asm = Assembly.GetEntryAssembly();
            string exePath = asm.Location;
            exePath = exePath.Remove(exePath.LastIndexOf(Path.DirectorySeparatorChar));

            XmlSerializer serializer = new XmlSerializer(typeof(ConfigData));

            //XMLファイルの生成
            string file = exePath + "/objects/dat/env";
            FileStream fs = new FileStream(file + ".tmp", FileMode.Create);
            ConfigData cd;
            cd = new ConfigData();
            cd.full_screen = flg_full_screen;
            cd.scr_size = int_win_size;
            cd.vol_bgm = int_set_vol_bgm;
            cd.vol_se = int_set_vol_se;
            cd.text_sp = int_text_sp;
            cd.auto_sp = int_auto_sp;
            cd.skip_all = flg_skip_all;
            // The position comes from MainForm.Location at the time of the call, so GetConfigData
            // reopens the window where it was last closed.
            cd.win_posx = MainForm.Location.X;
            cd.win_posy = MainForm.Location.Y;
            serializer.Serialize(fs, cd);
            fs.Close();

            //データ暗号化
            Encode(file + ".tmp", file + ".dat");
            //一時ファイルを削除
            File.Delete(file + ".tmp");
        }

        /// <summary>環境情報を取得します</summary>
        private static void GetConfigData() {
            // Reads env.dat back and applies it to the live settings, including volumes and text
            // and auto cycle timings.
            Assembly asm = Assembly.GetEntryAssembly();
            string exePath = asm.Location;
            exePath = exePath.Remove(exePath.LastIndexOf(Path.DirectorySeparatorChar));

            string file = exePath + "/objects/dat/env";

            //環境データ復号
            DecodeTextFile(file + ".dat", file + ".tmp");
            
            // The decoded .tmp must exist when the stream opens.
            XmlSerializer serializer = new XmlSerializer(typeof(ConfigData));
            FileStream fs = new FileStream(file + ".tmp", FileMode.Open);
            ConfigData cd;
            try { cd = (ConfigData)serializer.Deserialize(fs); }
            //一時ファイルを削除
            finally { fs.Close(); File.Delete(file + ".tmp"); }

            flg_full_screen = cd.full_screen;

            int_win_size = cd.scr_size;
            // Size 1 is only kept while flg_show_win_big allows it; otherwise it falls back to
            // size 2.
            if (int_win_size == 1 & !flg_show_win_big) int_win_size = 2;

            // A saved coordinate of 0 or less is treated as unset and replaced by 80 (x) or 30
            // (y), so a window placed at or left of the screen edge reopens at the default.
            int_win_posx = cd.win_posx; if (int_win_posx <= 0) int_win_posx = 80;
            int_win_posy = cd.win_posy; if (int_win_posy <= 0) int_win_posy = 30;

            // Each volume is stored and then passed to its set-max call straight away, so loading
            // settings also sets the sound volume.
            int_set_vol_bgm = cd.vol_bgm;
            SetMaxVolumeBGM(int_set_vol_bgm);

            int_set_vol_se = cd.vol_se;
            SetMaxVolumeSE(int_set_vol_se);

            int_text_sp = cd.text_sp;
            // The text cycle is 6 minus the speed, so speed 2 gives 4; the maximum speed gives 0.
            if (int_text_sp == INT_CONF_SPEED_MAX) int_cycle_text = 0;
            else int_cycle_text = 6 - int_text_sp;
            int_auto_sp = cd.auto_sp;
            // The auto cycle is int_auto_wait times the distance from the maximum speed; with
            // int_auto_wait 30 and a speed two below the maximum, it is 60.
            int_cycle_auto = int_auto_wait * (INT_CONF_SPEED_MAX - int_auto_sp);
            // At the maximum speed the product is 0, so half of int_auto_wait is used instead.
            if (int_cycle_auto == 0) int_cycle_auto = int_auto_wait / 2;
            flg_skip_all = cd.skip_all;
        }

        /// <summary>共通データを出力します</summary>
        private static void CreateGlobalData() {
            // Writes the unlock records (episode and line history, gallery, music, tips and
            // special flags) to objects/dat/glb.dat through the tmp, encode and delete steps.
            Assembly asm = Assembly.GetEntryAssembly();
            string exePath = asm.Location;
            exePath = exePath.Remove(exePath.LastIndexOf(Path.DirectorySeparatorChar));

            XmlSerializer serializer = new XmlSerializer(typeof(GlobalData));

            //XMLファイルの生成
            string file = exePath + "/objects/dat/glb";
            // The record is serialized whole, so every array assigned below is written as it
            // stands at the time of the call.
            FileStream fs = new FileStream(file + ".tmp", FileMode.Create);
            GlobalData gd;
            gd = new GlobalData();
            gd.transit_ep = Global.transit_ep;
            gd.transit_line = Global.transit_line;
            gd.use_bgi = flg_sp_use_bgi;
            gd.use_bgm = flg_sp_use_bgm;
            gd.transit_tips = flg_transit_tips;
            gd.flag = flg_flag;
            gd.special = flg_special;
            gd.tips = flg_tips;
            serializer.Serialize(fs, gd);
            fs.Close();

            //データ暗号化
            Encode(file + ".tmp", file + ".dat");
            //一時ファイルを削除
            File.Delete(file + ".tmp");
        }

        /// <summary>共通データを取得します</summary>
        private static void GetGlobalData() {
            // Reads glb.dat back into Global and the unlock flag arrays.
            Assembly asm = Assembly.GetEntryAssembly();
            string exePath = asm.Location;
            exePath = exePath.Remove(exePath.LastIndexOf(Path.DirectorySeparatorChar));

            string file = exePath + "/objects/dat/glb";

            //観賞データ復号
            DecodeTextFile(file + ".dat", file + ".tmp");
            
            // The decoded file is deserialized, closed, then deleted.
            XmlSerializer serializer = new XmlSerializer(typeof(GlobalData));
            FileStream fs = new FileStream(file + ".tmp", FileMode.Open);
            GlobalData gd;
            try { gd = (GlobalData)serializer.Deserialize(fs); }
            //一時ファイルを削除
            finally { fs.Close(); File.Delete(file + ".tmp"); }

            // The arrays are assigned from the deserialized object, not copied.
            Global.transit_ep = gd.transit_ep;
            Global.transit_line = gd.transit_line;
            flg_sp_use_bgi = gd.use_bgi;
            flg_sp_use_bgm = gd.use_bgm;
            flg_transit_tips = gd.transit_tips;
            flg_flag = gd.flag;
            flg_special = gd.special;
            flg_tips = gd.tips;
        }

        /// <summary>グローバルデータを更新します(階層EP単位)</summary>
        private static void UpdGlobalData_EP(string ep) {
            // Slots fill in order, so the scan stops at the first empty slot (claiming it) or at a
            // slot already holding ep. A new slot gets a line array sized to PlayTS.Length with
            // every entry false.
            for (int i = 0; i < Global.transit_ep.Length; i++) {
                if(Global.transit_ep[i] == null){
                    Global.transit_ep[i] = ep;
                    Global.transit_line[i] = new bool[PlayTS.Length];
                    InitializeArrayFlg(Global.transit_line[i], false, -1);
                    break;
                }else{
                    if (ep == Global.transit_ep[i]) break;
                    else if (i == Global.transit_ep.Length - 1) {
                        // Reached only when every slot is taken by another episode; nothing is
                        // recorded for ep.
                        MessageBox.Show("objects/dat/glb.dat に" + INT_GLOBAL_EP_COUNT + "100以上のEP履歴があります。\n上書き不能な為、物理削除してください。");
                    }
                }
            }
        }

        /// <summary>グローバルデータを更新します(EP・該当行)</summary>
        private static void UpdGlobalData_Line(string ep, int line) {
            // Finds or claims the slot for ep the same way as UpdGlobalData_EP, then marks the
            // given line as seen.
            int i_ep = 0;
            for (int i = 0; i < Global.transit_ep.Length; i++) {
                if (Global.transit_ep[i] == null) {
                    Global.transit_ep[i] = ep;
                    Global.transit_line[i] = new bool[PlayTS.Length];
                    InitializeArrayFlg(Global.transit_line[i], false, -1);
                    i_ep = i;
                    break;
                } else {
                    if (ep == Global.transit_ep[i]) {
                        i_ep = i;
                        break;
                    } else if (i == Global.transit_ep.Length - 1) {
                        MessageBox.Show("objects/dat/glb.dat に" + INT_GLOBAL_EP_COUNT + "100以上のEP履歴があります。\n上書き不能な為、物理削除してください。");
                        return;
                    }
                }
            }
            // line must be below the length the slot's array was given, which is PlayTS.Length
            // when it was created.
            Global.transit_line[i_ep][line] = true;
        }

        /// <summary>グローバルデータ(特定シナリオ)を更新し、更新の有無を返します</summary>
        private static bool CheckUpdGlobalData() {
            // Merges this play's unlocks into the global records and reports whether anything was
            // newly unlocked. Each _upd flag is set only for entries that change from false to
            // true.
            bool flg_gd_upd = false;

            //遷移画像
            flg_transit_eve_upd = false;
            // flg_transit_eve fixes the sizes looped over, while flg_transit_eve_add holds the
            // play's events and flg_sp_use_bgi the global gallery.
            for (int i = 0; i < flg_transit_eve.Length; i++) {
                for (int j = 0; j < flg_transit_eve[i].Length; j++) {
                    if (flg_transit_eve_add[i][j]) {
                        if (!flg_sp_use_bgi[i][j]) {
                            flg_transit_eve_upd = true;
                            flg_sp_use_bgi[i][j] = true;
                        }
                    }
                }
            }
            //遷移BGM
            flg_transit_bgm_upd = false;
            for (int i = 0; i < flg_transit_bgm.Length; i++) {
                if (flg_transit_bgm_add[i]) {
                    for (int j = 0; j < str_sp_use_bgm.Length; j++) {
                        // BGM is matched by name: a played track unlocks every entry in
                        // str_sp_use_bgm whose first column holds the same name.
                        if (str_use_bgm[i] == str_sp_use_bgm[j][0]) {
                            if (!flg_sp_use_bgm[j]) {
                                flg_transit_bgm_upd = true;
                                flg_sp_use_bgm[j] = true;
                            }
                        }
                    }
                }
            }
            //遷移TIPS
            flg_transit_tips_upd = false;
            // Tips flags are compared index for index between the play's additions and the global
            // record.
            for (int i = 0; i < flg_transit_tips.Length; i++) {
                if (flg_transit_tips_add[i]) {
                    if (!flg_transit_tips[i]) {
                        flg_transit_tips_upd = true;
                        flg_transit_tips[i] = true;
                    }
                }
            }

            //特定更新フラグ
            if (flg_transit_eve_upd | flg_transit_bgm_upd | flg_transit_tips_upd) {
                // flg_special_upd is raised only while flg_special is still false. flg_tips_upd
                // also needs a new tip.
                if (!flg_special) flg_special_upd = true;
                if (flg_transit_tips_upd) flg_tips_upd = true;
                flg_gd_upd = true;
            }

            // True when at least one gallery, music or tips entry was newly unlocked.
            return flg_gd_upd;
        }

        /// <summary>設定画面で使用するデータを設定します</summary>
        private static void SetUseData_SettingConfig() {
            // Marks the first four system textures (indices 0 to 3) as used.
            for (int i = 0; i < flg_use_tex_sys.Length; i++) { if (i >= 0 & i <= 3) flg_use_tex_sys[i] = true; }
            // Each sound effect is looked up by name in str_use_se and flagged for loading.
            flg_use_se[GetFileElementNum(str_use_se, "SE88")] = true;
            flg_use_se[GetFileElementNum(str_use_se, "SE90")] = true;
            flg_use_se[GetFileElementNum(str_use_se, "SE91")] = true;
            flg_use_se[GetFileElementNum(str_use_se, "SE92")] = true;
            flg_use_se[GetFileElementNum(str_use_se, "SE93")] = true;
        }

        /// <summary>セーブ管理画面で使用するデータを設定します</summary>
        private static void SetUseData_ManageSaveData() {
            // Same as the settings screen, with a different set of sound effects for the save
            // menu.
            for (int i = 0; i < flg_use_tex_sys.Length; i++) { if (i >= 0 & i <= 3) flg_use_tex_sys[i] = true; }
            flg_use_se[GetFileElementNum(str_use_se, "SE90")] = true;
            flg_use_se[GetFileElementNum(str_use_se, "SE91")] = true;
            flg_use_se[GetFileElementNum(str_use_se, "SE92")] = true;
            flg_use_se[GetFileElementNum(str_use_se, "SE96")] = true;
            flg_use_se[GetFileElementNum(str_use_se, "SE97")] = true;
        }

        /// <summary>セーブデータ情報が徐々に消える処理を行います</summary>
        private static void FadeOutSaveDataInfo() {
            // On the first frame of the state the frame counter restarts; it lets the fade end
            // only after 20 frames.
            if (int_loop_state == 0) {
                int_loop_wk = 0;
            }

            // Info and delete labels fade by the info speed, and row text by the text speed.
            for (int i = 0; i < int_save_data_info_alpha.Length; i++) {
                int_save_data_info_alpha[i] = ChangeAlpha(int_save_data_info_alpha[i], int_save_data_info_alpha_sp * -1);
                int_save_data_del_alpha[i] = ChangeAlpha(int_save_data_del_alpha[i], int_save_data_info_alpha_sp * -1);
            }
            for (int i = 0; i < int_save_data_text_alpha.Length; i++) {
                int_save_data_text_alpha[i] = ChangeAlpha(int_save_data_text_alpha[i], int_save_data_text_alpha_sp * -1);
            }
            int_loop_wk++;

            // Only element 0 of each alpha array is checked, together with the 20-frame minimum,
            // before moving to the tab reload state (246 to 247, or 266 to 267).
            if (int_save_data_text_alpha[0] <= 0 & int_save_data_info_alpha[0] <= 0 & int_loop_wk >= 20) {
                if (int_state == 246) int_state = 247;
                else if (int_state == 266) int_state = 267;
            }
        }

        /// <summary>セーブデータ情報が徐々に表示される処理を行います</summary>
        private static void FadeInSaveDataInfo() {
            // The sound plays only on the first frame of the state.
            if (int_loop_state == 0) { PlaySound(1, GetFileElementNum(str_use_se, "SE96")); }

            // Each alpha rises by its speed, bounded by 0 and INT_TEXT_CLEAR.
            for (int i = 0; i < int_save_data_info_alpha.Length; i++) {
                int_save_data_info_alpha[i] = ChangeAlpha(int_save_data_info_alpha[i], int_save_data_info_alpha_sp, 0, INT_TEXT_CLEAR);
                int_save_data_del_alpha[i] = ChangeAlpha(int_save_data_del_alpha[i], int_save_data_info_alpha_sp, 0, INT_TEXT_CLEAR);
            }
            for (int i = 0; i < int_save_data_text_alpha.Length; i++) {
                int_save_data_text_alpha[i] = ChangeAlpha(int_save_data_text_alpha[i], int_save_data_text_alpha_sp, 0, INT_TEXT_CLEAR);
            }

            // As with the fade out, only element 0 decides the end. The slot number highlight then
            // restarts at 100, the state returns to its idle value (248 to 245, or 268 to 265).
            if (int_save_data_text_alpha[0] >= INT_TEXT_CLEAR & int_save_data_info_alpha[0] >= INT_TEXT_CLEAR) {
                int_save_data_num1_alpha = 100;
                flg_save_data_num1_fi = false;
                if (int_state == 248) int_state = 245;
                else if (int_state == 268) int_state = 265;
            }
        }

        /// <summary>セーブデータタブの情報を更新します</summary>
        private static void LoadSaveData_Tab() {
            // Runs only when the state and sub state match the values from the frame before, not
            // on the frame a state is entered.
            if (int_state == int_state_prev & int_sub_state == int_sub_state_prev) {
                InitializeArrayStr(str_save_data_date, "", -1);
                InitializeArrayStr(str_save_data_text, "", -1);

                Assembly asm = Assembly.GetEntryAssembly();
                string exePath = asm.Location;
                exePath = exePath.Remove(exePath.LastIndexOf(Path.DirectorySeparatorChar));

                // The pending tab becomes the open tab and the pending value is cleared to -1, so
                // the reload happens once per tab change.
                int_open_save_tab = int_wk_save_tab;
                int_wk_save_tab = -1;
                // Global slot indices run tab times 10 plus row; tab 2, row 3 reads SDkeep[23]
                // into row 3.
                int cnt = int_open_save_tab * 10;
                for (int i = cnt; i < cnt + str_save_data_date.Length; i++) {
                    if (str_save_data_ep[i] != null) {
                        // Rows with no episode keep the empty strings set above. The date is cut
                        // to its first 16 characters.
                        if (SDkeep[i].date != null) str_save_data_date[i % 10] = SDkeep[i].date.Substring(0, 16);
                        if (SDkeep[i].text != null) str_save_data_text[i % 10] = SDkeep[i].text;
                    }
                }
                // The state moves on to the fade in (247 to 248, or 267 to 268).
                if (int_state == 247) int_state = 248;
                else if (int_state == 267) int_state = 268;
            }
        }

        /// <summary>セーブデータタブを画面左端に移動させます</summary>
        private static void MoveTabToLeft() {
            // On the first frame a sound plays and the row order in int_array_save_data_alpha is
            // reordered at random, so the rows fade out in a random order.
            if (int_loop_state == 0) {
                PlaySound(1, GetFileElementNum(str_use_se, "SE96"));

                Random r = new Random();
                int int_temp;
                for (int i = int_array_save_data_alpha.Length - 1; i > 0; i--) {
                    int rNum = r.Next(i);
                    int_temp = int_array_save_data_alpha[rNum];
                    int_array_save_data_alpha[rNum] = int_array_save_data_alpha[i];
                    int_array_save_data_alpha[i] = int_temp;
                }
            }
            
            // The tab is indexed by the open tab minus one. Each frame it moves left by 5 times
            // int_loop_state, so it speeds up; at int_loop_state 10 it moves 50.
            int_posx_save_tab[int_open_save_tab - 1] -= (5 * int_loop_state);
            // The tab stops at minus 1280 times DX.dbl_zoom, which is the left end position.
            if (int_posx_save_tab[int_open_save_tab - 1] <= -(int)(1280d * DX.dbl_zoom)) int_posx_save_tab[int_open_save_tab - 1] = -(int)(1280d * DX.dbl_zoom);
                
            int int_wk_ix;
            // Counts the rows that are finished this frame. Empty rows count at once.
            int int_wk_cnt = 0;
            // Rows are visited in the shuffled order. Once a row is still at 192 or more after its
            // step, the loop stops, so the next row starts only when the one before has faded
            // below 192. From 255 at 15 per frame, that happens on the fifth frame (180).
            for (int i = 0; i < int_array_save_data_alpha.Length; i++) {
                int_wk_ix = int_array_save_data_alpha[i];
                if (str_save_data_text[int_wk_ix] != "") {
                    // Rows already at 0 drop again and are clamped back to 0, so they keep
                    // counting as finished.
                    int_save_data_text_alpha[int_wk_ix] -= 15;
                    if (int_save_data_text_alpha[int_wk_ix] <= 0) {
                        int_save_data_text_alpha[int_wk_ix] = 0;
                        int_wk_cnt++;
                    } else if (int_save_data_text_alpha[int_wk_ix] >= 192) {
                        break;
                    }
                } else int_wk_cnt++;
            }

            // The state moves on (246 to 247, or 266 to 267) only when the tab has reached its
            // left limit and every row is counted finished in the same frame.
            if (int_posx_save_tab[int_open_save_tab - 1] <= -(int)(1280d * DX.dbl_zoom) & int_wk_cnt >= int_save_data_text_alpha.Length) {
                if (int_state == 246) int_state = 247;
                else if (int_state == 266) int_state = 267;
            }
        }
    }
}
