/*
 * Runs per-call animation state machines for a scene: EffCommandEyeCatch plays the step list in
 * STR_CMD_STEP before command input, fading a background, lines, dot groups, dates and a loading
 * icon, while EffBGI runs the current draw line's background change plus a tint or shake effect.
 * Both work only through shared static fields (alpha arrays, counters, DrawInfo, end flags) that
 * drawing code reads. Each call moves alphas or colours by one increment, so progress comes from
 * repeated calls. EffCommandEyeCatch returns the step index for its next call. The EffBGI routines
 * report completion by setting flg_end_eff_bgi.
 */
using System;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX.AudioVideoPlayback;
using Microsoft.DirectX.DirectSound;

namespace renvinix
{
  public partial class Program
  {
    ///----------------------------------------------------------------------
    /// <summary>コマンド入力前の演出</summary>
    ///----------------------------------------------------------------------
    private static int EffCommandEyeCatch(int step)
    {
      //StartFromY == StartToY == 2045の場合は差分演出
      int int_next = step;
      // Handles one call of the step named by STR_CMD_STEP[step] and returns the next index:
      // int_next starts equal to step and is incremented only when that step finishes, so an
      // unfinished step runs again on the next call.
      bool flg_diff_eyecatch = true;
      // The | evaluates both comparisons; a kept source or target year other than 2045 selects the
      // normal sequence instead of the difference sequence.
      if ((int_cmd_keep_from_y != 2045) | (int_cmd_keep_to_y != 2045)) flg_diff_eyecatch = false;

      if (flg_diff_eyecatch)
      {
        //差分演出
        if (STR_CMD_STEP[step] == "INITIALIZE")//初期化
        {
          //背景をフェードイン
          int_alpha_back += int_cmd_fi_sp_back;
          // The background alpha climbs by int_cmd_fi_sp_back each call, and the rest of
          // initialisation waits until it reaches 255, so this step repeats until then.
          if (int_alpha_back >= 255)
          {
            int_alpha_back = 255;

            // Arrays set to 255 start visible and arrays set to 0 start hidden; later steps fade
            // the hidden ones in.
            InitializeArrayInt(int_cmd_txt_init_alpha, 0);
            InitializeArrayInt(int_cmd_txt_tra_alpha, 255);
            InitializeArrayInt(int_cmd_tra_line_alpha, 0);
            InitializeArrayInt(int_cmd_circle_dhm_alpha, 255);
            InitializeArrayInt(int_cmd_circle_d_alpha, 0);
            InitializeArrayInt(int_cmd_circle_h_alpha, 0);
            InitializeArrayInt(int_cmd_circle_m_alpha, 0);
            InitializeArrayInt(int_cmd_date_time_base_alpha, 0);
            InitializeArrayInt(int_cmd_date_time_num_from_alpha, 0);
            InitializeArrayInt(int_cmd_date_time_num_move_alpha, 0);
            InitializeArrayInt(int_cmd_date_time_num_to_alpha, 0);
            InitializeArrayInt(int_cmd_date_time_move_dhm_alpha, 255);
            InitializeArrayInt(int_cmd_chara_move_alpha, 0);

            InitializeArrayInt(int_cmd_loading_alpha, 255);//ローディング初期化
            InitializeArrayFlg(flg_cmd_loading_fi, true);

            // Fade speeds for later steps are +10 per call in and -10 per call out; some steps use
            // half of these.
            int_cmd_alpha_fi = 10;//α増加（フェードイン）
            int_cmd_alpha_fo = -10;//α減少（フェードアウト）

            // The move counters start at zero and the shown date starts at the source date; the
            // dot steps below advance both.
            int_cmd_draw_move_d = 0;
            int_cmd_draw_move_h = 0;
            int_cmd_draw_move_m = 0;
            int_cmd_draw_to_y = int_cmd_keep_from_y;//年は変更するものではないので
            int_cmd_draw_to_d = int_cmd_keep_from_d;
            int_cmd_draw_to_h = int_cmd_keep_from_h;
            int_cmd_draw_to_m = int_cmd_keep_from_m;
            // Both dates use month 7 with the kept day, hour and minute, so only their difference
            // matters. The DateTime constructor throws ArgumentOutOfRangeException for a day that
            // July does not have.
            DHM_from = new DateTime(int_cmd_keep_from_y, 07, int_cmd_keep_from_d, int_cmd_keep_from_h, int_cmd_keep_from_m, 0);
            DHM_to = new DateTime(int_cmd_keep_to_y, 07, int_cmd_keep_to_d, int_cmd_keep_to_h, int_cmd_keep_to_m, 0);
            DHM_draw = DHM_from;
            // DHM_move is always a non-negative span, and DHM_move_power carries the direction.
            // Example: day 3 10:00 to day 5 12:30 gives mark +, a span of 2 days 2 hours 30
            // minutes and power +1. Swapping the dates gives the same span with power -1. Equal
            // dates take the minus branch with a zero span.
            if (DHM_from < DHM_to)
            {
              DHM_move_mark = "+";
              DHM_move = DHM_to - DHM_from;
              DHM_move_power = +1;
            }
            else
            {
              //DHM_from -> DHM_to, ( FROM  >  TO ) の場合はマイナス扱い
              DHM_move_mark = "-";
              DHM_move = DHM_from - DHM_to;
              DHM_move_power = -1;
            }

            // int_loop_wk is the frame counter shared by all steps; each step that uses it resets
            // it to 0 as it advances.
            int_loop_wk = 0;
            int_next++;
          }//if (int_alpha_back >= 255){
        }
        else if (STR_CMD_STEP[step] == "FI-all")//背景フェードアウト
        {
          // The background fades out while int_loop_wk counts every call, including calls before
          // the alpha reaches 0. Both conditions must hold, so the step lasts at least 30 calls.
          int_alpha_back = ChangeAlpha(int_alpha_back, int_cmd_alpha_fo);

          int_loop_wk++;

          if ((int_alpha_back <= 0) & (int_loop_wk >= 30))
          {
            int_loop_wk = 0;
            int_next++;
          }
        }
        else if (STR_CMD_STEP[step] == "FI-line13")//線１と３のフェードイン
        {
          int int_alpha;

          int_alpha = int_cmd_tra_line_alpha[0];
          int_alpha = ChangeAlpha(int_alpha, int_cmd_alpha_fi);

          int_cmd_tra_line_alpha[0] = int_alpha;//線１
          int_cmd_tra_line_alpha[2] = int_alpha;//線３

          int_cmd_date_time_base_alpha[0] = int_alpha;//線１年月日「／」

          for (int i = 0; i < int_cmd_date_time_num_from_alpha.Length; i++) int_cmd_date_time_num_from_alpha[i] = int_alpha;//線１年月日

          int_cmd_chara_move_alpha[0] = int_alpha;

          int_loop_wk++;

          // The step advances once the alpha is 255 and 30 calls have passed. The count starts
          // from 0 because the previous step reset it.
          if ((int_alpha >= 255) & (int_loop_wk >= 30))
          {
            int_loop_wk = 0;
            int_next++;
          }
        }
        else if (STR_CMD_STEP[step] == "FI-line2")//線２のフェードイン
        {
          int int_alpha;

          int_alpha = int_cmd_tra_line_alpha[1];
          int_alpha = ChangeAlpha(int_alpha, int_cmd_alpha_fi);

          int_cmd_tra_line_alpha[1] = int_alpha;

          for (int i = 0; i < int_cmd_date_time_num_move_alpha.Length; i++) int_cmd_date_time_num_move_alpha[i] = int_alpha;//線２年月日

          int_loop_wk++;

          if ((int_alpha >= 255) & (int_loop_wk >= 30))
          {
            int_loop_wk = 0;
            int_next++;
          }
        }
        else if (STR_CMD_STEP[step] == "FI-line4")//線４のフェードイン
        {
          int int_alpha;

          int_alpha = int_cmd_tra_line_alpha[3];
          int_alpha = ChangeAlpha(int_alpha, int_cmd_alpha_fi);

          int_cmd_tra_line_alpha[3] = int_alpha;//線４

          int_cmd_date_time_base_alpha[1] = int_alpha;//線４年月日「／」

          for (int i = 0; i < int_cmd_date_time_num_to_alpha.Length; i++) int_cmd_date_time_num_to_alpha[i] = int_alpha;//線４年月日

          int_cmd_chara_move_alpha[1] = int_alpha;

          int_loop_wk++;

          if ((int_alpha >= 255) & (int_loop_wk >= 30))
          {
            int_loop_wk = 0;
            int_next++;
          }
        }
        else if (STR_CMD_STEP[step] == "FI-circle_d")//○ｄ移動
        {
          // start and last stay -1 when there are no days to move, which makes this step finish on
          // its first call.
          int int_alpha;
          int start = -1;
          int last = -1;

          // The shared alpha of the whole day-dot group fades in alongside the individual dots.
          int_alpha = int_cmd_circle_dhm_alpha[0];
          int_alpha = ChangeAlpha(int_alpha, int_cmd_alpha_fi);

          int_cmd_circle_dhm_alpha[0] = int_alpha;//○dhm・全体

          // There is one dot per whole day of the move: a 2-day move uses dots 0 and 1.
          // int_cmd_circle_d_alpha must have more than last elements.
          if (DHM_move.Days > 0)
          {
            start = 0;
            last = DHM_move.Days - 1;
          }

          //○ｄの個数 --start--------------------------------------------------

          bool flg_end;

          flg_end = false;//0
          if (start >= 0){
            int int_fade_start;

            int_fade_start = 128;//0～255

            // Each call brightens dots from the first up to the first one still below 128, then
            // stops, so a dot starts fading only after the dot before it passes 128. Each dot past
            // 128 sets the counter to i + 1 and sets the shown date to the source date plus that
            // many days in the move direction.
            for (int i = start; i <= last; i++){
              int_cmd_circle_d_alpha[i] = ChangeAlpha(int_cmd_circle_d_alpha[i], int_cmd_alpha_fi);
              if (int_cmd_circle_d_alpha[i] < int_fade_start) break;

              int_cmd_draw_move_d = i + 1;
              DHM_draw = DHM_from.AddDays((int_cmd_draw_move_d * DHM_move_power));

              // Completion can only be seen once the loop reaches the last dot, meaning every
              // earlier dot has passed 128 and the last dot has reached 255.
              if (int_cmd_circle_d_alpha[last] == 255) flg_end = true;
            }//for (int i = start; i <= last; i++){
          }else{
            flg_end = true;//0
          }//if (start >= 0){
          //○ｄの個数 --end--------------------------------------------------

          int_loop_wk++;

          if (flg_end)
          {
            int_loop_wk = 0;
            int_next++;
          }
        }
        else if (STR_CMD_STEP[step] == "FI-circle_h")//○ｈ移動
        {
          int int_alpha;
          int start = -1;
          int last = -1;

          // This is the same cascade as the day dots, with one dot per whole hour of the move.
          int_alpha = int_cmd_circle_dhm_alpha[1];
          int_alpha = ChangeAlpha(int_alpha, int_cmd_alpha_fi);

          int_cmd_circle_dhm_alpha[1] = int_alpha;//○dhm・全体

          if (DHM_move.Hours > 0)
          {
            start = 0;
            last = DHM_move.Hours - 1;
          }

          //○ｈの個数 --start--------------------------------------------------
          bool flg_end;
          flg_end = false;//0
          if (start >= 0){
            int int_fade_start;

            int_fade_start = 128;//0～255

            for (int i = start; i <= last; i++){//移動待ちを判定
              int_cmd_circle_h_alpha[i] = ChangeAlpha(int_cmd_circle_h_alpha[i], int_cmd_alpha_fi);
              if (int_cmd_circle_h_alpha[i] < int_fade_start) break;

              int_cmd_draw_move_h = i + 1;
              // The shown date adds the hours so far plus all of the move's days, because the day
              // step has already finished. Example: a +1 day 3 hour move from day 3 10:00 shows
              // day 4 12:00 after two hour dots.
              DHM_draw = DHM_from.AddHours((int_cmd_draw_move_h * DHM_move_power));
              DHM_draw += new TimeSpan(DHM_move.Days * DHM_move_power, 0, 0, 0);

              if (int_cmd_circle_h_alpha[last] == 255) flg_end = true;
            }//for (int i = start; i <= last; i++){
          }else{
            flg_end = true;//0
          }//if (start >= 0){
          //○ｈの個数 --end--------------------------------------------------

          int_loop_wk++;

          if (flg_end)
          {
            int_loop_wk = 0;
            int_next++;
          }
        }
        else if (STR_CMD_STEP[step] == "FI-circle_m")//○ｍ移動
        {
          int int_alpha;
          int start = -1;
          int last = -1;

          int_alpha = int_cmd_circle_dhm_alpha[2];
          int_alpha = ChangeAlpha(int_alpha, int_cmd_alpha_fi);

          int_cmd_circle_dhm_alpha[2] = int_alpha;//○dhm・全体

          // There is one dot per started five minutes. A 12-minute move gives last = (12 - 1) / 5
          // = 2, which is three dots.
          if (DHM_move.Minutes > 0)
          {
            start = 0;
            last = (DHM_move.Minutes - 1) / 5;
          }

          //○ｍの個数 --start--------------------------------------------------
          bool flg_end;
          flg_end = false;
          if (start >= 0){
            int int_fade_start;

            int_fade_start = 128;//0～255

            for (int i = start; i <= last; i++){//移動待ちを判定
              int_cmd_circle_m_alpha[i] = ChangeAlpha(int_cmd_circle_m_alpha[i], int_cmd_alpha_fi);
              if (int_cmd_circle_m_alpha[i] < int_fade_start) break;

              // Each dot adds five minutes to the shown count, capped at the real minute total.
              // With 12 minutes the dots show 5, 10 and then 12.
              int_cmd_draw_move_m = (i + 1) * 5;
              if (int_cmd_draw_move_m >= DHM_move.Minutes) int_cmd_draw_move_m = DHM_move.Minutes;

              // The shown date is the source date plus the minutes so far plus the full day and
              // hour parts of the move, all in the move direction.
              DHM_draw = DHM_from.AddMinutes((int_cmd_draw_move_m * DHM_move_power));
              DHM_draw += new TimeSpan(DHM_move.Days * DHM_move_power, 0, 0, 0);
              DHM_draw += new TimeSpan(DHM_move.Hours * DHM_move_power, 0, 0);
              if ((i == last) & (int_cmd_circle_m_alpha[i] == 255)) flg_end = true;
            }//for (int i = start; i <= last; i++){
          }else{
            flg_end = true;//0
          }//if (start >= 0){
          //○ｍの個数 --end--------------------------------------------------

          int_loop_wk++;

          if (flg_end)
          {
            int_loop_wk = 0;
            int_next++;
          }
        }
        else if (STR_CMD_STEP[step] == "INPUT")//inputコワードの設定
        {
        }
        else if (STR_CMD_STEP[step] == "FO")//背景フェードイン
        {
          // Fades the background back in. When it is full, int_state is kept in int_state_keep
          // unless that already holds 270, and the background, character and text end flags are
          // set before advancing.
          int_alpha_back += int_cmd_fi_sp_back;
          if (int_alpha_back >= 255){
            int_alpha_back = 255;

            if (int_state_keep != 270) int_state_keep = int_state;
            flg_end_eff_bgi = true;
            flg_end_eff_cha = true;
            flg_end_eff_text = true;

            int_next++;
          }
        }
        else if (STR_CMD_STEP[step] == "FINALIZE")//終了
        {
          // Clears the background alpha and both set-info flags in one call, then advances
          // immediately.
          int_alpha_back = 0;//もどす

          flg_cmd_set_info_from = false;
          flg_cmd_set_info_to = false;

          int_next++;
        }//if (STR_CMD_STEP[step] == "INITIALIZE"){

        // After every difference-sequence step, the displayed day, hour and minute are copied from
        // DHM_draw, so the dot steps only need to update DHM_draw.
        int_cmd_draw_to_d = DHM_draw.Day;
        int_cmd_draw_to_h = DHM_draw.Hour;
        int_cmd_draw_to_m = DHM_draw.Minute;
      }//if (flg_diff_eyecatch)
      else
      {
        //通常演出
        if (STR_CMD_STEP[step] == "INITIALIZE")//初期化
        {
          //背景をフェードイン
          int_alpha_back += int_cmd_fi_sp_back;
          if (int_alpha_back >= 255)
          {
            int_alpha_back = 255;

            // The normal sequence starts with the first text alpha and int_cmd_chara_move_alpha[0]
            // visible and everything else hidden; it computes no date difference.
            InitializeArrayInt(int_cmd_txt_init_alpha, 255);
            InitializeArrayInt(int_cmd_txt_tra_alpha, 255);
            InitializeArrayInt(int_cmd_tra_line_alpha, 0);
            InitializeArrayInt(int_cmd_circle_dhm_alpha, 0);
            InitializeArrayInt(int_cmd_circle_d_alpha, 0);
            InitializeArrayInt(int_cmd_circle_h_alpha, 0);
            InitializeArrayInt(int_cmd_circle_m_alpha, 0);
            InitializeArrayInt(int_cmd_date_time_base_alpha, 0);
            InitializeArrayInt(int_cmd_date_time_num_from_alpha, 0);
            InitializeArrayInt(int_cmd_date_time_num_move_alpha, 0);
            InitializeArrayInt(int_cmd_date_time_num_to_alpha, 0);
            InitializeArrayInt(int_cmd_date_time_move_dhm_alpha, 0);
            int_cmd_chara_move_alpha[0] = 255;
            int_cmd_chara_move_alpha[1] = 0;

            InitializeArrayInt(int_cmd_loading_alpha, 255);//ローディング初期化
            InitializeArrayFlg(flg_cmd_loading_fi, true);

            int_cmd_alpha_fi = 10;//α増加（フェードイン）
            int_cmd_alpha_fo = -10;//α減少（フェードアウト）

            int_cmd_draw_move_d = 0;
            int_cmd_draw_move_h = 0;
            int_cmd_draw_move_m = 0;
            // The displayed fields take the target date here, where the difference sequence uses
            // the source date.
            int_cmd_draw_to_y = int_cmd_keep_to_y;//年は変更するものではないので
            int_cmd_draw_to_d = int_cmd_keep_to_d;
            int_cmd_draw_to_h = int_cmd_keep_to_h;
            int_cmd_draw_to_m = int_cmd_keep_to_m;

            //int_ran_fi_circle_dhm・初期化-------------
            int length;
            int j, temp;

            // Shuffles four index orders in place, walking from the end and swapping each slot
            // with one chosen by Random.Next(i + 1), which returns 0 to i. All
            // four loops take their count from int_ran_fi_circle_d.Length, so the other three
            // arrays need at least that many elements. These orders decide which dots appear first
            // in FI-line2.
            length = int_ran_fi_circle_d.Length;

            for (int i = length - 1; i >= 0; i--){
              j = ran_circle_d.Next(i + 1);
              temp = int_ran_fi_circle_d[i];
              int_ran_fi_circle_d[i] = int_ran_fi_circle_d[j];
              int_ran_fi_circle_d[j] = temp;
            }
            for (int i = length - 1; i >= 0; i--){
              j = ran_circle_h.Next(i + 1);
              temp = int_ran_fi_circle_h1[i];
              int_ran_fi_circle_h1[i] = int_ran_fi_circle_h1[j];
              int_ran_fi_circle_h1[j] = temp;
            }
            for (int i = length - 1; i >= 0; i--){
              j = ran_circle_h.Next(i + 1);
              temp = int_ran_fi_circle_h2[i];
              int_ran_fi_circle_h2[i] = int_ran_fi_circle_h2[j];
              int_ran_fi_circle_h2[j] = temp;
            }
            for (int i = length - 1; i >= 0; i--){
              j = ran_circle_d.Next(i + 1);
              temp = int_ran_fi_circle_m[i];
              int_ran_fi_circle_m[i] = int_ran_fi_circle_m[j];
              int_ran_fi_circle_m[j] = temp;
            }

            int_loop_wk = 0;

            int_next++;
          }//if (int_alpha_back >= 255){
        }
        else if (STR_CMD_STEP[step] == "FI-all")//背景フェードアウト
        {
          // Here int_loop_wk counts only the calls after the background has fully faded, which
          // gives a 30-call pause with the background gone.
          int_alpha_back = ChangeAlpha(int_alpha_back, int_cmd_alpha_fo);

          //---------------------------------

          if (int_alpha_back <= 0)
          {
            int_loop_wk++;

            if (int_loop_wk >= 30)
            {
              int_loop_wk = 0;
              int_next++;
            }
          }
        }
        else if (STR_CMD_STEP[step] == "FI-line13")//線１と３のフェードイン
        {
          int_cmd_tra_line_alpha[0] = ChangeAlpha(int_cmd_tra_line_alpha[0], int_cmd_alpha_fi);

          if (int_cmd_tra_line_alpha[0] >= 255)
          {
            int_loop_wk++;

            if (int_loop_wk >= 30)
            {
              int_loop_wk = 0;
              int_next++;
            }
          }
        }
        else if (STR_CMD_STEP[step] == "FI-line2")//線２のフェードイン
        {
          int int_alpha;
          int no;
          int int_count;
          bool flg_circle_d;

          //線２文字全部-------------
          no = 0;
          // Each group brightens its dots in shuffled order and stops at the first dot still below
          // 64, so a dot starts fading only after every dot before it in the order has reached 64.
          for (int i = 0; i < int_ran_fi_circle_d.Length; i++){
            no = int_ran_fi_circle_d[i];
            int_alpha = int_cmd_circle_d_alpha[no];
            int_cmd_circle_d_alpha[no] = ChangeAlpha(int_alpha, int_cmd_alpha_fi);

            if (int_cmd_circle_d_alpha[no] < 64) break;
          }

          // A group counts as done only when every element of its alpha array is exactly 255.
          flg_circle_d = false;
          int_count = 0;
          for (int i = 0; i < int_cmd_circle_d_alpha.Length; i++)if (int_cmd_circle_d_alpha[i] == 255) int_count++;

          if (int_count == int_cmd_circle_d_alpha.Length) flg_circle_d = true;

          // Two shuffled orders both feed int_cmd_circle_h_alpha, each running its own cascade.
          for (int i = 0; i < int_ran_fi_circle_h1.Length; i++){
            no = int_ran_fi_circle_h1[i];
            int_alpha = int_cmd_circle_h_alpha[no];
            int_cmd_circle_h_alpha[no] = ChangeAlpha(int_alpha, int_cmd_alpha_fi);

            if (int_cmd_circle_h_alpha[no] < 64) break;
          }

          for (int i = 0; i < int_ran_fi_circle_h2.Length; i++){
            no = int_ran_fi_circle_h2[i];
            int_alpha = int_cmd_circle_h_alpha[no];
            int_cmd_circle_h_alpha[no] = ChangeAlpha(int_alpha, int_cmd_alpha_fi);

            if (int_cmd_circle_h_alpha[no] < 64) break;
          }

          bool flg_circle_h;
          flg_circle_h = false;
          int_count = 0;
          for (int i = 0; i < int_cmd_circle_h_alpha.Length; i++)if (int_cmd_circle_h_alpha[i] == 255) int_count++;

          if (int_count == int_cmd_circle_h_alpha.Length) flg_circle_h = true;

          for (int i = 0; i < int_ran_fi_circle_m.Length; i++){
            no = int_ran_fi_circle_m[i];
            int_alpha = int_cmd_circle_m_alpha[no];
            int_cmd_circle_m_alpha[no] = ChangeAlpha(int_alpha, int_cmd_alpha_fi);

            if (int_cmd_circle_m_alpha[no] < 64) break;
          }

          bool flg_circle_m;
          flg_circle_m = false;
          int_count = 0;
          for (int i = 0; i < int_cmd_circle_m_alpha.Length; i++)if (int_cmd_circle_m_alpha[i] == 255) int_count++;

          if (int_count == int_cmd_circle_m_alpha.Length) flg_circle_m = true;

          // The step advances only when all three dot groups are fully visible; there is no extra
          // pause.
          if (flg_circle_d & flg_circle_h & flg_circle_m)
          {
            int_loop_wk = 0;
            int_next++;
          }
        }
        else if (STR_CMD_STEP[step] == "FI-line4")//線４のフェードイン
        {
          // Line index 1 fades at half speed, int_cmd_alpha_fi / 2, and the step advances as soon
          // as it reaches 255, with no pause.
          int_cmd_tra_line_alpha[1] = ChangeAlpha(int_cmd_tra_line_alpha[1], int_cmd_alpha_fi / 2);

          if (int_cmd_tra_line_alpha[1] >= 255)
          {

            int_loop_wk = 0;
            int_next++;
          }
        }
        else if (STR_CMD_STEP[step] == "FI-circle_d")//○ｄ移動
        {
          int int_alpha;

          int_alpha = int_cmd_tra_line_alpha[3];
          int_alpha = ChangeAlpha(int_alpha, int_cmd_alpha_fi / 2);

          int_cmd_tra_line_alpha[3] = int_alpha;//線４

          int_cmd_date_time_base_alpha[1] = int_alpha;//線４年月日「／」

          for (int i = 0; i < int_cmd_date_time_num_to_alpha.Length; i++) int_cmd_date_time_num_to_alpha[i] = int_alpha;//線４年月日

          int_cmd_chara_move_alpha[1] = int_alpha;

          if (int_alpha >= 255)
          {
            int_loop_wk++;

            if (int_loop_wk >= 30)
            {
              int_loop_wk = 0;
              int_next++;
            }
          }
        }
        else if (STR_CMD_STEP[step] == "FI-circle_h")//○ｈ移動
        {
          // The hour and minute steps do nothing in the normal sequence and advance on their first
          // call.
          int_next++;
        }
        else if (STR_CMD_STEP[step] == "FI-circle_m")//○ｍ移動
        {
          int_next++;
        }
        else if (STR_CMD_STEP[step] == "INPUT")//inputコワードの設定
        {
        }
        else if (STR_CMD_STEP[step] == "FO")//背景フェードイン
        {
          int_alpha_back += int_cmd_fi_sp_back;
          if (int_alpha_back >= 255)
          {
            int_alpha_back = 255;

            if (int_state_keep != 270) int_state_keep = int_state;
            flg_end_eff_bgi = true;
            flg_end_eff_cha = true;
            flg_end_eff_text = true;

            int_next++;
          }
        }
        else if (STR_CMD_STEP[step] == "FINALIZE")//終了
        {
          int_alpha_back = 0;//もどす

          flg_cmd_set_info_from = false;
          flg_cmd_set_info_to = false;

          int_next++;
        }//if (STR_CMD_STEP[step] == "INITIALIZE"){
      }//if (flg_diff_eyecatch)

      //到達時間のアニメーション-------------------
      int no_input = -1;
      // no_input is the index of the first INPUT step. If there is none it stays -1, and the pulse
      // below then runs on every step.
      for (int i = 0; i < STR_CMD_STEP.Length; i++)
      {
        if (STR_CMD_STEP[i] == "INPUT")
        {
          no_input = i;
          break;
        }
      }

      // From the INPUT step on, the target date pulses at half the fade speed. It rises until it
      // reaches 255, then falls until it reaches 64, with flg_cmd_move_alpha_fi choosing the
      // direction. Example: at 250, rising by 5 reaches 255, and the next call starts falling by
      // 5.
      if (step >= no_input)
      {
        int int_alpha, int_add, int_fade_high, int_fade_down;

        // Element 1 holds the current pulse value, and the whole array is then set to it.
        int_alpha = int_cmd_date_time_num_to_alpha[1];

        int_add = int_cmd_alpha_fi;
        int_fade_high = 64;
        int_fade_down = 255;

        if (flg_cmd_move_alpha_fi == false) int_add = int_cmd_alpha_fo;

        int_alpha = ChangeAlpha(int_alpha, int_add / 2, int_fade_high, int_fade_down);
        if (int_alpha <= int_fade_high) flg_cmd_move_alpha_fi = true;
        else if (int_alpha >= int_fade_down) flg_cmd_move_alpha_fi = false;

        InitializeArrayInt(int_cmd_date_time_num_to_alpha, int_alpha);

        int_cmd_chara_move_alpha[1] = int_alpha;

        // In the difference sequence, the two move-span elements pulse with the target date.
        if (flg_diff_eyecatch)
        {
          int_cmd_date_time_move_dhm_alpha[0] = int_alpha;
          int_cmd_date_time_move_dhm_alpha[1] = int_alpha;
        }
      }
      //到達時間- -------------

      //ローディングアニメーション-------------------
      int int_arrow, int_loading_end;

      int_arrow = 0;
      int_loading_end = 0;

      for (int i = 0; i < STR_CMD_STEP.Length; i++)
      {
        if (STR_CMD_STEP[i] == "INPUT") int_arrow = i;
        else if (STR_CMD_STEP[i] == "FO") int_loading_end = i;
      }
      // While flg_end_bgwork is false, both loading elements pulse together between 64 and 255
      // using int_cmd_loading_alpha_fi and int_cmd_loading_alpha_fo. Once it is true, they fade at
      // half the fade-out speed until the alpha is no longer above 0, then stay there.
      if (flg_end_bgwork == false)
      {
        int int_alpha, int_add, int_fade_high, int_fade_down;

        int_alpha = int_cmd_loading_alpha[0];

        int_add = int_cmd_loading_alpha_fi;
        int_fade_high = 64;
        int_fade_down = 255;

        if (flg_cmd_loading_fi[0] == false) int_add = int_cmd_loading_alpha_fo;

        int_alpha = ChangeAlpha(int_alpha, int_add, int_fade_high, int_fade_down);
        if (int_alpha <= int_fade_high) flg_cmd_loading_fi[0] = true;
        else if (int_alpha >= int_fade_down) flg_cmd_loading_fi[0] = false;

        int_cmd_loading_alpha[0] = int_alpha;//ローディング天使
        int_cmd_loading_alpha[1] = int_alpha;//ローディングDX郎
      }
      else
      {
        if (int_cmd_loading_alpha[0] > 0)
        {
          int int_alpha, int_add;

          int_alpha = int_cmd_loading_alpha[0];

          int_add = int_cmd_loading_alpha_fo / 2;

          int_alpha = ChangeAlpha(int_alpha, int_add);

          int_cmd_loading_alpha[0] = int_alpha;//ローディング天使
          int_cmd_loading_alpha[1] = int_alpha;//ローディングDX郎
        }
      }//if (flg_end_bgwork == false){
      //ローディング- -------------

      return int_next;
    }//private static int EffCommandEyeCatch(int step){

    ///--------------------------------------------------------------------------
    /// <summary>背景演出の条件分け</summary>
    ///--------------------------------------------------------------------------
    private static void EffBGI()
    {
      // Both effects read from DrawPagePass[int_draw_line] and both advance on every call. The end
      // flag is set only in a call where both report done, and nothing here clears it.
      bool flg_1 = false;
      string str_1 = DrawPagePass[int_draw_line].str_bgi_chng_eff;
      flg_1 = EffBGI_Change(str_1);

      bool flg_2 = false;
      string str_2 = DrawPagePass[int_draw_line].str_bgi_same_eff;
      flg_2 = EffBGI_Same(str_2);

      if (flg_1 & flg_2) flg_end_eff_bgi = true;
    }//private static void EffBGI(){

    ///--------------------------------------------------------------------------
    /// <summary>背景演出・背景切替の演出</summary>
    ///--------------------------------------------------------------------------
    private static bool EffBGI_Change(string eff)
    {
      // Returns whether the background change is complete in this call.
      bool flg = false;

      // QI shows the new background at full alpha at once.
      if (eff == "QI")//クイックイン
      {
        DrawInfo.alpha_bgi = 255;
        flg = true;
      }
      else if (flg_end_eff_bgi == false)//ディレイを使用する演出が未終了
      {
        // A fade adds 7 only when int_cycle_bgi_cng_cnt has reached int_cycle_bgi_cng; this method
        // only resets that counter.
        if (int_cycle_bgi_cng_cnt >= int_cycle_bgi_cng)//ディレイチェック
        {
          int_cycle_bgi_cng_cnt = 0;//ディレイカウンター初期化
          DrawInfo.alpha_bgi += 7;//フェードイン増加値
        }

        // Completion needs the alpha to pass 255. From 0 it goes 0, 7, ..., 252, 259, so the 37th
        // step clamps to 255 and returns true.
        if (DrawInfo.alpha_bgi > 255)//続けて演出する場合に対応
        {
          DrawInfo.alpha_bgi = 255;
          flg = true;
        }
      }
      else//無条件で演出完了する場合、
      {
        // Once the effect has ended, any later call snaps to full alpha and reports done.
        DrawInfo.alpha_bgi = 255;
        flg = true;
      }

      return flg;
    }//private static bool EffBGI_Change(string eff){

    ///--------------------------------------------------------------------------
    /// <summary>背景演出・背景演出の演出</summary>
    ///--------------------------------------------------------------------------
    private static bool EffBGI_Same(string eff)
    {
      bool flg = false;

      // Routing is by substring. Any name containing QI or FI goes to the tint-on routine before
      // the QO/FO test is made, and that routine handles only its exact names, returning false for
      // any other.
      if ((eff.IndexOf("QI") >= 0) | (eff.IndexOf("FI") >= 0))//乗算
      {
        flg = EffBGI_MultiplicationOn(eff);
      }
      else if ((eff.IndexOf("QO") >= 0) | (eff.IndexOf("FO") >= 0))//乗算
      {
        flg = EffBGI_MultiplicationOff(eff);
      }
      else if (eff == "SHK")
      {
        // SHK moves the background sideways for 60 calls, counted by DrawInfo.shk_cnt.
        if (flg_end_eff_bgi == false)
        {

          // On counts divisible by 6, the offset is 128 * zoom scaled by (1 - count / 60) and
          // negated when the count is divisible by 12. Other multiples of 3 set it to 0, and the
          // remaining counts keep the previous offset. At zoom 1: count 0 gives -128, 6 gives 115,
          // 12 gives -102, 18 gives 90.
          if ((DrawInfo.shk_cnt % 3) == 0)//揺らす
          {
            if ((DrawInfo.shk_cnt % 6) == 0)
            {
              // The loop only matches i equal to the current count, so a count of 60 or more sets
              // no offset.
              for (int i = 0; i < 60; i++)
              {
                if (DrawInfo.shk_cnt == i)
                {
                  double wk_int = (128 * DX.dbl_zoom);
                  if (i > 0) wk_int -= wk_int / Convert.ToDouble(60.0f / i);
                  if (i % 12 == 0) wk_int *= -1;

                  // Convert.ToInt16 rounds to the nearest whole number, with ties going to even.
                  DrawInfo.posx_shk = Convert.ToInt16(wk_int);
                }
              }
            }
            else DrawInfo.posx_shk = 0;
          }

          // The effect is done when the counter reaches 60, which is 60 calls when it starts from
          // 0. This method never resets the counter.
          DrawInfo.shk_cnt = DrawInfo.shk_cnt + 1;
          if (DrawInfo.shk_cnt >= 60) flg = true;
        }
        else DrawInfo.posx_shk = 0;
      }
      else
      {
        flg = true;
      }

      return flg;
    }//private static bool EffBGI_Same(string eff){

    ///--------------------------------------------------------------------------
    /// <summary>背景演出・背景演出の演出・Multiplication On 乗算効果</summary>
    ///--------------------------------------------------------------------------
    private static bool EffBGI_MultiplicationOn(string eff)
    {

      bool flg = false;

      // The QI forms apply their final tint in one call. QIW turns the white overlay on at 128
      // with full channels, QIB sets the channels to their minimums, and QIR and QIG keep one
      // channel at maximum with the other two at the MA2 values.
      if (eff == "QIW")
      {
        DrawInfo.flg_white = true;
        DrawInfo.white_a = 128;
        DrawInfo.col_r = (int)D3DColorType.MAX_R;
        DrawInfo.col_g = (int)D3DColorType.MAX_G;
        DrawInfo.col_b = (int)D3DColorType.MAX_B;
        flg = true;
      }
      else if (eff == "QIB")
      {
        DrawInfo.flg_white = false;
        DrawInfo.white_a = 0;
        DrawInfo.col_r = (int)D3DColorType.MIN_R;
        DrawInfo.col_g = (int)D3DColorType.MIN_G;
        DrawInfo.col_b = (int)D3DColorType.MIN_B;
        flg = true;
      }
      else if (eff == "QIR")
      {
        DrawInfo.flg_white = false;
        DrawInfo.white_a = 0;
        DrawInfo.col_r = (int)D3DColorType.MAX_R;
        DrawInfo.col_g = (int)D3DColorType.MA2_G;
        DrawInfo.col_b = (int)D3DColorType.MA2_B;
        flg = true;
      }
      else if (eff == "QIG")
      {
        DrawInfo.flg_white = false;
        DrawInfo.white_a = 0;
        DrawInfo.col_r = (int)D3DColorType.MA2_R;
        DrawInfo.col_g = (int)D3DColorType.MAX_G;
        DrawInfo.col_b = (int)D3DColorType.MA2_B;
        flg = true;
      }
      else if (eff == "FIW")
      {
        // The FI forms step by 3 only on calls where int_cycle_bgi_sam_cnt has reached
        // int_cycle_bgi_sam. They report done only on the step that clamps, so every waiting call
        // returns false.
        if (int_cycle_bgi_sam_cnt >= int_cycle_bgi_sam)//ディレイチェック
        {
          int_cycle_bgi_sam_cnt = 0;//ディレイカウンター初期化
          if (flg_end_eff_bgi == false)
          {
            DrawInfo.flg_white = true;
            DrawInfo.white_a += 3;
            // White rises until it passes DEF_WH, then clamps there and reports done.
            if (DrawInfo.white_a > (int)D3DColorType.DEF_WH)
            {
              DrawInfo.white_a = (int)D3DColorType.DEF_WH;
              flg = true;
            }
            DrawInfo.col_r = (int)D3DColorType.MAX_R;
            DrawInfo.col_g = (int)D3DColorType.MAX_G;
            DrawInfo.col_b = (int)D3DColorType.MAX_B;
          }
          else
          {
            // After the end flag is set, later delay ticks apply the final white state directly
            // and return false.
            DrawInfo.flg_white = true;
            DrawInfo.white_a = (int)D3DColorType.DEF_WH;
            DrawInfo.col_r = (int)D3DColorType.MAX_R;
            DrawInfo.col_g = (int)D3DColorType.MAX_G;
            DrawInfo.col_b = (int)D3DColorType.MAX_B;
          }//if (flg_end_eff_bgi == false)
        }
      }
      else if (eff == "FIB")
      {
        if (int_cycle_bgi_sam_cnt >= int_cycle_bgi_sam)//ディレイチェック
        {
          int_cycle_bgi_sam_cnt = 0;//ディレイカウンター初期化
          if (flg_end_eff_bgi == false)
          {
            DrawInfo.flg_white = false;
            DrawInfo.white_a = 0;
            // All three channels fall by 3 together, and any one of them clamping at its minimum
            // marks the step done. Later ticks after the end flag is set snap all three to their
            // minimums.
            DrawInfo.col_r -= 3;
            if (DrawInfo.col_r < (int)D3DColorType.MIN_R)
            {
              DrawInfo.col_r = (int)D3DColorType.MIN_R;
              flg = true;
            }
            DrawInfo.col_g -= 3;
            if (DrawInfo.col_g < (int)D3DColorType.MIN_G)
            {
              DrawInfo.col_g = (int)D3DColorType.MIN_G;
              flg = true;
            }
            DrawInfo.col_b -= 3;
            if (DrawInfo.col_b < (int)D3DColorType.MIN_B)
            {
              DrawInfo.col_b = (int)D3DColorType.MIN_B;
              flg = true;
            }
          }
          else
          {
            DrawInfo.flg_white = false;
            DrawInfo.white_a = 0;
            DrawInfo.col_r = (int)D3DColorType.MIN_R;
            DrawInfo.col_g = (int)D3DColorType.MIN_G;
            DrawInfo.col_b = (int)D3DColorType.MIN_B;
          }//if (flg_end_eff_bgi == false)
        }
      }
      else if (eff == "FIR")
      {
        if (int_cycle_bgi_sam_cnt >= int_cycle_bgi_sam)//ディレイチェック
        {
          int_cycle_bgi_sam_cnt = 0;//ディレイカウンター初期化
          if (flg_end_eff_bgi == false)
          {
            // For red, red is held at maximum while green and blue fall toward the MA2 values.
            DrawInfo.flg_white = false;
            DrawInfo.white_a = 0;
            DrawInfo.col_r = (int)D3DColorType.MAX_R;
            DrawInfo.col_g -= 3;
            if (DrawInfo.col_g < (int)D3DColorType.MA2_G)
            {
              DrawInfo.col_g = (int)D3DColorType.MA2_G;
              flg = true;
            }
            DrawInfo.col_b -= 3;
            if (DrawInfo.col_b < (int)D3DColorType.MA2_B)
            {
              DrawInfo.col_b = (int)D3DColorType.MA2_B;
              flg = true;
            }
          }
          else
          {
            DrawInfo.flg_white = false;
            DrawInfo.white_a = 0;
            DrawInfo.col_r = (int)D3DColorType.MAX_R;
            DrawInfo.col_g = (int)D3DColorType.MA2_G;
            DrawInfo.col_b = (int)D3DColorType.MA2_B;
          }//if (flg_end_eff_bgi == false)
        }
      }
      else if (eff == "FIG")
      {
        if (int_cycle_bgi_sam_cnt >= int_cycle_bgi_sam)//ディレイチェック
        {
          int_cycle_bgi_sam_cnt = 0;//ディレイカウンター初期化
          if (flg_end_eff_bgi == false)
          {
            // For green, green is held at maximum while red and blue fall toward the MA2 values.
            DrawInfo.flg_white = false;
            DrawInfo.white_a = 0;
            DrawInfo.col_r -= 3;
            if (DrawInfo.col_r < (int)D3DColorType.MA2_R)
            {
              DrawInfo.col_r = (int)D3DColorType.MA2_R;
              flg = true;
            }
            DrawInfo.col_g = (int)D3DColorType.MAX_G;
            DrawInfo.col_b -= 3;
            if (DrawInfo.col_b < (int)D3DColorType.MA2_B)
            {
              DrawInfo.col_b = (int)D3DColorType.MA2_B;
              flg = true;
            }
          }
          else
          {
            DrawInfo.flg_white = false;
            DrawInfo.white_a = 0;
            DrawInfo.col_r = (int)D3DColorType.MA2_R;
            DrawInfo.col_g = (int)D3DColorType.MAX_G;
            DrawInfo.col_b = (int)D3DColorType.MA2_B;
          }//if (flg_end_eff_bgi == false)
        }
      }

      return flg;
    }//private static bool EffBGI_MultiplicationOn(string eff){
    ///--------------------------------------------------------------------------
    /// <summary>背景演出・背景演出の演出・Multiplication Off 乗算効果</summary>
    ///--------------------------------------------------------------------------
    private static bool EffBGI_MultiplicationOff(string eff)
    {
      bool flg = false;

      // QOA removes any tint at once: the white overlay goes off and all channels go to maximum.
      if (eff == "QOA")
      {
        DrawInfo.flg_white = false;
        DrawInfo.white_a = 0;
        DrawInfo.col_r = (int)D3DColorType.MAX_R;
        DrawInfo.col_g = (int)D3DColorType.MAX_G;
        DrawInfo.col_b = (int)D3DColorType.MAX_B;
        flg = true;
      }
      else if (eff.IndexOf("FO") >= 0)//フェードアウト
      {
        // Handles any name containing FO, changing things only on delay ticks. An FO name other
        // than the four below changes nothing and returns false.
        if (int_cycle_bgi_sam_cnt >= int_cycle_bgi_sam)//ディレイチェック
        {
          int_cycle_bgi_sam_cnt = 0;//ディレイカウンター初期化
          if (flg_end_eff_bgi == false)
          {
            if (eff == "FOW")
            {
              // White falls by 3 until it drops below MIN_WH, then clamps there, turns the overlay
              // flag off and reports done.
              DrawInfo.white_a -= 3;
              if (DrawInfo.white_a < (int)D3DColorType.MIN_WH)
              {
                DrawInfo.white_a = (int)D3DColorType.MIN_WH;
                DrawInfo.flg_white = false;
                flg = true;
              }
              DrawInfo.col_r = (int)D3DColorType.MAX_R;
              DrawInfo.col_g = (int)D3DColorType.MAX_G;
              DrawInfo.col_b = (int)D3DColorType.MAX_B;
            }
            else if (eff == "FOB")
            {
              if (flg_end_eff_bgi == false)
              {
                DrawInfo.white_a = 0;
                DrawInfo.flg_white = false;
                // Channels rise by 3 back to their maximums, and any one of them clamping marks
                // the step done.
                DrawInfo.col_r += 3;
                if (DrawInfo.col_r > (int)D3DColorType.MAX_R)
                {
                  DrawInfo.col_r = (int)D3DColorType.MAX_R;
                  flg = true;
                }
                DrawInfo.col_g += 3;
                if (DrawInfo.col_g > (int)D3DColorType.MAX_G)
                {
                  DrawInfo.col_g = (int)D3DColorType.MAX_G;
                  flg = true;
                }
                DrawInfo.col_b += 3;
                if (DrawInfo.col_b > (int)D3DColorType.MAX_B)
                {
                  DrawInfo.col_b = (int)D3DColorType.MAX_B;
                  flg = true;
                }
              }
            }
            else if (eff == "FOR")
            {
              if (flg_end_eff_bgi == false)
              {
                DrawInfo.white_a = 0;
                DrawInfo.flg_white = false;
                // Undoing red keeps red at maximum and raises green and blue.
                DrawInfo.col_r = (int)D3DColorType.MAX_R;
                DrawInfo.col_g += 3;
                if (DrawInfo.col_g > (int)D3DColorType.MAX_G)
                {
                  DrawInfo.col_g = (int)D3DColorType.MAX_G;
                  flg = true;
                }
                DrawInfo.col_b += 3;
                if (DrawInfo.col_b > (int)D3DColorType.MAX_B)
                {
                  DrawInfo.col_b = (int)D3DColorType.MAX_B;
                  flg = true;
                }
              }
            }
            else if (eff == "FOG")
            {
              if (flg_end_eff_bgi == false)
              {
                DrawInfo.white_a = 0;
                DrawInfo.flg_white = false;
                // Undoing green keeps green at maximum and raises red and blue.
                DrawInfo.col_r += 3;
                if (DrawInfo.col_r > (int)D3DColorType.MAX_R)
                {
                  DrawInfo.col_r = (int)D3DColorType.MAX_R;
                  flg = true;
                }
                DrawInfo.col_g = (int)D3DColorType.MAX_G;
                DrawInfo.col_b += 3;
                if (DrawInfo.col_b > (int)D3DColorType.MAX_B)
                {
                  DrawInfo.col_b = (int)D3DColorType.MAX_B;
                  flg = true;
                }
              }
            }
          }
          else
          {
            // After the end flag is set, later delay ticks restore the untinted state and return
            // false.
            DrawInfo.white_a = 0;
            DrawInfo.flg_white = false;
            DrawInfo.col_r = (int)D3DColorType.MAX_R;
            DrawInfo.col_g = (int)D3DColorType.MAX_G;
            DrawInfo.col_b = (int)D3DColorType.MAX_B;
          }//if (flg_end_eff_bgi == false)
        }
      }
      else
      {
        // A name that reaches this routine but is neither QOA nor contains FO reports done without
        // changing anything.
        flg = true;
      }

      return flg;
    }//private static bool EffBGI_MultiplicationOff(string eff){

  }//public partial class Program
}//namespace renvinix
