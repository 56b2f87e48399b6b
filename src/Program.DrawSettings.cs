/*
 * Renders one frame of the settings panel by reading shared static fields and issuing sprite draws
 * through DrawImageTrim. While int_state is 283 through 299 the panel is built section by section.
 * Nearly every option image is stacked from three layers: a frame layer at a fixed alpha, a
 * transparent layer drawn with the differential blend flag, and an opaque layer drawn without it.
 * The alpha of the last two comes from the cursor fields, the applied settings and rate
 * percentages that other code advances. After that scene closes, a second scene is opened only for
 * the yes/no states or the flash states, so those overlays land above the panel; any other state
 * yields just a black cleared frame.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.IO;
using Microsoft.DirectX;
using Microsoft.DirectX.AudioVideoPlayback;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX.DirectSound;
using Encoding = System.Text.Encoding;
using File = System.IO.File;
using System.Windows.Forms;
using System.Text;

namespace renvinix
{
    public partial class Program
    {
        /// <summary>
        /// Runs once per frame and only reads the cursor, setting and rate fields, writing none of
        /// them, so every fade it shows is advanced elsewhere. The DX device and sprite must
        /// already exist, since every path calls them.
        /// </summary>
        private static void DrawSettingConfig()
        {
            // Clearing colour and depth first means a state outside 283 to 299 still produces a
            // plain black frame rather than leftover pixels.
            DX.device_3d.Clear(ClearFlags.Target | ClearFlags.ZBuffer, Color.Black, 1.0f, 0);
            // The panel is drawn inside this scene, which is closed after the panel block so any
            // overlay is batched in a scene of its own afterwards.
            DX.device_3d.BeginScene();
            // AlphaBlend lets the alpha argument passed to each DrawImageTrim call fade that
            // layer.
            DX.sprite.Begin(SpriteFlags.AlphaBlend);

            // Passed to the DrawImageTrim overload that takes it; each draw below sets it just
            // before the call, true for frame and transparent layers and false for opaque layers,
            // so no value carries over between layers.
            bool flg_dif_blend = false;

            // 系统设置画面的场合
            if (int_state >= 283 & int_state <= 299)
            {
                // a holds a TEX_SYS index into DX.tex_sys and the two size tables; b holds the
                // alpha for the next layer and is reassigned before each transparent and opaque
                // draw.
                int a = 0, b = 0;

                /// 底板的底部信息画
				a = (int)TEX_SYS.CONFIG_BACK;
                // The base board goes down first at full alpha 255 with zero for the last offset
                // pair, so every later layer blends over it.
                DrawImageTrim(DX.tex_sys[a], 255, int_sizex_pic_sys[a], int_sizex_tex_sys[a], INT_CONF_BACK_WIN_X, INT_CONF_BACK_WIN_Y,
                    INT_CONF_BACK_WIN_W, INT_CONF_BACK_WIN_H, 0, 0, Color.White, DX.dbl_zoom);

                /// 底板的配件
                for (int i = 0; i < INT_CONF_BACK_PARTS1_X.Length; i++)
                {
                    // 塗膜的透亮图
                    a = (int)TEX_SYS.SYSC_COMMON_PARTS;
                    // One index i reads the PARTS1, PARTS2 and PARTS3 tables, so all of them must
                    // be at least as long as INT_CONF_BACK_PARTS1_X or the indexing throws.
                    flg_dif_blend = true;
                    DrawImageTrim(DX.tex_sys[a], 255, int_sizex_pic_sys[a], int_sizex_tex_sys[a], INT_CONF_BACK_PARTS1_X[i], INT_CONF_BACK_PARTS1_Y[i],
                        INT_CONF_BACK_PARTS1_W[i], INT_CONF_BACK_PARTS1_H[i], INT_CONF_BACK_PARTS1_WIN_X[i], INT_CONF_BACK_PARTS1_WIN_Y[i], Color.White, flg_dif_blend, DX.dbl_zoom);

                    // 黑底的光晕边缘
					a = (int)TEX_SYS.CONFIG_BACK;
                    // This pass takes the CONFIG_BACK texture yet keeps the differential blend on,
                    // layering it over the common-parts image drawn just before.
                    flg_dif_blend = true;
                    DrawImageTrim(DX.tex_sys[a], 255, int_sizex_pic_sys[a], int_sizex_tex_sys[a], INT_CONF_BACK_PARTS2_X[i], INT_CONF_BACK_PARTS2_Y[i],
                        INT_CONF_BACK_PARTS2_W[i], INT_CONF_BACK_PARTS2_H[i], INT_CONF_BACK_PARTS2_WIN_X[i], INT_CONF_BACK_PARTS2_WIN_Y[i], Color.White, flg_dif_blend, DX.dbl_zoom);

                    // 道具的不透明处
					a = (int)TEX_SYS.CONFIG_BACK;
                    // The blend flag is off for this pass, and drawing it last keeps the solid
                    // parts on top of the two blended passes.
                    flg_dif_blend = false;
                    DrawImageTrim(DX.tex_sys[a], 255, int_sizex_pic_sys[a], int_sizex_tex_sys[a], INT_CONF_BACK_PARTS3_X[i], INT_CONF_BACK_PARTS3_Y[i],
                        INT_CONF_BACK_PARTS3_W[i], INT_CONF_BACK_PARTS3_H[i], INT_CONF_BACK_PARTS3_WIN_X[i], INT_CONF_BACK_PARTS3_WIN_Y[i], Color.White, flg_dif_blend, DX.dbl_zoom);
                }

                // 使用 Alpha 蓝的状态下，计算改变部分与未改变部分的 Alpha 值

                // 画面
                int int_use_alpha = 255;
                // Frames and focused headings default to 255 and idle text to INT_TEXT_CLEAR;
                // later sections read these two variables instead of literals, so the state 283
                // override below reaches all of them.
                int int_use_clear_alpha = INT_TEXT_CLEAR;
                // In state 283 the two defaults come from int_config_menu_alpha slots 0 and 1;
                // images with their own formulas, such as applied-setting marks, cursor pulses and
                // the button slots 4 and 5, are not affected.
                if (int_state == 283)
                {
                    int_use_alpha = int_config_menu_alpha[0];
                    int_use_clear_alpha = int_config_menu_alpha[1];
                }
                // The bound comes from SCREEN1, but the SCREEN2 and SCREEN3 tables share i and
                // must be at least as long. Index 0 is the heading; 1, 2 and 3 pair with
                // STR_CONF_SCREEN entries and, in the applied-mode checks, with full screen,
                // window size 1 and window size 2.
                for (int i = 0; i < INT_CONF_SCREEN1_TEX_X.Length; i++)
                {
                    // 构成的图
                    a = (int)TEX_SYS.SYSC_COMMON_PARTS;
                    flg_dif_blend = true;
                    // The frame layer is drawn before any selection logic, so it still appears for
                    // an index that the continue below skips.
                    DrawImageTrim(DX.tex_sys[a], int_use_alpha, int_sizex_pic_sys[a], int_sizex_tex_sys[a], INT_CONF_SCREEN2_TEX_X[i], INT_CONF_SCREEN2_TEX_Y[i],
                        INT_CONF_SCREEN2_TEX_W[i], INT_CONF_SCREEN2_TEX_H[i], INT_CONF_SCREEN2_WIN_X[i], INT_CONF_SCREEN2_WIN_Y[i], Color.White, flg_dif_blend, DX.dbl_zoom);

                    /// 文字的图

                    // 画面模式选择下（突出显示当前选择位置）
                    if (str_sel_config_menu == STR_CONF[0])
                    {
                        // 提示文字的部分
                        if (i == 0)
                        {
                            // While the screen row has focus, its heading is lit at the frame
                            // alpha.
                            b = int_use_alpha;
                        }
                        else
                        {
                            // 窗口画面的场合
                            if (i == 2 & !flg_show_win_big)
                            {
                                // 窗口尺寸为浓い文字
                                continue;
                            }
     
                            // 选择中
                            if (str_sel_config_screen == STR_CONF_SCREEN[i])
                            {
                                // Within this branch index 2 only gets here when flg_show_win_big
                                // is true, because the continue above drops both text layers for
                                // it otherwise. The cursor item pulses from INT_TEXT_CLEAR at rate
                                // 0 to 255 at rate 100; with INT_TEXT_CLEAR 100 and rate 40 it is
                                // 100 + (int)(155 × 0.4) = 162, and a rate above 100 would push
                                // the result past 255.
                                b = INT_TEXT_CLEAR + (int)((255 - INT_TEXT_CLEAR) * (int_config_menu_alpha_rate / 100d));
                            }

                            // 获取当前画面
                            else if (i == 1 & flg_full_screen | i == 2 & !flg_full_screen & int_win_size == 1 | i == 3 & !flg_full_screen & int_win_size == 2)
                            {
                                // The applied mode pulses between 0 and INT_TEXT_CLEAR, so it
                                // stays dimmer than the cursor: INT_TEXT_CLEAR 100 and rate 40
                                // give (int)(100 × 0.4) = 40. In the condition above, & binds
                                // tighter than |, so it reads as three alternatives, each tying
                                // one index to one mode.
                                b = (int)(INT_TEXT_CLEAR * (int_config_menu_alpha_rate / 100d));
                            }
                            else
                            {
                                // Remaining choices sit at the idle alpha, which state 283
                                // replaces with int_config_menu_alpha[1].
                                b = int_use_clear_alpha;
                            }
                        }
                    }

                    // 没有选择画面模式的时候（明显的显示当前的画面模式）
                    else
                    {
                        if (i == 0)
                        {
                            // Without focus the heading drops to the idle alpha, and among the
                            // choices only the applied mode is shown; the others get 0 and vanish.
                            b = int_use_clear_alpha;
                        }
                        else if (i == 1)
                        {
                            // 全画面的场合
                            if (flg_full_screen)
                            {
                                // Index 1 is lit from flg_full_screen alone.
                                b = (int)(INT_TEXT_CLEAR * (int_config_menu_alpha_rate / 100d));
                            }
                            else
                            {
                                b = 0;
                            }
                        }
                        else if (i == 2)
                        {
                            // 小窗口的场合
                            if (int_win_size == 1)
                            {
                                b = (int)(INT_TEXT_CLEAR * (int_config_menu_alpha_rate / 100d));
                            }
                            else
                            {
                                b = 0;
                            }
                        }
                        else if (i == 3)
                        {
                            // 大窗口的场合
                            if (int_win_size == 2)
                            {
                                b = (int)(INT_TEXT_CLEAR * (int_config_menu_alpha_rate / 100d));
                            }
                            else
                            {
                                b = 0;
                            }
                        }
                    }

                    // 透明部分
                    a = (int)TEX_SYS.SYSC_COMMON_PARTS;
                    flg_dif_blend = true;
                    // Transparent text layer: SYSC_COMMON_PARTS with the differential blend at
                    // alpha b, using the SCREEN1 rectangle and position for i.
                    DrawImageTrim(DX.tex_sys[a], b, int_sizex_pic_sys[a], int_sizex_tex_sys[a], INT_CONF_SCREEN1_TEX_X[i], INT_CONF_SCREEN1_TEX_Y[i],
                        INT_CONF_SCREEN1_TEX_W[i], INT_CONF_SCREEN1_TEX_H[i], INT_CONF_SCREEN1_WIN_X[i], INT_CONF_SCREEN1_WIN_Y[i], Color.White, flg_dif_blend, DX.dbl_zoom);

                    // 画面模式选择下（突出显示当前选择位置）
                    if (str_sel_config_menu == STR_CONF[0])
                    {
                        // 提示文字的部分
                        if (i == 0)
                        {
                            // b is worked out again for the opaque layer, since the value just
                            // used belonged to the transparent draw.
                            b = int_use_alpha;
                        }
                        else
                        {
                            // 窗口画面的场合
                            if (i == 2 & !flg_show_win_big)
                            {
                                // 窗口尺寸为浓い文字
                                continue;
                            }
     
                            // 选择中
                            if (str_sel_config_screen == STR_CONF_SCREEN[i])
                            {
                                b = INT_TEXT_CLEAR + (int)((255 - INT_TEXT_CLEAR) * (int_config_menu_alpha_rate / 100d));
                            }

                            // 获取当前画面
                            else if (i == 1 & flg_full_screen | i == 2 & !flg_full_screen & int_win_size == 1 | i == 3 & !flg_full_screen & int_win_size == 2)
                            {
                                b = (int)(INT_TEXT_CLEAR * (int_config_menu_alpha_rate / 100d));
                            }
                            else
                            {
                                b = int_use_clear_alpha;
                            }
                        }
                    }

                    // 没有选择画面模式的时候（明显的显示当前的画面模式）
                    else
                    {
                        if (i == 0)
                        {
                            b = int_use_clear_alpha;
                        }
                        else if (i == 1)
                        {
                            // 全画面的场合
                            if (flg_full_screen)
                            {
                                // As in the transparent pass, index 1 follows flg_full_screen
                                // alone.
                                b = (int)(INT_TEXT_CLEAR * (int_config_menu_alpha_rate / 100d));
                            }
                            else
                            {
                                b = 0;
                            }
                        }
                        else if (i == 2)
                        {
                            // 小窗口的场合
                            if (int_win_size == 1 & !flg_full_screen)
                            {
                                // In this pass the small and large window marks also require
                                // flg_full_screen to be false, so in full screen only index 1 is
                                // lit here.
                                b = (int)(INT_TEXT_CLEAR * (int_config_menu_alpha_rate / 100d));
                            }
                            else
                            {
                                b = 0;
                            }
                        }
                        else if (i == 3)
                        {
                            // 大窗口的场合
                            if (int_win_size == 2 & !flg_full_screen)
                            {
                                b = (int)(INT_TEXT_CLEAR * (int_config_menu_alpha_rate / 100d));
                            }
                            else
                            {
                                b = 0;
                            }
                        }
                    }

                    // 不透明部分
                    a = (int)TEX_SYS.CONFIG_BACK;
                    flg_dif_blend = false;
                    // Opaque text layer from CONFIG_BACK without the differential blend at the
                    // SCREEN3 rectangle, drawn last so its solid pixels cover the blended pass.
                    DrawImageTrim(DX.tex_sys[a], b, int_sizex_pic_sys[a], int_sizex_tex_sys[a], INT_CONF_SCREEN3_TEX_X[i], INT_CONF_SCREEN3_TEX_Y[i],
                        INT_CONF_SCREEN3_TEX_W[i], INT_CONF_SCREEN3_TEX_H[i], INT_CONF_SCREEN3_WIN_X[i], INT_CONF_SCREEN3_WIN_Y[i], Color.White, flg_dif_blend, DX.dbl_zoom);
                }

                // 跳过
                for (int i = 0; i < INT_CONF_SKIP1_TEX_X.Length; i++)
                {
                    // 构成的图
                    a = (int)TEX_SYS.SYSC_COMMON_PARTS;
                    flg_dif_blend = true;
                    // The skip section repeats the three-layer pattern with SKIP1, SKIP2 and SKIP3
                    // tables sharing i: index 0 is the heading, 1 and 2 the two STR_CONF_SKIP
                    // choices.
                    DrawImageTrim(DX.tex_sys[a], int_use_alpha, int_sizex_pic_sys[a], int_sizex_tex_sys[a], INT_CONF_SKIP2_TEX_X[i], INT_CONF_SKIP2_TEX_Y[i],
                        INT_CONF_SKIP2_TEX_W[i], INT_CONF_SKIP2_TEX_H[i], INT_CONF_SKIP2_WIN_X[i], INT_CONF_SKIP2_WIN_Y[i], Color.White, flg_dif_blend, DX.dbl_zoom);

                    /// 文字的图

                    // 选择跳过模式时（突出显示当前选择位置）
                    if (str_sel_config_menu == STR_CONF[1])
                    {
                        // 标题的部分
                        if (i == 0)
                        {
                            b = int_use_alpha;
                        }

                        // 选择中
                        else if (str_sel_config_skip == STR_CONF_SKIP[i])
                        {
                            // The cursor pulses from INT_TEXT_CLEAR toward 255 by
                            // int_config_menu_alpha_rate percent, the same formula as the screen
                            // section.
                            b = INT_TEXT_CLEAR + (int)((255 - INT_TEXT_CLEAR) * (int_config_menu_alpha_rate / 100d));

                        }

                        // 获取当前跳过模式模式
                        else if (i == 1 & !flg_skip_all | i == 2 & flg_skip_all)
                        {
                            // flg_skip_all false marks index 1 as applied and true marks index 2,
                            // so exactly one of the two matches for either flag value.
                            b = (int)(INT_TEXT_CLEAR * (int_config_menu_alpha_rate / 100d));
                        }
                        else
                        {
                            // Whichever choice is neither under the cursor nor applied stays at
                            // the idle alpha.
                            b = int_use_clear_alpha;
                        }
                    }

                    // 没有选择跳过模式的时候（明显的显示当前的跳过模式）
                    else
                    {
                        if (i == 0)
                        {
                            // Without focus the skip heading falls to the idle alpha.
                            b = int_use_clear_alpha;
                        }

                        // 켜짐
                        else if (i == 1 & !flg_skip_all)
                        {
                            b = (int)(INT_TEXT_CLEAR * (int_config_menu_alpha_rate / 100d));
                        }

                        // 끔
                        else if (i == 2 & flg_skip_all)
                        {
                            b = (int)(INT_TEXT_CLEAR * (int_config_menu_alpha_rate / 100d));
                        }
                        else
                        {
                            // Without focus the unapplied skip choice is hidden at alpha 0.
                            b = 0;
                        }
                    }

                    // 透明部分
                    a = (int)TEX_SYS.SYSC_COMMON_PARTS;
                    flg_dif_blend = true;
                    // Transparent skip layer at the SKIP1 rectangle for i.
                    DrawImageTrim(DX.tex_sys[a], b, int_sizex_pic_sys[a], int_sizex_tex_sys[a], INT_CONF_SKIP1_TEX_X[i], INT_CONF_SKIP1_TEX_Y[i],
                        INT_CONF_SKIP1_TEX_W[i], INT_CONF_SKIP1_TEX_H[i], INT_CONF_SKIP1_WIN_X[i], INT_CONF_SKIP1_WIN_Y[i], Color.White, flg_dif_blend, DX.dbl_zoom);

                    // 选择跳过模式时（突出显示当前选择位置）
                    if (str_sel_config_menu == STR_CONF[1])
                    {
                        // 标题的部分
                        if (i == 0)
                        {
                            b = int_use_alpha;
                        }

                        // 选择中
                        else if (str_sel_config_skip == STR_CONF_SKIP[i])
                        {
                            b = INT_TEXT_CLEAR + (int)((255 - INT_TEXT_CLEAR) * (int_config_menu_alpha_rate / 100d));

                        }

                        // 获取当前跳过模式模式
                        else if (i == 1 & !flg_skip_all | i == 2 & flg_skip_all)
                        {
                            // Same applied-choice test as the transparent pass, so both layers of
                            // one skip choice agree.
                            b = (int)(INT_TEXT_CLEAR * (int_config_menu_alpha_rate / 100d));
                        }
                        else
                        {
                            b = int_use_clear_alpha;
                        }
                    }

                    // 没有选择跳过模式的时候（明显的显示当前的跳过模式）
                    else
                    {
                        if (i == 0)
                        {
                            b = int_use_clear_alpha;
                        }

                        // 켜짐
                        else if (i == 1 & !flg_skip_all)
                        {
                            b = (int)(INT_TEXT_CLEAR * (int_config_menu_alpha_rate / 100d));
                        }

                        // 끔
                        else if (i == 2 & flg_skip_all)
                        {
                            b = (int)(INT_TEXT_CLEAR * (int_config_menu_alpha_rate / 100d));
                        }
                        else
                        {
                            b = 0;
                        }
                    }

                    // 不透明部分
                    a = (int)TEX_SYS.CONFIG_BACK;
                    flg_dif_blend = false;
                    // Opaque skip layer from CONFIG_BACK at the SKIP3 rectangle.
                    DrawImageTrim(DX.tex_sys[a], b, int_sizex_pic_sys[a], int_sizex_tex_sys[a], INT_CONF_SKIP3_TEX_X[i], INT_CONF_SKIP3_TEX_Y[i],
                        INT_CONF_SKIP3_TEX_W[i], INT_CONF_SKIP3_TEX_H[i], INT_CONF_SKIP3_WIN_X[i], INT_CONF_SKIP3_WIN_Y[i], Color.White, flg_dif_blend, DX.dbl_zoom);
                }

                // 速度
                for (int i = 0; i < INT_CONF_SPEED1_TEX_X.Length; i++)
                {
                    // 构成的图
                    a = (int)TEX_SYS.SYSC_COMMON_PARTS;
                    flg_dif_blend = true;
                    // Speed headings: index 0 is the title, and 1 and 2 pair with the
                    // STR_CONF_SPEED entries that activate the text-speed and auto-speed rows
                    // below.
                    DrawImageTrim(DX.tex_sys[a], int_use_alpha, int_sizex_pic_sys[a], int_sizex_tex_sys[a], INT_CONF_SPEED2_TEX_X[i], INT_CONF_SPEED2_TEX_Y[i],
                        INT_CONF_SPEED2_TEX_W[i], INT_CONF_SPEED2_TEX_H[i], INT_CONF_SPEED2_WIN_X[i], INT_CONF_SPEED2_WIN_Y[i], Color.White, flg_dif_blend, DX.dbl_zoom);


                    // Speed setting mode is selected (the current selection position is highlighted)
                    if (str_sel_config_menu == STR_CONF[2])
                    {
                        // Title part
                        if (i == 0)
                        {
                            b = int_use_alpha;
                        }

                        // Choosing
                        else if (str_sel_config_speed == STR_CONF_SPEED[i])
                        {
                            // Unlike the screen and skip sections these headings do not pulse; the
                            // one under the cursor simply takes the frame alpha.
                            b = int_use_alpha;
                        }

                        // not selected
                        else
                        {
                            // Unchosen headings take the constant INT_TEXT_CLEAR in this pass, so
                            // the state 283 override does not reach them here.
                            b = INT_TEXT_CLEAR;
                        }

                    }

                    // no speed setting mode is selected
                    else
                    {
                        // Without focus every speed heading sits at the idle alpha.
                        b = int_use_clear_alpha;
                    }

                    // transparent part
                    a = (int)TEX_SYS.SYSC_COMMON_PARTS;
                    flg_dif_blend = true;
                    // The transparent pass reads the SPEED2 tables for i at alpha b.
                    DrawImageTrim(DX.tex_sys[a], b, int_sizex_pic_sys[a], int_sizex_tex_sys[a], INT_CONF_SPEED2_TEX_X[i], INT_CONF_SPEED2_TEX_Y[i],
                        INT_CONF_SPEED2_TEX_W[i], INT_CONF_SPEED2_TEX_H[i], INT_CONF_SPEED2_WIN_X[i], INT_CONF_SPEED2_WIN_Y[i], Color.White, flg_dif_blend, DX.dbl_zoom);

                    
                    // Speed setting mode is selected (the current selection position is highlighted)
                    if (str_sel_config_menu == STR_CONF[2])
                    {
                        // Title part
                        if (i == 0)
                        {
                            b = int_use_alpha;
                        }

                        // Choosing
                        else if (str_sel_config_speed == STR_CONF_SPEED[i])
                        {
                            // In the opaque pass the chosen heading is fixed at 255 rather than
                            // int_use_alpha, so it stays fully solid even while state 283 lowers
                            // int_use_alpha.
                            b = 255;

                        }

                        // not selected
                        else
                        {
                            // Unchosen headings here follow int_use_clear_alpha, so state 283 does
                            // reach this pass.
                            b = int_use_clear_alpha;
                        }

                    }

                    // no speed setting mode is selected
                    else
                    {
                        b = int_use_clear_alpha;
                    }

                    // opaque part
                    a = (int)TEX_SYS.CONFIG_BACK;
                    flg_dif_blend = false;
                    // Opaque heading from CONFIG_BACK at the SPEED3 rectangle.
                    DrawImageTrim(DX.tex_sys[a], b, int_sizex_pic_sys[a], int_sizex_tex_sys[a], INT_CONF_SPEED3_TEX_X[i], INT_CONF_SPEED3_TEX_Y[i],
                        INT_CONF_SPEED3_TEX_W[i], INT_CONF_SPEED3_TEX_H[i], INT_CONF_SPEED3_WIN_X[i], INT_CONF_SPEED3_WIN_Y[i], Color.White, flg_dif_blend, DX.dbl_zoom);
                }

                // 文字显示速度
                for (int i = 0; i < INT_CONF_SPNUM1_TEX_X.Length; i++)
                {
                    // 构成的图
                    a = (int)TEX_SYS.SYSC_COMMON_PARTS;
                    flg_dif_blend = true;
                    // Text-speed steps: the SPNUM rectangles are shared with the auto-speed row
                    // below and only the SPNUM_TEXT positions differ, so both rows show the same
                    // images in different places; the SPNUM2, SPNUM3 and SPNUM_TEXT tables share i
                    // and must match SPNUM1 in length.
                    DrawImageTrim(DX.tex_sys[a], int_use_alpha, int_sizex_pic_sys[a], int_sizex_tex_sys[a], INT_CONF_SPNUM2_TEX_X[i], INT_CONF_SPNUM2_TEX_Y[i],
                        INT_CONF_SPNUM2_TEX_W[i], INT_CONF_SPNUM2_TEX_H[i], INT_CONF_SPNUM_TEXT2_WIN_X[i], INT_CONF_SPNUM_TEXT2_WIN_Y[i], Color.White, flg_dif_blend, DX.dbl_zoom);

                    // 选择字符显示速度模式时（突出显示当前选择位置）
                    if (str_sel_config_menu == STR_CONF[2] & str_sel_config_speed == STR_CONF_SPEED[1])
                    {
                        // 选择中
                        if (i == int_sel_config_text_sp)
                        {
                            // Active only when the speed row has focus and the text-speed heading
                            // is chosen. int_sel_config_text_sp is compared straight to i, and its
                            // pulse uses the row's own int_config_menu_sp_text1_alpha_rate.
                            b = INT_TEXT_CLEAR + (int)((255 - INT_TEXT_CLEAR) * (int_config_menu_sp_text1_alpha_rate / 100d));

                        }

                        // 确定的
                        else if (i == int_text_sp - 1)
                        {
                            // int_text_sp is compared as i + 1, so the stored speed counts from 1:
                            // int_text_sp 3 lights index 2. If the cursor sits on the applied
                            // step, the cursor branch wins because it is tested first.
                            b = (int)(INT_TEXT_CLEAR * (int_config_menu_sp_text2_alpha_rate / 100d));

                        }
                        else
                        {
                            // Other steps sit at the idle alpha while the row has focus.
                            b = int_use_clear_alpha;
                        }
                    }

                    // 没有选择字符显示速度时的默认表示
                    else
                    {
                        // 确定的
                        if (i == int_text_sp - 1)
                        {
                            // Without focus only the applied step shows, pulsing by
                            // int_config_menu_sp_text2_alpha_rate; an int_text_sp outside 1 to the
                            // table length matches no index and leaves the row blank.
                            b = (int)(INT_TEXT_CLEAR * (int_config_menu_sp_text2_alpha_rate / 100d));

                        }
                        else
                        {
                            // Unapplied steps are hidden at alpha 0.
                            b = 0;
                        }
                    }

                    // 透明部分
                    a = (int)TEX_SYS.SYSC_COMMON_PARTS;
                    flg_dif_blend = true;
                    // Transparent step layer at the SPNUM_TEXT1 position.
                    DrawImageTrim(DX.tex_sys[a], b, int_sizex_pic_sys[a], int_sizex_tex_sys[a], INT_CONF_SPNUM1_TEX_X[i], INT_CONF_SPNUM1_TEX_Y[i],
                        INT_CONF_SPNUM1_TEX_W[i], INT_CONF_SPNUM1_TEX_H[i], INT_CONF_SPNUM_TEXT1_WIN_X[i], INT_CONF_SPNUM_TEXT1_WIN_Y[i], Color.White, flg_dif_blend, DX.dbl_zoom);

                    // 选择字符显示速度模式时（突出显示当前选择位置）
                    if (str_sel_config_menu == STR_CONF[2] & str_sel_config_speed == STR_CONF_SPEED[1])
                    {
                        // 选择中
                        if (i == int_sel_config_text_sp)
                        {
                            b = INT_TEXT_CLEAR + (int)((255 - INT_TEXT_CLEAR) * (int_config_menu_sp_text1_alpha_rate / 100d));
                        }

                        // 确定的
                        else if (i == int_text_sp - 1)
                        {
                            b = (int)(INT_TEXT_CLEAR * (int_config_menu_sp_text2_alpha_rate / 100d));

                        }
                        else
                        {
                            b = int_use_clear_alpha;
                        }
                    }

                    // 没有选择字符显示速度时的默认表示
                    else
                    {
                        // 确定的
                        if (i == int_text_sp - 1)
                        {
                            b = (int)(INT_TEXT_CLEAR * (int_config_menu_sp_text2_alpha_rate / 100d));

                        }
                        else
                        {
                            b = 0;
                        }
                    }

                    // 不透明部分
                    a = (int)TEX_SYS.SYSC_DEFAULT;
                    flg_dif_blend = false;
                    // 瞬間的場合は緑なので、
                    if (i == 5)
                    {
                        // Opaque steps normally come from SYSC_DEFAULT; index 5 alone switches to
                        // CONFIG_BACK.
                        a = (int)TEX_SYS.CONFIG_BACK;
                    }
                    // Opaque layer without the blend at the SPNUM_TEXT3 position.
                    DrawImageTrim(DX.tex_sys[a], b, int_sizex_pic_sys[a], int_sizex_tex_sys[a], INT_CONF_SPNUM3_TEX_X[i], INT_CONF_SPNUM3_TEX_Y[i],
                        INT_CONF_SPNUM3_TEX_W[i], INT_CONF_SPNUM3_TEX_H[i], INT_CONF_SPNUM_TEXT3_WIN_X[i], INT_CONF_SPNUM_TEXT3_WIN_Y[i], Color.White, flg_dif_blend, DX.dbl_zoom);

                }

                // 字符自动显示速度
                for (int i = 0; i < INT_CONF_SPNUM1_TEX_X.Length; i++)
                {
                    // 构成的图
                    a = (int)TEX_SYS.SYSC_COMMON_PARTS;
                    flg_dif_blend = true;
                    // The auto-advance row repeats the text-speed logic with SPNUM_AUTO positions,
                    // int_sel_config_auto_sp as the cursor, int_auto_sp as the applied value and
                    // its own pair of rate fields.
                    DrawImageTrim(DX.tex_sys[a], int_use_alpha, int_sizex_pic_sys[a], int_sizex_tex_sys[a], INT_CONF_SPNUM2_TEX_X[i], INT_CONF_SPNUM2_TEX_Y[i],
                        INT_CONF_SPNUM2_TEX_W[i], INT_CONF_SPNUM2_TEX_H[i], INT_CONF_SPNUM_AUTO2_WIN_X[i], INT_CONF_SPNUM_AUTO2_WIN_Y[i], Color.White, flg_dif_blend, DX.dbl_zoom);

                    // 选择字符自动显示速度模式时（突出显示当前选择位置）
                    if (str_sel_config_menu == STR_CONF[2] & str_sel_config_speed == STR_CONF_SPEED[2])
                    {
                        // 选择中
                        if (i == int_sel_config_auto_sp)
                        {
                            // Requires the speed row to have focus and STR_CONF_SPEED[2] to be the
                            // chosen heading.
                            b = INT_TEXT_CLEAR + (int)((255 - INT_TEXT_CLEAR) * (int_config_menu_sp_auto1_alpha_rate / 100d));

                        }

                        // 确定的
                        else if (i == int_auto_sp - 1)
                        {
                            // int_auto_sp counts from 1 like int_text_sp: a value of 1 lights
                            // index 0.
                            b = (int)(INT_TEXT_CLEAR * (int_config_menu_sp_auto2_alpha_rate / 100d));
                        }
                        else
                        {
                            b = int_use_clear_alpha;
                        }
                    }

                    // 没有选择字符自动显示速度时的默认表示
                    else
                    {
                        // 确定的
                        if (i == int_auto_sp - 1)
                        {
                            b = (int)(INT_TEXT_CLEAR * (int_config_menu_sp_auto2_alpha_rate / 100d));

                        }
                        else
                        {
                            // Without focus unapplied steps are hidden.
                            b = 0;
                        }
                    }

                    // 透明部分
                    a = (int)TEX_SYS.SYSC_COMMON_PARTS;
                    flg_dif_blend = true;
                    // Transparent auto-speed layer at the SPNUM_AUTO1 position.
                    DrawImageTrim(DX.tex_sys[a], b, int_sizex_pic_sys[a], int_sizex_tex_sys[a], INT_CONF_SPNUM1_TEX_X[i], INT_CONF_SPNUM1_TEX_Y[i],
                        INT_CONF_SPNUM1_TEX_W[i], INT_CONF_SPNUM1_TEX_H[i], INT_CONF_SPNUM_AUTO1_WIN_X[i], INT_CONF_SPNUM_AUTO1_WIN_Y[i], Color.White, flg_dif_blend, DX.dbl_zoom);

                    // 选择字符自动显示速度模式时（突出显示当前选择位置）
                    if (str_sel_config_menu == STR_CONF[2] & str_sel_config_speed == STR_CONF_SPEED[2])
                    {
                        // 选择中
                        if (i == int_sel_config_auto_sp)
                        {
                            b = INT_TEXT_CLEAR + (int)((255 - INT_TEXT_CLEAR) * (int_config_menu_sp_auto1_alpha_rate / 100d));

                        }

                        // 确定的
                        else if (i == int_auto_sp - 1)
                        {
                            b = (int)(INT_TEXT_CLEAR * (int_config_menu_sp_auto2_alpha_rate / 100d));
                        }
                        else
                        {
                            b = int_use_clear_alpha;
                        }
                    }

                    // 没有选择字符自动显示速度时的默认表示
                    else
                    {
                        // 确定的
                        if (i == int_auto_sp - 1)
                        {
                            b = (int)(INT_TEXT_CLEAR * (int_config_menu_sp_auto2_alpha_rate / 100d));

                        }
                        else
                        {
                            b = 0;
                        }
                    }

                    // 不透明部分
                    a = (int)TEX_SYS.SYSC_DEFAULT;
                    flg_dif_blend = false;
                    // 瞬間的場合は緑なので、
                    if (i == 5)
                    {
                        // Same index 5 texture switch as the text-speed row.
                        a = (int)TEX_SYS.CONFIG_BACK;
                    }
                    DrawImageTrim(DX.tex_sys[a], b, int_sizex_pic_sys[a], int_sizex_tex_sys[a], INT_CONF_SPNUM3_TEX_X[i], INT_CONF_SPNUM3_TEX_Y[i],
                        INT_CONF_SPNUM3_TEX_W[i], INT_CONF_SPNUM3_TEX_H[i], INT_CONF_SPNUM_AUTO3_WIN_X[i], INT_CONF_SPNUM_AUTO3_WIN_Y[i], Color.White, flg_dif_blend, DX.dbl_zoom);
                }

                // 音量
                for (int i = 0; i < INT_CONF_VOL1_TEX_X.Length; i++)
                {
                    // 构成的图
                    a = (int)TEX_SYS.SYSC_COMMON_PARTS;
                    flg_dif_blend = true;
                    // Volume headings: index 0 is the title, and 1 and 2 pair with the
                    // STR_CONF_VOL entries that activate the BGM and SE mark rows; like the speed
                    // headings they do not pulse.
                    DrawImageTrim(DX.tex_sys[a], int_use_alpha, int_sizex_pic_sys[a], int_sizex_tex_sys[a], INT_CONF_VOL2_TEX_X[i], INT_CONF_VOL2_TEX_Y[i],
                        INT_CONF_VOL2_TEX_W[i], INT_CONF_VOL2_TEX_H[i], INT_CONF_VOL2_WIN_X[i], INT_CONF_VOL2_WIN_Y[i], Color.White, flg_dif_blend, DX.dbl_zoom);

                    // 选择音量模式时（突出显示当前选择位置）
                    if (str_sel_config_menu == STR_CONF[3])
                    {
                        // 标题的部分
                        if (i == 0)
                        {
                            b = int_use_alpha;
                        }

                        // 选择中
                        else if (str_sel_config_volume == STR_CONF_VOL[i])
                        {
                            // The chosen heading takes the frame alpha in both passes, where the
                            // speed section used 255 in the opaque pass.
                            b = int_use_alpha;

                        }
                        else
                        {
                            // Unchosen headings follow the idle alpha.
                            b = int_use_clear_alpha;
                        }
                    }

                    // 没有选择音量模式时的默认表示
                    else
                    {
                        b = int_use_clear_alpha;
                    }

                    // 透明部分
                    a = (int)TEX_SYS.SYSC_COMMON_PARTS;
                    flg_dif_blend = true;
                    DrawImageTrim(DX.tex_sys[a], b, int_sizex_pic_sys[a], int_sizex_tex_sys[a], INT_CONF_VOL1_TEX_X[i], INT_CONF_VOL1_TEX_Y[i],
                        INT_CONF_VOL1_TEX_W[i], INT_CONF_VOL1_TEX_H[i], INT_CONF_VOL1_WIN_X[i], INT_CONF_VOL1_WIN_Y[i], Color.White, flg_dif_blend, DX.dbl_zoom);

                    // 选择音量模式时（突出显示当前选择位置）
                    if (str_sel_config_menu == STR_CONF[3])
                    {
                        // 标题的部分
                        if (i == 0)
                        {
                            b = int_use_alpha;
                        }

                        // 选择中
                        else if (str_sel_config_volume == STR_CONF_VOL[i])
                        {
                            b = int_use_alpha;

                        }
                        else
                        {
                            b = int_use_clear_alpha;
                        }
                    }

                    // 没有选择音量模式时的默认表示
                    else
                    {
                        b = int_use_clear_alpha;
                    }

                    // 不透明部分
                    a = (int)TEX_SYS.CONFIG_BACK;
                    flg_dif_blend = false;
                    // Opaque heading from CONFIG_BACK at the VOL3 rectangle.
                    DrawImageTrim(DX.tex_sys[a], b, int_sizex_pic_sys[a], int_sizex_tex_sys[a], INT_CONF_VOL3_TEX_X[i], INT_CONF_VOL3_TEX_Y[i],
                        INT_CONF_VOL3_TEX_W[i], INT_CONF_VOL3_TEX_H[i], INT_CONF_VOL3_WIN_X[i], INT_CONF_VOL3_WIN_Y[i], Color.White, flg_dif_blend, DX.dbl_zoom);
                }

                // BGM 音量
                for (int i = 0; i < INT_CONF_VMARK1_TEX_X.Length; i++)
                {
                    // 构成的图
                    a = (int)TEX_SYS.SYSC_COMMON_PARTS;
                    flg_dif_blend = true;
                    // BGM marks, one image per volume step: the VMARK rectangles are shared with
                    // the SE row, and only the VMARK_BGM positions differ.
                    DrawImageTrim(DX.tex_sys[a], int_use_alpha, int_sizex_pic_sys[a], int_sizex_tex_sys[a], INT_CONF_VMARK2_TEX_X[i], INT_CONF_VMARK2_TEX_Y[i],
                        INT_CONF_VMARK2_TEX_W[i], INT_CONF_VMARK2_TEX_H[i], INT_CONF_VMARK_BGM2_WIN_X[i], INT_CONF_VMARK_BGM2_WIN_Y[i], Color.White, flg_dif_blend, DX.dbl_zoom);


                    // 音量选择模式时（突出显示当前选择位置）
                    if (str_sel_config_menu == STR_CONF[3] & str_sel_config_volume == STR_CONF_VOL[1])
                    {
                        // 选择中
                        if (i == int_sel_config_vol_bgm)
                        {
                            // The cursor mark pulses from INT_TEXT_CLEAR toward 255 using the
                            // general int_config_menu_alpha_rate, not a row-specific rate as in
                            // the speed rows.
                            b = INT_TEXT_CLEAR + (int)((255 - INT_TEXT_CLEAR) * (int_config_menu_alpha_rate / 100d));
                        }

                        // 确定
                        else if (i == GetSettingVolume(int_vol_bgm))
                        {
                            // GetSettingVolume(int_vol_bgm) supplies the index of the applied
                            // step; it is called afresh in each layer's computation, up to twice
                            // per mark per frame.
                            b = (int)(INT_TEXT_CLEAR * (int_config_menu_alpha_rate / 100d));
                        }

                        // 选择中
                        else if (int_sel_config_vol_bgm >= 0)
                        {
                            // A non-negative cursor leaves the other steps at the idle alpha,
                            // while a negative int_sel_config_vol_bgm falls to the next branch and
                            // hides them, leaving only the applied step.
                            b = int_use_clear_alpha;
                        }
                        else
                        {
                            b = 0;
                        }
                    }

                    // 音量没有选择模式时的默认表示
                    else
                    {
                        // 确定
                        if (i == GetSettingVolume(int_vol_bgm))
                        {
                            // Without focus the applied step alone is shown.
                            b = (int)(INT_TEXT_CLEAR * (int_config_menu_alpha_rate / 100d));
                        }
                        else
                        {
                            b = 0;
                        }
                    }

                    // 透明部分
                    a = (int)TEX_SYS.SYSC_COMMON_PARTS;
                    flg_dif_blend = true;
                    // Transparent BGM layer at the VMARK_BGM1 position.
                    DrawImageTrim(DX.tex_sys[a], b, int_sizex_pic_sys[a], int_sizex_tex_sys[a], INT_CONF_VMARK1_TEX_X[i], INT_CONF_VMARK1_TEX_Y[i],
                        INT_CONF_VMARK1_TEX_W[i], INT_CONF_VMARK1_TEX_H[i], INT_CONF_VMARK_BGM1_WIN_X[i], INT_CONF_VMARK_BGM1_WIN_Y[i], Color.White, flg_dif_blend, DX.dbl_zoom);

                    // 音量选择模式时（突出显示当前选择位置）
                    if (str_sel_config_menu == STR_CONF[3] & str_sel_config_volume == STR_CONF_VOL[1])
                    {
                        // 选择中
                        if (i == int_sel_config_vol_bgm)
                        {
                            b = INT_TEXT_CLEAR + (int)((255 - INT_TEXT_CLEAR) * (int_config_menu_alpha_rate / 100d));
                        }

                        // 确定
                        else if (i == GetSettingVolume(int_vol_bgm))
                        {
                            b = (int)(INT_TEXT_CLEAR * (int_config_menu_alpha_rate / 100d));
                        }

                        // 选择中
                        else if (int_sel_config_vol_bgm >= 0)
                        {
                            b = int_use_clear_alpha;

                        }
                        else
                        {
                            b = 0;
                        }
                    }

                    // 音量没有选择模式时的默认表示
                    else
                    {
                        // 确定
                        if (i == GetSettingVolume(int_vol_bgm))
                        {
                            b = (int)(INT_TEXT_CLEAR * (int_config_menu_alpha_rate / 100d));

                        }
                        else
                        {
                            b = 0;
                        }
                    }

                    // 不透明部分
                    a = (int)TEX_SYS.CONFIG_BACK;
                    flg_dif_blend = false;
                    // Opaque BGM layer from CONFIG_BACK at the VMARK_BGM3 position.
                    DrawImageTrim(DX.tex_sys[a], b, int_sizex_pic_sys[a], int_sizex_tex_sys[a], INT_CONF_VMARK3_TEX_X[i], INT_CONF_VMARK3_TEX_Y[i],
                        INT_CONF_VMARK3_TEX_W[i], INT_CONF_VMARK3_TEX_H[i], INT_CONF_VMARK_BGM3_WIN_X[i], INT_CONF_VMARK_BGM3_WIN_Y[i], Color.White, flg_dif_blend, DX.dbl_zoom);
                }

                // SE 音量
                for (int i = 0; i < INT_CONF_VMARK1_TEX_X.Length; i++)
                {
                    // 构成的图
                    a = (int)TEX_SYS.SYSC_COMMON_PARTS;
                    flg_dif_blend = true;
                    // The SE row mirrors the BGM row with VMARK_SE positions,
                    // int_sel_config_vol_se and int_vol_se, and is active when STR_CONF_VOL[2] is
                    // chosen.
                    DrawImageTrim(DX.tex_sys[a], int_use_alpha, int_sizex_pic_sys[a], int_sizex_tex_sys[a], INT_CONF_VMARK2_TEX_X[i], INT_CONF_VMARK2_TEX_Y[i],
                        INT_CONF_VMARK2_TEX_W[i], INT_CONF_VMARK2_TEX_H[i], INT_CONF_VMARK_SE2_WIN_X[i], INT_CONF_VMARK_SE2_WIN_Y[i], Color.White, flg_dif_blend, DX.dbl_zoom);


                    // 音量选择模式时（突出显示当前选择位置）
                    if (str_sel_config_menu == STR_CONF[3] & str_sel_config_volume == STR_CONF_VOL[2])
                    {
                        // 选择中
                        if (i == int_sel_config_vol_se)
                        {
                            b = INT_TEXT_CLEAR + (int)((255 - INT_TEXT_CLEAR) * (int_config_menu_alpha_rate / 100d));

                        }

                        // 确定
                        else if (i == GetSettingVolume(int_vol_se))
                        {
                            b = (int)(INT_TEXT_CLEAR * (int_config_menu_alpha_rate / 100d));
                        }

                        // 选择中
                        else if (int_sel_config_vol_se >= 0)
                        {
                            // A negative SE cursor likewise hides the unapplied steps.
                            b = int_use_clear_alpha;
                        }
                        else
                        {
                            b = 0;
                        }
                    }

                    // 音量没有选择模式时的默认表示
                    else
                    {
                        // 确定
                        if (i == GetSettingVolume(int_vol_se))
                        {
                            b = (int)(INT_TEXT_CLEAR * (int_config_menu_alpha_rate / 100d));

                        }
                        else
                        {
                            b = 0;
                        }
                    }

                    // 透明部分
                    a = (int)TEX_SYS.SYSC_COMMON_PARTS;
                    flg_dif_blend = true;
                    // Transparent SE layer at the VMARK_SE1 position.
                    DrawImageTrim(DX.tex_sys[a], b, int_sizex_pic_sys[a], int_sizex_tex_sys[a], INT_CONF_VMARK1_TEX_X[i], INT_CONF_VMARK1_TEX_Y[i],
                        INT_CONF_VMARK1_TEX_W[i], INT_CONF_VMARK1_TEX_H[i], INT_CONF_VMARK_SE1_WIN_X[i], INT_CONF_VMARK_SE1_WIN_Y[i], Color.White, flg_dif_blend, DX.dbl_zoom);

                    // 音量选择模式时（突出显示当前选择位置）
                    if (str_sel_config_menu == STR_CONF[3] & str_sel_config_volume == STR_CONF_VOL[2])
                    {
                        // 选择中
                        if (i == int_sel_config_vol_se)
                        {
                            b = INT_TEXT_CLEAR + (int)((255 - INT_TEXT_CLEAR) * (int_config_menu_alpha_rate / 100d));

                        }

                        // 确定
                        else if (i == GetSettingVolume(int_vol_se))
                        {
                            b = (int)(INT_TEXT_CLEAR * (int_config_menu_alpha_rate / 100d));
                        }

                        // 选择中
                        else if (int_sel_config_vol_se >= 0)
                        {
                            b = int_use_clear_alpha;
                        }
                        else
                        {
                            b = 0;
                        }
                    }

                    // 音量没有选择模式时的默认表示
                    else
                    {
                        // 确定
                        if (i == GetSettingVolume(int_vol_se))
                        {
                            b = (int)(INT_TEXT_CLEAR * (int_config_menu_alpha_rate / 100d));
                        }
                        else
                        {
                            b = 0;
                        }
                    }

                    // 不透明部分
                    a = (int)TEX_SYS.CONFIG_BACK;
                    flg_dif_blend = false;
                    // Opaque SE layer from CONFIG_BACK at the VMARK_SE3 position.
                    DrawImageTrim(DX.tex_sys[a], b, int_sizex_pic_sys[a], int_sizex_tex_sys[a], INT_CONF_VMARK3_TEX_X[i], INT_CONF_VMARK3_TEX_Y[i],
                        INT_CONF_VMARK3_TEX_W[i], INT_CONF_VMARK3_TEX_H[i], INT_CONF_VMARK_SE3_WIN_X[i], INT_CONF_VMARK_SE3_WIN_Y[i], Color.White, flg_dif_blend, DX.dbl_zoom);
                }

                /// 按钮
                for (int i = 0; i < INT_CONF_BTN1_TEX_X.Length; i++)
                {
                    // 构成的图
                    a = (int)TEX_SYS.SYSC_COMMON_PARTS;
                    flg_dif_blend = true;
                    // Two buttons: index 0 pairs with the menu entry STR_CONF[4] and index 1 with
                    // STR_CONF[5].
                    DrawImageTrim(DX.tex_sys[a], int_use_alpha, int_sizex_pic_sys[a], int_sizex_tex_sys[a], INT_CONF_BTN2_TEX_X[i], INT_CONF_BTN2_TEX_Y[i],
                        INT_CONF_BTN2_TEX_W[i], INT_CONF_BTN2_TEX_H[i], INT_CONF_BTN2_WIN_X[i], INT_CONF_BTN2_WIN_Y[i], Color.White, flg_dif_blend, DX.dbl_zoom);

                    // 选择中
                    if ((i == 0 & str_sel_config_menu == STR_CONF[4]) | (i == 1 & str_sel_config_menu == STR_CONF[5]))
                    {
                        // The focused button reads slot i + 4, so button 1 takes
                        // int_config_menu_alpha[5].
                        b = int_config_menu_alpha[i + 4];
                    }

                    // 另一个的选件
                    else if ((i == 0 & str_sel_config_menu == STR_CONF[5]) | (i == 1 & str_sel_config_menu == STR_CONF[4]))
                    {
                        // When focus is on the other button, this one drops to the fixed
                        // INT_TEXT_CLEAR.
                        b = INT_TEXT_CLEAR;
                    }

                    // 只有未选择
                    else
                    {
                        // When neither button has focus both pulse between 0 and INT_TEXT_CLEAR;
                        // rate 50 with INT_TEXT_CLEAR 100 gives 50.
                        b = (int)(INT_TEXT_CLEAR * (int_config_menu_alpha_rate / 100d));
                    }

                    // 透明部分
                    a = (int)TEX_SYS.SYSC_COMMON_PARTS;
                    flg_dif_blend = true;
                    // Transparent button layer at the BTN1 rectangle.
                    DrawImageTrim(DX.tex_sys[a], b, int_sizex_pic_sys[a], int_sizex_tex_sys[a], INT_CONF_BTN1_TEX_X[i], INT_CONF_BTN1_TEX_Y[i],
                        INT_CONF_BTN1_TEX_W[i], INT_CONF_BTN1_TEX_H[i], INT_CONF_BTN1_WIN_X[i], INT_CONF_BTN1_WIN_Y[i], Color.White, flg_dif_blend, DX.dbl_zoom);

                    // 选择中
                    if ((i == 0 & str_sel_config_menu == STR_CONF[4]) | (i == 1 & str_sel_config_menu == STR_CONF[5]))
                    {
                        b = int_config_menu_alpha[i + 4];
                    }

                    // 另一个的选件
                    else if ((i == 0 & str_sel_config_menu == STR_CONF[5]) | (i == 1 & str_sel_config_menu == STR_CONF[4]))
                    {
                        b = INT_TEXT_CLEAR;
                    }

                    // 只有未选择
                    else
                    {
                        b = (int)(INT_TEXT_CLEAR * (int_config_menu_alpha_rate / 100d));
                    }

                    // 不透明部分
                    a = (int)TEX_SYS.CONFIG_BACK;
                    flg_dif_blend = false;
                    // Opaque button layer from CONFIG_BACK at the BTN3 rectangle.
                    DrawImageTrim(DX.tex_sys[a], b, int_sizex_pic_sys[a], int_sizex_tex_sys[a], INT_CONF_BTN3_TEX_X[i], INT_CONF_BTN3_TEX_Y[i],
                        INT_CONF_BTN3_TEX_W[i], INT_CONF_BTN3_TEX_H[i], INT_CONF_BTN3_WIN_X[i], INT_CONF_BTN3_WIN_Y[i], Color.White, flg_dif_blend, DX.dbl_zoom);
                }
            }

            // Ending the panel batch and scene here lets each overlay below open its own scene and
            // draw on top.
            DX.sprite.End();
            DX.device_3d.EndScene();

            // 选择设定结束
            if (int_state == 285 | int_state == 298)
            {
                // States 285 and 298 lie inside 283 to 299, so the panel is already drawn beneath
                // this yes/no box.
                DX.device_3d.BeginScene();
                DX.sprite.Begin(SpriteFlags.AlphaBlend);

                // 窗口的生成
                ShowMessageBoxYESNO();

                // The sprite batch ends before ShowTextYESNO is called, while the scene is still
                // open.
                DX.sprite.End();

                // 窗口内容文
                if (int_state == 285)
                {
                    // State 285 asks whether to save the settings and leave.
                    ShowTextYESNO("要保存设置并退出吗？    ");
                }
                else if(int_state == 298)
                {
                    // State 298 asks whether to leave without saving.
                    ShowTextYESNO("要不保存设置直接退出吗？  ");
                }

                // Closes the prompt scene; the flash branch is an else, so no further overlay
                // follows.
                DX.device_3d.EndScene();
            }

            // 白く画面を光らせる
            else if (int_state == 283 | int_state == 299)
            {
                // States 283 and 299 never coincide with 285 or 298, so at most one overlay is
                // drawn per frame.
                DX.device_3d.BeginScene();
                DX.sprite.Begin(SpriteFlags.AlphaBlend);

                // The flash reads entry 1 of the INT_SINGLE_COLOR tables from the SYSC_DEFAULT
                // texture.
                int a = (int)TEX_SYS.SYSC_DEFAULT;
                // This overload takes no blend flag; it passes 0, 0, 1280, 720 after the source
                // cell, and int_alpha_back alone sets how strong the flash is.
                DrawImageTrim(DX.tex_sys[a], int_alpha_back, int_sizex_pic_sys[a], int_sizex_tex_sys[a],
                    INT_SINGLE_COLOR_TEX_X[1], INT_SINGLE_COLOR_TEX_Y[1], INT_SINGLE_COLOR_TEX_W[1], INT_SINGLE_COLOR_TEX_H[1],
                    0, 0, 1280, 720, Color.White, DX.dbl_zoom);

                // Closes the flash batch before its scene ends.
                DX.sprite.End();
                DX.device_3d.EndScene();
            }
        }
    }
}
