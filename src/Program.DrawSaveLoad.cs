/*
 * Draws one frame of the save/load screen from shared static state and uses `int_state` to choose
 * which layers appear. `DrawManageSaveData` clears the device and draws the window, headings,
 * tabs, slot badges, chapter and day labels, and delete buttons in one sprite batch. It then calls
 * `DrawTextManageSaveata` for each filled slot's date and two text lines. Depending on the state,
 * it adds a second scene with a yes/no prompt or a full-screen fade quad. Slot arrays indexed by
 * `n` cover the visible page, while chapter and day data are read at `int_open_save_tab * 10 + n`.
 */
using System;
using System.Collections.Generic;
using Microsoft.DirectX;
using Microsoft.DirectX.AudioVideoPlayback;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX.DirectSound;
using System.Windows.Forms;
using System.IO;

using System.Drawing;

namespace renvinix
{
    // Program クラスを定義します
    public partial class Program
    {
        //
        // 以下、セーブロード関係
        //

        private static void DrawManageSaveData()
        {
            // The clear, scene and sprite batch opened here stay open until the main layer and
            // slot text are done.
            DX.device_3d.Clear(ClearFlags.Target | ClearFlags.ZBuffer, Color.Black, 1f, 0);
            DX.device_3d.BeginScene();
            DX.sprite.Begin(SpriteFlags.AlphaBlend);

            // States 243–259 count as save and 263–279 as load, and anything else draws only the
            // black clear and the overlays below. Confirm states 250–251 and 254–255 keep the
            // selected slot at full alpha while the other slots fade.
            bool inSave = int_state >= 243 && int_state <= 259;
            bool inLoad = int_state >= 263 && int_state <= 279;
            bool confirming = (int_state >= 250 && int_state <= 251) || (int_state >= 254 && int_state <= 255);

            int texIndex;
            bool flag;
            int alpha;

            if (inSave || inLoad)
            {
                texIndex = 2;
                flag = false;
                DrawImageTrim(DX.tex_sys[texIndex], 255, int_sizex_pic_sys[texIndex], int_sizex_tex_sys[texIndex],
                    INT_SVLD_BACK_WIN_X, INT_SVLD_BACK_WIN_Y, INT_SVLD_BACK_WIN_W, INT_SVLD_BACK_WIN_H,
                    0, 0, Color.White, flag, DX.dbl_zoom);

                // 見出しとボタン
                for (int n = 0; n < INT_SVLD_TEXT_TEX_X.Length; n++)
                {
                    // Heading 0 is drawn only on the save screen and heading 1 only on the load
                    // screen. Entries 2 and up are buttons, dimmed to `INT_TEXT_CLEAR` unless
                    // `flg_sel_cancel` is set.
                    if (n == 0 && inLoad) continue;
                    if (n == 1 && inSave) continue;

                    alpha = (n >= 2 && !flg_sel_cancel) ? INT_TEXT_CLEAR : 255;
                    if (n == 2)
                    {
                        texIndex = 3;
                        flag = true;
                    }
                    else
                    {
                        texIndex = 2;
                        flag = false;
                    }
                    DrawImageTrim(DX.tex_sys[texIndex], alpha, int_sizex_pic_sys[texIndex], int_sizex_tex_sys[texIndex],
                        INT_SVLD_TEXT_TEX_X[n], INT_SVLD_TEXT_TEX_Y[n], INT_SVLD_TEXT_TEX_W[n], INT_SVLD_TEXT_TEX_H[n],
                        INT_SVLD_TEXT_WIN_X[n], INT_SVLD_TEXT_WIN_Y[n], Color.White, flag, DX.dbl_zoom);
                }

                // タブ
                for (int n = 0; n < INT_SVLD_NUM1_WIN_X.Length; n++)
                {
                    // The selected tab goes from `INT_TEXT_CLEAR` up to 255 as
                    // `int_save_data_num1_alpha` goes from 0 to 100, so 50 lands halfway. The open
                    // but unselected tab goes from 0 up to `INT_TEXT_CLEAR`. When the selected and
                    // open tabs are the same, the first branch wins.
                    if (n == int_sel_save_tab)
                        alpha = INT_TEXT_CLEAR + (int)((255 - INT_TEXT_CLEAR) * (int_save_data_num1_alpha / 100d));
                    else if (n == int_open_save_tab)
                        alpha = (int)(INT_TEXT_CLEAR * (int_save_data_num1_alpha / 100d));
                    else
                        alpha = INT_TEXT_CLEAR;
                    texIndex = 2;
                    flag = false;
                    DrawImageTrim(DX.tex_sys[texIndex], alpha, int_sizex_pic_sys[texIndex], int_sizex_tex_sys[texIndex],
                        INT_SVLD_NUM1_TEX_X[n], INT_SVLD_NUM1_TEX_Y[n], INT_SVLD_NUM1_TEX_W[n], INT_SVLD_NUM1_TEX_H[n],
                        INT_SVLD_NUM1_WIN_X[n], INT_SVLD_NUM1_WIN_Y[n], Color.White, flag, DX.dbl_zoom);
                }

                // 開いているタブの番号
                int tab = int_open_save_tab;
                // Every badge uses the open tab's texture rectangle, and only the screen position
                // changes per slot.
                for (int n = 0; n < INT_SVLD_NUM2_WIN_X.Length; n++)
                {
                    alpha = int_save_data_info_alpha[n];
                    if (confirming && n == int_sel_save_data) alpha = 255;
                    texIndex = 2;
                    flag = false;
                    DrawImageTrim(DX.tex_sys[texIndex], alpha, int_sizex_pic_sys[texIndex], int_sizex_tex_sys[texIndex],
                        INT_SVLD_NUM2_TEX_X[tab], INT_SVLD_NUM2_TEX_Y[tab], INT_SVLD_NUM2_TEX_W[tab], INT_SVLD_NUM2_TEX_H[tab],
                        INT_SVLD_NUM2_WIN_X[n], INT_SVLD_NUM2_WIN_Y[n], Color.White, flag, DX.dbl_zoom);
                }

                // スロット番号
                for (int n = 0; n < INT_SVLD_NUM3_WIN_X.Length; n++)
                {
                    alpha = int_save_data_info_alpha[n];
                    if (confirming && n == int_sel_save_data) alpha = 255;
                    texIndex = 2;
                    flag = false;
                    DrawImageTrim(DX.tex_sys[texIndex], alpha, int_sizex_pic_sys[texIndex], int_sizex_tex_sys[texIndex],
                        INT_SVLD_NUM3_TEX_X[n], INT_SVLD_NUM3_TEX_Y[n], INT_SVLD_NUM3_TEX_W[n], INT_SVLD_NUM3_TEX_H[n],
                        INT_SVLD_NUM3_WIN_X[n], INT_SVLD_NUM3_WIN_Y[n], Color.White, flag, DX.dbl_zoom);
                }

                // スロット情報
                for (int n = 0; n < INT_SVLD_INFO_WIN_X.Length; n++)
                {
                    alpha = int_save_data_info_alpha[n];
                    if (confirming && n == int_sel_save_data) alpha = 255;
                    texIndex = 2;
                    flag = false;
                    DrawImageTrim(DX.tex_sys[texIndex], alpha, int_sizex_pic_sys[texIndex], int_sizex_tex_sys[texIndex],
                        INT_SVLD_INFO_TEX_X[0], INT_SVLD_INFO_TEX_Y[0], INT_SVLD_INFO_TEX_W[0], INT_SVLD_INFO_TEX_H[0],
                        INT_SVLD_INFO_WIN_X[n], INT_SVLD_INFO_WIN_Y[n], Color.White, flag, DX.dbl_zoom);

                    // An empty date string marks an empty slot, which gets the frame but no
                    // labels.
                    if (str_save_data_date[n] != "")
                    {
                        // The page-local slot becomes a global index, so tab 2, slot 4 gives 24.
                        int dataIndex = int_open_save_tab * 10 + n;
                        int ep = -1;
                        // Characters 2–3 of the chapter string are parsed and made zero-based, so
                        // "05" gives label 4 and "00" gives -1, which skips the label.
                        if (int.TryParse(str_save_data_ep[dataIndex].Substring(2, 2), out ep)) ep--;
                        if (ep >= 0)
                        {
                            texIndex = 2;
                            flag = false;
                            DrawImageTrim(DX.tex_sys[texIndex], int_save_data_info_alpha[n], int_sizex_pic_sys[texIndex], int_sizex_tex_sys[texIndex],
                                INT_SVLD_INFO_EP_TEX_X[ep], INT_SVLD_INFO_EP_TEX_Y[ep], INT_SVLD_INFO_EP_TEX_W[ep], INT_SVLD_INFO_EP_TEX_H[ep],
                                INT_SVLD_INFO_EP_WIN_X[n], INT_SVLD_INFO_EP_WIN_Y[n], Color.White, flag, DX.dbl_zoom);
                        }

                        // Stored days start at 20, so 23 selects date label 3 and values below 20
                        // draw nothing.
                        int day = int_save_data_ep_day[dataIndex] - 20;
                        if (day >= 0)
                        {
                            // The chapter is parsed again because `ep` may still be -1 from the
                            // check above. Chapter string "22" (ep 21) always uses day label 11.
                            if (int.TryParse(str_save_data_ep[dataIndex].Substring(2, 2), out ep)) ep--;
                            if (ep == 21) day = 11;
                            texIndex = 2;
                            flag = false;
                            DrawImageTrim(DX.tex_sys[texIndex], int_save_data_info_alpha[n], int_sizex_pic_sys[texIndex], int_sizex_tex_sys[texIndex],
                                INT_SVLD_INFO_DATE_TEX_X[day], INT_SVLD_INFO_DATE_TEX_Y[day], INT_SVLD_INFO_DATE_TEX_W[day], INT_SVLD_INFO_DATE_TEX_H[day],
                                INT_SVLD_INFO_DATE_WIN_X[n], INT_SVLD_INFO_DATE_WIN_Y[n], Color.White, flag, DX.dbl_zoom);
                        }
                    }
                }

                // 削除ボタン
                if (inSave)
                {
                    // Delete buttons appear only on the save screen and only for filled slots.
                    // Each is two images sharing the slot's delete alpha: a texture 3 part at the
                    // `DEL2` position and a texture 2 part at the `DEL3` position.
                    for (int n = 0; n < INT_SVLD_DEL2_WIN_X.Length; n++)
                    {
                        if (str_save_data_date[n] != "")
                        {
                            texIndex = 3;
                            flag = true;
                            DrawImageTrim(DX.tex_sys[texIndex], int_save_data_del_alpha[n], int_sizex_pic_sys[texIndex], int_sizex_tex_sys[texIndex],
                                INT_SVLD_DEL_TEX_X[0], INT_SVLD_DEL_TEX_Y[0], INT_SVLD_DEL_TEX_W[0], INT_SVLD_DEL_TEX_H[0],
                                INT_SVLD_DEL2_WIN_X[n], INT_SVLD_DEL2_WIN_Y[n], Color.White, flag, DX.dbl_zoom);
                            texIndex = 2;
                            flag = false;
                            DrawImageTrim(DX.tex_sys[texIndex], int_save_data_del_alpha[n], int_sizex_pic_sys[texIndex], int_sizex_tex_sys[texIndex],
                                INT_SVLD_DEL_TEX_X[1], INT_SVLD_DEL_TEX_Y[1], INT_SVLD_DEL_TEX_W[1], INT_SVLD_DEL_TEX_H[1],
                                INT_SVLD_DEL3_WIN_X[n], INT_SVLD_DEL3_WIN_Y[n], Color.White, flag, DX.dbl_zoom);
                        }
                    }
                }
            }

            // The sprite batch ends before the slot text is drawn, and the text still goes into
            // the first scene.
            DX.sprite.End();
            if (inSave || inLoad) DrawTextManageSaveata();
            DX.device_3d.EndScene();

            // Prompt and fade states open a second scene after the first one ends, so the overlay
            // is drawn after everything above.
            if (int_state == 249 || int_state == 253 || int_state == 258 || int_state == 269 || int_state == 278)
            {
                DX.device_3d.BeginScene();
                DX.sprite.Begin(SpriteFlags.AlphaBlend);
                ShowMessageBoxYESNO();
                DX.sprite.End();

                if (int_state == 249)
                {
                    string dir = System.Reflection.Assembly.GetEntryAssembly().Location;
                    // Cutting at the last directory separator keeps only the executable's folder.
                    dir = dir.Remove(dir.LastIndexOf(Path.DirectorySeparatorChar));
                    // Tab 1, slot 3 gives "…/objects/dat/0103.dat". Whether that file exists
                    // decides between the overwrite prompt and the plain save prompt.
                    string path = string.Concat(dir, "/objects/dat/", int_open_save_tab.ToString("00"), int_sel_save_data.ToString("00"), ".dat");
                    if (File.Exists(path))
                        ShowTextYESNO("要覆盖此存档吗？    ");
                    else
                        ShowTextYESNO("要保存存档吗？    ");
                }
                else if (int_state == 253) ShowTextYESNO("要删除存档吗？    ");
                else if (int_state == 258) ShowTextYESNO("要退出保存界面吗？    ");
                else if (int_state == 269) ShowTextYESNO("要读取游戏进度吗？   ");
                else if (int_state == 278) ShowTextYESNO("要退出读取界面吗？    ");

                DX.device_3d.EndScene();
            }
            else if (int_state == 243 || int_state == 259 || int_state == 263 || int_state == 270 || int_state == 279)
            {
                // 画面のフェード
                DX.device_3d.BeginScene();
                DX.sprite.Begin(SpriteFlags.AlphaBlend);
                int backIndex = 0;
                // The fade is a 1280×720 quad from rectangle 1 of texture 0, drawn with
                // `int_alpha_back`.
                DrawImageTrim(DX.tex_sys[backIndex], int_alpha_back, int_sizex_pic_sys[backIndex], int_sizex_tex_sys[backIndex],
                    INT_SINGLE_COLOR_TEX_X[1], INT_SINGLE_COLOR_TEX_Y[1], INT_SINGLE_COLOR_TEX_W[1], INT_SINGLE_COLOR_TEX_H[1],
                    0, 0, 1280, 720, Color.White, DX.dbl_zoom);
                DX.sprite.End();
                DX.device_3d.EndScene();
            }
        }

        /// <summary>
        /// For each filled slot, draws its date and up to two text lines at copied positions. In
        /// windowed mode with `int_win_size` 2, the font and positions are scaled first.
        /// </summary>
        private static void DrawTextManageSaveata()
        {
            // Copies are made so the size adjustments below never change the shared position
            // arrays. Changing those in place would add the offsets again every frame.
            int[] dateX = new int[INT_SVLD_TEXT_DATE_WIN_X.Length];
            int[] dateY = new int[INT_SVLD_TEXT_DATE_WIN_Y.Length];
            INT_SVLD_TEXT_DATE_WIN_X.CopyTo(dateX, 0);
            INT_SVLD_TEXT_DATE_WIN_Y.CopyTo(dateY, 0);
            int[] text1X = new int[INT_SVLD_TEXT_TEXT1_WIN_X.Length];
            int[] text1Y = new int[INT_SVLD_TEXT_TEXT1_WIN_Y.Length];
            INT_SVLD_TEXT_TEXT1_WIN_X.CopyTo(text1X, 0);
            INT_SVLD_TEXT_TEXT1_WIN_Y.CopyTo(text1Y, 0);
            int[] text2X = new int[INT_SVLD_TEXT_TEXT2_WIN_X.Length];
            int[] text2Y = new int[INT_SVLD_TEXT_TEXT2_WIN_Y.Length];
            INT_SVLD_TEXT_TEXT2_WIN_X.CopyTo(text2X, 0);
            INT_SVLD_TEXT_TEXT2_WIN_Y.CopyTo(text2Y, 0);

            for (int n = 0; n < dateX.Length; n++)
            {
                // Null or empty dates mark empty slots, which get no text.
                if (str_save_data_date[n] == null || str_save_data_date[n] == "") continue;

                int gray = 160;
                Color color = Color.FromArgb(255, gray, gray, gray);
                int fontSize = 20;
                // Only windowed mode with `int_win_size` 2 shrinks the font from 20 to 14 and
                // converts positions with `ConvWinSize_I2I`. The text X gets its +2 before
                // conversion, while date X and all Y values get their offsets after it.
                if (!flg_full_screen && int_win_size == 2)
                {
                    fontSize = 14;
                    dateX[n] = ConvWinSize_I2I(dateX[n]) + 10;
                    dateY[n] = ConvWinSize_I2I(dateY[n]) + 2;
                    text1X[n] = ConvWinSize_I2I(text1X[n] + 2);
                    text1Y[n] = ConvWinSize_I2I(text1Y[n]) + 3;
                    text2X[n] = ConvWinSize_I2I(text2X[n] + 2);
                    text2Y[n] = ConvWinSize_I2I(text2Y[n]) + 3;
                }

                DrawTextPos(DX.font, fontSize, dateX[n], dateY[n], color, int_save_data_text_alpha[n], str_save_data_date[n], 1d);

                // `GetTextByteLength` with arguments 0 and 20 cuts the first line. The second line
                // is cut the same way from what follows, and stays empty when the first line
                // already holds the whole text.
                string line1 = GetTextByteLength(str_save_data_text[n], 0, 20);
                string line2 = "";
                if (str_save_data_text[n].Length > line1.Length)
                    line2 = GetTextByteLength(str_save_data_text[n].Substring(line1.Length), 0, 20);

                // Both lines and the date share one gray color and the slot's text alpha, so they
                // fade together.
                DrawTextPos(DX.font, fontSize, text1X[n], text1Y[n], color, int_save_data_text_alpha[n], line1, 1d);
                DrawTextPos(DX.font, fontSize, text2X[n], text2Y[n], color, int_save_data_text_alpha[n], line2, 1d);
            }
        }
    }
}
