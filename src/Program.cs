/*
 * Turns per-frame mouse and key flags into title-screen decisions. InputTitleCircle reports
 * whether any fresh click or listed key arrived. InputTitleMenu hit-tests five menu areas, fades
 * two alpha arrays toward the hovered entry, lets Up and Down move the real mouse pointer between
 * unlocked entries, and maps a left click or Enter to a result code. Both methods read flg_click
 * and flg_keys and set the matching flg_clickkeep or flg_keyskeep latch, so a held button or key
 * counts once. The key checks are else-if chains, so only one key, or in InputTitleMenu one key or
 * button, is taken per call and the rest stay unlatched for a later call.
 */
using System.Drawing;
using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX.DirectSound;
using DShowPlayer = Microsoft.DirectX.AudioVideoPlayback.Video;
using Font = Microsoft.DirectX.Direct3D.Font;
using Device = Microsoft.DirectX.Direct3D.Device;

namespace renvinix
{
    //============================================================
    // class Program
    //============================================================
    public partial class Program
    {
        /// <summary>
        /// Returns 1 when this call sees a fresh press of any of the three mouse buttons or of
        /// Enter, Space, PageUp, PageDown, Shift, Control or Escape, and 0 otherwise. A press
        /// counts as fresh when its flag is set but its keep latch is not. Setting the latch here
        /// stops the same hold from returning 1 again on later calls while the latch stays set.
        /// </summary>
        private static int InputTitleCircle()
        {
            // y is the result: it stays 0 unless one of the checks below finds a fresh press.
            int y = 0;

            // There is no break, so every button freshly pressed in the same call is latched.
            // Pressing left and right together yields a single 1 and leaves neither button to fire
            // on the next call.
            for (int hi = 0; hi < 3; hi++)
            {
                if (flg_click[hi] && !flg_clickkeep[hi])
                {
                    flg_clickkeep[hi] = true;
                    y = 1;
                }
            }

            // Unlike the button loop, the keys form an else-if chain in the order listed. If Enter
            // and Space arrive together, only Enter is latched now, Space is still fresh on the
            // next call, and that call returns 1 again.
            if (flg_keys[(int)Keys.Enter] && !flg_keyskeep[(int)Keys.Enter])
            {
                flg_keyskeep[(int)Keys.Enter] = true;
                y = 1;
            }
            else if (flg_keys[(int)Keys.Space] && !flg_keyskeep[(int)Keys.Space])
            {
                flg_keyskeep[(int)Keys.Space] = true;
                y = 1;
            }
            else if (flg_keys[(int)Keys.PageUp] && !flg_keyskeep[(int)Keys.PageUp])
            {
                flg_keyskeep[(int)Keys.PageUp] = true;
                y = 1;
            }
            else if (flg_keys[(int)Keys.PageDown] && !flg_keyskeep[(int)Keys.PageDown])
            {
                flg_keyskeep[(int)Keys.PageDown] = true;
                y = 1;
            }
            else if (flg_keys[(int)Keys.ShiftKey] && !flg_keyskeep[(int)Keys.ShiftKey])
            {
                flg_keyskeep[(int)Keys.ShiftKey] = true;
                y = 1;
            }
            else if (flg_keys[(int)Keys.ControlKey] && !flg_keyskeep[(int)Keys.ControlKey])
            {
                flg_keyskeep[(int)Keys.ControlKey] = true;
                y = 1;
            }
            else if (flg_keys[(int)Keys.Escape] && !flg_keyskeep[(int)Keys.Escape])
            {
                flg_keyskeep[(int)Keys.Escape] = true;
                y = 1;
            }

            return y;
        }

        /// <summary>
        /// Each call first updates hover and fades from the mouse position, then handles at most
        /// one of Up, Down, left click, Enter or right click, in that priority. It returns 1 for
        /// start, 2 for load, 3 for "flag", 4 for special, 5 for config and 6 for exit when a
        /// selection is confirmed. It returns 0 otherwise, including on the debug right-click path.
        /// </summary>
        private static int InputTitleMenu()
        {
            int y = 0;

            // These locals alias the static arrays, and nothing here writes to them. Index 0 to 4
            // of each rectangle array is the start, load, special, config and exit area, in the
            // order tested below.
            int[] int_title_menu_input_on_x = INT_TITLE_MENU_INPUT_ON_X;
            int[] int_title_menu_input_on_y = INT_TITLE_MENU_INPUT_ON_Y;
            int[] int_title_menu_input_on_w = INT_TITLE_MENU_INPUT_ON_W;
            int[] int_title_menu_input_on_h = INT_TITLE_MENU_INPUT_ON_H;

            int[] int_title_menu_input_of_x = INT_TITLE_MENU_INPUT_OF_X;
            int[] int_title_menu_input_of_y = INT_TITLE_MENU_INPUT_OF_Y;
            int[] int_title_menu_input_of_w = INT_TITLE_MENU_INPUT_OF_W;
            int[] int_title_menu_input_of_h = INT_TITLE_MENU_INPUT_OF_H;

            // The areas are tested in index order and the first hit wins, so overlapping areas
            // resolve to the lower index. CheckCursorInsideRange gets the mouse position, both the
            // on and the of rectangle of the area, and DX.dbl_zoom.
            if
            (
                CheckCursorInsideRange
                (
                    int_mouse_posx, int_mouse_posy,
                    int_title_menu_input_on_x[0], int_title_menu_input_on_y[0], int_title_menu_input_on_w[0], int_title_menu_input_on_h[0],
                    int_title_menu_input_of_x[0], int_title_menu_input_of_y[0], int_title_menu_input_of_w[0], int_title_menu_input_of_h[0],
                    DX.dbl_zoom
                )
            )
            {
                // Alpha slots do not follow area indexes: start raises slot 1, load raises 2,
                // special raises 0, config raises 3 and exit raises 4. Each call steps the hovered
                // slot up by twice int_title_menu_sp and the other four down by the same amount.
                // With int_title_menu_sp at 5, the start slot gets +10 per call and the rest get
                // -10 through ChangeAlpha, so the fade runs over several calls instead of jumping.
                int_alpha_title_menu1[0] = ChangeAlpha(int_alpha_title_menu1[0], int_title_menu_sp * -1 * 2);
                int_alpha_title_menu1[1] = ChangeAlpha(int_alpha_title_menu1[1], int_title_menu_sp * 2);
                int_alpha_title_menu1[2] = ChangeAlpha(int_alpha_title_menu1[2], int_title_menu_sp * -1 * 2);
                int_alpha_title_menu1[3] = ChangeAlpha(int_alpha_title_menu1[3], int_title_menu_sp * -1 * 2);
                int_alpha_title_menu1[4] = ChangeAlpha(int_alpha_title_menu1[4], int_title_menu_sp * -1 * 2);
                int_alpha_title_menu2[0] = ChangeAlpha(int_alpha_title_menu2[0], int_title_menu_sp * -1 * 2);
                int_alpha_title_menu2[1] = ChangeAlpha(int_alpha_title_menu2[1], int_title_menu_sp * 2);
                int_alpha_title_menu2[2] = ChangeAlpha(int_alpha_title_menu2[2], int_title_menu_sp * -1 * 2);
                int_alpha_title_menu2[3] = ChangeAlpha(int_alpha_title_menu2[3], int_title_menu_sp * -1 * 2);
                int_alpha_title_menu2[4] = ChangeAlpha(int_alpha_title_menu2[4], int_title_menu_sp * -1 * 2);

                // Comparing before assigning makes SE90 play once when the pointer enters the
                // entry, not on every call while it hovers.
                if (str_sel_title_menu != "start")
                {
                    str_sel_title_menu = "start";

                    PlaySound(1, GetFileElementNum(str_use_se, "SE90"));
                }
            }
            else if
            (
                CheckCursorInsideRange
                (
                    int_mouse_posx, int_mouse_posy,
                    int_title_menu_input_on_x[1], int_title_menu_input_on_y[1], int_title_menu_input_on_w[1], int_title_menu_input_on_h[1],
                    int_title_menu_input_of_x[1], int_title_menu_input_of_y[1], int_title_menu_input_of_w[1], int_title_menu_input_of_h[1],
                    DX.dbl_zoom
                )
            )
            {
                // With flg_load false, this area still ends the chain. No fade is applied and
                // str_sel_title_menu is cleared, so resting the pointer here highlights nothing
                // and a click or Enter confirms nothing.
                if (flg_load)
                {
                    int_alpha_title_menu1[0] = ChangeAlpha(int_alpha_title_menu1[0], int_title_menu_sp * -1 * 2);
                    int_alpha_title_menu1[1] = ChangeAlpha(int_alpha_title_menu1[1], int_title_menu_sp * -1 * 2);
                    int_alpha_title_menu1[2] = ChangeAlpha(int_alpha_title_menu1[2], int_title_menu_sp * 2);
                    int_alpha_title_menu1[3] = ChangeAlpha(int_alpha_title_menu1[3], int_title_menu_sp * -1 * 2);
                    int_alpha_title_menu1[4] = ChangeAlpha(int_alpha_title_menu1[4], int_title_menu_sp * -1 * 2);
                    int_alpha_title_menu2[0] = ChangeAlpha(int_alpha_title_menu2[0], int_title_menu_sp * -1 * 2);
                    int_alpha_title_menu2[1] = ChangeAlpha(int_alpha_title_menu2[1], int_title_menu_sp * -1 * 2);
                    int_alpha_title_menu2[2] = ChangeAlpha(int_alpha_title_menu2[2], int_title_menu_sp * 2);
                    int_alpha_title_menu2[3] = ChangeAlpha(int_alpha_title_menu2[3], int_title_menu_sp * -1 * 2);
                    int_alpha_title_menu2[4] = ChangeAlpha(int_alpha_title_menu2[4], int_title_menu_sp * -1 * 2);

                    if (str_sel_title_menu != "load")
                    {
                        str_sel_title_menu = "load";

                        PlaySound(1, GetFileElementNum(str_use_se, "SE90"));
                    }
                }
                else
                {
                    str_sel_title_menu = "";
                }
            }
            else if
            (
                CheckCursorInsideRange
                (
                    int_mouse_posx, int_mouse_posy,
                    int_title_menu_input_on_x[2], int_title_menu_input_on_y[2], int_title_menu_input_on_w[2], int_title_menu_input_on_h[2],
                    int_title_menu_input_of_x[2], int_title_menu_input_of_y[2], int_title_menu_input_of_w[2], int_title_menu_input_of_h[2],
                    DX.dbl_zoom
                )
            )
            {
                // The same gating as load, using flg_special: while the flag is false, a hit here
                // is swallowed with no fade and the selection is cleared.
                if (flg_special)
                {
                    int_alpha_title_menu1[0] = ChangeAlpha(int_alpha_title_menu1[0], int_title_menu_sp * 2);
                    int_alpha_title_menu1[1] = ChangeAlpha(int_alpha_title_menu1[1], int_title_menu_sp * -1 * 2);
                    int_alpha_title_menu1[2] = ChangeAlpha(int_alpha_title_menu1[2], int_title_menu_sp * -1 * 2);
                    int_alpha_title_menu1[3] = ChangeAlpha(int_alpha_title_menu1[3], int_title_menu_sp * -1 * 2);
                    int_alpha_title_menu1[4] = ChangeAlpha(int_alpha_title_menu1[4], int_title_menu_sp * -1 * 2);
                    int_alpha_title_menu2[0] = ChangeAlpha(int_alpha_title_menu2[0], int_title_menu_sp * 2);
                    int_alpha_title_menu2[1] = ChangeAlpha(int_alpha_title_menu2[1], int_title_menu_sp * -1 * 2);
                    int_alpha_title_menu2[2] = ChangeAlpha(int_alpha_title_menu2[2], int_title_menu_sp * -1 * 2);
                    int_alpha_title_menu2[3] = ChangeAlpha(int_alpha_title_menu2[3], int_title_menu_sp * -1 * 2);
                    int_alpha_title_menu2[4] = ChangeAlpha(int_alpha_title_menu2[4], int_title_menu_sp * -1 * 2);

                    if (str_sel_title_menu != "special")
                    {
                        str_sel_title_menu = "special";

                        PlaySound(1, GetFileElementNum(str_use_se, "SE90"));
                    }
                }
                else
                {
                    str_sel_title_menu = "";
                }
            }
            else if
            (
                CheckCursorInsideRange
                (
                    int_mouse_posx, int_mouse_posy,
                    int_title_menu_input_on_x[3], int_title_menu_input_on_y[3], int_title_menu_input_on_w[3], int_title_menu_input_on_h[3],
                    int_title_menu_input_of_x[3], int_title_menu_input_of_y[3], int_title_menu_input_of_w[3], int_title_menu_input_of_h[3],
                    DX.dbl_zoom
                )
            )
            {
                // Config has no unlock flag, so it reacts to hover whenever the pointer is inside
                // its area.
                int_alpha_title_menu1[0] = ChangeAlpha(int_alpha_title_menu1[0], int_title_menu_sp * -1 * 2);
                int_alpha_title_menu1[1] = ChangeAlpha(int_alpha_title_menu1[1], int_title_menu_sp * -1 * 2);
                int_alpha_title_menu1[2] = ChangeAlpha(int_alpha_title_menu1[2], int_title_menu_sp * -1 * 2);
                int_alpha_title_menu1[3] = ChangeAlpha(int_alpha_title_menu1[3], int_title_menu_sp * 2);
                int_alpha_title_menu1[4] = ChangeAlpha(int_alpha_title_menu1[4], int_title_menu_sp * -1 * 2);
                int_alpha_title_menu2[0] = ChangeAlpha(int_alpha_title_menu2[0], int_title_menu_sp * -1 * 2);
                int_alpha_title_menu2[1] = ChangeAlpha(int_alpha_title_menu2[1], int_title_menu_sp * -1 * 2);
                int_alpha_title_menu2[2] = ChangeAlpha(int_alpha_title_menu2[2], int_title_menu_sp * -1 * 2);
                int_alpha_title_menu2[3] = ChangeAlpha(int_alpha_title_menu2[3], int_title_menu_sp * 2);
                int_alpha_title_menu2[4] = ChangeAlpha(int_alpha_title_menu2[4], int_title_menu_sp * -1 * 2);

                if (str_sel_title_menu != "config")
                {
                    str_sel_title_menu = "config";

                    PlaySound(1, GetFileElementNum(str_use_se, "SE90"));
                }
            }
            else if
            (
                CheckCursorInsideRange
                (
                    int_mouse_posx, int_mouse_posy,
                    int_title_menu_input_on_x[4], int_title_menu_input_on_y[4], int_title_menu_input_on_w[4], int_title_menu_input_on_h[4],
                    int_title_menu_input_of_x[4], int_title_menu_input_of_y[4], int_title_menu_input_of_w[4], int_title_menu_input_of_h[4],
                    DX.dbl_zoom
                )
            )
            {
                // Exit is also ungated; it raises slot 4 in both alpha arrays.
                int_alpha_title_menu1[0] = ChangeAlpha(int_alpha_title_menu1[0], int_title_menu_sp * -1 * 2);
                int_alpha_title_menu1[1] = ChangeAlpha(int_alpha_title_menu1[1], int_title_menu_sp * -1 * 2);
                int_alpha_title_menu1[2] = ChangeAlpha(int_alpha_title_menu1[2], int_title_menu_sp * -1 * 2);
                int_alpha_title_menu1[3] = ChangeAlpha(int_alpha_title_menu1[3], int_title_menu_sp * -1 * 2);
                int_alpha_title_menu1[4] = ChangeAlpha(int_alpha_title_menu1[4], int_title_menu_sp * 2);
                int_alpha_title_menu2[0] = ChangeAlpha(int_alpha_title_menu2[0], int_title_menu_sp * -1 * 2);
                int_alpha_title_menu2[1] = ChangeAlpha(int_alpha_title_menu2[1], int_title_menu_sp * -1 * 2);
                int_alpha_title_menu2[2] = ChangeAlpha(int_alpha_title_menu2[2], int_title_menu_sp * -1 * 2);
                int_alpha_title_menu2[3] = ChangeAlpha(int_alpha_title_menu2[3], int_title_menu_sp * -1 * 2);
                int_alpha_title_menu2[4] = ChangeAlpha(int_alpha_title_menu2[4], int_title_menu_sp * 2);

                if (str_sel_title_menu != "exit")
                {
                    str_sel_title_menu = "exit";

                    PlaySound(1, GetFileElementNum(str_use_se, "SE90"));
                }
            }
            else
            {
                // Outside every area, the selection is cleared, which also makes click and Enter
                // confirmation below do nothing. Clearing it also means the next entry hovered
                // plays SE90 again, even the one just left.
                str_sel_title_menu = "";

                // With no hover, all ten slots step up together by twice int_title_menu_sp.
                int_alpha_title_menu1[0] = ChangeAlpha(int_alpha_title_menu1[0], int_title_menu_sp * 2);
                int_alpha_title_menu1[1] = ChangeAlpha(int_alpha_title_menu1[1], int_title_menu_sp * 2);
                int_alpha_title_menu1[2] = ChangeAlpha(int_alpha_title_menu1[2], int_title_menu_sp * 2);
                int_alpha_title_menu1[3] = ChangeAlpha(int_alpha_title_menu1[3], int_title_menu_sp * 2);
                int_alpha_title_menu1[4] = ChangeAlpha(int_alpha_title_menu1[4], int_title_menu_sp * 2);
                int_alpha_title_menu2[0] = ChangeAlpha(int_alpha_title_menu2[0], int_title_menu_sp * 2);
                int_alpha_title_menu2[1] = ChangeAlpha(int_alpha_title_menu2[1], int_title_menu_sp * 2);
                int_alpha_title_menu2[2] = ChangeAlpha(int_alpha_title_menu2[2], int_title_menu_sp * 2);
                int_alpha_title_menu2[3] = ChangeAlpha(int_alpha_title_menu2[3], int_title_menu_sp * 2);
                int_alpha_title_menu2[4] = ChangeAlpha(int_alpha_title_menu2[4], int_title_menu_sp * 2);
            }

            // These are the pointer targets for keyboard navigation, one per entry in the same
            // start, load, special, config, exit order. They go through ConvWinSize_I2I and are
            // rebuilt on each call.
            int[] m_int_title_menu_cur_x = INT_TITLE_MENU_INPUT_CUR_X;
            int[] m_int_title_menu_cur_y = INT_TITLE_MENU_INPUT_CUR_Y;
            int[][] m_int_title_menu_xy =
            {
                new int[]{ConvWinSize_I2I(m_int_title_menu_cur_x[0]), ConvWinSize_I2I(m_int_title_menu_cur_y[0])},
                new int[]{ConvWinSize_I2I(m_int_title_menu_cur_x[1]), ConvWinSize_I2I(m_int_title_menu_cur_y[1])},
                new int[]{ConvWinSize_I2I(m_int_title_menu_cur_x[2]), ConvWinSize_I2I(m_int_title_menu_cur_y[2])},
                new int[]{ConvWinSize_I2I(m_int_title_menu_cur_x[3]), ConvWinSize_I2I(m_int_title_menu_cur_y[3])},
                new int[]{ConvWinSize_I2I(m_int_title_menu_cur_x[4]), ConvWinSize_I2I(m_int_title_menu_cur_y[4])},
            };

            // Up and Down do not change str_sel_title_menu directly. They move the system mouse
            // cursor onto the target entry through MainForm.PointToScreen, and the hit test on a
            // later call then selects and fades it. Up walks start, special, exit, config, load
            // and back to start, skipping special or load while its flag is false.
            if (flg_keys[(int)Keys.Up] && !flg_keyskeep[(int)Keys.Up])//上キー
            {
                flg_keyskeep[(int)Keys.Up] = true;

                if (str_sel_title_menu == "")
                {
                    // With nothing selected, Up lands on the exit entry.
                    Cursor.Position = MainForm.PointToScreen(new Point(m_int_title_menu_xy[4][0], m_int_title_menu_xy[4][1]));
                }
                else if (str_sel_title_menu == "exit")
                {
                    Cursor.Position = MainForm.PointToScreen(new Point(m_int_title_menu_xy[3][0], m_int_title_menu_xy[3][1]));
                }
                else if (str_sel_title_menu == "config")
                {
                    // From config, Up goes to load only when it is unlocked; otherwise it goes
                    // straight to start.
                    if (flg_load)
                    {
                        Cursor.Position = MainForm.PointToScreen(new Point(m_int_title_menu_xy[1][0], m_int_title_menu_xy[1][1]));
                    }
                    else
                    {
                        Cursor.Position = MainForm.PointToScreen(new Point(m_int_title_menu_xy[0][0], m_int_title_menu_xy[0][1]));
                    }
                }
                else if (str_sel_title_menu == "load")
                {
                    Cursor.Position = MainForm.PointToScreen(new Point(m_int_title_menu_xy[0][0], m_int_title_menu_xy[0][1]));
                }
                else if (str_sel_title_menu == "start")
                {
                    // From start, Up wraps to special when it is unlocked, else to exit.
                    if (flg_special)
                    {
                        Cursor.Position = MainForm.PointToScreen(new Point(m_int_title_menu_xy[2][0], m_int_title_menu_xy[2][1]));
                    }
                    else
                    {
                        Cursor.Position = MainForm.PointToScreen(new Point(m_int_title_menu_xy[4][0], m_int_title_menu_xy[4][1]));
                    }
                }
                else if (str_sel_title_menu == "special")
                {
                    Cursor.Position = MainForm.PointToScreen(new Point(m_int_title_menu_xy[4][0], m_int_title_menu_xy[4][1]));
                }
            }
            else if (flg_keys[(int)Keys.Down] && !flg_keyskeep[(int)Keys.Down])//下キー
            {
                // Down is the exact reverse: start, load, config, exit, special and back to start,
                // with the same skips. With nothing selected, it lands on start.
                flg_keyskeep[(int)Keys.Down] = true;

                if (str_sel_title_menu == "")
                {
                    Cursor.Position = MainForm.PointToScreen(new Point(m_int_title_menu_xy[0][0], m_int_title_menu_xy[0][1]));
                }
                else if (str_sel_title_menu == "start")
                {
                    if (flg_load)
                    {
                        Cursor.Position = MainForm.PointToScreen(new Point(m_int_title_menu_xy[1][0], m_int_title_menu_xy[1][1]));
                    }
                    else
                    {
                        Cursor.Position = MainForm.PointToScreen(new Point(m_int_title_menu_xy[3][0], m_int_title_menu_xy[3][1]));
                    }
                }
                else if (str_sel_title_menu == "load")
                {
                    Cursor.Position = MainForm.PointToScreen(new Point(m_int_title_menu_xy[3][0], m_int_title_menu_xy[3][1]));
                }
                else if (str_sel_title_menu == "config")
                {
                    Cursor.Position = MainForm.PointToScreen(new Point(m_int_title_menu_xy[4][0], m_int_title_menu_xy[4][1]));
                }
                else if (str_sel_title_menu == "exit")
                {
                    // From exit, Down wraps to special when it is unlocked, else to start.
                    if (flg_special)
                    {
                        Cursor.Position = MainForm.PointToScreen(new Point(m_int_title_menu_xy[2][0], m_int_title_menu_xy[2][1]));
                    }
                    else
                    {
                        Cursor.Position = MainForm.PointToScreen(new Point(m_int_title_menu_xy[0][0], m_int_title_menu_xy[0][1]));
                    }
                }
                else if (str_sel_title_menu == "special")
                {
                    Cursor.Position = MainForm.PointToScreen(new Point(m_int_title_menu_xy[0][0], m_int_title_menu_xy[0][1]));
                }
            }
            else if (flg_click[(int)en_MOUSE_STATE.LEFT] && !flg_clickkeep[(int)en_MOUSE_STATE.LEFT])//Mouse左ボタン
            {
                // Left click and Enter share one mapping. With nothing hovered, the press is
                // latched and dropped without sound, so it will not fire later even if the pointer
                // then moves onto an entry.
                flg_clickkeep[(int)en_MOUSE_STATE.LEFT] = true;

                if (str_sel_title_menu != "")
                {
                    // SE91 plays for any non-empty selection, before the result code is chosen.
                    PlaySound(1, GetFileElementNum(str_use_se, "SE91"));

                    if (str_sel_title_menu == "start")
                    {
                        y = 1;
                    }
                    else if (str_sel_title_menu == "load")
                    {
                        y = 2;
                    }
                    else if (str_sel_title_menu == "flag")
                    {
                        y = 3;
                    }
                    else if (str_sel_title_menu == "special")
                    {
                        y = 4;
                    }
                    else if (str_sel_title_menu == "config")
                    {
                        y = 5;
                    }
                    else if (str_sel_title_menu == "exit")
                    {
                        y = 6;
                    }
                }
            }
            else if (flg_keys[(int)Keys.Enter] && !flg_keyskeep[(int)Keys.Enter])//Enterキー
            {
                // Enter confirms the hovered entry exactly as a left click does. The chain reaches
                // here only when no arrow key and no left click is fresh, so pressing Enter and
                // clicking together confirms once via the click and leaves Enter unlatched.
                flg_keyskeep[(int)Keys.Enter] = true;

                if (str_sel_title_menu != "")
                {
                    PlaySound(1, GetFileElementNum(str_use_se, "SE91"));

                    if (str_sel_title_menu == "start")
                    {
                        y = 1;
                    }
                    else if (str_sel_title_menu == "load")
                    {
                        y = 2;
                    }
                    else if (str_sel_title_menu == "flag")
                    {
                        y = 3;
                    }
                    else if (str_sel_title_menu == "special")
                    {
                        y = 4;
                    }
                    else if (str_sel_title_menu == "config")
                    {
                        y = 5;
                    }
                    else if (str_sel_title_menu == "exit")
                    {
                        y = 6;
                    }
                }
            }
            else if (flg_click[(int)en_MOUSE_STATE.RIGHT] && !flg_clickkeep[(int)en_MOUSE_STATE.RIGHT])//Mouse右ボタン
            {
                // Right click changes the unlock flags only when flg_debug is set; otherwise it is
                // just latched and ignored.
                flg_clickkeep[(int)en_MOUSE_STATE.RIGHT] = true;

                if (flg_debug)
                {
                    // Each click moves the unlocks one step. Starting with both flags false, the
                    // first click sets flg_load, the second adds flg_special and the third clears
                    // both. Whenever flg_special is set, both are cleared regardless of flg_load.
                    if (flg_special)
                    {
                        flg_load = false;
                        flg_special = false;
                    }
                    else if (flg_load)
                    {
                        flg_special = true;
                    }
                    else
                    {
                        flg_load = true;
                    }

                    // After a change, the three title alphas and all three menu alpha arrays are
                    // reset. This includes int_alpha_title_menu3, which this method never fades,
                    // so the fades restart from zero with the new unlocks.
                    int_alpha_title1 = 0;
                    int_alpha_title2 = 0;
                    int_alpha_title3 = 0;

                    InitializeArrayInt(int_alpha_title_menu1, 0, -1);
                    InitializeArrayInt(int_alpha_title_menu2, 0, -1);
                    InitializeArrayInt(int_alpha_title_menu3, 0, -1);

                    // The state is switched to 121, which the caller acts on; this method still
                    // returns 0 for this path.
                    int_state = 121;
                }
            }

            // y stays 0 unless a left click or Enter confirmed a non-empty selection in this call.
            return y;
        }
    }
}
