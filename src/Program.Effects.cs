/*
 * Advances the player's per-frame effects by one step, working entirely on shared static state:
 * the PrevInfo and DrawInfo character arrays, the DX sound and texture arrays, cycle counters, and
 * completion flags such as flg_end_eff_cha and flg_end_eff_se. EffChara, EffBGM and EffConfig act
 * only once a cycle counter has reached its limit, and then reset it; none of these methods
 * increments the counters. Sound volumes are DirectX values in hundredths of a decibel, from
 * -10000 (silent) to 0. GetTSInfo picks a scene into PlayTS, SetUseImage_TS marks textures from
 * it, LoadUseImage loads one per call, and DisposeUnuseImage frees the textures those flags leave
 * unmarked.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Text;
using Microsoft.DirectX;
// Direct3Dの機能を使用するために、以下を追加。
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX.DirectSound;
using Microsoft.DirectX.AudioVideoPlayback;

namespace renvinix
{
    public partial class Program
    {

        // エフェクトテーブル-キャラクタ
        private static void EffChara()
        {
            // 前回設定キャラクタ番号
            int m = 0;
            // Steps the outgoing characters held in PrevInfo. Each slot moves only when its own
            // cycle count has reached its cycle, and the count is reset to 0 here, so slots can
            // fade at different rates.
            for (; m < PrevInfo.alpha_cha.Length; m++)
            {
                if (PrevInfo.cycle_cha_cnt[m] < PrevInfo.cycle_cha[m])
                    continue;

                PrevInfo.cycle_cha_cnt[m] = 0;

                // Only an empty string skips the slot. A null colour still goes on to the position
                // search below.
                if (PrevInfo.col_cha[m] == "")
                    continue;

                int i1 = 0;
                bool flg_f = false;
                int n = 0;
                // Looks for the incoming character that takes the same x and z position. The first
                // match wins, and its index goes into i1.
                for (; n < DrawInfo.alpha_cha.Length; n++)
                {
                    if (PrevInfo.pos_x_cha[m] == DrawInfo.pos_x_cha[n] &
                        PrevInfo.pos_z_cha[m] == DrawInfo.pos_z_cha[n])
                    {
                        i1 = n;
                        flg_f = true;
                        break;
                    }
                }
                if (flg_f)
                {
                    // When the incoming character at this position uses effect code QO, QI or FO,
                    // the outgoing one is removed at once instead of crossfading.
                    if (DrawInfo.eff_cha[i1] == "QO")
                    {
                        PrevInfo.alpha_cha[m] = 0;
                    }
                    else if (DrawInfo.eff_cha[i1] == "QI")
                    {
                        PrevInfo.alpha_cha[m] = 0;
                    }
                    else if (DrawInfo.eff_cha[i1] == "FO")
                    {
                        PrevInfo.alpha_cha[m] = 0;
                    }
                    else if (DrawInfo.col_cha[i1] == null | DrawInfo.tex_cha_num[i1] >= 0)
                    {
                        if (!flg_end_eff_cha)
                        {
                            PrevInfo.alpha_cha[m]
                            -= Math.Max(1, (int)Math.Round(PrevInfo.alpha_cha_add[m] * 2 * (PrevInfo.alpha_cha_end[m] / 255.0)));
                            if (PrevInfo.alpha_cha[m] < 0) PrevInfo.alpha_cha[m] = 0;
                        }
                        else
                        {
                            // Once the whole character effect has been flagged finished, any
                            // remaining fade is cut short.
                            PrevInfo.alpha_cha[m] = 0;
                        }
                    }
                    else
                    {
                        // An incoming slot with a colour but no texture number removes the
                        // outgoing character at once.
                        PrevInfo.alpha_cha[m] = 0;
                    }
                }
                else
                {
                    // これから消されるキャラクタ
                    if (!flg_end_eff_cha)
                    {
                        // No incoming character stands at this position, so this one fades out
                        // with the same doubled step, clamped so that alpha never goes below 0.
                        PrevInfo.alpha_cha[m]
                        -= Math.Max(1, (int)Math.Round(PrevInfo.alpha_cha_add[m] * 2 * (PrevInfo.alpha_cha_end[m] / 255.0)));
                        if (PrevInfo.alpha_cha[m] < 0) PrevInfo.alpha_cha[m] = 0;
                    }
                    else
                    {
                        PrevInfo.alpha_cha[m] = 0;
                    }
                }
            }

            // 現在設定キャラクタ番号
            string[] aryStmp = new string[DrawInfo.eff_cha.Length];
            m = 0;
            int wkInt1;
            // Steps the incoming characters in DrawInfo with the same per-slot cycle gating. Slots
            // whose texture number is negative are skipped, so their alpha is left as it was.
            for (; m < DrawInfo.alpha_cha.Length; m++)
            {
                if (DrawInfo.cycle_cha_cnt[m] < DrawInfo.cycle_cha[m])
                    continue;

                DrawInfo.cycle_cha_cnt[m] = 0;

                if (DrawInfo.tex_cha_num[m] < 0)
                    continue;

                aryStmp[m] = DrawInfo.eff_cha[m];

                if (aryStmp[m] == "QI")
                {
                    // QI jumps straight to the target alpha. A target of 0 or less is treated as
                    // fully opaque (255), the same rule the fade-in clamp below uses.
                    if ((DrawInfo.alpha_cha_end[m] > 0))
                    {
                        DrawInfo.alpha_cha[m] = DrawInfo.alpha_cha_end[m];
                    }
                    else
                    {
                        DrawInfo.alpha_cha[m] = 255;
                    }
                }
                else if (aryStmp[m] == "QO")
                {
                    // QO hides the character at once.
                    DrawInfo.alpha_cha[m] = 0;
                }
                else if (aryStmp[m] == "FO")
                {
                    // FO fades an incoming character out with the same doubled step used for
                    // outgoing slots, clamped at 0.
                    DrawInfo.alpha_cha[m] -= Math.Max(1, (int)Math.Round(DrawInfo.alpha_cha_add[m] * 2 * (DrawInfo.alpha_cha_end[m] / 255.0)));
                    if (DrawInfo.alpha_cha[m] < 0) DrawInfo.alpha_cha[m] = 0;
                }
                else
                {
                    if (!flg_end_eff_cha)
                    {
                        // Default fade-in at the single rate. Example: add 10 and end 200 give
                        // round(7.84) = 8 per step. A step that rounds to 0 is raised to 1, so a
                        // small add or target still finishes; add 1 and end 100 give round(0.39) =
                        // 0, which becomes 1.
                        wkInt1 = (int)Math.Round(DrawInfo.alpha_cha_add[m] * (DrawInfo.alpha_cha_end[m] / 255.0));
                        if (!(wkInt1 > 0)) wkInt1++;
                        DrawInfo.alpha_cha[m] += wkInt1;
                        // Clamps to the target alpha, or to 255 when no positive target is set.
                        if (DrawInfo.alpha_cha_end[m] > 0)
                        {
                            if (DrawInfo.alpha_cha[m] > DrawInfo.alpha_cha_end[m])
                                DrawInfo.alpha_cha[m] = DrawInfo.alpha_cha_end[m];
                        }
                        else
                        {
                            if (DrawInfo.alpha_cha[m] > 255)
                                DrawInfo.alpha_cha[m] = 255;
                        }
                    }
                    else
                    {
                        // After the effect is flagged finished, the slot snaps to its target
                        // alpha.
                        DrawInfo.alpha_cha[m] = DrawInfo.alpha_cha_end[m];
                    }
                }
            }

            // 不透明度チェック
            int i = 0;
            // Counts settled slots. An outgoing slot is settled only at alpha 0; an incoming slot
            // is settled at 0, at 255 or at its target. Each slot adds at most 1 to i.
            m = 0;
            for (; m < PrevInfo.alpha_cha.Length; m++)
                if (PrevInfo.alpha_cha[m] == 0)
                    i++;
            m = 0;
            for (; m < DrawInfo.alpha_cha.Length; m++)
            {
                if (DrawInfo.alpha_cha[m] == 0)
                {
                    i++;
                }
                else if (DrawInfo.alpha_cha[m] == 255)
                {
                    i++;
                }
                else if (DrawInfo.alpha_cha[m] == DrawInfo.alpha_cha_end[m])
                {
                    i++;
                }
            }
            // The total equals draw_chara_count_max * 2 only when both arrays together hold that
            // many slots and every one of them is settled. The flag is set here but never cleared
            // in this method.
            if (i == TimeSheet.draw_chara_count_max * 2) flg_end_eff_cha = true;

        }


        // エフェクトテーブル-BGM
        private static void EffBGM()
        {
            int n1;
            int n2;

            // Each BGM step runs only when the BGM cycle counter has reached its limit.
            if (int_cycle_bgm_cnt >= int_cycle_bgm)
            {
                int_cycle_bgm_cnt = 0;

                // Every non-null, undisposed BGM slot takes exactly one action per step: the first
                // matching branch of the chain below.
                for (int i = 0; i < DX.bgm.Length; i++)
                {
                    if (DX.bgm[i] == null)
                        continue;

                    if (DX.bgm[i].Disposed)
                        continue;

                    // フェードイン時
                    if (DX.bgm_eff[i] == "FI")
                    {
                        // Fade-in. If the slot isn't marked as playing or isn't actually playing,
                        // it is started and its volume forced to -5000 as the fade's starting
                        // point.
                        if (!DX.bgm_play[i] | !DX.bgm[i].Playing)
                        {
                            PlaySound(fxType.BGM, i);
                            DX.bgm[i].Volume = -5000;
                        }

                        n1 = DX.bgm[i].Volume;
                        n2 = -10000;
                        // Picks a speed-change threshold from the volume setting: 1 gives -4000, 2
                        // gives -3500, 3 gives -3000, 4 gives -2500, 5 gives -2000, and any other
                        // value leaves -10000.
                        for (int j = 1, loopTo = 5, s = -4000; j <= loopTo; j++, s += 500)
                        {
                            if (int_set_vol_bgm == j)
                            {
                                n2 = s;
                                break;
                            }
                        }
                        // Below the threshold the volume climbs 100 per step, and above it 50 per
                        // step. Example: setting 3 starting at -5000 takes 20 steps of 100 to
                        // reach -3000, then continues by 50.
                        if (n1 < n2)
                        {
                            n1 += 100;
                        }
                        else
                        {
                            n1 += 50;
                            // When the volume passes the level ChangeVolumeBGM(0) returns, it is
                            // clamped there and the FI code is cleared, so later steps fall
                            // through to the branches below.
                            if (n1 > ChangeVolumeBGM(0))
                            {
                                n1 = ChangeVolumeBGM(0);
                                DX.bgm_eff[i] = "";
                            }
                        }
                        DX.bgm[i].Volume = n1;

                        // フェードアウト時
                    }
                    else if (DX.bgm_eff[i] == "FO")
                    {
                        // Fade-out lowers the volume 50 per step. Once it would drop below
                        // ChangeVolumeBGM(-10000), the sound is stopped and the code cleared; that
                        // last lowered value is never written.
                        n1 = DX.bgm[i].Volume;
                        n1 -= 50;
                        if (n1 < ChangeVolumeBGM(-10000))
                        {
                            StopSound(fxType.BGM, i);
                            DX.bgm_eff[i] = "";
                        }
                        else
                        {
                            DX.bgm[i].Volume = n1;
                        }

                        // BGM停止時
                    }
                    else if (DX.bgm_eff[i] == "QS")
                    {
                        // QS stops the BGM immediately and clears the code.
                        StopSound(fxType.BGM, i);
                        DX.bgm_eff[i] = "";

                        // BGM変更による再生
                    }
                    else if (i == DrawInfo.snd_bgm_num &
                                    DX.bgm[i].State != StateFlags.Running &
                                    DrawPagePass[int_draw_line].str_bgm_eff != "FO")
                    {
                        // The slot chosen for the current page line isn't running and that line
                        // doesn't ask for a fade-out, so it starts at the configured volume.
                        DX.bgm[i].Volume = ChangeVolumeBGM(0);
                        PlaySound(fxType.BGM, i);

                        // BGM未指定による停止
                    }
                    else if (DrawPagePass[int_draw_line].str_bgm_col == "" &
                                    DX.bgm[i].State == StateFlags.Running)
                    {
                        // The current page line names no BGM, so a running slot is stopped.
                        StopSound(fxType.BGM, i);

                        // 他BGMの実行があれば停止させる
                    }
                    else if (!(DrawInfo.snd_bgm_num == i) &
                                    DX.bgm[i].State == StateFlags.Running)
                    {
                        // A running slot that isn't the page's chosen BGM is stopped.
                        StopSound(fxType.BGM, i);

                        // 今鳴っているBGMの音量調整
                    }
                    else if (i == DrawInfo.snd_bgm_num &
                                    DX.bgm[i].State == StateFlags.Running)
                    {
                        // For the chosen, running BGM, a kept FO code stops it first. The volume
                        // then follows setting changes by 30 per setting step between
                        // int_set_vol_bgm and int_set_vol_bgm_keep.
                        if (DX.bgm_eff_keep[i] == "FO")
                        {
                            StopSound(fxType.BGM, i);
                            DX.bgm_eff_keep[i] = "";
                        }
                        n1 = DX.bgm[i].Volume;
                        n2 = ChangeVolumeBGM(0);
                        if (n1 < n2)
                        {
                            // Below the target, the volume starts from no lower than -3000.
                            // Example: volume -4000, setting 4, kept 2: it is raised to -3000,
                            // then +60 gives -2940, and the result is capped at the target.
                            if (n1 < -3000) n1 = -3000;
                            n1 += 30 * (int_set_vol_bgm - int_set_vol_bgm_keep);
                            if (n1 > n2) n1 = n2;
                            DX.bgm[i].Volume = n1;
                        }
                        else if (n1 > n2)
                        {
                            // Above the target, a setting of 0 first drops the volume to -10000. A
                            // negative result below the target is lifted to the target, and a
                            // positive result is negated. Example: setting 0, kept 2: -10000 - 60
                            // = -10060 is lifted to the target.
                            if (int_set_vol_bgm == 0) n1 = -10000;
                            n1 += 30 * (int_set_vol_bgm - int_set_vol_bgm_keep);
                            if (n1 < 0)
                            {
                                if (n1 < n2) n1 = n2;
                            }
                            else
                            {
                                n1 *= -1;
                            }
                            DX.bgm[i].Volume = n1;
                        }
                    }
                }
            }
        }


        // エフェクトテーブルSP-BGM
        private static void EffBGM_SP()
        {
            int n1;
            int n2;

            // -1 in int_play_sp_bgm turns this adjustment off. Unlike EffBGM, no cycle counter
            // gates it.
            if (int_play_sp_bgm == -1) return;

            // Every running BGM slot, not only the page's chosen one, is moved toward the level
            // ChangeVolumeBGM_SP(0) returns.
            for (int i = 0; i < DX.bgm.Length; i++)
            {
                if (DX.bgm[i] == null)
                    continue;

                if (DX.bgm[i].Disposed)
                    continue;

                if (DX.bgm[i].State != StateFlags.Running)
                    continue;

                n1 = DX.bgm[i].Volume;
                n2 = ChangeVolumeBGM_SP(0);
                if (n1 < n2)
                {
                    if (n1 < -3000) n1 = -3000;
                    // The step is 30 times the absolute difference between int_sp_bgm_vol and the
                    // kept BGM setting, so the comparison alone sets the direction. Example: 1 and
                    // 3 give 60 per call, and equal values give no movement.
                    n1 += 30 * Math.Abs(int_sp_bgm_vol - int_set_vol_bgm_keep);
                    if (n1 > n2) n1 = n2;
                    DX.bgm[i].Volume = n1;
                }
                else if (n1 > n2)
                {
                    // With int_sp_bgm_vol at 0, the value drops to -10000 and is then lifted by
                    // the clamp, so the volume in effect jumps straight to the target.
                    if (int_sp_bgm_vol == 0) n1 = -10000;
                    n1 -= 30 * Math.Abs(int_sp_bgm_vol - int_set_vol_bgm_keep);
                    if (n1 < n2) n1 = n2;
                    DX.bgm[i].Volume = n1;
                }
            }
        }


        // エフェクトテーブル-SE
        private static void EffSE()
        {
            int i;
            int j;
            int n1;
            int n2;
            int n3 = 0;

            // Two phases. While flg_end_eff_se is false, one pass starts or stops the page's
            // sounds and then sets the flag. After that, calls adjust volumes only while
            // flg_change_vol_se is set.
            if (!flg_end_eff_se)
            {
                i = 0;
                while (i < DrawInfo.snd_se_num.Length)
                {
                    // snd_se_num holds SE indices for the page, and a negative entry means an
                    // empty slot.
                    j = DrawInfo.snd_se_num[i];
                    if (j >= 0)
                    {
                        if (DX.se_eff[j] == "QS")
                        {
                            if (!flg_end_eff_se)
                            {
                                StopSound(fxType.SE, j);
                                DX.se_eff[j] = "";
                            }
                        }
                        else if (DX.se_eff[j] == "LP" & !DX.se_play[j])
                        {
                            // A looping sound not yet marked as played is set to the configured
                            // volume and rewound if already running, or started if not. It is then
                            // marked as played so later passes don't restart it.
                            DX.se[j].Volume = ChangeVolumeSE(0);
                            if (DX.se[j].State == StateFlags.Running)
                                DX.se[j].CurrentPosition = 0d;
                            else
                                PlaySound(fxType.SE, j);
                            DX.se_play[j] = true;
                        }
                        // In these int_state_keep states, every listed SE that exists, isn't
                        // disposed and isn't marked as played is started. This check runs after
                        // the QS and LP branches for the same entry.
                        if (int_state_keep == 131 | int_state_keep == 205 | int_state_keep == 220 | int_state_keep == 226)
                        {
                            if (DX.se[j] != null)
                                if (!DX.se[j].Disposed)
                                    if (!DX.se_play[j])
                                    {
                                        DX.se[j].Volume = ChangeVolumeSE(0);
                                        PlaySound(fxType.SE, j);
                                    }
                        }
                    }

                    i += 1;
                }
                flg_end_eff_se = true;
            }
            else if (flg_change_vol_se)
            {
                // n3 counts empty entries. The phase ends only when every entry is negative; if
                // any SE is listed, flg_change_vol_se stays set and this pass repeats on every
                // call.
                n3 = 0;
                i = 0;
                while (i < DrawInfo.snd_se_num.Length)
                {
                    j = DrawInfo.snd_se_num[i];
                    if (j < 0)
                    {
                        n3 += 1;
                    }
                    else
                    {
                        // Same step rule as the playing BGM. Below the target it starts from no
                        // lower than -3000 and adds 30 per setting step. Example: setting 5, kept
                        // 3, volume -3500 becomes -3000 + 60 = -2940, capped at the target.
                        n1 = DX.se[j].Volume;
                        n2 = ChangeVolumeSE(0);
                        if (n1 < n2)
                        {
                            if (n1 < -3000) n1 = -3000;
                            n1 += 30 * (int_set_vol_se - int_set_vol_se_keep);
                            if (n1 > n2) n1 = n2;
                            DX.se[j].Volume = n1;
                        }
                        else if (n1 > n2)
                        {
                            // Above the target, a setting of 0 drops the volume to -10000, and the
                            // clamp then lifts it straight to the target.
                            if (int_set_vol_se == 0) n1 = -10000;
                            n1 += 30 * (int_set_vol_se - int_set_vol_se_keep);
                            if (n1 < n2) n1 = n2;
                            DX.se[j].Volume = n1;
                        }
                    }

                    i += 1;
                }
                if (n3 == DrawInfo.snd_se_num.Length)
                {
                    flg_change_vol_se = false;
                    flg_end_eff_se = true;
                }
            }
        }


        // エフェクトテーブルSP-SE
        private static void EffSE_SP()
        {
            // Runs the same two phases on the same SE arrays and flags as EffSE, with the same
            // volume source, ChangeVolumeSE.
            int i;
            int j;
            int n1;
            int n2;
            int n3 = 0;

            if (!flg_end_eff_se)
            {
                i = 0;
                while (i < DrawInfo.snd_se_num.Length)
                {
                    j = DrawInfo.snd_se_num[i];
                    if (j >= 0)
                    {
                        if (DX.se_eff[j] == "QS")
                        {
                            if (!flg_end_eff_se)
                            {
                                StopSound(fxType.SE, j);
                                DX.se_eff[j] = "";
                            }
                        }
                        else if (DX.se_eff[j] == "LP" & !DX.se_play[j])
                        {
                            DX.se[j].Volume = ChangeVolumeSE(0);
                            if (DX.se[j].State == StateFlags.Running)
                                DX.se[j].CurrentPosition = 0d;
                            else
                                PlaySound(fxType.SE, j);
                            DX.se_play[j] = true;
                        }
                        // Same state check as EffSE: every listed, undisposed SE not yet marked as
                        // played is started.
                        if (int_state_keep == 131 | int_state_keep == 205 | int_state_keep == 220 | int_state_keep == 226)
                        {
                            if (DX.se[j] != null)
                                if (!DX.se[j].Disposed)
                                    if (!DX.se_play[j])
                                    {
                                        DX.se[j].Volume = ChangeVolumeSE(0);
                                        PlaySound(fxType.SE, j);
                                    }
                        }
                    }

                    i += 1;
                }
                flg_end_eff_se = true;
            }
            else if (flg_change_vol_se)
            {
                // The volume phase again ends only when every listed index is negative.
                n3 = 0;
                i = 0;
                while (i < DrawInfo.snd_se_num.Length)
                {
                    j = DrawInfo.snd_se_num[i];
                    if (j < 0)
                    {
                        n3 += 1;
                    }
                    else
                    {
                        n1 = DX.se[j].Volume;
                        n2 = ChangeVolumeSE(0);
                        if (n1 < n2)
                        {
                            if (n1 < -3000) n1 = -3000;
                            n1 += 30 * (int_set_vol_se - int_set_vol_se_keep);
                            if (n1 > n2) n1 = n2;
                            DX.se[j].Volume = n1;
                        }
                        else if (n1 > n2)
                        {
                            if (int_set_vol_se == 0) n1 = -10000;
                            n1 += 30 * (int_set_vol_se - int_set_vol_se_keep);
                            if (n1 < n2) n1 = n2;
                            DX.se[j].Volume = n1;
                        }
                    }

                    i += 1;
                }
                if (n3 == DrawInfo.snd_se_num.Length)
                {
                    flg_change_vol_se = false;
                    flg_end_eff_se = true;
                }
            }
        }


        // エフェクトテーブル-設定
        private static void EffConfig()
        {
            int i;
            int j;
            // k starts at -5 and is the step passed to ChangeAlpha in the auto section. The text
            // section below reassigns it to 2.
            int k = -5;
            int m;
            int n;

            int n3;
            int n4;
            int n5;
            int n6;
            int n7;

            // 設定項目オート
            if (int_cycle_auto_cnt >= int_cycle_auto)
            {
                // Auto section. int_text_sp and int_auto_sp are compared as 1-based entry numbers.
                // int_sel_config_text_sp and int_sel_config_auto_sp are 0-based indices, with -1
                // meaning none.
                i = 0;
                j = 0;
                k = -5;
                m = 0;
                n = 0;
                n3 = 0;

                // For each gauge entry, ChangeAlpha gets step -5 and a level m or n:
                // INT_TEXT_CLEAR for the entry at the current speed, 0 for the others. Entries at
                // or below that level are counted. The same index is used on the auto array, so it
                // must be at least as long as the text array.
                for (n3 = 0; n3 < int_config_menu_spnum_text_alpha.Length; n3++)
                {
                    if (int_text_sp == n3 + 1)
                        m = INT_TEXT_CLEAR;
                    else
                        m = 0;
                    int_config_menu_spnum_text_alpha[n3] = ChangeAlpha(int_config_menu_spnum_text_alpha[n3], k, m, 255);
                    if (int_config_menu_spnum_text_alpha[n3] <= m)
                        i += 1;
                    if (int_auto_sp == n3 + 1)
                        n = INT_TEXT_CLEAR;
                    else
                        n = 0;
                    int_config_menu_spnum_auto_alpha[n3] = ChangeAlpha(int_config_menu_spnum_auto_alpha[n3], k, n, 255);
                    if (int_config_menu_spnum_auto_alpha[n3] <= n)
                        j += 1;
                }

                // Once every entry of both gauges has reached its level, the counter and both
                // arrays are reset and the gauges restart.
                if (i == int_config_menu_spnum_text_alpha.Length & j == int_config_menu_spnum_auto_alpha.Length)
                {
                    int_cycle_auto_cnt = 0;
                    InitializeArrayInt(int_config_menu_spnum_text_alpha, 0,-1);
                    InitializeArrayInt(int_config_menu_spnum_auto_alpha, 0,-1);

                    // Text speed at its maximum, either as the current value with no selection or
                    // as the selected index INT_CONF_SPEED_MAX - 1. All fade-in flags are set and
                    // the auto gauge is seeded through ChangeAlpha.
                    if (int_sel_config_text_sp == -1 & int_text_sp == INT_CONF_SPEED_MAX |
                        int_sel_config_text_sp >= 0 & int_sel_config_text_sp == INT_CONF_SPEED_MAX - 1)
                    {
                        InitializeArrayFlg(flg_config_menu_spnum_text_fi, true,-1);
                        InitializeArrayFlg(flg_config_menu_spnum_auto_fi, true,-1);
                        n3 = 0;
                        for (; n3 < int_config_menu_spnum_auto_alpha.Length; n3++)
                        {
                            n = 0;
                            if (int_auto_sp == n3 + 1)
                                n = INT_TEXT_CLEAR;
                            int_config_menu_spnum_auto_alpha[n3] = ChangeAlpha(int_config_menu_spnum_auto_alpha[n3], n, 0, 255);
                        }
                    }
                    else
                    {
                        n4 = 0; // 調整
                        n5 = 0;
                        n6 = 0; // 調整
                        n7 = 0;

                        // リセット
                        n3 = 0;
                        // Otherwise only the first three entries restart, staggered by index.
                        // Convert.ToInt16 rounds 30.6 to 31 and 56.1 to 56. Index 0 gets 62, 1
                        // gets 31 and 2 gets 0; the entry at the current speed gets INT_TEXT_CLEAR
                        // plus 112, 56 or 0 and a limit of 255 instead of INT_TEXT_CLEAR.
                        for (; n3 < 3; n3++)
                        {
                            flg_config_menu_spnum_text_fi[n3] = true;
                            n4 = (2 - n3) * Convert.ToInt16(30.6d);
                            n6 = INT_TEXT_CLEAR;
                            if (int_text_sp == n3 + 1)
                            {
                                n4 = INT_TEXT_CLEAR + (2 - n3) * Convert.ToInt16(56.1d);
                                n6 = 255;
                            }
                            int_config_menu_spnum_text_alpha[n3]
                            = ChangeAlpha(int_config_menu_spnum_text_alpha[n3], n4, 0, n6);

                            flg_config_menu_spnum_auto_fi[n3] = true;
                            n5 = (2 - n3) * Convert.ToInt16(30.6d);
                            n7 = INT_TEXT_CLEAR;
                            if (int_auto_sp == n3 + 1)
                            {
                                n5 = INT_TEXT_CLEAR + (2 - n3) * Convert.ToInt16(56.1d);
                                n7 = 255;
                            }
                            int_config_menu_spnum_auto_alpha[n3]
                            = ChangeAlpha(int_config_menu_spnum_auto_alpha[n3], n5, 0, n7);
                        }

                        // ダミー
                        if (int_text_sp == 4)
                            int_config_menu_spnum_text_alpha[3] = INT_TEXT_CLEAR;
                        else if (int_text_sp == 5)
                            int_config_menu_spnum_text_alpha[4] = INT_TEXT_CLEAR;
                        // The restart loop covers only indices 0 to 2, so a current speed of 4 or
                        // 5 sets its entry directly.
                        if (int_auto_sp == 4)
                            int_config_menu_spnum_auto_alpha[3] = INT_TEXT_CLEAR;
                        else if (int_auto_sp == 5)
                            int_config_menu_spnum_auto_alpha[4] = INT_TEXT_CLEAR;
                    }
                }
            }

            // 設定項目テキスト
            if (int_cycle_text_cnt >= int_cycle_text)
            {
                // Text speed at maximum: flagged entries fade in with step 2 up to INT_TEXT_CLEAR
                // and lose their flag once there. The text counter isn't reset in this branch, so
                // this runs on every call once the gate opens.
                if (int_text_sp == INT_CONF_SPEED_MAX)
                {
                    // 最高値の場合

                    // テキスト速度ゲージのフェードイン
                    n3 = 0;
                    for (; n3 < int_config_menu_spnum_text_alpha.Length; n3++)
                    {
                        if (flg_config_menu_spnum_text_fi[n3])
                        {
                            k = 2;
                            int_config_menu_spnum_text_alpha[n3]
                            = ChangeAlpha(int_config_menu_spnum_text_alpha[n3], k, 0, INT_TEXT_CLEAR);
                            if (int_config_menu_spnum_text_alpha[n3] >= INT_TEXT_CLEAR)
                                flg_config_menu_spnum_text_fi[n3] = false;
                        }
                    }

                    // オート速度ゲージのフェードイン
                    m = 0;
                    n = 0;
                    n3 = 0;
                    // Auto entries fade in with step 2 up to INT_TEXT_CLEAR. The current or
                    // selected entry doubles its step to 4 and rises to 255.
                    for (; n3 < int_config_menu_spnum_auto_alpha.Length; n3++)
                    {
                        if (flg_config_menu_spnum_auto_fi[n3])
                        {
                            m = 2;
                            n = INT_TEXT_CLEAR;
                            if (
                            int_sel_config_auto_sp == -1 & int_auto_sp == n3 + 1 |
                            int_sel_config_auto_sp >= 0 & int_sel_config_auto_sp == n3)
                            {
                                m *= 2;
                                n = 255;
                            }
                            int_config_menu_spnum_auto_alpha[n3]
                            = ChangeAlpha(int_config_menu_spnum_auto_alpha[n3], m, 0, n);
                            if (int_config_menu_spnum_auto_alpha[n3] >= n)
                                flg_config_menu_spnum_auto_fi[n3] = false;
                        }
                    }

                    // 最高値ゲージ
                    if (str_sel_config_speed == "auto")
                    {
                        // With the auto row selected, the max gauge is 255 when the selection is
                        // the top index and INT_TEXT_CLEAR otherwise. Without that selection, it
                        // shows 255 only when the auto speed is at its maximum, and is hidden at 0
                        // otherwise.
                        if (int_sel_config_auto_sp == INT_CONF_SPEED_MAX - 1)
                            int_config_menu_spnum_auto_max_alpha = 255;
                        else
                            int_config_menu_spnum_auto_max_alpha = INT_TEXT_CLEAR;
                    }
                    else
                    {
                        if (int_auto_sp == INT_CONF_SPEED_MAX)
                            int_config_menu_spnum_auto_max_alpha = 255;
                        else
                            int_config_menu_spnum_auto_max_alpha = 0;
                    }
                }
                else
                {
                    // Other text speeds run a rippling fade-in. Each flagged entry also resets the
                    // auto counter, which holds the auto section back until the ripple is done.
                    int_cycle_text_cnt = 0;

                    for (int l = 0; l < int_config_menu_spnum_text_alpha.Length; l++)
                    {
                        // テキスト
                        if (flg_config_menu_spnum_text_fi[l])
                        {
                            int_cycle_auto_cnt = 0;

                            // An entry at 0 is seeded with 31, or INT_TEXT_CLEAR + 56 when it is
                            // the current or selected speed, and grows from the next step on.
                            if (int_config_menu_spnum_text_alpha[l] == 0)
                            {
                                bool ci = false;

                                if (int_sel_config_text_sp == -1 & int_text_sp == l + 1 |
                                int_sel_config_text_sp >= 0 & int_sel_config_text_sp == l)
                                    ci = true;
                                int_config_menu_spnum_text_alpha[l] = Convert.ToInt16(30.6d);
                                if (ci) int_config_menu_spnum_text_alpha[l] = INT_TEXT_CLEAR + Convert.ToInt16(56.1d);

                            }
                            else
                            {
                                // A growing entry steps by 31 toward INT_TEXT_CLEAR, or by 56
                                // toward 255 when selected. When it reaches its limit it drops its
                                // flag and flags the entry three places on, if there is one.
                                n4 = Convert.ToInt16(30.6d);
                                n6 = INT_TEXT_CLEAR;
                                if (int_sel_config_text_sp == -1 & int_text_sp == l + 1 |
                                int_sel_config_text_sp >= 0 & int_sel_config_text_sp == l)
                                {
                                    n4 = Convert.ToInt16(56.1d);
                                    n6 = 255;
                                }
                                int_config_menu_spnum_text_alpha[l]
                                = ChangeAlpha(int_config_menu_spnum_text_alpha[l], n4, 0, n6);
                                if (int_config_menu_spnum_text_alpha[l] >= n6)
                                {
                                    flg_config_menu_spnum_text_fi[l] = false;
                                    if (l + 3 < int_config_menu_spnum_text_alpha.Length)
                                        flg_config_menu_spnum_text_fi[l + 3] = true;
                                }
                            }
                        }

                        // オート
                        if (flg_config_menu_spnum_auto_fi[l])
                        {
                            int_cycle_auto_cnt = 0;

                            if (int_config_menu_spnum_auto_alpha[l] == 0)
                            {
                                bool fo = false;

                                if (int_sel_config_auto_sp == -1 & int_auto_sp == l + 1 |
                                int_sel_config_auto_sp >= 0 & int_sel_config_auto_sp == l)
                                    fo = true;
                                int_config_menu_spnum_auto_alpha[l] = Convert.ToInt16(30.6d);
                                if (fo) int_config_menu_spnum_auto_alpha[l] = INT_TEXT_CLEAR + Convert.ToInt16(56.1d);

                            }
                            else
                            {
                                // Same seeding and ripple for the auto gauge, using the auto speed
                                // and auto selection.
                                n5 = Convert.ToInt16(30.6d);
                                n7 = INT_TEXT_CLEAR;
                                if (int_sel_config_auto_sp == -1 & int_auto_sp == l + 1 |
                                int_sel_config_auto_sp >= 0 & int_sel_config_auto_sp == l)
                                {
                                    n5 = Convert.ToInt16(56.1d);
                                    n7 = 255;
                                }
                                int_config_menu_spnum_auto_alpha[l]
                                = ChangeAlpha(int_config_menu_spnum_auto_alpha[l], n5, 0, n7);
                                if (int_config_menu_spnum_auto_alpha[l] >= n7)
                                {
                                    flg_config_menu_spnum_auto_fi[l] = false;
                                    if (l + 3 < int_config_menu_spnum_text_alpha.Length)
                                        flg_config_menu_spnum_auto_fi[l + 3] = true;
                                }
                            }
                        }
                    }

                    // 最高値ゲージ
                    // テキスト
                    if (str_sel_config_speed == "text")
                        if (int_sel_config_text_sp == INT_CONF_SPEED_MAX - 1)
                            int_config_menu_spnum_text_max_alpha = 255;
                        else
                            int_config_menu_spnum_text_max_alpha = INT_TEXT_CLEAR;
                    else
                        int_config_menu_spnum_text_max_alpha = 0;
                    // オート
                    if (str_sel_config_speed == "auto")
                    {
                        // Same rule as the text max gauge above, which with the text row selected
                        // shows 255 at the top index or INT_TEXT_CLEAR otherwise, and is hidden at
                        // 0 when that row isn't selected. The auto max gauge instead stays visible
                        // at 255 when the auto speed is already at maximum.
                        if (int_sel_config_auto_sp == INT_CONF_SPEED_MAX - 1)
                            int_config_menu_spnum_auto_max_alpha = 255;
                        else
                            int_config_menu_spnum_auto_max_alpha = INT_TEXT_CLEAR;
                    }
                    else
                    {
                        if (int_auto_sp == INT_CONF_SPEED_MAX)
                            int_config_menu_spnum_auto_max_alpha = 255;
                        else
                            int_config_menu_spnum_auto_max_alpha = 0;
                    }
                }
            }
        }


        // 情報配列からストーリーステージで情報取得
        private static int GetTSInfo(string ts_name)
        {
            // Returns 0 when a scene whose first entry carries ts_name is found, and 1 otherwise.
            // The first match is stored in PlayTS; on a miss, PlayTS keeps its old value.
            int m = 0;
            bool flg_n = false;

            for (int l = 0; l < TS.Length; l++)
            {
                // The short-circuit && keeps TS[l][0] from being read on an empty scene.
                if (TS[l].Length > 0 &&
                        TS[l][0].str_ts_name == ts_name)
                {
                    flg_n = true;
                    PlayTS = TS[l];
                    break;
                }
            }

            if (!flg_n) m = 1;

            return m;
        }


        // 使用画像情報更新
        private static void SetUseImage_TS(string kind)
        {
            int i;
            // "sys" marks system textures 0 to 3 as used. It clears no other marks and no load
            // flags; an array shorter than four is marked entirely.
            if (kind == "sys")
            {
                i = 0;
                for (; i < flg_use_tex_sys.Length; i++)
                {
                    if (i >= 0 & i <= 3)
                        flg_use_tex_sys[i] = true;
                }

                return;
            }

            int j = 0;
            if (kind == "cha")
            {

                // 配列初期化
                InitializeArrayFlg(flg_use_tex_cha, false, int_dummy_cha_no);
                // Clearing the load flags as well means LoadUseImage requests every marked texture
                // again.
                InitializeArrayFlg(flg_use_tex_cha_load, false, int_dummy_cha_no);

                string[] atmp;
                string[] tmp1;
                bool[] ftmp1;
                j = 0;
                for (; j < PlayTS.Length; j++)
                {
                    // Only the second output of SplitCharaPicEffect, the list of picture names, is
                    // used; the other outputs are discarded.
                    SplitCharaPicEffect(
                    PlayTS[j].str_cha_cel_pic,
                    out atmp, out tmp1, out atmp, out atmp, out atmp,
                    out atmp, out atmp, out atmp, out ftmp1
                    );

                    i = 0;
                    for (; i < tmp1.Length; i++)
                    {
                        string tmp2 = tmp1[i];
                        if (tmp2 != "" & tmp2 != null)
                        {
                            int k = 0;
                            for (; k < str_use_tex_cha.Length; k++)
                            {
                                // This is a substring match, so one name marks every texture entry
                                // whose string contains it. For example, "ab" would mark both "ab"
                                // and "xaby".
                                if (str_use_tex_cha[k].IndexOf(tmp2) >= 0)
                                    flg_use_tex_cha[k] = true;
                            }
                        }
                    }
                }
            }
            else if (kind == "bgi")
            {

                // 配列初期化
                InitializeArrayFlg(flg_use_tex_bgi, false, int_dummy_bgi_no);
                InitializeArrayFlg(flg_use_tex_bgi_load, false, int_dummy_bgi_no);

                j = 0;
                string[] strtmp;
                int x_short;
                // Only the first entry is examined. In state 200 it is read from PlayTS, in state
                // 226 from DrawPagePass, and any other state leaves all background marks cleared.
                if (int_state == 200)
                {
                    if (PlayTS[j].str_command == "EYE" &
                         PlayTS[j].str_bgi_pic != "" &
                         PlayTS[j].str_bgi_pic != null)
                    {
                        strtmp = new string[0];
                        // The picture field is a ';'-separated list, and each name marks the first
                        // texture entry equal to it exactly. For example, "p;q" marks two entries,
                        // and any match sets flg_cmd_set_bgi.
                        strtmp = PlayTS[j].str_bgi_pic.Split(';');
                        x_short = 0;
                        for (; x_short < strtmp.Length; x_short++)
                        {
                            i = 0;
                            for (; i < str_use_tex_bgi.Length; i++)
                            {
                                if (str_use_tex_bgi[i] == strtmp[x_short])
                                {
                                    flg_use_tex_bgi[i] = true;
                                    flg_cmd_set_bgi = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                else if (int_state == 226)
                {
                    if (DrawPagePass[j].str_command == "EYE" &
                         DrawPagePass[j].str_bgi_pic != "" &
                         DrawPagePass[j].str_bgi_pic != null)
                    {
                        strtmp = new string[0];
                        // Same exact-match marking as above, reading the page data instead of the
                        // scene.
                        strtmp = DrawPagePass[j].str_bgi_pic.Split(';');
                        i = 0;
                        while (i < strtmp.Length)
                        {
                            x_short = 0;
                            for (; x_short < str_use_tex_bgi.Length; x_short++)
                            {
                                if (str_use_tex_bgi[x_short] == strtmp[i])
                                {
                                    flg_use_tex_bgi[x_short] = true;
                                    flg_cmd_set_bgi = true;
                                    break;
                                }
                            }
                            i += 1;
                        }
                    }
                }
            }
            else
            {
                // An unknown kind only shows this message, and nothing is marked.
                MessageBox.Show("Error.\n Method：SetUseImage_TS");
            }
        }


        // 画像のロード
        // 戻り値   0：正常終了
        //          0以外：異常終了
        private static int LoadUseImage(string kind)
        {
            int i;
            // Loads at most one texture per call, the first that is marked as used but not yet
            // loaded. A successful load still returns 1, so callers repeat until 0 comes back.
            int ret = 1;

            if (kind == "sys")
            {
                i = 0;
                for (; i < flg_use_tex_sys.Length; i++)
                {
                    if (flg_use_tex_sys[i] & !flg_use_tex_sys_load[i])
                    {
                        // GetUseImage returns 0 on success. A negative result gives -1, and a
                        // positive one gives 1 with the entry left unloaded, so the next call
                        // tries it again.
                        int boo = GetUseImage(kind, i);
                        if (boo == 0)
                            flg_use_tex_sys_load[i] = true;
                        else if (boo < 0)
                            ret = -1;
                        else
                            ret = 1;
                        break;
                    }
                    // 0 is returned only when the scan reaches the last index with nothing
                    // pending. Example: used [T,T,F], loaded [T,F,F]: the first call loads index 1
                    // and returns 1, and the second returns 0.
                    if (i == flg_use_tex_sys.Length - 1)
                        ret = 0;
                }
            }
            else if (kind == "cha")
            {
                i = 0;
                for (; i < flg_use_tex_cha.Length; i++)
                {
                    if (flg_use_tex_cha[i] & !flg_use_tex_cha_load[i])
                    {
                        // A failed character load returns -2 and leaves the entry pending.
                        if (GetUseImage(kind, i) == 0)
                            flg_use_tex_cha_load[i] = true;
                        else
                            ret = -2;
                        break;
                    }
                    if (i == flg_use_tex_cha.Length - 1)
                        ret = 0;
                }
            }
            else if (kind == "bgi")
            {
                i = 0;
                for (; i < flg_use_tex_bgi.Length; i++)
                {
                    if (flg_use_tex_bgi[i] & !flg_use_tex_bgi_load[i])
                    {
                        // A failed background load returns -3 and leaves the entry pending.
                        if (GetUseImage(kind, i) == 0)
                            flg_use_tex_bgi_load[i] = true;
                        else
                            ret = -3;
                        break;
                    }
                    if (i == flg_use_tex_bgi.Length - 1)
                        ret = 0;
                }
            }
            else
            {
                // An unknown kind shows this message and returns 1.
                MessageBox.Show("Error.\n Method：LoadUseImage");
            }

            return ret;
        }


        // 画像の破棄
        private static void DisposeUnuseImage(string type)
        {
            if (type == "sys")
            {
                // For "sys", only texture 6 is considered, and it is disposed when unmarked.
                if (!flg_use_tex_sys[6])
                    if (DX.tex_sys[6] != null)
                        DX.tex_sys[6].Dispose();
            }
            else if (type == "cha")
            {
                int i = 0;
                while (i < flg_use_tex_cha.Length)
                {
                    // The dummy character index is never freed. Every other unmarked texture is
                    // disposed and set to null, so a later call skips it.
                    if (i != int_dummy_cha_no)
                    {
                        if (!flg_use_tex_cha[i])
                            if (DX.tex_cha[i] != null)
                            {
                                DX.tex_cha[i].Dispose();
                                DX.tex_cha[i] = null;
                            }
                    }
                    i++;
                }
            }
            else if (type == "bgi")
            {
                int i = 0;
                while (i < flg_use_tex_bgi.Length)
                {
                    // The dummy background index is kept, in the same way as for characters.
                    if (i != int_dummy_bgi_no)
                    {
                        if (!flg_use_tex_bgi[i])
                            if (DX.tex_bgi[i] != null)
                            {
                                DX.tex_bgi[i].Dispose();
                                DX.tex_bgi[i] = null;
                            }
                    }
                    i++;
                }
            }

            // A full collection runs after every call, whatever the type.
            GC.Collect();
        }


    }

}
