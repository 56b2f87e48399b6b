/*
 * Draws one page of story text and handles input on an extras top menu, as static parts of the
 * partial Program class that share its global fields. DrawTransitText walks each row of
 * TransitPage[page] in order. An "EYE" command row becomes two centred lines: a time offset
 * between a July 2045 start moment and a target moment, and a date stamp followed by matching
 * character names. Every other row is placed line by line, with optional small text above it.
 * InputSpecialMenu hit-tests the mouse against the menu items, fades their alphas, and turns
 * clicks and keys into int_state values or cursor moves.
 */
using System;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX.DirectSound;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.DirectX.AudioVideoPlayback;

namespace renvinix
{
    #region プログラム

    ///=============================================
    /// メインプログラム
    public partial class Program
    {
        #region 変数更新

        /// <summary>
        /// Rows are handled in index order because x positions are written back into int_txt_posx,
        /// and a later row on the same line reads the earlier row's stored value.
        /// </summary>
        private static void DrawTransitText(int page)
        {
            // 文章を描く
            int last_xplus_ = 0;
            for (int s = 0; s < TransitPage[page].Length; s++)
            {
                // Only rows whose str_txt equals "" are skipped here. A null str_txt still reaches
                // the EYE test, but the non-EYE branch below excludes it.
                if (TransitPage[page][s].str_txt == "") // 空行は対象外
                    continue;

                // Text is drawn at half the frame alpha and its shadow at half of that. For
                // example, a frame alpha of 200 gives 100 for text and 50 for shadow.
                int al_ = int_scr_frame_alpha / 2;

                if (TransitPage[page][s].str_command == "EYE")
                {
                    // Command fields are read by position: 1–3 are the start day, hour and minute,
                    // 4 the target year, 6–8 the target day, hour and minute. Field 5 is used only
                    // as month text in the label, and field 10 is the viewpoint name.
                    int dm1 = System.Convert.ToInt16(TransitPage[page][s].str_command_text[1]); // from.月の"日"
                    int dh1 = System.Convert.ToInt16(TransitPage[page][s].str_command_text[2]); // from.日の"時"
                    int di1 = System.Convert.ToInt16(TransitPage[page][s].str_command_text[3]); // from.時の"分"
                    int ddt = System.Convert.ToInt16(TransitPage[page][s].str_command_text[4]); // to__年
                    int dm2 = System.Convert.ToInt16(TransitPage[page][s].str_command_text[6]); // to__日
                    int dh2 = System.Convert.ToInt16(TransitPage[page][s].str_command_text[7]); // to__時
                    int di2 = System.Convert.ToInt16(TransitPage[page][s].str_command_text[8]); // to__分
                    int ddt_ = ddt;
                    // A target year of 2047 is computed and shown as 2045. The raw ddt is kept for
                    // the >= 2046 tests, which also suppress the offset line for 2047.
                    if (ddt_ == 2047)
                        ddt_ = 2045;

                    // Both moments are fixed to July, and the start year is always 2045. An
                    // invalid day such as 31 for July is fine, but a day of 32 makes the DateTime
                    // constructor throw.
                    DHM_from = new DateTime(2045, 7, dm1, dh1, di1, 0);
                    DHM_to = new DateTime(ddt_, 7, dm2, dh2, di2, 0);

                    bool fromup = false;

                    // Equal moments take the else branch: the offset is zero, the mark is "-" and
                    // fromup is true. The zero case is then shown as 同时刻 regardless of direction.
                    if (DHM_from < DHM_to)
                    {
                        DHM_move = DHM_to - DHM_from;
                        DHM_move_mark = "+";
                        DHM_move_power = 1;
                        fromup = false;
                    }
                    else
                    {
                        DHM_move = DHM_from - DHM_to;
                        DHM_move_mark = "-";
                        DHM_move_power = -1;
                        fromup = true;
                    }
                    
                    string hmstr1 = "";

                    // For a raw year of 2046 or later the offset text stays empty, though it is
                    // still drawn as an empty string.
                    if (ddt >= 2046)
                        hmstr1 = "";
                    else if (DHM_move.Days == 0 & DHM_move.Hours == 0 & DHM_move.Minutes == 0)
                        hmstr1 = "同时刻";
                    else
                    {
                        // Days are folded into hours. Example: 1 day 3 h 20 min gives ddh1 = 27
                        // and "27小时20分", then 前 when the target is earlier or 後 when later. An
                        // offset of 45 minutes alone gives "45分前".
                        int ddh1 = 0;

                        if (DHM_move.Days > 0)
                            ddh1 = DHM_move.Days * 24;

                        if (DHM_move.Hours > 0)
                            ddh1 += DHM_move.Hours;

                        if (ddh1 > 0)
                            hmstr1 = ddh1 + "小时";

                        if (DHM_move.Minutes > 0)
                            hmstr1 = hmstr1 + DHM_move.Minutes + "分";

                        if (fromup)
                            hmstr1 = hmstr1 + "前";
                        else
                            hmstr1 = hmstr1 + "後";
                    }

                    string hmstr2 = "";

                    // The stamp uses the raw field text for month, day, hour and minute, without
                    // padding. Example: "2045年7月3日 14時5分" followed by full-width spaces that
                    // separate it from the names.
                    hmstr2 = hmstr2 + ddt_ + "年";
                    hmstr2 = hmstr2 + TransitPage[page][s].str_command_text[5] + "月";
                    hmstr2 = hmstr2 + TransitPage[page][s].str_command_text[6] + "日 ";
                    hmstr2 = hmstr2 + TransitPage[page][s].str_command_text[7] + "時";
                    hmstr2 = hmstr2 + TransitPage[page][s].str_command_text[8] + "分　　　";

                    // Any viewpoint name containing 判定 is replaced before the lookup. Every
                    // STR_CHARA_NAME entry containing the name is appended, so several matches
                    // append several names.
                    string hmstr3 = TransitPage[page][s].str_command_text[10];
                    if (hmstr3.IndexOf("判定") >= 0)
                        hmstr3 = "观测者";

                    for (int si = 0; si < STR_CHARA_NAME.Length; si++)
                        if (STR_CHARA_NAME[si].IndexOf(hmstr3) >= 0)
                            hmstr2 += STR_CHARA_NAME[si];


                    int tx1, ty1, tx2, ty2;

                    tx1 = 0;
                    ty1 = 0;
                    tx2 = 0;
                    ty2 = 0;
                    // Centring subtracts half the estimated width from 640 × zoom, where width is
                    // byte count × half the font size. Example: 10 bytes at ls = 28 gives 10 × 14
                    // / 2 = 70, so x = 640 × zoom − 70.
                    int ls = ConvWinSizeFont(28);
                    tx1 = (int)(640 * DX.dbl_zoom - GetByteText(hmstr1) * (ls / 2) / 2);
                    ty1 = ConvWinSize_I2I(250);
                    // A black copy is drawn first, one pixel right and down, so the white text
                    // sits on a shadow.
                    tx2 = (int)(tx1 + 1);
                    ty2 = (int)(ty1 + 1);
                    DrawTextPos(DX.font, ls, tx2, ty2, Color.Black, al_ / 2, hmstr1, 1);
                    DrawTextPos(DX.font, ls, tx1, ty1, Color.White, al_, hmstr1, 1);

                    tx1 = 0;
                    ty1 = 0;
                    tx2 = 0;
                    ty2 = 0;
                    tx1 = (int)(640 * DX.dbl_zoom - GetByteText(hmstr2) * (ls / 2) / 2);
                    ty1 = ConvWinSize_I2I(400);
                    // When the offset line is suppressed, the stamp moves up from 400 to 340 in
                    // unscaled units.
                    if (ddt >= 2046)
                        ty1 = ConvWinSize_I2I(340);
                    tx2 = (int)(tx1 + 1);
                    ty2 = (int)(ty1 + 1);
                    DrawTextPos(DX.font, ls, tx2, ty2, Color.Black, al_ / 2, hmstr2, 1);
                    DrawTextPos(DX.font, ls, tx1, ty1, Color.White, al_, hmstr2, 1);
                }
                else if (TransitPage[page][s].str_txt != null)
                {
                    // http://msdn.microsoft.com/ja-jp/library/cc438801.aspx

                    // フォント
                    Microsoft.DirectX.Direct3D.Font[] usefont;

                    // A font name containing ゴシック selects the DX.font_goth array. Small text above
                    // the row always uses DX.font, through bsfont.
                    if (TransitPage[page][s].str_txt_font.IndexOf("ゴシック") >= 0)
                        usefont = DX.font_goth;
                    else
                        usefont = DX.font;

                    int bs_siz = 0;
                    int bc = 0;
                    int rb = 0;

                    Microsoft.DirectX.Direct3D.Font[] bsfont = DX.font;
                    // bc is the size of the small text, 12 instead of 14 when int_win_size is 2.
                    // rb is the first row's y: scaled 126 + bc + scaled 10, less 13 for window
                    // size 2.
                    bs_siz = ConvWinSizeFont((int)TransitPage[page][s].dbl_txt_size);
                    // ルビサイズ
                    bc = 14;
                    if (int_win_size == 2)
                        bc = 12;
                    rb = ConvWinSize_I2I(126) + bc + ConvWinSize_I2I(10);
                    if (int_win_size == 2)
                        rb -= 13;

                    // ルビのyy位置（文章位置）-----

                    for (int r = 1; r <= s; r++)
                    {
                        // Every row from 1 to s that starts a new line and is drawn pushes y down
                        // by the size of the nearest earlier drawn row, plus scaled 10, plus bc.
                        // Row 0 never adds height, so y is recomputed from scratch for each row.
                        if (TransitPage[page][r].flg_next_line == true)
                        {
                            if (TransitPage[page][r].flg_draw_line == true)
                            {
                                // This searches backwards from r − 1 for a drawn row. If none is
                                // found, y1 stays r − 1 and that row's size is used anyway.
                                int y1 = r - 1;
                                for (int yy = y1; yy >= 0; yy--)
                                    if (TransitPage[page][yy].flg_draw_line == true)
                                    {
                                        y1 = yy;
                                        break;
                                    }
                                rb = rb + ConvWinSizeFont((int)TransitPage[page][y1].dbl_txt_size) + ConvWinSize_I2I(10) + bc;
                            }
                        }
                    }

                    int rb2 = rb;

                    // left_x is the left margin of the text block: scaled 640
                    // less fifteen size-28 characters. Example: fsz = 28 gives 28 × 30 / 2 = 420
                    // subtracted.
                    int left_x = ConvWinSize_I2I(640);
                    // 幅
                    int fsz = ConvWinSizeFont(28);
                    left_x = left_x - fsz * 30 / 2;

                    int xplus = left_x;

                    // A row that continues the current line starts where the previous row ends:
                    // its stored x plus byte count × half its font size. The result is stored, so
                    // a third row on the line chains from it.
                    if (s > 0 & TransitPage[page][s].flg_next_line == false)
                    {
                        double cplus_ = 0;
                        cplus_ = TransitPage[page][s - 1].int_txt_posx;
                        if (cplus_ == -4108 || cplus_ == -4152)
                            cplus_ = last_xplus_;
                        cplus_ += GetByteText(TransitPage[page][s - 1].str_txt) * (ConvWinSizeFont((int)TransitPage[page][s - 1].dbl_txt_size) / 2);
                        TransitPage[page][s].int_txt_posx = (int)cplus_;
                        xplus = TransitPage[page][s].int_txt_posx;
                    }
                    else if (TransitPage[page][s].int_txt_posx == -4108) // -1代替4108
                    {
                        xplus = ConvWinSize_I2I(640);
                        int lb = GetByteText(TransitPage[page][s].str_txt); // 文字バイト
                        int lc = ConvWinSizeFont((int)TransitPage[page][s].dbl_txt_size) / 2; // 文字サイズ
                        xplus = xplus - lb * lc / 2; // 中央
                    }
                    else if (TransitPage[page][s].int_txt_posx == -4152) // -2代替4152
                    {
                        // The -4152 marker right-aligns the row at grid column int_text_st_cel,
                        // where a column is fsz × 29 / 19 wide. Example: fsz 28 gives 812 / 19 ≈
                        // 42.7, so column 10 sits 427 right of the margin. Then 8 bytes at sc = 14
                        // subtract 112 and add back 28.
                        int tlen_ = fsz * 29;
                        double tlc_ = tlen_ / 19d;
                        double tlc2_ = tlc_ * TransitPage[page][s].int_text_st_cel;
                        xplus = left_x + (int)tlc2_;
                        int sb = GetByteText(TransitPage[page][s].str_txt); // 文字バイト
                        int sc = ConvWinSizeFont((int)TransitPage[page][s].dbl_txt_size) / 2; // 文字サイズ
                        xplus = xplus - sb * sc; // 文字バイト補正
                        xplus = xplus + sc * 2;  // 文字サイズ補正（-2文字を足す）
                    }
                    else
                    {
                        // Plain rows start at their grid column, and the x is stored so a
                        // following continuation row can chain from it.
                        int tlen_ = fsz * 29;
                        double tlc_ = tlen_ / 19d;
                        double tlc2_ = tlc_ * TransitPage[page][s].int_text_st_cel;
                        xplus = left_x + (int)tlc2_;
                        TransitPage[page][s].int_txt_posx = xplus;
                    }

                    last_xplus_ = xplus;

                    // 描画
                    if (TransitPage[page][s].str_ruby.Length > 0)
                        DrawTextPos(bsfont, bc, xplus, rb2 - bc * 1, Color.White, al_, TransitPage[page][s].str_ruby, 1);
                    // The small text above was drawn bc pixels above the row, with no shadow. The
                    // row itself gets the same black, one-pixel-offset shadow as the EYE lines.
                    int sx_ = xplus + 1;
                    int sy_ = rb2 + 1;
                    Color bldc = Color.Black;
                    if (TransitPage[page][s].str_txt.Length > 0)
                        DrawTextPos(usefont, bs_siz, sx_, sy_, bldc, al_ / 2, TransitPage[page][s].str_txt, 1);
                    if (TransitPage[page][s].str_txt.Length > 0)
                        DrawTextPos(usefont, bs_siz, xplus, rb2, Color.White, al_, TransitPage[page][s].str_txt, 1);
                }
            }
        }


        #endregion

        #region 特殊効果ページ

        ///================================================================
        /// 特殊効果ページ
        ///----------------------------------------------------------------

        #region 特殊効果ページ

        private static void InputSpecialMenu()
        {
            // Each index of these arrays lines up with STR_SP_TOP_MENU. in1x.Length sets the hover
            // loop, while the arrow handlers index inx and iny directly.
            int[] in1x = INT_SP_TOP_MENU_INPUT1_ON_X;
            int[] in1y = INT_SP_TOP_MENU_INPUT1_ON_Y;
            int[] in1w = INT_SP_TOP_MENU_INPUT1_ON_W;
            int[] in1h = INT_SP_TOP_MENU_INPUT1_ON_H;
            int[] in2x = INT_SP_TOP_MENU_INPUT2_ON_X;
            int[] in2y = INT_SP_TOP_MENU_INPUT2_ON_Y;
            int[] in2w = INT_SP_TOP_MENU_INPUT2_ON_W;
            int[] in2h = INT_SP_TOP_MENU_INPUT2_ON_H;
            int[] inoz = INT_SP_TOP_MENU_INPUT_OF_X;
            int[] inoy = INT_SP_TOP_MENU_INPUT_OF_Y;
            int[] inow = INT_SP_TOP_MENU_INPUT_OF_W;
            int[] inoh = INT_SP_TOP_MENU_INPUT_OF_H;
            int[] inx = INT_SP_TOP_MENU_INPUT_CUR_X;
            int[] iny = INT_SP_TOP_MENU_INPUT_CUR_Y;

            // 範囲内外
            bool flginside = false;

            // フラグ初期化
            InitializeArrayFlg(flg_sp_menu1_fi, false, -1);
            // Both hover flag arrays are cleared on every call, so after the loop they mark only
            // the item under the cursor this time.
            InitializeArrayFlg(flg_sp_menu3_fi, false, -1);

            for (int s = 0; s < in1x.Length; s++)
            {
                // The non-short-circuit | evaluates both area checks. An item counts as hovered if
                // either check returns true.
                if (CheckCursorInsideRange(int_mouse_posx, int_mouse_posy, in1x[s], in1y[s], in1w[s], in1h[s], DX.dbl_zoom) |
                    CheckCursorInsideRange(int_mouse_posx, int_mouse_posy, in2x[s], in2y[s], in2w[s], in2h[s], inoz[s], inoy[s], inow[s], inoh[s], DX.dbl_zoom))
                {
                    // The move sound plays only when the selection changes, so resting on an item
                    // stays silent.
                    if (str_sel_sp_top_menu != STR_SP_TOP_MENU[s])
                    {
                        // メニュー行く先
                        PlaySound(1, GetFileElementNum(str_use_se, "SE90")); // （"音声メニュー移動効果音"）
                        str_sel_sp_top_menu = STR_SP_TOP_MENU[s];
                    }

                    flg_sp_menu1_fi[s] = true;
                    flg_sp_menu3_fi[s] = true;

                    flginside = true;
                    // The first matching item wins, which leaves later overlapping items
                    // unflagged.
                    break;
                }
            }

            // Leaving every item clears the selection, so the arrow keys fall back to their
            // default targets.
            if (flginside == false)
                str_sel_sp_top_menu = "";

            // アルファ変更
            for (int s = 0; s < int_sp_menu1_alpha.Length; s++)
            {
                // The same speed is added to hovered items and subtracted from the rest. Each
                // item's two alphas fade together toward the bounds passed to ChangeAlpha.
                int sp = int_sp_top_menu_alpha_change_sp;
                if (flg_sp_menu1_fi[s] == false)
                    sp *= -1;
                int_sp_menu1_alpha[s] = ChangeAlpha(int_sp_menu1_alpha[s], sp, INT_TEXT_CLEAR, 255);
                int_sp_menu3_alpha[s] = ChangeAlpha(int_sp_menu3_alpha[s], sp, INT_TEXT_CLEAR, 255);
            }

            // 入力取得
            if (flg_click[(int)en_MOUSE_STATE.LEFT] == true & flg_clickkeep[(int)en_MOUSE_STATE.LEFT] == false)
            {
                // The keep flag makes a held button act only once until it is cleared. Only the
                // first true branch of this chain runs per call, so a left click takes precedence
                // over every key.
                flg_clickkeep[(int)en_MOUSE_STATE.LEFT] = true;

                // The selection picks the next state: bgi → 406, bgm → 408, tips → 410, back →
                // 419. With nothing selected, no sound plays and int_state is unchanged, but the
                // keep flag is still set.
                for (int ss = 0; ss < STR_SP_TOP_MENU.Length; ss++)
                    if (str_sel_sp_top_menu == STR_SP_TOP_MENU[ss])
                    {
                        PlaySound(1, GetFileElementNum(str_use_se, "SE91")); // （"音声メニュー決定効果音"）
                        // 音声機能から行く先 ...
                        if (STR_SP_TOP_MENU[ss] == "bgi")
                            int_state = 406;
                        else if (STR_SP_TOP_MENU[ss] == "bgm")
                            int_state = 408;
                        else if (STR_SP_TOP_MENU[ss] == "tips")
                            int_state = 410;
                        else if (STR_SP_TOP_MENU[ss] == "back")
                            int_state = 419; // 音声メニュー終了
                    }
            }
            else if (flg_keys[(int)en_KEY_STATE.ENTER] == true & flg_keyskeep[(int)en_KEY_STATE.ENTER] == false)
            {
                // Key index 13 repeats the click handling exactly.
                flg_keyskeep[(int)en_KEY_STATE.ENTER] = true;

                for (int ss = 0; ss < STR_SP_TOP_MENU.Length; ss++)
                    if (str_sel_sp_top_menu == STR_SP_TOP_MENU[ss])
                    {
                        PlaySound(1, GetFileElementNum(str_use_se, "SE91")); // （"音声メニュー決定効果音"）
                        // 音声機能から行く先 ...
                        if (STR_SP_TOP_MENU[ss] == "bgi")
                            int_state = 406;
                        else if (STR_SP_TOP_MENU[ss] == "bgm")
                            int_state = 408;
                        else if (STR_SP_TOP_MENU[ss] == "tips")
                            int_state = 410;
                        else if (STR_SP_TOP_MENU[ss] == "back")
                            int_state = 419; // 音声メニュー終了
                    }
            }
            else if (flg_click[(int)en_MOUSE_STATE.RIGHT] == true & flg_clickkeep[(int)en_MOUSE_STATE.RIGHT] == false)
            {
                // A right click, like key index 16 below, cancels straight to state 419 whatever
                // is selected.
                flg_clickkeep[(int)en_MOUSE_STATE.RIGHT] = true;
                PlaySound(1, GetFileElementNum(str_use_se, "SE92")); // （"音声メニューキャンセル効果音"）
                int_state = 419; // 音声メニュー終了
            }
            else if (flg_keys[16] == true & flg_keyskeep[16] == false)
            {
                flg_keyskeep[16] = true;
                PlaySound(1, GetFileElementNum(str_use_se, "SE92")); // （"音声メニューキャンセル効果音"）
                int_state = 419; // 音声メニュー終了
            }
            else if (flg_keys[(int)en_KEY_STATE.UP] == true & flg_keyskeep[(int)en_KEY_STATE.UP] == false) // [上方向]
            {
                flg_keyskeep[(int)en_KEY_STATE.UP] = true;

                // Up moves to the previous item, wrapping from index 0 to the last. With no
                // selection, it targets item 3. The selection itself changes later, through the
                // hover test on the moved cursor.
                int mx = inx[3];
                int my = iny[3];
                for (int s = 0; s < STR_SP_TOP_MENU.Length; s++)
                {
                    if (str_sel_sp_top_menu == STR_SP_TOP_MENU[s])
                    {
                        int t = s - 1;
                        if (t < 0)
                            t = STR_SP_TOP_MENU.Length - 1;
                        mx = inx[t];
                        my = iny[t];
                    }
                }

                MoveMouseCursor(mx, my, DX.dbl_zoom);
            }
            else if (flg_keys[(int)en_KEY_STATE.DOWN] == true & flg_keyskeep[(int)en_KEY_STATE.DOWN] == false) // [下方向]
            {
                flg_keyskeep[(int)en_KEY_STATE.DOWN] = true;

                // Down moves to the next item, wrapping from the last back to 0. With no
                // selection, it targets item 0.
                int mx = inx[0];
                int my = iny[0];
                for (int s = 0; s < STR_SP_TOP_MENU.Length; s++)
                {
                    if (str_sel_sp_top_menu == STR_SP_TOP_MENU[s])
                    {
                        int t = s + 1;
                        if (t >= STR_SP_TOP_MENU.Length)
                            t = 0;
                        mx = inx[t];
                        my = iny[t];
                    }
                }

                MoveMouseCursor(mx, my, DX.dbl_zoom);
            }
            else if (flg_keys[(int)en_KEY_STATE.LEFT] == true & flg_keyskeep[(int)en_KEY_STATE.LEFT] == false) // [左方向]
            {
                flg_keyskeep[(int)en_KEY_STATE.LEFT] = true;

                // Left uses a fixed map: items 0 and 1 → 2, item 2 → 0, item 3 stays on 3, and no
                // selection → 2. This hard-codes at least four menu entries.
                int mx = inx[2];
                int my = iny[2];

                if (str_sel_sp_top_menu == STR_SP_TOP_MENU[0])
                {
                    mx = inx[2];
                    my = iny[2];
                }
                else if (str_sel_sp_top_menu == STR_SP_TOP_MENU[1])
                {
                    mx = inx[2];
                    my = iny[2];
                }
                else if (str_sel_sp_top_menu == STR_SP_TOP_MENU[2])
                {
                    mx = inx[0];
                    my = iny[0];
                }
                else if (str_sel_sp_top_menu == STR_SP_TOP_MENU[3])
                {
                    mx = inx[3];
                    my = iny[3];
                }

                MoveMouseCursor(mx, my, DX.dbl_zoom);
            }
            else if (flg_keys[(int)en_KEY_STATE.RIGHT] == true & flg_keyskeep[(int)en_KEY_STATE.RIGHT] == false) // [右方向]
            {
                flg_keyskeep[(int)en_KEY_STATE.RIGHT] = true;

                // Right uses exactly the same map as left, so both keys move the cursor to the
                // same item.
                int mx = inx[2];
                int my = iny[2];

                if (str_sel_sp_top_menu == STR_SP_TOP_MENU[0])
                {
                    mx = inx[2];
                    my = iny[2];
                }
                else if (str_sel_sp_top_menu == STR_SP_TOP_MENU[1])
                {
                    mx = inx[2];
                    my = iny[2];
                }
                else if (str_sel_sp_top_menu == STR_SP_TOP_MENU[2])
                {
                    mx = inx[0];
                    my = iny[0];
                }
                else if (str_sel_sp_top_menu == STR_SP_TOP_MENU[3])
                {
                    mx = inx[3];
                    my = iny[3];
                }

                MoveMouseCursor(mx, my, DX.dbl_zoom);
            }
        }


        #endregion

        #endregion
    }
    #endregion
}
