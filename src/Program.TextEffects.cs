/*
 * Runs the text effects once per frame for the page line at int_draw_line, then runs the fade-out
 * that ends a page. EffText reads the line's effect codes in DrawPagePass. It sets how many text
 * and ruby characters are shown and the text alpha, and it raises flg_end_eff_text when the line
 * is fully shown. GetNextLineInput or GetNextLineEff then moves on. EffPageEnd fades each line's
 * alpha to zero and then sets int_state to 220 with int_state_keep 221, which EffText tests.
 */
namespace renvinix {
    public partial class Program {
        /// <summary>
        /// 文章の描画
        /// </summary>
        private static void EffText() {
            // For effect codes starting with C other than CO, input stays blocked until the text
            // effect ends. Substring(0, 1) relies on the code being non-empty, which the outer
            // test checks.
            if (DrawPagePass[int_draw_line].str_txt_eff != "") {
                if (DrawPagePass[int_draw_line].str_txt_eff.Substring(0, 1) == "C") {
                    if (DrawPagePass[int_draw_line].str_txt_eff != "CO") {
                        if (flg_end_eff_text) flg_can_input = true;
                        else flg_can_input = false;
                    }
                }
            }
            // 停止効果
            if (DrawPagePass[int_draw_line].str_stop_sec != "" && !flg_end_eff_text_stop) {
                // The first frame of a stop code only sets its length and returns: S1–S9 give 12 ×
                // n cycles (S3 → 36), and SA, SB and SC give 120, 180 and 240. Later frames return
                // early until int_cycle_text_eff_stop_cnt reaches that length. Then the stop is
                // marked done and reveal starts.
                if (int_cycle_text_eff_stop == 0) {
                    string str = DrawPagePass[int_draw_line].str_stop_sec;
                    if (str == "S1") int_cycle_text_eff_stop = 12;
                    else if (str == "S2") int_cycle_text_eff_stop = 24;
                    else if (str == "S3") int_cycle_text_eff_stop = 36;
                    else if (str == "S4") int_cycle_text_eff_stop = 48;
                    else if (str == "S5") int_cycle_text_eff_stop = 60;
                    else if (str == "S6") int_cycle_text_eff_stop = 72;
                    else if (str == "S7") int_cycle_text_eff_stop = 84;
                    else if (str == "S8") int_cycle_text_eff_stop = 96;
                    else if (str == "S9") int_cycle_text_eff_stop = 108;
                    else if (str == "SA") int_cycle_text_eff_stop = 120;
                    else if (str == "SB") int_cycle_text_eff_stop = 180;
                    else if (str == "SC") int_cycle_text_eff_stop = 240;
                    return;
                }
                else if (int_cycle_text_eff_stop_cnt >= int_cycle_text_eff_stop) {
                    int_cycle_text_eff_stop = 0; flg_end_eff_text_stop = true;
                }
                else return;
            }
            // 文字を表示せず次に進む場合
            if (!DrawPagePass[int_draw_line].flg_draw_line) {
                // A line that shows no text marks all effects done. It sets up the next line's
                // effects and then steps int_draw_line back by one, clamped at 0.
                flg_end_eff_text = true;
                flg_end_eff_bgi = true;
                flg_end_eff_cha = true;
                // 次行の効果
                GetNextLineEff(int_draw_line);
                int_draw_line--;
                if (int_draw_line < 0) int_draw_line = 0;
            }
            // 即時出力の場合
            if (DrawPagePass[int_draw_line].str_txt_eff == "RI" && !flg_end_eff_text) {
                int_draw_char = DrawPagePass[int_draw_line].str_txt.Length;
                int_draw_char_ruby = DrawPagePass[int_draw_line].str_ruby.Length;
                flg_end_eff_text = true;
            }
            // フェードイン演出
            if (DrawPagePass[int_draw_line].str_txt_eff == "FI" || DrawPagePass[int_draw_line].str_txt_eff == "FA" || DrawPagePass[int_draw_line].str_txt_eff == "CI" || DrawPagePass[int_draw_line].str_txt_eff == "CA") {
                // Fade-in codes show the whole line at once and raise DrawInfo.alpha_text by 20
                // every int_cycle_text_eff_fi cycles. From 0 it reaches 260 on the 13th step,
                // which is clamped to 255 and ends the effect.
                int_draw_char = DrawPagePass[int_draw_line].str_txt.Length;
                int_draw_char_ruby = DrawPagePass[int_draw_line].str_ruby.Length;
                if (int_cycle_text_eff_fi_cnt >= int_cycle_text_eff_fi) {
                    int_cycle_text_eff_fi_cnt = 0;
                    DrawInfo.alpha_text += 20;
                    if (DrawInfo.alpha_text >= 255) {
                        DrawInfo.alpha_text = 255;
                        flg_end_eff_text = true;
                    }
                    if (int_state != 221) int_text_alpha[int_draw_line] = DrawInfo.alpha_text;
                }
            }
            else if (int_state == 220) {
                DrawInfo.alpha_text = 255;
            }
            // フェードの背景分を考慮する
            if (int_state != 221) {
                // Outside state 221 the text alpha and every line's alpha are set to 255 minus the
                // background fade. For example, int_alpha_back 55 gives 200.
                DrawInfo.alpha_text = 255 - int_alpha_back;
                for (int count = 0; count < int_text_alpha.Length; count++) {
                    int_text_alpha[count] = 255 - int_alpha_back;
                }
            }
            // クイック演出
            if (DrawPagePass[int_draw_line].str_txt_eff != "") {
                // A second letter Q or D speeds reveal to a cycle of 5 or 1. It first saves the
                // normal cycle in int_cycle_text_keep, where −1 means nothing is saved, and
                // restores it once the text ends. Substring(1, 1) needs a code at least two
                // characters long.
                if (DrawPagePass[int_draw_line].str_txt_eff.Substring(1, 1) == "Q") {
                    if (int_cycle_text_keep == -1) {
                        int_cycle_text_keep = int_cycle_text;
                    }
                    if (flg_end_eff_text) int_cycle_text = int_cycle_text_keep;
                    else int_cycle_text = 5;
                }
                else if (DrawPagePass[int_draw_line].str_txt_eff.Substring(1, 1) == "D") {
                    if (int_cycle_text_keep == -1) {
                        int_cycle_text_keep = int_cycle_text;
                    }
                    if (flg_end_eff_text) int_cycle_text = int_cycle_text_keep;
                    else int_cycle_text = 1;
                }
            }
    
            // 1文字ずつ出力
            if (int_cycle_text_cnt >= int_cycle_text) {
                int_cycle_text_cnt = 0;
                // Plain, FO and CO lines at the top speed setting end at once instead of revealing
                // step by step.
                if ((DrawPagePass[int_draw_line].str_txt_eff == "" || DrawPagePass[int_draw_line].str_txt_eff == "FO" || DrawPagePass[int_draw_line].str_txt_eff == "CO") && int_text_sp == INT_CONF_SPEED_MAX) flg_end_eff_text = true;
                if (flg_end_eff_text) {
                    int_draw_char = DrawPagePass[int_draw_line].str_txt.Length;
                    int_draw_char_ruby = DrawPagePass[int_draw_line].str_ruby.Length;
                    // 次行のクリック待ち
                    if (!DrawPagePass[int_draw_line].flg_click) {
                        // A finished line with no click wait moves on by itself. This happens only
                        // with no sub-menu open and the background and character effects also
                        // done.
                        if (int_sub_state == 0 && flg_end_eff_bgi && flg_end_eff_cha) GetNextLineInput(int_draw_line);
                    }
                }
                else {
                    if (int_draw_char < DrawPagePass[int_draw_line].str_txt.Length) {
                        string w_str_txt = DrawPagePass[int_draw_line].str_txt.Substring(int_draw_char, 1);
                        int w_int_add = 0;
                        // Each step adds 2 to the text index when GetByteText gives 1, otherwise
                        // 1. The ruby index steps at twice that, 4 or 2, and is clamped to the
                        // ruby length. When the text is fully shown but the ruby is not, the ruby
                        // keeps stepping on its own.
                        if (GetByteText(w_str_txt) == 1) w_int_add = 2;
                        else w_int_add = 1;
                        int_draw_char += w_int_add;
                        if (int_draw_char_ruby < DrawPagePass[int_draw_line].str_ruby.Length) {
                            // ルビの描画補正
                            w_str_txt = DrawPagePass[int_draw_line].str_ruby.Substring(int_draw_char_ruby, 1);
                            if (GetByteText(w_str_txt) == 1) w_int_add = 4;
                            else w_int_add = 2;
                            int_draw_char_ruby += w_int_add;
                            if (int_draw_char_ruby > DrawPagePass[int_draw_line].str_ruby.Length) int_draw_char_ruby = DrawPagePass[int_draw_line].str_ruby.Length;
                        }
                        else int_draw_char_ruby = DrawPagePass[int_draw_line].str_ruby.Length;
                    }
                    else if (int_draw_char_ruby < DrawPagePass[int_draw_line].str_ruby.Length) {
                        if (int_draw_char_ruby < DrawPagePass[int_draw_line].str_ruby.Length) {
                            string w_str_txt = DrawPagePass[int_draw_line].str_ruby.Substring(int_draw_char_ruby, 1);
                            int w_int_add = 0;
                            if (GetByteText(w_str_txt) == 1) w_int_add = 4;
                            else w_int_add = 2;
                            int_draw_char_ruby += w_int_add;
                            if (int_draw_char_ruby > DrawPagePass[int_draw_line].str_ruby.Length) int_draw_char_ruby = DrawPagePass[int_draw_line].str_ruby.Length;
                        }
                        else int_draw_char_ruby = DrawPagePass[int_draw_line].str_ruby.Length;
                        // ルビの描画補正
                        if (int_draw_char < DrawPagePass[int_draw_line].str_txt.Length) {
                            string w_str_txt = DrawPagePass[int_draw_line].str_txt.Substring(int_draw_char, 1);
                            int w_int_add = 0;
                            if (GetByteText(w_str_txt) == 1) w_int_add = 2;
                            else w_int_add = 1;
                            int_draw_char += w_int_add;
                        }
                    }
                    else if (DrawInfo.alpha_text >= 255) flg_end_eff_text = true;
                }
            }
            
            // 改行マークの演出
            if (int_cycle_next_mark_cnt >= int_cycle_next_mark) {
                int_cycle_next_mark_cnt = 0;
                if (flg_end_eff_text) {
                    // Once the text ends, the next-page mark frame counts 0 to 5 and wraps, one
                    // step per int_cycle_next_mark cycles.
                    int_draw_next_mark++;
                    if (int_draw_next_mark >= 6) int_draw_next_mark = 0;
                }
            }

            // 文章の描画が終了したら数を調べる
            if (flg_end_eff_text) {
                if (int_cycle_end_line_cnt >= int_cycle_end_line) {
                    int_cycle_end_line_cnt = 0;
                    int_cnt_loop_end_txt++;
                }
            }
        }

        /// <summary>
        /// ページ終了時点の演出
        /// </summary>
        private static void EffPageEnd() {
            // The first CO or CA line on the page blocks input until the whole fade-out ends. Null
            // slots are skipped.
            for (int count = 0; count < DrawPagePass.Length; count++) {
                if (DrawPagePass[count] == null) continue;
                else if (DrawPagePass[count].str_txt_eff == "CO" || DrawPagePass[count].str_txt_eff == "CA") {
                    if (flg_end_eff_text_fo) flg_can_input = true;
                    else flg_can_input = false;
                    break;
                }
            }
            if (int_cycle_text_eff_fo_cnt >= int_cycle_text_eff_fo) {
                int_cycle_text_eff_fo_cnt = 0;
                // すべての文が完全にフェードアウトした時点でページを変更する
                int cnt_fo_end = 0;
                // Lines not flagged in flg_text_fo drop to 0 at once. Flagged lines lose 20 alpha
                // per cycle, so a line at 255 reaches 0 after 13 cycles. The fade ends when the
                // done count reaches int_draw_line + 1, meaning every line up to the current one.
                for (int count = 0; count < int_draw_line + 1; count++) {
                    if (!flg_text_fo[count]) {
                        int_text_alpha[count] = 0;
                        cnt_fo_end++;
                        continue;
                    }
                    int_text_alpha[count] -= 20;
                    if (int_text_alpha[count] <= 0) {
                        int_text_alpha[count] = 0;
                        cnt_fo_end++;
                    }
                }
                if (cnt_fo_end > int_draw_line) flg_end_eff_text_fo = true;

                if (flg_end_eff_text_fo) {
                    // After the fade-out, int_state becomes 220 with 221 kept in int_state_keep,
                    // and the next line's input is fetched.
                    int_state_keep = 221;
                    int_state = 220;
                    GetNextLineInput(int_draw_line);
                }
            }
        }
    }
}
