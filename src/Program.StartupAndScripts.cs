/*
 * Runs start-up as a state machine in ProcInit, where each call does one step chosen by int_state.
 * The steps pick the window size, read or create the settings and global files, build the Direct3D
 * device, show the window, and load the resident images and sounds. They then start the background
 * worker and play an animated loading screen, which DrawInit renders, until the state reaches 100.
 * Failures leave int_state at a code in the 900s. The remaining helpers copy cells of one split
 * script-sheet row into a TimeSheet, and SplitCharaPicEffect parses character cell specs;
 * everything shares Program's static fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX.DirectSound;
using D3D = Microsoft.DirectX.Direct3D;
using Microsoft.DirectX.AudioVideoPlayback;

namespace renvinix {
  public partial class Program {

    private static void ProcInit() {
      // Normal flow is 0, 1, 10, 20, 31, 32, 33, 40, then 50 to 61, ending at 100. Only one step
      // runs per call, so the caller must keep calling until the state leaves this range.
      if (int_state == 0) {
        SelectWindowSize();
        int_state = 1;

      } else if (int_state >= 1 && int_state <= 9) {
        // Must follow SelectWindowSize, because the default env.dat derives its screen choice from
        // int_win_size. The return code is ignored here. It also creates the dat folder that
        // CheckSaveData lists.
        LoadConfigFile();
        flg_load = CheckSaveData();
        int_state = 10;

      } else if (int_state >= 10 && int_state <= 19) {
        // The device parameters are first built for windowed mode, whatever flg_full_screen holds.
        // A negative result from either call sends the state to 909.
        int e = DX.SetDeviceD3D(MainForm, int_win_size, false, out MainForm);
        if (e >= 0) e = DX.CreateDeviceD3D(MainForm, flg_full_screen, out MainForm);
        if (e >= 0) {
          DX.sprite = new D3D::Sprite(DX.device_3d);
          DX.CreateFont();
          int_state = 20;
        } else int_state = 909;

      } else if (int_state >= 20 && int_state <= 29) {
        if (ShowWindow() == 0) {
          // In full screen, the parameters are rebuilt for full screen after the window is shown,
          // and the device is reset with DX.pp so the change takes effect.
          if (flg_full_screen) {
            DX.SetDeviceD3D(MainForm, int_win_size, flg_full_screen, out MainForm);
            DX.device_3d.Reset(new D3D::PresentParameters[] { DX.pp });
            if (flg_full_screen) MainForm.FormBorderStyle = FormBorderStyle.None;
          }
          int_state = 31;
        }
        else int_state = 900;

      } else if (int_state >= 30 && int_state <= 39) {
        // Resident assets load one kind per call. Any other value in 30 to 39 is treated as an
        // error, 903.
        if (int_state == 31) {
          // LoadKeepImg returns 0 only when none of its checks failed; any negative code leads to
          // 901.
          if (LoadKeepImg() == 0)
            int_state = 32;
          else int_state = 901;

        } else if (int_state == 32) {
          if (LoadKeepSound() >= 0)
            int_state = 33;
          else int_state = 902;

        } else if (int_state == 33) {
          flg_cmd_data_load = false;
          int_state = 40;

        } else int_state = 903;

      } else if (int_state >= 40 && int_state <= 49) {
        // System textures 2 and 3 are flagged here, after LoadKeepImg's loop has already run.
        // Every later state polls flg_end_bgwork to react to the background work.
        CreateEvent();
        int_state = 50;
        flg_use_tex_sys[2] = true;
        flg_use_tex_sys[3] = true;
        BGwork.RunWorkerAsync();

      } else if (int_state >= 50 && int_state <= 89) {
        if (int_state == 50) {
          // Backdrop and init text start opaque (255), and the loading indicator starts opaque so
          // it can pulse. Every other layer starts transparent (0).
          int_alpha_back = 255;
          InitializeArrayInt(int_cmd_txt_init_alpha, 255, -1);
          InitializeArrayInt(int_cmd_txt_tra_alpha, 0, -1);
          InitializeArrayInt(int_cmd_tra_line_alpha, 0, -1);
          InitializeArrayInt(int_cmd_circle_dhm_alpha, 0, -1);
          InitializeArrayInt(int_cmd_circle_d_alpha, 0, -1);
          InitializeArrayInt(int_cmd_circle_h_alpha, 0, -1);
          InitializeArrayInt(int_cmd_circle_m_alpha, 0, -1);
          InitializeArrayInt(int_cmd_date_time_base_alpha, 0, -1);
          InitializeArrayInt(int_cmd_date_time_num_from_alpha, 0, -1);
          InitializeArrayInt(int_cmd_date_time_num_move_alpha, 0, -1);
          InitializeArrayInt(int_cmd_date_time_num_to_alpha, 0, -1);
          InitializeArrayInt(int_cmd_date_time_move_dhm_alpha, 0, -1);
          InitializeArrayInt(int_cmd_chara_move_alpha, 0, -1);
          InitializeArrayInt(int_cmd_loading_alpha, 255, -1);
          InitializeArrayFlg(flg_cmd_loading_fi, true, -1);
          int_state = 51;
        }

        else if (int_state == 51) {
          // The backdrop fades out until it reaches 0. The frame counter is reset only here.
          int_alpha_back = ChangeAlpha(int_alpha_back, int_cmd_alpha_fo);
          if (int_alpha_back <= 0) {
            int_loop_wk = 0;
            int_state = 52;
          }
        }
        else if (int_state == 52) {
          // Waits 30 calls.
          int_loop_wk++;
          if (int_loop_wk >= 30) int_state = 53;
        }
        else if (int_state == 53) {
          int_cmd_tra_line_alpha[0] = ChangeAlpha(int_cmd_tra_line_alpha[0], int_cmd_alpha_fi);
          if (int_cmd_tra_line_alpha[0] >= 255) int_state = 54;
        }
        else if (int_state == 54) {
          // int_loop_wk is not reset after state 52, so it already stands at 30 and this state
          // advances on its first call. State 59 behaves the same way.
          int_loop_wk++;
          if (int_loop_wk >= 30) int_state = 55;
        }
        else if (int_state == 55) {
          // Each pass swaps position i with a random index from ran.Next(i), which lies below i (0
          // when i is 0), so the circles fade in a new random order each run. All four passes use
          // the d-order array's length as their bound.
          int al = int_ran_fi_circle_d.Length;
          for (int i = al - 1; i >= 0; i--) {
            int j = ran_circle_d.Next(i);
            int ie = int_ran_fi_circle_d[i];
            int_ran_fi_circle_d[i] = int_ran_fi_circle_d[j];
            int_ran_fi_circle_d[j] = ie;
          }
          for (int i = al - 1; i >= 0; i--) {
            int j = ran_circle_h.Next(i);
            int ie = int_ran_fi_circle_h1[i];
            int_ran_fi_circle_h1[i] = int_ran_fi_circle_h1[j];
            int_ran_fi_circle_h1[j] = ie;
          }
          for (int i = al - 1; i >= 0; i--) {
            int j = ran_circle_h.Next(i);
            int ie = int_ran_fi_circle_h2[i];
            int_ran_fi_circle_h2[i] = int_ran_fi_circle_h2[j];
            int_ran_fi_circle_h2[j] = ie;
          }
          for (int i = al - 1; i >= 0; i--) {
            int j = ran_circle_d.Next(i);
            int ie = int_ran_fi_circle_m[i];
            int_ran_fi_circle_m[i] = int_ran_fi_circle_m[j];
            int_ran_fi_circle_m[j] = ie;
          }
          int_state = 56;
        }
        else if (int_state == 56) {
          int cnt = 0;
          int wk = 0;
          int num = 0;
          // Circles are stepped in shuffled order, and the loop stops at the first one still below
          // 64 after its step. This gives a cascade: the next circle starts only once the previous
          // one passes 64. Circles already past 64 keep rising on every call.
          for (int i = 0; i < int_ran_fi_circle_d.Length; i++) {
            num = int_ran_fi_circle_d[i];
            wk = int_cmd_circle_d_alpha[num];
            int_cmd_circle_d_alpha[num] = ChangeAlpha(wk, int_cmd_alpha_fi);
            if (int_cmd_circle_d_alpha[num] < 64) {
              break;
            }
          }
          bool c1d = false;
          cnt = 0;
          for (int i = 0; i < int_cmd_circle_d_alpha.Length; i++)
            if (int_cmd_circle_d_alpha[i] == 255) cnt++;
          if (cnt == int_cmd_circle_d_alpha.Length) c1d = true;

          // Both h1 and h2 orders step the same int_cmd_circle_h_alpha array, so a circle reached
          // in both orders is stepped twice in one call.
          for (int i = 0; i < int_ran_fi_circle_h1.Length; i++) {
            num = int_ran_fi_circle_h1[i];
            wk = int_cmd_circle_h_alpha[num];
            int_cmd_circle_h_alpha[num] = ChangeAlpha(wk, int_cmd_alpha_fi);
            if (int_cmd_circle_h_alpha[num] < 64) {
              break;
            }
          }
          for (int i = 0; i < int_ran_fi_circle_h2.Length; i++) {
            num = int_ran_fi_circle_h2[i];
            wk = int_cmd_circle_h_alpha[num];
            int_cmd_circle_h_alpha[num] = ChangeAlpha(wk, int_cmd_alpha_fi);
            if (int_cmd_circle_h_alpha[num] < 64) {
              break;
            }
          }
          bool c1h = false;
          cnt = 0;
          for (int i = 0; i < int_cmd_circle_h_alpha.Length; i++)
            if (int_cmd_circle_h_alpha[i] == 255) cnt++;
          if (cnt == int_cmd_circle_h_alpha.Length) c1h = true;

          for (int i = 0; i < int_ran_fi_circle_m.Length; i++) {
            num = int_ran_fi_circle_m[i];
            wk = int_cmd_circle_m_alpha[num];
            int_cmd_circle_m_alpha[num] = ChangeAlpha(wk, int_cmd_alpha_fi);
            if (int_cmd_circle_m_alpha[num] < 64) {
              break;
            }
          }
          bool c1m = false;
          cnt = 0;
          for (int i = 0; i < int_cmd_circle_m_alpha.Length; i++)
            if (int_cmd_circle_m_alpha[i] == 255) cnt++;
          if (cnt == int_cmd_circle_m_alpha.Length) c1m = true;

          // The state advances only after every d, h and m circle has reached exactly 255.
          if (c1d && c1h && c1m) int_state = 57;

        }
        else if (int_state == 57) {
          int_cmd_tra_line_alpha[1] = ChangeAlpha(int_cmd_tra_line_alpha[1], int_cmd_alpha_fi / 2);
          if (int_cmd_tra_line_alpha[1] >= 255) int_state = 58;
        }
        else if (int_state == 58) {
          int wk = int_cmd_tra_line_alpha[3];
          wk = ChangeAlpha(wk, int_cmd_alpha_fi / 2);
          int_cmd_tra_line_alpha[3] = wk;
          int_cmd_date_time_base_alpha[1] = wk;
          for (int i = 0; i < int_cmd_date_time_num_to_alpha.Length; i++)
            int_cmd_date_time_num_to_alpha[i] = wk;
          if (wk >= 255) int_state = 59;
        }
        else if (int_state == 59) {
          int_loop_wk++;
          if (int_loop_wk >= 30) int_state = 60;
        }

        // From state 60 on, the date-time digits and character-move layer 1 pulse between 64 and
        // 255 at half step. flg_cmd_move_alpha_fi flips direction at each bound: fade-in until
        // 255, then fade-out until 64.
        if (int_state > 59) {
          int wk = int_cmd_date_time_num_to_alpha[1];
          int a = int_cmd_alpha_fi;
          int l = 64;
          int u = 255;
          if (!flg_cmd_move_alpha_fi) a = int_cmd_alpha_fo;
          wk = ChangeAlpha(wk, a / 2, l, u);
          if (wk <= l)
            flg_cmd_move_alpha_fi = true;
          else if (wk >= u)
            flg_cmd_move_alpha_fi = false;
          InitializeArrayInt(int_cmd_date_time_num_to_alpha, wk, -1);
          int_cmd_chara_move_alpha[1] = wk;
        }
        // Only after background work ends does input count. Input before state 59 skips the
        // animation to its final look and parks at 60; input at state 59 or later starts the
        // closing fade (61).
        if (flg_end_bgwork) {
          if (InputInitEyecatch() == 0) {
            if (int_state < 59) {
              int_alpha_back = 0;
              for (int i = 0; i < int_cmd_tra_line_alpha.Length; i++) {
                if (i == 2)
                ; else
                  int_cmd_tra_line_alpha[i] = 255;
              }
              for (int i = 0; i < int_cmd_circle_d_alpha.Length; i++)
                int_cmd_circle_d_alpha[i] = 255;
              for (int i = 0; i < int_cmd_circle_h_alpha.Length; i++)
                int_cmd_circle_h_alpha[i] = 255;
              for (int i = 0; i < int_cmd_circle_m_alpha.Length; i++)
                int_cmd_circle_m_alpha[i] = 255;
              int_cmd_date_time_base_alpha[1] = 255;
              // This loop is bounded by int_cmd_circle_m_alpha's length, not by the digit array's
              // own length.
              for (int i = 0; i < int_cmd_circle_m_alpha.Length; i++)
                int_cmd_date_time_num_to_alpha[i] = 255;
              int_state = 60;
            }
            else int_state = 61;
          }
        }
        if (int_state == 61) {
          // The backdrop fades back in. Reaching 255 moves to state 100, which leaves this block.
          int_alpha_back = ChangeAlpha(int_alpha_back, int_cmd_alpha_fi);
          if (int_alpha_back >= 255) int_state = 100;
        }
        if (!flg_end_bgwork) {
          // While background work runs, both loading indicator layers pulse between 64 and 255 at
          // the full fade step.
          int wk = int_cmd_loading_alpha[0];
          int a = int_cmd_alpha_fi;
          int l = 64;
          int u = 255;
          if (!flg_cmd_loading_fi[0]) a = int_cmd_alpha_fo;
          wk = ChangeAlpha(wk, a, l, u);
          if (wk <= l)
            flg_cmd_loading_fi[0] = true;
          else if (wk >= 255)
            flg_cmd_loading_fi[0] = false;
          int_cmd_loading_alpha[0] = wk;
          int_cmd_loading_alpha[1] = wk;

        }
        else if (int_cmd_loading_alpha[0] > 0) {
          // Once work has ended, the indicator fades toward 0 at half the fade-out step and is no
          // longer updated after it reaches 0.
          int wk = int_cmd_loading_alpha[0];
          int fo = int_cmd_alpha_fo / 2;
          wk = Program.ChangeAlpha(wk, fo);
          int_cmd_loading_alpha[0] = wk;
          int_cmd_loading_alpha[1] = wk;
        }
      }
    }
    private static void DrawInit() {
      // Draws only while the loading screen states (51 to 99) are active, passing blank text and
      // zero positions with 20 in the sf argument.
      if (int_state >= 51 && int_state <= 99) {
        string cmd = "";
        string str = "";
        string ef = "";
        int sx = 0;
        int sy = 0;
        int si = 0;
        int sf = 20;
        int loadx = 0;
        int loady = 0;

        DrawCommand_EyeCatchInit(cmd, sx, sy, si, str, sf, loadx, loady, ef);
      }
    }

    //画面解像度が1280x720以上ならビッグ、未満ならスモールに自動設定
    private static void SelectWindowSize() {
      // Both dimensions must meet the limit. For example, 1366x768 gives size 1 at zoom 1.0, while
      // 1280x700 gives size 2 at zoom 0.8.
      int wk = Screen.PrimaryScreen.Bounds.Width;
      int lk = Screen.PrimaryScreen.Bounds.Height;
      if (wk >= 1280 && lk >= 720) {
        flg_show_win_big = true;
        int_win_size = 1;
        DX.dbl_zoom = 1.0;

      }
      else {
        flg_show_win_big = false;
        int_win_size = 2;
        DX.dbl_zoom = 0.8;
      }
    }

    /// <summary>
    /// Creates objects/dat if missing, then reads env.dat and glb.dat or writes defaults for
    /// whichever is absent. ret is overwritten by each later step, so the value returned is always
    /// 4 or 5.
    /// </summary>
    private static int LoadConfigFile() {
      int ret = 0;
      Assembly myAssembly = Assembly.GetEntryAssembly();
      // The executable's folder is its Location cut at the last directory separator.
      string dirPath = myAssembly.Location;
      dirPath = dirPath.Remove(dirPath.LastIndexOf(Path.DirectorySeparatorChar));
      if (!Directory.Exists(dirPath + "/objects/dat/")) {
        Directory.CreateDirectory(dirPath + "/objects/dat/");
        ret = 1;
      }

      if (!File.Exists(dirPath + "/objects/dat/env.dat")) {
        //env.dat再作成
        //既定値設定
        if (int_win_size == 1) str_sel_config_screen = "win_big";
        else if (int_win_size == 2) str_sel_config_screen = "win_small";
        int_win_posx = 30;
        int_win_posy = 80;
        int_set_vol_bgm = 3;
        SetMaxVolumeBGM(int_set_vol_bgm);
        int_set_vol_se = 4;
        SetMaxVolumeSE(int_set_vol_se);
        int_text_sp = 3;
        // With the default speed of 3, the text cycle is 6 - 3 = 3, or 0 if INT_CONF_SPEED_MAX
        // equals 3.
        if (int_text_sp == INT_CONF_SPEED_MAX) int_cycle_text = 0;
        else int_cycle_text = 6 - int_text_sp;
        int_auto_sp = 3;
        // Auto-advance cycle is int_auto_wait times (INT_CONF_SPEED_MAX - 3). If that is 0, half
        // of int_auto_wait is used so auto mode still waits.
        int_cycle_auto = int_auto_wait * (INT_CONF_SPEED_MAX - int_auto_sp);
        if (int_cycle_auto == 0) int_cycle_auto = int_auto_wait / 2;
        flg_skip_all = false;
        // The defaults are set into the fields before CreateConfigData runs.
        CreateConfigData();
        ret = 2;

      }
      else {
        GetConfigData();
        ret = 3;
      }

      if (!File.Exists(dirPath + "/objects/dat/glb.dat")) {
        //glb.dat再作成
        Global.transit_ep = new string[INT_GLOBAL_EP_COUNT];
        // Only the outer array is allocated; each inner entry starts as null.
        Global.transit_line = new bool[Global.transit_ep.Length][];
        for (int i = 0; i < flg_sp_use_bgi.Length; i++)
          InitializeArrayFlg(flg_sp_use_bgi[i], false, -1);
        InitializeArrayFlg(flg_sp_use_bgm, false, -1);
        flg_flag = false;
        flg_special = false;
        flg_tips = false;
        flg_transit_tips = new bool[50];
        InitializeArrayFlg(flg_transit_tips, false, -1);
        CreateGlobalData();
        ret = 4;

      }
      else {
        GetGlobalData();
        ret = 5;

      }

      return ret;
    }

    private static bool CheckSaveData() {
      bool ret = false;
      Assembly myAssembly = Assembly.GetEntryAssembly();
      string dirPath = myAssembly.Location;
      dirPath = dirPath.Remove(dirPath.LastIndexOf(Path.DirectorySeparatorChar));
      dirPath = dirPath + "/objects/dat/";
      // Any .dat file other than glb.dat and env.dat counts as a save. A folder holding only those
      // two gives false; adding one more .dat gives true.
      string[] files = Directory.GetFileSystemEntries(dirPath, "*.dat");
      string filename;

      for (int i = 0; i < files.Length; i++) {
        filename = files[i].Substring(files[i].LastIndexOf(Path.DirectorySeparatorChar) + 1);
        if (filename != "glb.dat" && filename != "env.dat") {
          ret = true;
          break;
        }
      }

      return ret;
    }

    /// <summary>
    /// Window position comes from settings, so this must run after LoadConfigFile. The shown body
    /// always returns 0.
    /// </summary>
    private static int ShowWindow() {
      int ret = 0;

      MainForm.Text = "露草迷醉 - v1.0.0.0";
      MainForm.MaximizeBox = false;
      // Full screen drops the border; windowed mode uses a fixed, non-resizable frame, and
      // maximize is disabled either way.
      if (flg_full_screen) MainForm.FormBorderStyle = FormBorderStyle.None;
      else MainForm.FormBorderStyle = FormBorderStyle.Fixed3D;
      MainForm.Left = int_win_posx;
      MainForm.Top = int_win_posy;

      MainForm.Show();

      return ret;
    }

    /// <summary>
    /// Reads the script objects/ts/(name).txt into PlayTS: its first line names the columns and
    /// each later non-empty line is one tab-separated row in the TSSpritElement layout. Returns 0,
    /// or -1 when the file is missing.
    /// </summary>
    private static int LoadTS(string name) {
      string path = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "/objects/ts/" + name + ".txt";
      if (!File.Exists(path)) return -1;
      List<string> rows = new List<string>(File.ReadAllLines(path, System.Text.Encoding.UTF8));
      rows.RemoveAt(0);
      rows.RemoveAll(string.IsNullOrEmpty);
      TimeSheet[] ts = new TimeSheet[rows.Count];
      for (int line = 0; line < rows.Count; line++) {
        string[] dat = rows[line].Split('\t');
        int cnt = dat.Length;
        Array.Resize(ref dat, TSsprit.BRANCH_NEXT_TS + 1);
        for (int i = cnt; i < dat.Length; i++) dat[i] = "";
        ts[line] = new TimeSheet();
        ts[line].str_ts_name = name;
        GetTS_TextPart(ts, dat, line);
        GetTS_CharaPart(ts, dat, line);
        GetTS_BGIPart(ts[line], dat);
        GetTS_SndPart(ts[line], dat);
        GetTS_SelPart(ts[line], dat);
      }
      // The last row ends the last page.
      if (ts.Length > 0) ts[ts.Length - 1].flg_next_page = true;
      PlayTS = ts;
      return 0;
    }

    /// <summary>
    /// Rows must be read in ascending order. A row whose page cell differs from the row before it
    /// marks that earlier row as the last of its page.
    /// </summary>
    private static TimeSheet GetTS_TextPart(TimeSheet[] TS, string[] dat, int line) {

      TS[line].flg_next_page = false;
      TS[line].str_page = dat[TSsprit.TEXT_PAGE];
      if (line > 0) {
        if (dat[TSsprit.TEXT_PAGE] != TS[line - 1].str_page) TS[line - 1].flg_next_page = true;
        else TS[line - 1].flg_next_page = false;
      }
      TS[line].str_command = dat[TSsprit.TEXT_COMMAND];
      // In all the flag cells, "×" means false and any other content means true.
      if (dat[TSsprit.TEXT_FLG_NEXT_LINE] == "×") TS[line].flg_next_line = false;
      else TS[line].flg_next_line = true;

      // EYE rows keep every text cell, with quotes stripped, as separate command text.
      if (dat[TSsprit.TEXT_COMMAND] == "EYE") {
        for (int i = 0; i < TSsprit.TEXT_TEXT_POS_COUNT; i++)
          TS[line].str_command_text[i] = dat[TSsprit.TEXT_TEXT[i]].Replace("\"", "");
      }
      else {
        // Other rows join their text cells into str_txt, appending to whatever the field already
        // holds.
        bool any = false;
        for (int i = 0; i < TSsprit.TEXT_TEXT_POS_COUNT; i++) {
          string wk = dat[TSsprit.TEXT_TEXT[i]];
          // Cells of two or more characters lose their first and last character, so "\"abc\""
          // becomes abc and a bare ab becomes empty. Shorter cells only lose quotes.
          if (wk.Length >= 2) {
            wk = wk.Substring(1);
            wk = wk.Substring(0, wk.Length - 1);
          }
          else wk = wk.Replace("\"", "");
          TS[line].str_txt += wk;
          // The first non-empty cell supplies font, size, color and alignment. A non-numeric size
          // or align cell makes Convert throw.
          if (!any && wk != "") {
            TS[line].str_txt_font = dat[TSsprit.TEXT_FONT[i]];
            TS[line].dbl_txt_size = Convert.ToDouble(dat[TSsprit.TEXT_SIZE[i]]);
            TS[line].str_txt_col = dat[TSsprit.TEXT_COLOR[i]];
            TS[line].int_txt_posx = Convert.ToInt32(dat[TSsprit.TEXT_ALIGN[i]]);
            // A row continuing the previous line (next-line mark "×") keeps the previous row's
            // start cell, so wrapped text stays in one column.
            if (!TS[line].flg_next_line && line > 0) TS[line].int_text_st_cel = TS[line - 1].int_text_st_cel;
            else TS[line].int_text_st_cel = i;
            any = true;
          }
        }
      }
      TS[line].str_ruby = dat[TSsprit.TEXT_RUBY].Replace("\"", "");
      if (dat[TSsprit.TEXT_FLG_NEXT_MARK] == "×") TS[line].flg_next_mark = false;
      else TS[line].flg_next_mark = true;
      if (dat[TSsprit.TEXT_FLG_CLICK] == "×") TS[line].flg_click = false;
      else TS[line].flg_click = true;
      if (dat[TSsprit.TEXT_FLG_WINDOW] == "×") TS[line].flg_txtwin = false;
      else TS[line].flg_txtwin = true;
      if (dat[TSsprit.TEXT_FLG_SHOW_LINE] == "×") TS[line].flg_draw_line = false;
      else TS[line].flg_draw_line = true;
      TS[line].str_stop_sec = dat[TSsprit.TEXT_STOP_TIME];
      TS[line].str_txt_eff = dat[TSsprit.TEXT_EFFECT];

      return TS[line];
    }
    private static TimeSheet GetTS_CharaPart(TimeSheet[] TS, string[] dat, int line) {

      // Convert.ToInt16 throws on an empty or non-numeric center cell.
      TS[line].int_center_disp = Convert.ToInt16(dat[TSsprit.CHARA_CENTER]);
      for (int i = 0; i < TimeSheet.cell_chara_count_max; i++) {
        TS[line].str_cha_cel_pic[i] = dat[TSsprit.CHARA_CODE[i]];
        TS[line].str_cha_cel_col[i] = dat[TSsprit.CHARA_COLOR_CELL[i]];
      }

      return TS[line];
    }
    /// <summary>
    /// Compacts the character columns. A column counts when its code or its color cell is
    /// non-empty, so a color-only column adds an empty code. The count is returned, and more than
    /// draw_chara_count_max such columns would overrun draw_chara.
    /// </summary>
    private static int GetCharaCount(string[] dat, out string[] draw_chara) {
      draw_chara = new string[TimeSheet.draw_chara_count_max];

      int drawcount = 0;
      int displine = TSsprit.CHARA_CODE[0];
      int cycleline = TSsprit.CHARA_COLOR_CELL[TSsprit.CHARA_COLOR_CELL.Count - 1];
      for (int i = 0; i < TSsprit.CHARA_COLOR_CELL.Count; i++) {
        string wk = dat[TSsprit.CHARA_COLOR_CELL[i]];
        string wk2 = dat[TSsprit.CHARA_CODE[i]];
        if (wk != "" || wk2 != "") {
          draw_chara[drawcount] = wk2;
          drawcount++;
        }
      }
      return drawcount;
    }
    private static TimeSheet EditCharaEffect(TimeSheet TS, string[] dat) {

      return TS;
    }
    private static TimeSheet CheckCharaPriority(TimeSheet TS, string[] dat) {

      return TS;
    }
    /// <summary>
    /// Each in_pic entry is one column and may hold several ";"-separated specs. Each spec has the
    /// form picture[/stand]:mods with "-"-separated mods. Output arrays are trimmed to the number
    /// of specs found.
    /// </summary>
    private static void SplitCharaPicEffect(string[] in_pic, out string[] pri, out string[] pic, out string[] x, out string[] z, out string[] eff, out string[] sp, out string[] alp, out string[] depth, out bool[] turn) {
      int cnt = 0;
      string[] wk_pic = new string[TimeSheet.draw_chara_count_max];
      Program.InitializeArrayStr(wk_pic, "", -1);

      string[] wk_pic_name = new string[TimeSheet.draw_chara_count_max];
      Program.InitializeArrayStr(wk_pic_name, "", -1);

      string[] wk_pos = new string[TimeSheet.draw_chara_count_max];
      Program.InitializeArrayStr(wk_pos, "", -1);

      string[] wk_dispstandpos = new string[TimeSheet.draw_chara_count_max];
      Program.InitializeArrayStr(wk_dispstandpos, "", -1);

      string[] wk_alp = new string[TimeSheet.draw_chara_count_max];
      Program.InitializeArrayStr(wk_alp, "", -1);

      string[] wk_alp2 = new string[TimeSheet.draw_chara_count_max];
      Program.InitializeArrayStr(wk_alp2, "", -1);

      string[] wk_eff = new string[TimeSheet.draw_chara_count_max];
      Program.InitializeArrayStr(wk_eff, "", -1);

      string[] wk_depth = new string[TimeSheet.draw_chara_count_max];
      Program.InitializeArrayStr(wk_depth, "", -1);

      bool[] wk_turn = new bool[TimeSheet.draw_chara_count_max];
      Program.InitializeArrayFlg(wk_turn, false, -1);

      for (int n = 0; n < in_pic.Length; n++) {
        if (!String.IsNullOrEmpty(in_pic[n])) {

          string priori = "";
          string picture = "";
          string position = "";
          string dispstandpos = "";
          string str_eff = "";
          string str_sp = "";
          string str_alp = "";
          string str_depth = "";
          bool flg_turn = false;

          string[] chapicalp = in_pic[n].Split(';');
          for (int i = 0; i < chapicalp.Length; i++) {
            string[] pri_pic_pos = chapicalp[i].Split(':');
            priori = "";
            picture = "";
            position = "";
            dispstandpos = "";
            str_eff = "";
            str_sp = "";
            str_alp = "";
            str_depth = "";
            flg_turn = false;
            string[] effsp = null;
            bool flg_effsp = false;
            // For example, "ch01-R/L:P2-S5-fade" in column 1 gives picture ch01, turn true, stand
            // L, priority 2, sp S5, effect fade and x "1". With no "/" part, the stand position
            // defaults to M.
            string[] pos_pri = pri_pic_pos[0].Split('/');
            if (pos_pri.Length >= 2)
              dispstandpos = pos_pri[1];
            else
              dispstandpos = "M";
            picture = pos_pri[0];
            position = n.ToString();

            // Every "-R" is removed and turns the picture. Otherwise every "-L" is removed and the
            // picture is not turned.
            if (picture.IndexOf("-R") >= 0) {
              picture = picture.Replace("-R", "");
              flg_turn = true;
            }
            else {
              picture = picture.Replace("-L", "");
              flg_turn = false;
            }

            if (pri_pic_pos.Length >= 2) {
              flg_effsp = true;
              effsp = pri_pic_pos[1].Split('-');
            }
            if (flg_effsp) {
              foreach (string s in effsp) {
                // The first letter picks the field. P drops its letter, while S, A and D keep the
                // whole token. Anything else becomes the effect, and a later token of the same
                // kind replaces an earlier one.
                string str = s.Length > 0 ? s.Substring(0, 1) : "";
                if (str == "P")
                  priori = s.Replace("P", "");
                else if (str == "S")
                  str_sp = s;
                else if (str == "A")
                  str_alp = s;
                else if (str == "D")
                  str_depth = s;
                else if (str != "")
                  str_eff = s;
              }
            }
            // cnt counts across all columns, so more than draw_chara_count_max specs in total
            // would overrun the work arrays.
            wk_pic[cnt] = priori;
            wk_pic_name[cnt] = picture;
            wk_pos[cnt] = position;
            wk_dispstandpos[cnt] = dispstandpos;
            wk_eff[cnt] = str_eff;
            wk_alp[cnt] = str_alp;
            // wk_alp2 holds the S token and is copied to sp; wk_alp holds the A token and is
            // copied to alp.
            wk_alp2[cnt] = str_sp;
            wk_depth[cnt] = str_depth;
            wk_turn[cnt] = flg_turn;
            cnt++;
          }
        }
      }



      pri = new string[cnt];
      InitializeArrayStr(pri, "", -1);

      pic = new string[cnt];
      InitializeArrayStr(pic, "", -1);

      x = new string[cnt];
      InitializeArrayStr(x, "", -1);

      z = new string[cnt];
      InitializeArrayStr(z, "", -1);

      sp = new string[cnt];
      InitializeArrayStr(sp, "", -1);

      alp = new string[cnt];
      InitializeArrayStr(alp, "", -1);

      eff = new string[cnt];
      InitializeArrayStr(eff, "", -1);

      depth = new string[cnt];
      InitializeArrayStr(depth, "", -1);

      turn = new bool[cnt];
      InitializeArrayFlg(turn, false, -1);

      for (int i = 0; i < cnt; i++) {
        pri[i] = wk_pic[i];
        pic[i] = wk_pic_name[i];
        x[i] = wk_pos[i];
        z[i] = wk_dispstandpos[i];
        sp[i] = wk_alp2[i];
        alp[i] = wk_alp[i];
        eff[i] = wk_eff[i];
        depth[i] = wk_depth[i];
        turn[i] = wk_turn[i];
      }
    }

    private static TimeSheet GetTS_BGIPart(TimeSheet TS, string[] dat) {

      // Only the first entry of each background column list is read.
      TS.str_bgi_pic = dat[TSsprit.BGI_CODE[0]];
      TS.str_bgi_col = dat[TSsprit.BGI_CODE_COLOR_CELL[0]];
      TS.str_bgi_same_eff = dat[TSsprit.BGI_EFFECT_SAME[0]];
      TS.str_bgi_chng_eff = dat[TSsprit.BGI_EFFECT_CHANGE[0]];

      return TS;
    }

    private static TimeSheet GetTS_SndPart(TimeSheet TS, string[] dat) {
      TS.str_bgm = dat[TSsprit.BGM_CODE];
      TS.str_bgm_col = dat[TSsprit.BGM_CODE_COLOR_CELL];
      TS.str_bgm_eff = dat[TSsprit.BGM_EFFECT];
      string[] wk;
      // The loop is bounded by TS.str_se's length. A cell such as "se05:loop" gives code se05 with
      // effect loop. Without a colon the effect is empty, and anything after a second colon is
      // dropped.
      for (int i = 0; i < TS.str_se.Length; i++) {
        string str = dat[TSsprit.SE_CODE[i]];
        wk = str.Split(':');
        TS.str_se[i] = wk[0];
        if (wk.Length >= 2) TS.str_se_eff[i] = wk[1];
        else TS.str_se_eff[i] = "";
        TS.str_se_col[i] = dat[TSsprit.SE_CODE_COLOR_CELL[i]];
      }

      return TS;
    }
    private static TimeSheet GetTS_SelPart(TimeSheet TS, string[] dat) {
      // The branch cells are copied unparsed.
      TS.str_pass_cond = dat[TSsprit.BRANCH_CONDITION];
      TS.str_select_num = dat[TSsprit.BRANCH_SELECT_NUM];
      TS.str_pass_cond_chng = dat[TSsprit.BRANCH_CHANGE_VARIABLE];
      TS.str_next_ts_name = dat[TSsprit.BRANCH_NEXT_TS];
      return TS;
    }

    /// <summary>
    /// Returns 0, or -1 when a folder is missing, -2 when a dummy file is missing, or -3 when a
    /// dummy load fails. A failure is never cleared by a later success, so a later failure's code
    /// replaces an earlier one.
    /// </summary>
    private static int LoadKeepImg() {
      int ret = 0;
      // The system texture table has a fixed 100 slots, while the character and background tables
      // match their name lists.
      DX.tex_sys = new Texture[100];
      DX.tex_cha = new Texture[str_use_tex_cha.Length];
      DX.tex_bgi = new Texture[str_use_tex_bgi.Length];

      int_dummy_sys_no = GetFileElementNum(str_use_tex_sys, "SYSTEMdummy");
      int_dummy_bgi_no = GetFileElementNum(str_use_tex_bgi, "BACdummy");
      int_dummy_cha_no = GetFileElementNum(str_use_tex_cha, "CHARAdummy");
      // The dummy character and background entries are flagged as in use.
      flg_use_tex_cha[int_dummy_cha_no] = true;
      flg_use_tex_bgi[int_dummy_bgi_no] = true;

      Assembly myAssembly = Assembly.GetEntryAssembly();
      string dirPath = myAssembly.Location;
      dirPath = dirPath.Remove(dirPath.LastIndexOf(Path.DirectorySeparatorChar));
      string path = "";
      string filename = "";
      path = dirPath + "/objects/sys00/sys03/";
      // Release builds load the converted name with .bin. Debug builds load the raw name as .png
      // (.jpg for backgrounds).
      filename = "" + Program.ConvName_OtoN(str_use_tex_sys[int_dummy_sys_no]) + ".bin";
      if (flg_debug) filename = str_use_tex_sys[int_dummy_sys_no] + ".png";
      if (!Directory.Exists(path)) ret = -1;
      else if (!File.Exists(path + filename)) ret = -2;
      else if (DX.LoadImageFile(flg_debug, int_dummy_sys_no, "sys", filename, out int_sizex_pic_sys[int_dummy_sys_no], out int_sizey_pic_sys[int_dummy_sys_no]) < 0) ret = -3;
      // The texture size is read from the slot after the load attempt.
      DX.GetTextureSize(DX.tex_sys[int_dummy_sys_no], out int_sizex_tex_sys[int_dummy_sys_no], out int_sizey_tex_sys[int_dummy_sys_no]);
      System.Threading.Thread.Sleep(1);
      // Entries 0 and 1 are forced in, and every flagged system texture is loaded. A missing file
      // or failed load skips just that entry, while a missing folder stops the loop with -1.
      flg_use_tex_sys[0] = true;
      flg_use_tex_sys[1] = true;
      for (int i = 0; i < str_use_tex_sys.Length; i++) {
        if (flg_use_tex_sys[i]) {
          flg_use_tex_sys[i] = true;
          flg_use_tex_sys_load[i] = true;
          path = dirPath + "/objects/sys00/sys03/";
          filename = "" + Program.ConvName_OtoN(str_use_tex_sys[i]) + ".bin";
          if (flg_debug) filename = str_use_tex_sys[i] + ".png";
          if (!Directory.Exists(path)) {
            ret = -1;
            break;
          }
          else if (!File.Exists(path + filename)) continue;
          else if (DX.LoadImageFile(flg_debug, i, "sys", filename, out int_sizex_pic_sys[i], out int_sizey_pic_sys[i]) < 0) continue;
          DX.GetTextureSize(DX.tex_sys[i], out int_sizex_tex_sys[i], out int_sizey_tex_sys[i]);
          System.Threading.Thread.Sleep(1);
        }
      }
      // The dummy character image is loaded from sys02 and the dummy background from sys01, with
      // the same error codes as the system dummy.
      path = dirPath + "/objects/sys00/sys02/";
      filename = "" + Program.ConvName_OtoN(str_use_tex_cha[int_dummy_cha_no]) + ".bin";
      if (flg_debug) filename = str_use_tex_cha[int_dummy_cha_no] + ".png";
      if (!Directory.Exists(path)) ret = -1;
      else if (!File.Exists(path + filename)) ret = -2;
      else if (DX.LoadImageFile(flg_debug, int_dummy_cha_no, "cha", filename, out int_sizex_pic_cha[int_dummy_cha_no], out int_sizey_pic_cha[int_dummy_cha_no]) < 0) ret = -3;
      DX.GetTextureSize(DX.tex_cha[int_dummy_cha_no], out int_sizex_tex_cha[int_dummy_cha_no], out int_sizey_tex_cha[int_dummy_cha_no]);
      System.Threading.Thread.Sleep(1);
      path = dirPath + "/objects/sys00/sys01/";
      filename = "" + Program.ConvName_OtoN(str_use_tex_bgi[int_dummy_bgi_no]) + ".bin";
      if (flg_debug) filename = str_use_tex_bgi[int_dummy_bgi_no] + ".jpg";
      if (!Directory.Exists(path)) ret = -1;
      else if (!File.Exists(path + filename)) ret = -2;
      else if (DX.LoadImageFile(flg_debug, int_dummy_bgi_no, "bgi", filename, out int_sizex_pic_bgi[int_dummy_bgi_no], out int_sizey_pic_bgi[int_dummy_bgi_no]) < 0) ret = -3;
      DX.GetTextureSize(DX.tex_bgi[int_dummy_bgi_no], out int_sizex_tex_bgi[int_dummy_bgi_no], out int_sizey_tex_bgi[int_dummy_bgi_no]);
      System.Threading.Thread.Sleep(1);
      return ret;
    }
  }
}
